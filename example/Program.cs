// The start: does the engine's part for the game's scripts. It lays out the first scene (or the scene named
// by the first argument), then runs the frame loop on commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Game time moves forward in this class only through EngineLoop.Step and EngineLoop.Run, which
/// each command calls after setting up its input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        EngineLoop.Reset();
        Scenes.Start(args.Length > 0 ? args[0] : Scenes.FirstScene);
        // One frame is stepped before any command is read, so the scene's first frame has run
        // before input is applied.
        EngineLoop.Step(EngineLoop.FrameTime);
        bool any = false;
        string line;
        // Reading stops at the end of input, on quit, or once EngineLoop reports a quit request.
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting on single spaces with empty entries dropped collapses runs of spaces, so "
            // key   a " gives the words key and a.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines are skipped and do not count as input for the idle run below.
            if (words.Length == 0) continue;
            any = true;
            try
            {
                if (!Command(words)) break;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + line + " (" + e.Message + ")");
            }
        }
        // With no command at all, the scene runs on its own for 3 seconds before quitting.
        if (!any) EngineLoop.Run(3f);
        Application.Quit();
        return 0;
    }

    /// <summary>
    /// Runs one command and returns false only for quit, which ends the read loop.
    /// </summary>
    private static bool Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                EngineLoop.Run(Seconds(words[1]));
                break;
            // The key is down for exactly one stepped frame. Names are parsed case-insensitively,
            // so "key space" gives KeyCode.Space.
            case "key":
                Input.PressKey(Key(words[1]));
                EngineLoop.Step(EngineLoop.FrameTime);
                Input.ReleaseKey(Key(words[1]));
                break;
            case "hold":
                Input.PressKey(Key(words[1]));
                EngineLoop.Run(Seconds(words[2]));
                Input.ReleaseKey(Key(words[1]));
                break;
            case "mouse":
                // Coordinates go through the same invariant float parse as times, so "10.5" reads
                // the same in any locale.
                Input.mousePosition = new Vector3(Seconds(words[1]), Seconds(words[2]), 0f);
                EngineLoop.Step(EngineLoop.FrameTime);
                break;
            case "touch":
                // Arguments are from x, from y, to x, to y, then the seconds held.
                Touch(new Vector2(Seconds(words[1]), Seconds(words[2])), new Vector2(Seconds(words[3]), Seconds(words[4])), Seconds(words[5]));
                break;
            case "click":
                // The words after the command are joined back with single spaces to form the path,
                // so names with spaces work, as in "click UI Root/Start Button".
                Tap(Join(words, 1, words.Length), 0f);
                break;
            case "press":
                // The last word is the hold time and the words before it are the path, so "press
                // Shop/Buy 2" holds Shop/Buy for 2 seconds.
                Tap(Join(words, 1, words.Length - 1), Seconds(words[words.Length - 1]));
                break;
            case "drag":
                Drag(words);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("? unknown command: " + words[0] + " (wait, key, hold, mouse, touch, click, press, drag, show, quit)");
                break;
        }
        return true;
    }

    // One finger: down at one point, moved to another in the next frame, held still there while time passes, lifted.
    public static void Touch(Vector2 from, Vector2 to, float seconds)
    {
        // Each phase is set before the frame that should see it. The Moved frame carries
        // deltaPosition = to - from, so (100,200) to (160,200) gives (60,0).
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 0, phase = TouchPhase.Began, position = from } };
        EngineLoop.Step(EngineLoop.FrameTime);
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 0, phase = TouchPhase.Moved, position = to, deltaPosition = to - from } };
        EngineLoop.Step(EngineLoop.FrameTime);
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 0, phase = TouchPhase.Stationary, position = to } };
        EngineLoop.Run(seconds);
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 0, phase = TouchPhase.Ended, position = to } };
        EngineLoop.Step(EngineLoop.FrameTime);
        // Clearing touches after the Ended frame keeps later frames from seeing the lifted finger
        // again.
        Input.touches = null;
    }

    // A tap: pressed in one frame, held for the time given, released in a later frame.
    private static void Tap(string path, float seconds)
    {
        GameObject target = Find(path);
        // When the press finds nothing, the release is skipped as well.
        if (!UICamera.Press(target))
        {
            Console.WriteLine("? nothing on screen at " + path);
            return;
        }
        // Stepping a frame right after the press lets the game see the button down before the held
        // time and the release.
        EngineLoop.Step(EngineLoop.FrameTime);
        EngineLoop.Run(seconds);
        UICamera.Release(target);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    // Both paths may hold spaces: the first split at which both name an object on screen.
    private static void Drag(string[] words)
    {
        // Each split i tries words 1..i-1 as the source and i..end as the target. For "drag
        // Bag/Slot 1 Bar/Slot 2", i=3 gives "Bag/Slot 1" and "Bar/Slot 2". With fewer than three
        // words the loop never runs.
        for (int i = 2; i < words.Length; i++)
        {
            GameObject from = Find(Join(words, 1, i)), to = Find(Join(words, i, words.Length));
            if (from != null && to != null && UICamera.Drag(from, to))
            {
                // Only one frame is stepped after a successful drag.
                EngineLoop.Step(EngineLoop.FrameTime);
                return;
            }
        }
        Console.WriteLine("? nothing on screen at " + Join(words, 1, words.Length));
    }

    private static string Join(string[] words, int from, int to)
    {
        // Joins words from index from up to, but not including, to; when from equals to the result
        // is empty.
        return string.Join(" ", words, from, to - from);
    }

    // The object at a hierarchy path as show prints it: a name that repeats among its siblings carries #N.
    private static GameObject Find(string path)
    {
        // Without '#', Unity's GameObject.Find resolves the path. With '#', every Transform is
        // tried and the names are matched from the last one upward through the parents.
        if (!path.Contains('#')) return GameObject.Find(path);
        string[] names = path.Trim('/').Split('/');
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            // The first matching Transform wins. The path need not start at a root, so
            // "Bag/Slot#1" matches that slot under any object named Bag.
            if (Matches(t, names, names.Length - 1)) return t.gameObject;
        }
        return null;
    }

    private static bool Matches(Transform t, string[] names, int i)
    {
        // Names from index i down to 0 must equal those of t and its ancestors in turn. Reaching i
        // < 0 means every name matched, and a missing parent before that fails the match.
        return i < 0 || t != null && Name(t) == names[i] && Matches(t.parent, names, i - 1);
    }

    /// <summary>
    /// Siblings are the parent's active children in hierarchy order, or, for a root object, all
    /// roots that FindObjectsOfType returns. The 0-based index counts only same-named siblings:
    /// children Slot, Icon, Slot give Slot#0, Icon, Slot#1, and a unique name gets no suffix.
    /// </summary>
    private static string Name(Transform t)
    {
        var siblings = new System.Collections.Generic.List<Transform>();
        if (t.parent == null) siblings.AddRange(Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), r => r.parent == null));
        else foreach (Transform child in t.parent) if (child.gameObject.activeInHierarchy) siblings.Add(child);
        var same = siblings.FindAll(s => s.name == t.name);
        return same.Count > 1 ? t.name + "#" + same.IndexOf(t) : t.name;
    }

    private static float Seconds(string text)
    {
        // Invariant culture always reads '.' as the decimal point; a bad number throws
        // FormatException, which Main reports.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static KeyCode Key(string name)
    {
        // An unknown name throws ArgumentException, which Main reports.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>
    /// Prints a snapshot of the current frame without stepping time.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + ", " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s, "
                          + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " window"));
        FpsControls player = UnityEngine.Object.FindObjectOfType<FpsControls>();
        if (player != null)
        {
            // localEulerAngles.x lies in 0..360. Values above 180 are shifted down by 360, so 350
            // prints as -10 and 30 prints as 30 down.
            float pitch = player.CameraPivot.localEulerAngles.x;
            Console.WriteLine("  player at " + player.transform.position + ", yaw " + player.transform.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture)
                              + ", pitch " + (pitch > 180f ? pitch - 360f : pitch).ToString("F0", CultureInfo.InvariantCulture) + " down");
        }
        foreach (Assets.Scripts.Models.OpponentViewController opponent in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Models.OpponentViewController>())
        {
            Console.WriteLine("  opponent " + opponent.name + " at " + opponent.transform.position);
        }
        ShowWorld();
        foreach (Assets.Scripts.UI.UIView view in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.UI.UIView>())
        {
            if (view.IsShowing) Console.WriteLine("  view " + view.name);
        }
        foreach (Assets.Scripts.UI.MainMenuControllers.UiMenuPanel panel in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.UI.MainMenuControllers.UiMenuPanel>())
        {
            Console.WriteLine("  panel " + panel.name);
        }
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            // Paths come from Path in the same #N form that Find reads, so a printed path can be
            // given back to click or press.
            if (label.enabled && label.text.Length > 0) Console.WriteLine("  " + Path(label.transform) + ": " + label.text);
        }
    }

    /// <summary>
    /// How many entries of AudioSource.allPlayed earlier shows already printed; each show prints
    /// only the newer ones.
    /// </summary>
    private static int SoundsShown;
    /// <summary>
    /// For each analytics object, how many Logged entries were printed; an object seen for the
    /// first time starts at 0.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<GoogleAnalyticsV3, int> LoggedShown = new System.Collections.Generic.Dictionary<GoogleAnalyticsV3, int>();

    // What a screen shows of the world: the clock, the light and weather, the creatures, what is built and placed, what was logged, the sounds.
    private static void ShowWorld()
    {
        WorldController world = UnityEngine.Object.FindObjectOfType<WorldController>();
        if (world != null)
        {
            // Hours and minutes are padded to two digits, so 7 and 5 print as 07:05. The day count
            // is 0 when PlayerPrefs has no such key.
            Console.WriteLine("  time " + world.Hours.ToString("00") + ":" + world.Minutes.ToString("00") + ", day " + PlayerPrefs.GetInt("AmountDaysOnIslands", 0));
        }
        var sky = UnityEngine.Object.FindObjectOfType<Assets.Scripts.Controllers.World.DayTimeController>();
        // The light line is always printed; sun, sky time and weather are added only when the
        // day-time controller and that part exist.
        Console.WriteLine("  light: ambient " + F(RenderSettings.ambientIntensity) + (sky != null && sky.Sun != null ? ", sun " + F(sky.Sun.intensity) : "")
                          + (sky != null && sky.SkyController != null ? ", sky at " + F(sky.SkyController.Cycle.TimeOfDay) + " h" : "")
                          + (sky != null && sky.SkyWeatherController != null ? ", weather " + sky.SkyWeatherController.Type : ""));
        foreach (Animal animal in UnityEngine.Object.FindObjectsOfType<Animal>())
        {
            // Only pigs also print their size, taken from the x scale.
            Console.WriteLine("  animal " + animal.name + " at " + animal.transform.position + ", health " + F(animal.Health)
                              + (animal is Assets.Scripts.Models.Animals.Pig ? ", size " + F(animal.transform.localScale.x) : ""));
        }
        foreach (ZombieHunter enemy in UnityEngine.Object.FindObjectsOfType<ZombieHunter>())
        {
            Console.WriteLine("  enemy " + enemy.name + " at " + enemy.transform.position + ", health " + F(enemy.Health));
        }
        foreach (OtherPlayer stranger in UnityEngine.Object.FindObjectsOfType<OtherPlayer>())
        {
            Console.WriteLine("  stranger " + stranger.name + " at " + stranger.transform.position + ", health " + F(stranger.Health));
        }
        foreach (Assets.Scripts.Controllers.UfoController ufo in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Controllers.UfoController>())
        {
            Console.WriteLine("  ufo at " + ufo.transform.position);
        }
        foreach (Assets.Scripts.Models.MapConstructions.ConstructionFoundationController built in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Models.MapConstructions.ConstructionFoundationController>())
        {
            Console.WriteLine("  built " + built.name + " at " + built.transform.position);
        }
        foreach (Assets.Scripts.Models.MapConstructions.ConstructionPartMarker part in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Models.MapConstructions.ConstructionPartMarker>())
        {
            Console.WriteLine("  built " + part.name + " at " + part.transform.position);
        }
        foreach (GroundItemController placed in UnityEngine.Object.FindObjectsOfType<GroundItemController>())
        {
            // Passing true also finds a light on an inactive child. The light counts as on only
            // when it is enabled and its object is active, and items without a light print no
            // light state.
            Light light = placed.GetComponentInChildren<Light>(true);
            Console.WriteLine("  placed " + placed.name + " at " + placed.transform.position
                              + (light == null ? "" : light.enabled && light.gameObject.activeInHierarchy ? ", light on" : ", light off"));
        }
        foreach (FishMovements fish in UnityEngine.Object.FindObjectsOfType<FishMovements>())
        {
            Console.WriteLine("  fish " + fish.name + " at " + fish.transform.position);
        }
        foreach (Assets.Scripts.Models.Pets.Huskies husky in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Models.Pets.Huskies>())
        {
            Console.WriteLine("  husky " + husky.name + " at " + husky.transform.position);
        }
        foreach (GoogleAnalyticsV3 analytics in UnityEngine.Object.FindObjectsOfType<GoogleAnalyticsV3>())
        {
            LoggedShown.TryGetValue(analytics, out int shown);
            foreach (string entry in analytics.Logged.Skip(shown)) Console.WriteLine("  logged " + entry);
            // The count is stored after printing, so the next show starts past the entries just
            // printed.
            LoggedShown[analytics] = analytics.Logged.Count;
        }
        var sounds = AudioSource.allPlayed.Skip(SoundsShown).Select(c => c.name).ToList();
        SoundsShown = AudioSource.allPlayed.Count;
        if (sounds.Count > 0)
        {
            // New sounds are grouped by clip name in first-seen order, so Step, Step, Shot prints
            // "Step x2, Shot x1".
            Console.WriteLine("  sounds: " + string.Join(", ", sounds.Distinct().Select(n => n + " x" + sounds.Count(s => s == n))));
        }
    }

    private static string F(float value)
    {
        // Up to two decimals with trailing zeros dropped: 1.5 gives "1.5", 0.333 gives "0.33" and
        // 2 gives "2".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    private static string Path(Transform t)
    {
        // Builds the path from the root down, naming each level through Name, so repeated names
        // carry #N.
        return t.parent == null ? Name(t) : Path(t.parent) + "/" + Name(t);
    }
}
