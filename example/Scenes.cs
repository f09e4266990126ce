/*
 * Builds the four scenes the game moves through as layout actions registered with the engine, and
 * describes what a player would see and hear on a given frame. Start registers each layout under
 * its scene name and loads the first one; the engine runs a layout whenever its scene loads, after
 * it has removed the previous scene's objects. Layouts make objects with Ui and Place and wire the
 * scripts' private serialized fields through Set. Status and Seen only read the engine's object
 * list, the active scene and a few script fields, so they can be called between frames without
 * changing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does Unity's part: the four scenes that the scripts load, laid out in code as the scene files
// would be, and what a player would see and hear of them.
public static class Scenes
{
    public static void Start(string first = "TitleScreen")
    {
        // Register overwrites by name, so calling Start again re-registers the same four layouts.
        // Engine.Start then drops every object, including those kept across loads, and the chosen
        // layout runs before Start returns, ahead of any frame.
        Engine.Register("TitleScreen", TitleScreen);
        Engine.Register("SongSelect", SongSelect);
        Engine.Register("DifficultySelect", DifficultySelect);
        Engine.Register("Gameplay", Gameplay);
        Engine.Start(first);
    }

    static GameObject Place(GameObject placed, float x, float y)
    {
        // This sets the world position, so for an object with a parent the stored local position
        // is worked back through the parent's position and scale.
        placed.transform.position = new Vector3(x, y, 0);
        return placed;
    }

    static GameObject Ui(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var ui = new GameObject(name);
        // Attach swaps the RectTransform into the Transform's slot and carries its position and
        // links over; Status counts only objects with a RectTransform as on screen.
        ui.AddComponent<RectTransform>();
        // The parent is set before Place so that x and y end up as world coordinates. With no
        // parent, the object becomes a root, and a root is removed on the next scene load unless
        // it is kept.
        ui.transform.SetParent(parent?.transform);
        return Place(ui, x, y);
    }

    // As Unity's serializer does, private [SerializeField] fields included.
    static void Set(object component, string field, object value)
    {
        // GetField returns null when no private instance field has this exact name, and the call
        // then throws a NullReferenceException, so each name must match the script's field.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static void TitleScreen()
    {
        var music = new GameObject("BGM");
        music.AddComponent<BGM>();
        var source = music.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("title_bgm_loop");
        source.volume = 0.5f;
        // The music starts while the scene is laid out, so the first frame already reports
        // title_bgm_loop playing at 0.50.
        source.Play();

        var page = Ui("TitleScreenCanvas");
        var loading = Ui("LoadingScreen");
        var bar = Ui("bar", loading);
        bar.AddComponent<Animation>();
        // AddComponent runs the script's Awake at once, before the Set calls below, so only its
        // Start (on the first step) and later methods see these references.
        var title = new GameObject("TitleScreen").AddComponent<titlescreenscript>();
        Set(title, "TitleScreenCanvas", page);
        Set(title, "TutorialScreen", Ui("TutorialScreen"));
        Set(title, "LoadingScreen", loading);
        Set(title, "PressEnter", Ui("PressEnter", page));
        Set(title, "KeybindsButton", Ui("KeybindsButton", page));
        Set(title, "TutorialButton", Ui("TutorialButton", page));
        Set(title, "bar", bar);
        // Seen adds this object's turn in degrees, worked out from its rotation.
        Ui("logo").AddComponent<logo_>();
    }

    static void SongSelect()
    {
        var panel = Ui("Panel", Ui("Canvas"));
        panel.AddComponent<SongScroll>();
        for (int i = 0; i < 3; i++)
        {
            // i = 0, 1, 2 gives y = 210, 0 and -210, the three rows the song wheel starts with.
            var slot = Ui("songSlot", panel, 0, 210 - 210 * i);
            slot.AddComponent<SlotAnimation>();
            slot.AddComponent<Image>();
        }
        // Status and the tests find this object by name, and they still find it after
        // DifficultySelect has loaded.
        new GameObject("SongInfoHandler").AddComponent<SongChoice>();
        new GameObject("SongEnter").AddComponent<SongEnter>();
        new GameObject("SongReturn").AddComponent<SongReturn>();
    }

    static void DifficultySelect()
    {
        var select = new GameObject("DiffSelect").AddComponent<diffselect>();
        foreach (var difficulty in new[] { "Easy", "Medium", "Hard" })
        {
            // Each difficulty gets a plain object and a highlighted "…Selected" object, e.g. Easy
            // and EasySelected.
            Set(select, difficulty, Ui(difficulty));
            Set(select, difficulty + "Selected", Ui(difficulty + "Selected"));
        }
        new GameObject("DiffEnter").AddComponent<DiffEnter>();
        new GameObject("DiffReturn").AddComponent<DiffReturn>();
    }

    static void Gameplay()
    {
        var music = new GameObject("Music");
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.theMusic = music.AddComponent<AudioSource>();
        // As GameManager's comment gives them.
        manager.multiplierThresholds = new[] { 4, 8 };
        // PlaySong is added last, so its Awake, which runs inside AddComponent, comes after the
        // GameManager already holds its music source and thresholds.
        music.AddComponent<PlaySong>();

        var canvas = Ui("Canvas");
        var lanes = new[] { ("Left", KeyCode.LeftArrow), ("Down", KeyCode.DownArrow), ("Up", KeyCode.UpArrow), ("Right", KeyCode.RightArrow) };
        for (int i = 0; i < lanes.Length; i++)
        {
            var (lane, key) = lanes[i];
            // The lanes go from left to right at x = -300, -100, 100 and 300.
            float x = 200 * i - 300;
            // A note crosses the 500 units to its lane's end in 500 frames but stops at 450, at scale
            // 4.5, inside the Activator: it enters it about 50 frames before and leaves it when it
            // goes, 2 s after turning to the miss sprite.
            var end = Place(new GameObject(lane), x, -250);
            // The Activator is tagged so that the scripts can recognise it. Its radius-10 collider
            // sits 50 units above the lane's end at y = -250, and the notes start at y = 250.
            Place(new GameObject("Activator") { tag = "Activator" }, x, -200).AddComponent<CircleCollider2D>().radius = 10;
            var note = Ui(lane + "Note", null, x, 250);
            note.AddComponent<Image>();
            note.AddComponent<NoteObject>().keyToPress = key;
            note.AddComponent<CircleCollider2D>().radius = 10;
            // The template is switched off, so its collider is left out of the trigger checks and
            // only the clones the spawner makes can move or be hit.
            note.SetActive(false);
            var spawner = new GameObject(lane + "Spawner").AddComponent<appearandanimate>();
            spawner.NoteSprite = note;
            spawner.NoteParent = canvas.transform;
            spawner.destination = end.transform;
        }
    }

    /// <summary>
    /// Gives a line such as "frame 1 | TitleScreen | seen: … | playing title_bgm_loop at 0.50".
    /// Each further part is added only when its object exists in the current scene.
    /// </summary>
    public static string Status(int frame)
    {
        var parts = new List<string> { "frame " + frame, SceneManager.GetActiveScene().name };
        // An object counts as seen when it and all its parents are active and it carries a
        // RectTransform.
        var seen = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<RectTransform>() != null);
        parts.Add("seen: " + string.Join(" ", seen.Select(Seen)));
        foreach (var source in Engine.Objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying))
        {
            parts.Add($"playing {source.clip?.name} at {source.volume:0.00}");
        }
        if (GameObject.Find("Panel")?.GetComponent<SongScroll>().scroll_list is GameObject[] slots)
        {
            // This reads whichever slot is third in the scroll list, as the list stands now.
            parts.Add("centred song " + slots[2].GetComponent<SlotAnimation>().songIndex);
        }
        if (GameObject.Find("SongInfoHandler") is GameObject handler)
        {
            parts.Add("chosen song " + handler.GetComponent<SongChoice>().selected_song);
        }
        if (GameManager.instance != null)
        {
            parts.Add($"score {GameManager.instance.currentScore} x{GameManager.instance.currentMultiplier}");
        }
        return string.Join(" | ", parts);
    }

    static string Seen(GameObject shown)
    {
        var text = shown.name;
        if (shown.GetComponent<Image>()?.sprite is Sprite sprite)
        {
            text += ":" + sprite.name;
        }
        if (shown.GetComponent<Animation>()?.isPlaying == true)
        {
            text += "(playing)";
        }
        if (shown.GetComponent<logo_>() != null)
        {
            var turn = shown.transform.localRotation;
            // For a turn about z, the quaternion's z and w are sin(θ/2) and cos(θ/2), so
            // 2·atan2(z, w) gives θ back. For example, Euler(0, 0, 90) gives z = w ≈ 0.707, which
            // prints as 90.0deg.
            text += $"({2 * MathF.Atan2(turn.z, turn.w) * 180 / MathF.PI:0.0}deg)";
        }
        if (shown.GetComponent<notemotion>() != null)
        {
            // Notes grow as they fly, and the x scale stands for their size.
            text += $"@{shown.transform.localScale.x:0.00}";
        }
        return text;
    }
}
