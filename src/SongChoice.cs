/*
 * Remembers the picked song: one instance persists across scenes, later copies destroying
 * themselves, and while the song list's "Panel" exists a Return press stores the middle slot's
 * songIndex in selected_song for PlaySong to read.
 */
using UnityEngine;

public class SongChoice : MonoBehaviour
{
    private static SongChoice self_Instance;
    public int selected_song;
    // Start is called before the first frame update
    void Start()
    {
        selected_song = -1;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if(self_Instance == null)
        {
            self_Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        GameObject temp_gb = GameObject.Find("Panel");
        if (temp_gb!=null)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                selected_song = temp_gb.GetComponent<SongScroll>().scroll_list[2].GetComponent<SlotAnimation>().songIndex;
            }
        }
    }
}
