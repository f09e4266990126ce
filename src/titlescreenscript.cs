/*
 * Runs the title screen: while enable is 0, H opens the tutorial, Escape closes it, and Return on
 * the bare title hides the prompts, shows the loading screen and plays the bar's animation.
 * Setting enable to 1 stops further input and starts a frame-counted delay before SongSelect
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class titlescreenscript : MonoBehaviour
{
    [SerializeField] private GameObject TitleScreenCanvas;
    [SerializeField] private GameObject TutorialScreen;
    [SerializeField] private GameObject LoadingScreen;
    [SerializeField] private GameObject PressEnter;
    [SerializeField] private GameObject KeybindsButton;
    [SerializeField] private GameObject TutorialButton;
    [SerializeField] private GameObject bar;
    private float entertime;
    private int enable;
    private Animation anim;

    void Start()
    {
        entertime = 0;
        enable = 0;
        LoadingScreen.SetActive(false);
        TutorialScreen.SetActive(false);
        anim = bar.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if (enable == 0)
        {
            if (Input.GetKeyDown(KeyCode.H))
            {
                TitleScreenCanvas.SetActive(false);
                TutorialScreen.SetActive(true);
            }

            if (Input.GetKeyDown(KeyCode.Escape) && TutorialScreen.activeInHierarchy)
            {
                TutorialScreen.SetActive(false);
                TitleScreenCanvas.SetActive(true);
            }
            // The tutorial must be closed, so a Return press while it is open does nothing.
            if (TitleScreenCanvas.activeSelf == true && TutorialScreen.activeSelf == false && Input.GetKeyDown(KeyCode.Return))
            {
                enable = 1;
                LoadingScreen.SetActive(true);
                PressEnter.SetActive(false);
                KeybindsButton.SetActive(false);
                TutorialButton.SetActive(false);
                anim.Play();
            }
        }


        if (enable == 1)
        {
            // entertime grows by 0.01 per frame rather than by elapsed time, so the load comes
            // after about 201 frames whatever the frame rate.
            entertime += 0.01f;
            if (entertime > 2)
            {
                SceneManager.LoadScene("SongSelect", LoadSceneMode.Single);
            }
        }
    }
}
