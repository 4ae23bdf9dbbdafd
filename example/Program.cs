// The host's part, in place of Unity's player and the game's scene files: builds each level's
// scene, runs frames, and delivers the triggers and button clicks typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host keeps no scene state of its own: the objects, the timers and the time all live in the
/// engine's static lists and in SceneManager. Any use of Host runs the static constructor first, so
/// Build is already hooked before Start's first LoadScene.
/// </summary>
public static class Host
{
    // A binary fraction of a second, so frame times add up exactly to the scripts' delays.
    public const float FrameTime = 1f / 64;
    /// <summary>
    /// Seconds given to gameplay's timeremining on every scene build, so a Restart counts down from
    /// the full 300 again.
    /// </summary>
    public const float TimeLimit = 300;

    /// <summary>
    /// Maps a build index to its level script type. Indices 7 to 9 are absent, so loading one of
    /// them gives an empty scene with an empty name.
    /// </summary>
    static readonly Dictionary<int, Type> levels = new Dictionary<int, Type>
    {
        [1] = typeof(level1), [2] = typeof(lavel2), [3] = typeof(Level3), [4] = typeof(Level4),
        [5] = typeof(Level5), [6] = typeof(level6), [10] = typeof(level10),
    };
    /// <summary>
    /// The order sets the canvas_items indices that onclick_level_canvas_button takes: 0 is play, 2
    /// is pause and 5 is cutscene.
    /// </summary>
    static readonly string[] panels = { "play", "clear", "pause", "failed", "intro", "cutscene" };

    // Once a process: the build's scene names, and the scene building on each load.
    static Host()
    {
        // Builds eleven names, for indices 0 to 10. Index 0 is "menu", an index with a script
        // takes the type's name (6 gives "level6"), and 7 gives "". LoadScene(string) therefore
        // resolves "Level4" to 4.
        SceneManager.scenesInBuild = Enumerable.Range(0, 11)
            .Select(i => i == 0 ? "menu" : levels.TryGetValue(i, out Type t) ? t.Name : "").ToArray();
        // Every load is rebuilt here, including the loads the scripts start themselves, such as
        // Restart, Next and back_to_menu.
        SceneManager.sceneLoaded += Build;
    }

