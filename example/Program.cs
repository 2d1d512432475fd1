// The start: does the engine's part for the game's scripts. It lays out the first scene (or the scene named
// by the first argument), then runs the frame loop on commands read from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        EngineLoop.Reset();
        Scenes.Start(args.Length > 0 ? args[0] : Scenes.FirstScene);
        EngineLoop.Step(EngineLoop.FrameTime);
        bool any = false;
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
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
        if (!any) EngineLoop.Run(3f);
        Application.Quit();
        return 0;
    }

    private static bool Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                EngineLoop.Run(Seconds(words[1]));
                break;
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
            case "click":
                Tap(words[1], 0f);
                break;
            case "press":
                Tap(words[1], Seconds(words[2]));
                break;
            case "drag":
                if (GameObject.Find(words[2]) == null || !UICamera.Drag(GameObject.Find(words[1]), GameObject.Find(words[2])))
                {
                    Console.WriteLine("? nothing on screen at " + words[1] + " or " + words[2]);
                }
                EngineLoop.Step(EngineLoop.FrameTime);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("? unknown command: " + words[0] + " (wait, key, hold, click, press, drag, show, quit)");
                break;
        }
        return true;
    }

    // A tap: pressed in one frame, held for the time given, released in a later frame.
    private static void Tap(string path, float seconds)
    {
        GameObject target = GameObject.Find(path);
        if (!UICamera.Press(target))
        {
            Console.WriteLine("? nothing on screen at " + path);
            return;
        }
        EngineLoop.Step(EngineLoop.FrameTime);
        EngineLoop.Run(seconds);
        UICamera.Release(target);
        EngineLoop.Step(EngineLoop.FrameTime);
    }

    private static float Seconds(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    private static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + ", " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s, "
                          + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " window"));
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
            if (label.enabled && label.text.Length > 0) Console.WriteLine("  " + Path(label.transform) + ": " + label.text);
        }
    }

    private static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
