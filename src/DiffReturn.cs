/*
 * Goes back to the song list: pressing Escape replaces the current scene with "SongSelect".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DiffReturn : MonoBehaviour
{
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // song select
            SceneManager.LoadScene("SongSelect", LoadSceneMode.Single);
        }
    }
}
