/*
 * Plays background music across scenes: one persistent instance previews the song in the middle
 * song-select slot with a fade-in, switches back to the title loop when the song list is gone, and
 * removes itself in Gameplay. Each frame Update first pauses and mutes while scroll keys are held
 * on SongSelect, then previews if a "Panel" with SongScroll exists, and otherwise checks the scene
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BGM : MonoBehaviour
{
    /// <summary>
    /// The first BGM to wake claims this and later copies destroy themselves, so one music source
    /// carries over between scenes.
    /// </summary>
    private static BGM BGM_Instance;
    private int middle_idx;
    private float volume;
    private bool song_screen_state;

    // Start is called before the first frame update
    void Start()
    {
        // -1 differs from the songIndex values SongScroll assigns (0 to 2), so the first frame
        // with the panel loads a clip.
        middle_idx = -1;
        volume = 0f;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if(BGM_Instance == null)
        {
            BGM_Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // scrolling music codes
        if ((Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) && SceneManager.GetActiveScene().name == "SongSelect")
        {
            if(gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Pause();
            }
            // Zeroing volume here restarts the fade-in below once scrolling stops.
            volume = 0f;
            gameObject.GetComponent<AudioSource>().volume = 0f; //reset volume
        }

        // song scroll screen
        GameObject temp_gb = GameObject.Find("Panel");
        if(temp_gb!=null)
        {
            song_screen_state = true;
            // Index 2 of scroll_list is the slot both this class and SongChoice read as the
            // current choice; songIndex 1 loads "song1_preview".
            int temp_val = temp_gb.GetComponent<SongScroll>().scroll_list[2].GetComponent<SlotAnimation>().songIndex;
            if(middle_idx!=temp_val)
            {
                middle_idx = temp_val;
                gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("song"+temp_val.ToString()+"_preview");
            }
            if(!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            else
            {
                // Adding 0.005 per frame while volume is at most 0.5 takes about 100 frames from 0
                // and stops near 0.505.
                if(volume<=0.5f)
                {
                    volume+=0.005f;
                    gameObject.GetComponent<AudioSource>().volume = volume;
                }
            }
        }

        // back to title
        else
        {
            // song_screen_state makes this run once per return from the song list instead of every
            // title-screen frame.
            if(SceneManager.GetActiveScene().name == "TitleScreen" && song_screen_state)
            {
                song_screen_state = false;
                middle_idx = -1;
                gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("title_bgm_loop");
                gameObject.GetComponent<AudioSource>().volume = 0.5f;
                gameObject.GetComponent<AudioSource>().Play();
            }
            if (SceneManager.GetActiveScene().name == "Gameplay")
            {
                Destroy(gameObject);
            }
        }
        
    }
}
