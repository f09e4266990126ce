/*
 * Moves a spawned note toward its destination while growing it: each frame it covers 1/500 of the
 * starting distance and gains 0.01 scale from 0, and once scale passes 4.5, after about 451
 * frames, it swaps in the "miss" sprite and destroys its game object two seconds later.
 */
using UnityEngine;


public class notemotion : MonoBehaviour
{
    public Transform NoteDestination;
    public GameObject Note;
    private Vector3 movement;
    private RectTransform thisRect;

    // Start is called before the first frame update
    void Start()
    {
        movement = (NoteDestination.transform.position - Note.transform.position)/500;
        thisRect = Note.GetComponent<RectTransform>();
        thisRect.localScale = new Vector3(0, 0, 0);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (thisRect.localScale.x > 4.5 && thisRect.localScale.y > 4.5)
        {
            Note.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("miss");
            GameObject.Destroy(gameObject, 2);
            return;
        }
        else 
        {
            Note.transform.position = Note.transform.position + movement;
            thisRect.localScale += new Vector3(0.01f,0.01f,0);
        }
        
    }
}
