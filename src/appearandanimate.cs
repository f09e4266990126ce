/*
 * Spawns notes for one lane from a JSON chart: Start reads a resource file into a queue of Note
 * entries, with Notes and Note giving JsonUtility the layout. Update counts elapsed seconds and,
 * when the head entry is due, clones the hidden NoteSprite template under NoteParent with a
 * notemotion aimed at destination.
 */
using UnityEngine;

[System.Serializable]
public class Notes
{
    public Note[] notes;
}
[System.Serializable]
public class Note
{
    public string destination_object;
    public float time_to_arrive;
}

public class appearandanimate : MonoBehaviour
{
    public GameObject NoteSprite;
    public Transform NoteParent;
    public Transform destination;
    public int song_chosen;
    private float time;
    private System.Collections.Generic.Queue<Note> note_list;


    // Start is called before the first frame update
    void Start()
    {
        song_chosen = 1;
        TextAsset point_data_file = Resources.Load<TextAsset>("song"+song_chosen.ToString());
        Notes point_data = JsonUtility.FromJson<Notes>(point_data_file.text);
        note_list = new System.Collections.Generic.Queue<Note>(point_data.notes);

        time = 0f;
        NoteSprite.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // An entry is due one second before its time_to_arrive, so 3.5 spawns at 2.5; at most one
        // entry is taken per frame, and entries for other destinations are dropped without
        // spawning.
        if(note_list.Count != 0 && time >= note_list.Peek().time_to_arrive - 1)
        {
            Vector3 initiation_pos = NoteSprite.transform.position;
            if(destination.name == note_list.Peek().destination_object)
            {
                GameObject instance = Instantiate(NoteSprite, initiation_pos, Quaternion.identity, NoteParent);
                instance.SetActive(true);
                notemotion move = instance.AddComponent<notemotion>();
                move.NoteDestination = destination;
                move.Note = instance;
            }
            note_list.Dequeue();
        }
        
    }
}
