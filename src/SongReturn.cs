/*
 * Goes back to the title: pressing Escape replaces the current scene with "TitleScreen".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SongReturn : MonoBehaviour
{
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // title screen
            SceneManager.LoadScene("TitleScreen", LoadSceneMode.Single);
        }
    }
}
