/*
 * Lets a note be hit while it overlaps an object tagged "Activator": pressing keyToPress then
 * reports a hit to GameManager and hides the note, while leaving the activator unhit reports a
 * miss and hides it.
 */
using UnityEngine;

public class NoteObject : MonoBehaviour
{
    public bool canBePressed;
    public KeyCode keyToPress;
    private bool obtained;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(keyToPress))
        {   
            if(canBePressed)
            {
                GameManager.instance.NoteHit();
                obtained = true;
                gameObject.SetActive(false);
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Activator")
        {
            canBePressed = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Activator")
        {
            canBePressed = false;
            // obtained keeps an exit after a successful hit from also counting as a miss.
            if(!obtained)
            {
                GameManager.instance.NoteMissed();
                gameObject.SetActive(false);
            }
            
        }
    }
}
