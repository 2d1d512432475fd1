// Stand-ins for small outside services: GoogleAnalyticsV3 records what is logged, the Reporter log viewer counts its draws, and Sky holds the time of day set on it.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    // Host side: what was logged, one line an entry.
    public readonly List<string> Logged = new List<string>();

    public void StartSession()
    {
        Logged.Add("session");
    }

    public void LogScreen(string title)
    {
        Logged.Add("screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Logged.Add("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
    }
}

public class Reporter : MonoBehaviour
{
    public int DrawCount;

    public void OnGUIDraw()
    {
        DrawCount++;
    }
}

public class Sky : MonoBehaviour
{
    public class SkyCycle
    {
        public float TimeOfDay;
    }

    public SkyCycle Cycle = new SkyCycle();
}
