/*
 * Starts the game: pressing Return replaces the current scene with "Gameplay".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DiffEnter : MonoBehaviour
{
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // gameplay
            SceneManager.LoadScene("Gameplay", LoadSceneMode.Single);
        }
    }
}
