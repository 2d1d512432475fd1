using System;
using System.IO;
using Assets.Scripts.Controllers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from a reset engine stand-in, a fixed random seed and a fresh PlayerPrefs file, and fails if the game
    // logged an error.
    public abstract class GameTest : IDisposable
    {
        private readonly string _prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly StringWriter _errors = new StringWriter();
        private readonly TextWriter _stderr = Console.Error;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefsFile);
            EngineLoop.Reset();
            UnityEngine.Random.InitState(1);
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

        // The game quits and starts again: only what PlayerPrefs saved to their file remains.
        protected GameManager Restart()
        {
            EngineLoop.Reset();
            UIRoot.list.Clear();
            return StartGame();
        }

        // A tap on the object of that name: pressed in one frame, released in the next.
        protected void Click(string name)
        {
            Click(GameObject.Find(name));
        }

        protected void Click(GameObject target)
        {
            Assert.True(UICamera.Press(target), target + " is not on screen");
            EngineLoop.Step(EngineLoop.FrameTime);
            UICamera.Release(target);
            EngineLoop.Step(EngineLoop.FrameTime);
        }

        // An item put into a quick slot and chosen, as the player takes it in hand.
        protected void TakeInHand(GameManager game, int quickSlot, string item, int amount = 1)
        {
            game.Player.Inventory.QuickSlots[quickSlot] = Assets.Scripts.Models.FactoryManager.ItemHolderFactory.GetItem(item, amount);
            game.Player.QuickslotsPanel.Refresh();
            Click("Slot" + quickSlot);
        }

        // The player turns to the given yaw and pitch (down is positive) and stands still a moment.
        protected static void Look(GameManager game, float yaw, float pitchDown)
        {
            game.Player.MoveController.RotationX = yaw - game.Player.MoveController.OriginalRotation;
            game.Player.MoveController.RotationY = -pitchDown;
            EngineLoop.Run(1f);
        }

        // A wood foundation built on the ground in front of the player, then the player standing on it, facing its far wall.
        protected void BuildFoundation(GameManager game)
        {
            Look(game, 0f, 20f);
            TakeInHand(game, 3, "Wood Foundation");
            EngineLoop.Run(0.5f);
            Click("AttackButton");
            game.Player.transform.position = new Vector3(2f, 3f, 6f);
            Look(game, 0f, 0f);
        }

        // A key pressed for one frame, as the example's "key" command does.
        protected static void Key(KeyCode key)
        {
            Input.PressKey(key);
            EngineLoop.Step(EngineLoop.FrameTime);
            Input.ReleaseKey(key);
        }

        // A key held down while time passes, as the example's "hold" command does.
        protected static void Hold(KeyCode key, float seconds)
        {
            Input.PressKey(key);
            EngineLoop.Run(seconds);
            Input.ReleaseKey(key);
        }

        // A drag of the object at one path onto the object at another.
        protected void Drag(string from, string to)
        {
            Assert.True(UICamera.Drag(GameObject.Find(from), GameObject.Find(to)), from + " is not on screen");
            EngineLoop.Step(EngineLoop.FrameTime);
        }

        // An object of that prefab in the world, where a scene or a drop would put it.
        protected static GameObject Place(string prefab, Vector3 position)
        {
            var placed = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab));
            placed.transform.position = position;
            return placed;
        }

        public void Dispose()
        {
            Console.SetError(_stderr);
            File.Delete(_prefsFile);
            Assert.Equal(string.Empty, _errors.ToString());
        }
    }
}