    public static void Main(string[] args)
    {
        if (args.Length == 0 || !int.TryParse(args[0], out int level))
        {
            Console.WriteLine("usage: dotnet run --project example -- LEVEL [CHARACTER]");
            return;
        }
        // The character defaults to 0 when none is given.
        Start(level, args.Length > 1 ? int.Parse(args[1]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    // The character menu's choice is saved, then the level loads and its first frame runs.
    public static void Start(int level, int character)
    {
        // Saved before the load so the value is already in PlayerPrefs when the new scene's
        // scripts run.
        PlayerPrefs.SetInt("player_select", character);
        SceneManager.LoadScene(level);
        // A single frame runs Start on every new script and then Update, so the state printed is
        // the state after that first frame.
        Engine.Frame(FrameTime);
        Print();
    }

    // The scene the scripts expect; the menu, and any index with no level script, is empty.
    static void Build(Scene scene, LoadSceneMode mode)
    {
        // The menu and any unlisted index stay empty, so Print finds no gameplay and prints "-".
        if (!levels.TryGetValue(scene.buildIndex, out Type level))
            return;
        // Created first, because AddComponent runs Awake at once and sets Instance before any
        // level script exists.
        new GameObject("AdsCallerManager").AddComponent<AdsCallerManager>();
        var gameObject = new GameObject("gameplay");
        // AddComponent runs gameplay's Awake before the fields below are set. Those fields are all
        // filled before the first Frame calls Start.
        var gp = gameObject.AddComponent<gameplay>();
        gp.source = gameObject.AddComponent<AudioSource>();
        gp.sound = new AudioClip { name = "click" };
        // All panels start hidden.
        gp.canvas_items = panels.Select(p => Prop(p)).ToArray();
        gp.taskOpenButton = Prop("taskOpenButton", true);
        gp.taskCloseButton = Prop("taskCloseButton");
        gp.timeremains = new GameObject("timeremains").AddComponent<Text>();
        gp.timeremining = TimeLimit;
        gp.WayPoint = Prop("WayPoint", true);
        gp.new_camera = Prop("new_camera", true);
        // The main camera starts disabled.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().enabled = false;

        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        var animation = player.AddComponent<Animation>();
        // The level script's Awake runs here, before the loop below fills its fields.
        var script = player.AddComponent(level);
        // Public fields are wired by type. A gameplay field shares gp. Each GameObject field gets
        // a hidden object of the field's name, except playscreen, which is shown. Each
        // AnimationClip field is registered on the Player's Animation under the field's name, so
        // CrossFade by that name, for example "sit", plays it.
        foreach (FieldInfo field in level.GetFields())
        {
            if (field.FieldType == typeof(gameplay))
                field.SetValue(script, gp);
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Prop(field.Name, field.Name == "playscreen"));
            else if (field.FieldType == typeof(AnimationClip))
                field.SetValue(script, Clip(animation, field.Name));
        }

        // Two of each, indexed like player_select.
        gp.CharSelArray = new GameObject[2];
        gp.joystickArray = new GameObject[2];
        gp.students = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var character = gp.CharSelArray[i] = new GameObject("character" + i);
            character.transform.parent = player.transform;
            var model = character.AddComponent<Animation>();
            Clip(model, "walking");
            Clip(model, "idle");
            // Each character's own AudioSource is its footsteps sound, which Print reports as on
            // or off.
            character.AddComponent<CharacterAnimation>().Stepssound = character.AddComponent<AudioSource>();
            gp.joystickArray[i] = Prop("joystick" + i, true);
            gp.students[i] = Prop("student" + i, true);
        }
        gp.joystick1 = gp.joystickArray[0];
        gp.joystick2 = gp.joystickArray[1];

        // Tagged so that "enter roll" and "enter roll1" can find them.
        foreach (string zone in new[] { "roll", "roll1" })
            new GameObject(zone) { tag = zone }.AddComponent<Collider>();
        if (level == typeof(level6))
            new GameObject("body_off") { tag = "body_off" }.AddComponent<SkinnedMeshRenderer>();
    }

    /// <summary>
    /// Hidden unless asked for. Any name containing "camera" gets a Camera, so Print's camera line
    /// lists it while it is active and enabled.
    /// </summary>
    static GameObject Prop(string name, bool shown = false)
    {
        var prop = new GameObject(name);
        prop.SetActive(shown);
        if (name.Contains("camera"))
            prop.AddComponent<Camera>();
        return prop;
    }

    static AnimationClip Clip(Animation animation, string name)
    {
        var clip = new AnimationClip { name = name };
        animation.AddClip(clip, name);
        return clip;
    }

    // One command: wait SECONDS, enter TAG, or click OBJECT METHOD [INT]; then what a player sees.
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Seconds are rounded to whole frames. For example, "wait 2.5" runs 160 frames of 1/64
            // s, and 0.01 rounds 0.64 up to one frame.
            for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
                Engine.Frame(FrameTime);
        }
        else if (words[0] == "enter" && words.Length == 2)
        {
            // Only active objects are found, so a hidden zone gets the message.
            GameObject player = GameObject.FindWithTag("Player"), zone = GameObject.FindWithTag(words[1]);
            if (player == null || zone == null)
            {
                Console.WriteLine($"no active zone tagged {words[1]}");
                return;
            }
            player.SendMessage("OnTriggerStay", zone.GetComponent<Collider>());
            Engine.Frame(FrameTime);
        }
        else if (words[0] == "click" && (words.Length == 3 || words.Length == 4 && int.TryParse(words[3], out _)))
        {
            GameObject target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine($"no active object named {words[1]}");
                return;
            }
            // SendMessage would also reach non-public methods; this check limits clicks to public
            // ones.
            if (!target.GetComponents<MonoBehaviour>().Any(s => s.GetType().GetMethod(words[2]) != null))
            {
                Console.WriteLine($"{words[1]} has no public method {words[2]}");
                return;
            }
            // Call passes the argument only to a method that takes parameters, so the null is
            // ignored for methods with none.
            target.SendMessage(words[2], words.Length == 4 ? int.Parse(words[3]) : null);
            Engine.Frame(FrameTime);
        }
        else
        {
            Console.WriteLine($"unknown command: {line}");
            return;
        }
        // Reached only after a recognised command that found its target.
        Print();
    }

    static void Print()
    {
        var gp = UnityEngine.Object.FindObjectOfType<gameplay>();
        // Each active panel is listed with its index, for example "2 pause".
        string panel = gp == null ? "-" : string.Join(" ", gp.canvas_items.Where(p => p.activeSelf).Select(p => Array.IndexOf(gp.canvas_items, p) + " " + p.name));
        Console.WriteLine($"time {Time.time:0.00}  timer {gp?.timeremains.text ?? "-"}  scale {Time.timeScale}  panel {panel}  scene {SceneManager.GetActiveScene().buildIndex}");
        Console.WriteLine("active: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<GameObject>().Select(o => o.name)));
        Console.WriteLine("camera: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled).Select(c => c.gameObject.name)));
        // For each active Animation, this gives its playing state or "none". Footsteps are added
        // only where the same object has an AudioSource, as the characters do.
        Console.WriteLine("animation: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Animation>().Select(a =>
            a.gameObject.name + " " + (a.Cast<AnimationState>().FirstOrDefault(s => a.IsPlaying(s.name))?.name ?? "none")
            + (a.GetComponent<AudioSource>() is AudioSource steps ? (steps.enabled ? " (footsteps on)" : " (footsteps off)") : ""))));
        // Only keys that have been set are listed.
        Console.WriteLine("prefs: " + string.Join(", ", new[] { "player_select", "Lock", "chance" }.Where(PlayerPrefs.HasKey).Select(k => $"{k}={PlayerPrefs.GetInt(k)}")));
    }
}
