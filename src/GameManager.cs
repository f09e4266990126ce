/*
 * Keeps score for gameplay: notes report hits and misses through the static instance, and each hit
 * adds scorePerNote times a multiplier that grows as consecutive hits reach per-level thresholds.
 */
using UnityEngine;


public class GameManager : MonoBehaviour
{
    public AudioSource theMusic;
    public bool startPlaying;
    public static GameManager instance;
    public int scorePerNote = 100;
    public int currentScore;


    public int currentMultiplier;
    public int multiplierTracker;
    public int[] multiplierThresholds;


    // Start is called before the first frame update
    void Start()
    {
        // NoteObject reaches this object through instance, so it must be set before any note
        // reports a hit or miss.
        instance = this;
        currentMultiplier = 1;
        multiplierTracker = 0;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!startPlaying)
        {
            if (Input.anyKeyDown)
            {
                startPlaying = true;
                theMusic.Play();
            }
        }
    }

    public void NoteHit()
    {
        Debug.Log("Hit On Time");

        if (currentMultiplier - 1 < multiplierThresholds.Length)
        {
            multiplierTracker++;

            // multiplierThresholds[m-1] is the hits needed at multiplier m; with {4, 8} the fourth
            // hit raises x1 to x2 before scoring and earns 200, and past the array's length the
            // multiplier stops growing.
            if (multiplierThresholds[currentMultiplier - 1] <= multiplierTracker)
            {
                multiplierTracker = 0;
                currentMultiplier++;
            }
        }

        currentScore += scorePerNote * currentMultiplier;
    }

    public void NoteMissed()
    {
        Debug.Log("Missed Note");
        currentMultiplier = 1;
        multiplierTracker = 0;
    }
}
