/*
 * Animates one song-list slot: Start shows the sprite named by songIndex and sizes the per-frame
 * step, and Update slides the slot down while animation_frames is positive or up while negative,
 * counting toward zero. At rest the slot destroys itself if SongScroll flagged it and re-enables
 * scrolling on the Panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SlotAnimation : MonoBehaviour
{
    public int animation_frames;
    private Sprite sprite;
    private float y_delta;
    public int songIndex;
    public bool destroy_flag;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.name = "songSlot";
        if(gameObject.GetComponent<Image>() == null)
        {
            gameObject.AddComponent<Image>();
        }
        sprite = Resources.Load<Sprite>(songIndex.ToString());
        gameObject.GetComponent<Image>().sprite = sprite;
        destroy_flag = false;
        // At a canvas y scale of 1 the step is 8.4, so the 25 frames SongScroll sets move a slot
        // 210 units.
        y_delta = GameObject.Find("Canvas").transform.localScale.y * 420 / 50;
    }

    // Update is called once per frame
    void Update()
    {
        if(animation_frames > 0)
        {
            gameObject.transform.position -= new Vector3(0,y_delta,0);
            animation_frames -= 1;
        }

        else if(animation_frames < 0)
        {
            gameObject.transform.position += new Vector3(0,y_delta,0);
            animation_frames += 1;
        }

        else
        {
            if(destroy_flag)
            {
                Destroy(gameObject);
            }
            GameObject.Find("Panel").GetComponent<SongScroll>().allow_scroll = true;
        }
    }

    public void setIndex(int idx)
    {
        gameObject.transform.SetSiblingIndex(idx);
    }
}
