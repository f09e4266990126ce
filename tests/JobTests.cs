/*
 * Plays the game through the engine frame by frame, as a player would, and checks what is shown,
 * heard and scored. Begin lays out a scene and runs one frame so that the Start methods have run.
 * Press releases the held keys first, so its key counts as newly pressed; Run holds the same keys
 * for every frame, so a key held over from a Press is not pressed again. At the fixed 1/60 s per
 * step, 60 frames make one second. The tests share the engine's static state, which is why the
 * assembly attribute turns off parallel runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    static bool Shown(string name) => GameObject.Find(name) != null;

    static void Begin(string scene)
    {
        Scenes.Start(scene);
        Engine.Step();
    }

    static void Press(KeyCode key)
    {
        Engine.ReleaseKeys();
        Engine.Step(key);
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(keys);
        }
    }

    [Fact]
    public void TitleScreenShowsTutorialAndLoadsSongSelect()
    {
        Begin("TitleScreen");
        Press(KeyCode.H);
        Assert.True(Shown("TutorialScreen") && !Shown("TitleScreenCanvas"));
        // The tutorial is open, so Return does not start loading.
        Press(KeyCode.Return);
        Assert.False(Shown("LoadingScreen"));
        Press(KeyCode.Escape);
        Assert.True(!Shown("TutorialScreen") && Shown("TitleScreenCanvas"));

        var logo = GameObject.Find("logo").transform;
        var turn = logo.localRotation.z;
        Press(KeyCode.Return);
        Assert.True(Shown("LoadingScreen") && !Shown("PressEnter") && !Shown("KeybindsButton") && !Shown("TutorialButton"));
        Assert.True(GameObject.Find("bar").GetComponent<Animation>().isPlaying);
        // The scene changes between 196 and 205 frames after the Return, and the logo's turn keeps
        // changing while it loads.
        Run(195);
        Assert.Equal("TitleScreen", Scene);
        Assert.NotEqual(turn, logo.localRotation.z);
        Run(10);
        Assert.Equal("SongSelect", Scene);
    }

    static (string, float) Heard()
    {
        // Single throws unless exactly one source is playing, so every call also checks that only
        // one track is heard.
        var source = Engine.Objects.Select(o => o.GetComponent<AudioSource>()).Single(s => s != null && s.isPlaying);
        return (source.clip.name, source.volume);
    }

    [Fact]
    public void MenuMusicFollowsTheScenesAndTheCentredSong()
    {
        Begin("TitleScreen");
        var player = GameObject.Find("BGM");
        Assert.Equal(("title_bgm_loop", 0.5f), Heard());
        Press(KeyCode.Return);
        Run(210);
        var (clip, volume) = Heard();
        // song2 is the centred song at first. Its volume rises over these ten frames, so the
        // preview is fading in.
        Run(10);
        Assert.Equal("song2_preview", clip);
        Assert.True(Heard().Item2 > volume);

        // The previous Run held no keys, so this counts as a press. The preview drops to silence,
        // and 30 frames later the next one plays at 0.1–0.2.
        Engine.Step(KeyCode.DownArrow);
        Assert.Equal(0f, Heard().Item2);
        Run(30);
        Assert.Equal("song0_preview", Heard().Item1);
        Assert.InRange(Heard().Item2, 0.1f, 0.2f);

        Press(KeyCode.Escape);
        Run(2);
        Assert.Equal(("title_bgm_loop", 0.5f), Heard());
        // The title music comes back from the same BGM object, kept across the loads, and no
        // second one is made.
        Assert.Same(player, Assert.Single(Engine.Objects, o => o.GetComponent<BGM>() != null));

        Press(KeyCode.Return);
        Run(205);
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        Run(2);
        // Entering Gameplay removes the menu music object.
        Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<BGM>() != null);
    }

    static (int, string, int)[] Slots()
    {
        var slots = GameObject.Find("Panel").transform;
        return Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i).gameObject)
            .Select(s => (s.GetComponent<SlotAnimation>().songIndex, s.GetComponent<Image>().sprite.name, (int)MathF.Round(s.transform.localPosition.y)))
            .OrderByDescending(s => s.Item3).ToArray();
    }

    [Fact]
    public void SongWheelSlidesAndWrapsTheSongs()
    {
        Begin("SongSelect");
        Assert.Equal(new[] { (1, "1", 210), (2, "2", 0), (0, "0", -210) }, Slots());
        Press(KeyCode.DownArrow);
        // The Down key stays held for these frames, so the wheel moves only once.
        Run(10, KeyCode.DownArrow);
        Run(20);
        Assert.Equal(new[] { (2, "2", 210), (0, "0", 0), (1, "1", -210) }, Slots());
        Press(KeyCode.UpArrow);
        Run(30);
        Press(KeyCode.UpArrow);
        Run(30);
        // Each Up moves the wheel back one song: 2,0,1 becomes 1,2,0 and then 0,1,2, wrapping
        // around the three songs.
        Assert.Equal(new[] { (0, "0", 210), (1, "1", 0), (2, "2", -210) }, Slots());
    }

    [Fact]
    public void ChoosingASongKeepsItForDifficultySelect()
    {
        Begin("SongSelect");
        Press(KeyCode.DownArrow);
        Run(30);
        Press(KeyCode.Return);
        Assert.Equal("DifficultySelect", Scene);
        Engine.Step();
        // One Down centres song 0, as in the wheel test, and that choice is still held once
        // DifficultySelect is running.
        Assert.Equal(0, GameObject.Find("SongInfoHandler").GetComponent<SongChoice>().selected_song);

        Begin("SongSelect");
        Press(KeyCode.Escape);
        Assert.Equal("TitleScreen", Scene);
    }

    static string Highlighted()
    {
        var difficulties = new[] { "Easy", "Medium", "Hard" };
        // For each difficulty, exactly one of the plain or highlighted object is active, and
        // exactly one highlighted object is active in all.
        Assert.All(difficulties, d => Assert.NotEqual(Shown(d), Shown(d + "Selected")));
        return Assert.Single(difficulties, d => Shown(d + "Selected"));
    }

    [Fact]
    public void DifficultySelectMovesOneHighlightAndWraps()
    {
        Begin("DifficultySelect");
        Assert.Equal("Easy", Highlighted());
        Press(KeyCode.UpArrow);
        // Up from Easy wraps around to Hard, and Down from Hard wraps back to Easy.
        Assert.Equal("Hard", Highlighted());
        Press(KeyCode.DownArrow);
        Assert.Equal("Easy", Highlighted());
        Press(KeyCode.DownArrow);
        Assert.Equal("Medium", Highlighted());
        Press(KeyCode.Return);
        Assert.Equal("Gameplay", Scene);

        Begin("DifficultySelect");
        Press(KeyCode.Escape);
        Assert.Equal("SongSelect", Scene);
    }

    [Fact]
    public void GameplayPlaysTheChosenSong()
    {
        Begin("SongSelect");
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        Engine.Step();
        // With no wheel move, song 2 is chosen, and it is playing at full volume one frame after
        // Gameplay loads.
        Assert.Equal(("song2", 1f), Heard());
        Assert.False(GameManager.instance.startPlaying);
        Press(KeyCode.LeftArrow);
        // The song counts as started only once a lane key is pressed.
        Assert.True(GameManager.instance.startPlaying);
    }

    /// <summary>
    /// The inactive lane templates fail activeInHierarchy, so only flying notes are returned.
    /// </summary>
    static GameObject[] Notes() => Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<notemotion>() != null).ToArray();

    static void BeginGameplay()
    {
        Begin("SongSelect");
        Press(KeyCode.Return);
        Press(KeyCode.Return);
    }

    [Fact]
    public void ChartNotesFlyToTheirLanesAndGoAfterTheMissSprite()
    {
        BeginGameplay();
        Run(55);
        Assert.Empty(Notes());
        Run(10);
        // The first note appears between 56 and 65 frames in; the Down note follows within the
        // next 30 frames.
        var note = Assert.Single(Notes());
        Assert.Equal("LeftNote(Clone)", note.name);
        Run(30);
        Assert.Equal(new[] { "LeftNote(Clone)", "DownNote(Clone)" }, Notes().Select(n => n.name));

        var (y, scale) = (note.transform.position.y, note.transform.localScale.x);
        Run(400);
        Assert.True(note.transform.position.y < y && note.transform.localScale.x > scale);
        Assert.Null(note.GetComponent<Image>().sprite);
        Run(20);
        Assert.Equal("miss", note.GetComponent<Image>().sprite.name);
        // The note stops at scale 4.5 and shows the miss sprite.
        Assert.InRange(note.transform.localScale.x, 4.5f, 4.52f);
        Run(110);
        Assert.True(note != null);
        Run(10);
        // Object's == treats a destroyed object as null. The note goes between 110 and 120 frames
        // after this point, in line with the two-second delay.
        Assert.True(note == null);
    }

    [Fact]
    public void LaneKeysHitNotesInTheActivatorAndANoteLetThroughResetsTheMultiplier()
    {
        BeginGameplay();
        Run(470);
        var manager = GameManager.instance;
        var left = Notes()[0];
        Press(KeyCode.DownArrow);
        // Down hits nothing, since the note in the Activator belongs to the Left lane.
        Assert.Equal(0, manager.currentScore);
        Press(KeyCode.LeftArrow);
        Assert.Equal(100, manager.currentScore);
        Assert.False(left.activeSelf);

        Run(70);
        Press(KeyCode.DownArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.RightArrow);
        // Three hits at x1 give 300, and the fourth steps the multiplier to x2 and adds 200,
        // giving 500.
        Assert.Equal((500, 2), (manager.currentScore, manager.currentMultiplier));
        Run(220);
        // A note that passes without a hit keeps the score but sets the multiplier back to x1.
        Assert.Equal((500, 1), (manager.currentScore, manager.currentMultiplier));
    }
}
