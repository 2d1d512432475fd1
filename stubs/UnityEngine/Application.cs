// Stand-in for the engine's Application: scene loads that the frame loop carries out at the end of the frame, and the data path.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static string persistentDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game"); }
        }

        public static void LoadLevel(string name)
        {
            EngineLoop.RequestSceneLoad(name);
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineLoop.QuitRequested = true;
        }
    }
}
