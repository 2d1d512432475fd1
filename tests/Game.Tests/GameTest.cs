using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from a reset engine stand-in and a fresh PlayerPrefs file.
    public abstract class GameTest : IDisposable
    {
        private readonly string _prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefsFile);
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            File.Delete(_prefsFile);
        }
    }
}
