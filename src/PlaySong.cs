/*
 * Plays the chosen full song: reads selected_song from the persistent "SongInfoHandler" object's
 * SongChoice and loads the clip "song" plus that number, so 2 gives "song2".
 */
using UnityEngine;

public class PlaySong : MonoBehaviour
{
    private int song_chosen;
    private AudioClip song_clip;
    // Start is called before the first frame update
    void Start()
    {
        song_chosen = GameObject.Find("SongInfoHandler").GetComponent<SongChoice>().selected_song;
        song_clip = Resources.Load<AudioClip>("song"+ song_chosen.ToString());
        gameObject.GetComponent<AudioSource>().clip = song_clip;
        gameObject.GetComponent<AudioSource>().Play();
        
    }
}
