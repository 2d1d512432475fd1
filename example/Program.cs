// The start: does the engine's part for the game's scripts. It lays out the first scene, then runs the frame loop on commands read from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        EngineLoop.Reset();
        Scenes.Start();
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
                Tap(words[1], () => UICamera.Click(GameObject.Find(words[1])));
                break;
            case "press":
                Tap(words[1], () =>
                {
                    GameObject target = GameObject.Find(words[1]);
                    if (!UICamera.Press(target)) return false;
                    EngineLoop.Run(Seconds(words[2]));
                    return UICamera.Release(target);
                });
                break;
            case "drag":
                Tap(words[1], () => GameObject.Find(words[2]) != null && UICamera.Drag(GameObject.Find(words[1]), GameObject.Find(words[2])));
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

    // A tap is delivered in a frame of its own, as the UI camera does.
    private static void Tap(string path, Func<bool> deliver)
    {
        if (!deliver()) Console.WriteLine("? nothing on screen at " + path);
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
        Console.WriteLine("scene " + Application.loadedLevelName + ", " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s");
        foreach (Assets.Scripts.UI.UIView view in UnityEngine.Object.FindObjectsOfType<Assets.Scripts.UI.UIView>())
        {
            if (view.IsShowing) Console.WriteLine("  view " + view.name);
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
