/*
 * Scrolls the song list: scroll_list holds the Panel's child slots at indices 1 to childCount,
 * with spare ends at 0 and the last index, and index 2 is read as the current song. Holding up or
 * down adds a new slot beyond one edge, gives it the songIndex of the slot leaving the other edge,
 * flags that slot for destruction, starts a 25-frame slide on the slots in the list and shifts the
 * array one place. allow_scroll blocks further scrolls until SlotAnimation finishes a slide and
 * sets it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongScroll : MonoBehaviour
{
    public GameObject[] scroll_list;
    public bool allow_scroll;

    // Start is called before the first frame update
    void Start()
    {
        scroll_list = new GameObject[gameObject.transform.childCount + 2];
        for(int i=1; i<gameObject.transform.childCount+1; i++)
        {
            scroll_list[i] = gameObject.transform.GetChild(i - 1).gameObject;
            // Songs are numbered by position mod 3, so four children get 1, 2, 0, 1.
            scroll_list[i].GetComponent<SlotAnimation>().songIndex = i%3;
        }
        allow_scroll = true;
    }

    // Update is called once per frame
    void Update()
    {
        if ((Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) && allow_scroll == true)
        {
            allow_scroll = false;
            // create new scrollparent
            GameObject new_scroll = new GameObject();
            new_scroll.AddComponent<SlotAnimation>();
            new_scroll.AddComponent<RectTransform>();

            new_scroll.GetComponent<SlotAnimation>().setIndex(0);
            new_scroll.GetComponent<RectTransform>().sizeDelta = scroll_list[2].GetComponent<RectTransform>().sizeDelta;
            new_scroll.transform.SetParent(gameObject.transform);
            new_scroll.GetComponent<RectTransform>().localPosition = new Vector3(-1.4217f,420,0);
            new_scroll.transform.localScale = scroll_list[2].transform.localScale;

            // The bottom slot passes its songIndex to the new top slot and is flagged, so it
            // destroys itself once its slide ends and the list wraps around.
            scroll_list[scroll_list.Length-2].GetComponent<SlotAnimation>().animation_frames = 25;
            new_scroll.GetComponent<SlotAnimation>().songIndex = scroll_list[scroll_list.Length-2].GetComponent<SlotAnimation>().songIndex;
            scroll_list[scroll_list.Length-2].GetComponent<SlotAnimation>().destroy_flag = true;

            scroll_list[0] = new_scroll;

            // Copying from the end toward the front moves each slot one index later before its own
            // index is overwritten; index 0 still holds new_scroll afterwards.
            for(int i=scroll_list.Length-2; i>=0; i--)
            {
                scroll_list[i].GetComponent<SlotAnimation>().animation_frames = 25;
                scroll_list[i + 1] = scroll_list[i];
            }

        }
        else if ((Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) && allow_scroll == true)
        {
            allow_scroll = false;
            // create new scrollparent
            GameObject new_scroll = new GameObject();
            new_scroll.AddComponent<SlotAnimation>();
            new_scroll.AddComponent<RectTransform>();

            new_scroll.GetComponent<SlotAnimation>().setIndex(scroll_list.Length-2);
            new_scroll.GetComponent<RectTransform>().sizeDelta = scroll_list[2].GetComponent<RectTransform>().sizeDelta;
            new_scroll.transform.SetParent(gameObject.transform);
            new_scroll.GetComponent<RectTransform>().localPosition = new Vector3(-1.4217f,-420,0);
            new_scroll.transform.localScale = scroll_list[2].transform.localScale;

            scroll_list[1].GetComponent<SlotAnimation>().animation_frames = -25;
            new_scroll.GetComponent<SlotAnimation>().songIndex = scroll_list[1].GetComponent<SlotAnimation>().songIndex;
            scroll_list[1].GetComponent<SlotAnimation>().destroy_flag = true;

            scroll_list[scroll_list.Length-1] = new_scroll;

            // This loop runs front to back for the same reason, shifting each slot one index
            // earlier, so the new slot also lands at the second-to-last index.
            for(int i=2; i<scroll_list.Length; i++)
            {
                scroll_list[i].GetComponent<SlotAnimation>().animation_frames = -25;
                scroll_list[i - 1] = scroll_list[i];
            }
        }
        
    }
}
