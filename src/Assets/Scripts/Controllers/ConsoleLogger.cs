using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Writes the multiplayer trace to the log.
    /// </summary>
    public class ConsoleLogger
    {
        public static readonly ConsoleLogger Instance = new ConsoleLogger();

        public void ShowLogText(string text)
        {
            Debug.Log(text);
        }
    }
}
