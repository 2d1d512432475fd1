using System;
using System.IO;
using Assets.Scripts.Controllers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from a reset engine stand-in and a fresh PlayerPrefs file, and fails if the game logged an error.
    public abstract class GameTest : IDisposable
    {
        private readonly string _prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly StringWriter _errors = new StringWriter();
        private readonly TextWriter _stderr = Console.Error;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefsFile);
            EngineLoop.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
            UIRoot.list.Clear();
            Console.SetError(_errors);
        }

        // Starts the first island as the example does and lets the first frame run.
        protected GameManager StartGame()
        {
            Scenes.Start();
            EngineLoop.Step(EngineLoop.FrameTime);
            return GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        // A tap on the object of that name, in a frame of its own.
        protected void Click(string name)
        {
            Assert.True(UICamera.Click(GameObject.Find(name)), name + " is not on screen");
            EngineLoop.Step(EngineLoop.FrameTime);
        }

        public void Dispose()
        {
            Console.SetError(_stderr);
            File.Delete(_prefsFile);
            Assert.Equal(string.Empty, _errors.ToString());
        }
    }
}
