/*
 * Moves on to choosing a difficulty: pressing Return replaces the current scene with
 * "DifficultySelect".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SongEnter : MonoBehaviour
{
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // diff select
            SceneManager.LoadScene("DifficultySelect", LoadSceneMode.Single);
        }
    }
}
