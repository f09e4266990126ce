/*
 * Moves a highlight through three difficulty buttons: diffstate 0, 1 and 2 stand for Easy, Medium
 * and Hard, and the chosen one shows its Selected object while its plain object is hidden. Each
 * key press first restores the old choice's plain look, then steps diffstate with wraparound, then
 * highlights the new choice.
 */
using UnityEngine;

public class diffselect : MonoBehaviour
{
    [SerializeField] private GameObject Easy;
    [SerializeField] private GameObject Medium;
    [SerializeField] private GameObject Hard;
    [SerializeField] private GameObject EasySelected;
    [SerializeField] private GameObject MediumSelected;
    [SerializeField] private GameObject HardSelected;

    private int diffstate;

    // Start is called before the first frame update
    void Start()
    {
        // Starts on Easy, so Easy is swapped for EasySelected.
        diffstate = 0;
        Easy.SetActive(false);
        Medium.SetActive(true);
        Hard.SetActive(true);
        EasySelected.SetActive(true);
        MediumSelected.SetActive(false);
        HardSelected.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            if(diffstate == 0)
            {
                Easy.SetActive(true);
                EasySelected.SetActive(false);
            }

            else if(diffstate == 1)
            {
                Medium.SetActive(true);
                MediumSelected.SetActive(false);
            }

            else if(diffstate == 2)
            {
                Hard.SetActive(true);
                HardSelected.SetActive(false);
            }

            // Down steps forward and wraps, so from 2 it returns to 0.
            diffstate = (diffstate + 1) % 3;

            if(diffstate == 0)
            {
                EasySelected.SetActive(true);
                Easy.SetActive(false);
            }

            else if(diffstate == 1)
            {
                MediumSelected.SetActive(true);
                Medium.SetActive(false);
            }

            else if(diffstate == 2)
            {
                HardSelected.SetActive(true);
                Hard.SetActive(false);
            }
        }

        // This is not an else branch: if down and up arrive in the same frame, both run and
        // diffstate ends where it began.
        if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
            if(diffstate == 0)
            {
                Easy.SetActive(true);
                EasySelected.SetActive(false);
            }

            else if(diffstate == 1)
            {
                Medium.SetActive(true);
                MediumSelected.SetActive(false);
            }

            else if(diffstate == 2)
            {
                Hard.SetActive(true);
                HardSelected.SetActive(false);
            }

            // C#'s % keeps the sign of the left side, so from 0 the bare (0-1)%3 is -1; adding 3
            // and taking % again gives 2.
            diffstate = ((diffstate-1) % 3 + 3) % 3;

            if(diffstate == 0)
            {
                EasySelected.SetActive(true);
                Easy.SetActive(false);
            }

            else if(diffstate == 1)
            {
                MediumSelected.SetActive(true);
                Medium.SetActive(false);
            }

            else if(diffstate == 2)
            {
                HardSelected.SetActive(true);
                Hard.SetActive(false);
            }
        }
    }
}
