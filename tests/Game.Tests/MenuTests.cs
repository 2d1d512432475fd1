/*
 * Tests the main menu scene and what it hands over to the game. This covers panels opened through
 * UiMenuPanel.ShowPanel, the warning dialog, the settings slider, the Play and multiplayer
 * buttons, the F5 full-screen toggle, the one-window rule for world panels, and the animated menu
 * background. Most tests start the menu scene and step one frame, then click named buttons and
 * check the loaded level, PlayerPrefs and the objects left in the scene. The random match tests
 * reach a MySQL database named by the DB_CONNECTION_STRING environment variable.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Multiplayer;
using Assets.Scripts.UI;
using Assets.Scripts.UI.MainMenuControllers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        private static void StartMenu()
        {
            // One frame is stepped after the scene starts so its objects have run their start-up
            // code before the test looks for them.
            Scenes.Start("MainMenuScene");
            EngineLoop.Step(EngineLoop.FrameTime);
        }

        [Fact]
        public void TheMenuSceneShowsTheMainMenuOverOneBackgroundCamera()
        {
            StartMenu();

            // Exactly one menu panel exists after start, placed directly under the first UIRoot.
            // Of the three cameras under God, only one is active.
            var panel = Object.FindObjectsOfType<UiMenuPanel>().Single();
            Assert.Equal("MainMenuPanel(Clone)", panel.name);
            Assert.Same(UIRoot.list[0].transform, panel.transform.parent);
            var cameras = GameObject.Find("God").GetComponentsInChildren<Camera>(true);
            Assert.Equal(3, cameras.Length);
            Assert.Single(cameras, c => c.gameObject.activeSelf);
            var logo = GameObject.Find("Logo").transform;
            Assert.Equal(new Vector3(0f, 250f, 0f), logo.localPosition);
            Assert.Equal(Vector3.one, logo.localScale);
        }

        [Fact]
        public void AMenuPanelShowsUnderTheUiRootAndIsGoneWhenHidden()
        {
            StartMenu();
            // ShowPanel returns the created panel, which is cast here to its concrete type. For
            // the settings scroll bar path it gives null; that prefab carries a UiMenuSlider, as
            // the slider test shows.
            var panel = (UiMultiplayerMenu)UiMenuPanel.ShowPanel(UiMenuPanel.MultiplayerPanelPrefabPath);
            Assert.Same(UIRoot.list[0].transform, panel.transform.parent);
            Assert.Equal("invite_friends", panel.InviteFriendButton.GetComponent<UiMenuButton>().Label.text);
            Assert.Null(UiMenuPanel.ShowPanel(UiMenuPanel.SettingsScrollBarPrefabPath));

            // Hide destroys the panel, and Unity destroys objects at the end of the frame. The
            // step is therefore needed before the == null check, which relies on Unity's equality
            // for destroyed objects.
            panel.Hide();
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.True(panel == null);
        }

        [Fact]
        public void TheWarningDialogShowsItsLocalizedTextAndItsBackButtonClosesIt()
        {
            StartMenu();
            var dialog = (UiWarningDialogPanel)UiMenuPanel.ShowPanel(UiMenuPanel.WarningDialogPanelPrefabPath);
            // Init with a text entry shows that key. Init with no arguments falls back to the
            // warning key.
            dialog.Init(new Dictionary<string, object> { { "text", "no_internet" } });
            Assert.Equal("no_internet", dialog.WarningText.text);
            var plain = (UiWarningDialogPanel)UiMenuPanel.ShowPanel(UiMenuPanel.WarningDialogPanelPrefabPath);
            plain.Init();
            Assert.Equal("warning", plain.WarningText.text);

            EngineLoop.Step(EngineLoop.FrameTime);
            // Clicking the dialog's own Back button closes and destroys it, which the frame step
            // before the click lets happen.
            Click(dialog.BackButton.gameObject);
            Assert.True(dialog == null);
        }

        [Fact]
        public void TheOptionSliderShowsItsLevelOutOfTheMaximum()
        {
            StartMenu();
            var slider = Object.Instantiate(Resources.Load<GameObject>(UiMenuPanel.SettingsScrollBarPrefabPath)).GetComponent<UiMenuSlider>();
            // The label shows the scroll value out of 100 and truncates rather than rounds: 0.999
            // gives 99, and only exactly 1 gives 100. Each new value is seen after a frame.
            slider.ScrollBar.value = 0.999f;
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.Equal("99 / 100", slider.AmountLabel.text);

            slider.ScrollBar.value = 1f;
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.Equal("100 / 100", slider.AmountLabel.text);
        }

        [Fact]
        public void PlayLeavesTheMenuForTheLastIsland()
        {
            // Play loads the level stored under LastIsland, creates a GameManager with a player
            // there, and leaves no menu panel behind.
            PlayerPrefs.SetString("LastIsland", "BigIsland");
            StartMenu();
            Click("PlayButton");
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.Equal("BigIsland", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("GameManager").GetComponent<Assets.Scripts.Controllers.GameManager>().Player);
            Assert.Empty(Object.FindObjectsOfType<UiMenuPanel>());
        }

        [Fact]
        public void ADrawDistanceSetInTheOptionsReachesTheCameraAtTheNextLoad()
        {
            StartMenu();
            // Options opens the slider at 100 of 100. Dragging the bar onto its left button lowers
            // it, and it is stored as DrawDistance 0.4. The next game then sets the player
            // camera's far clip plane to 460.
            Click("OptionsButton");
            EngineLoop.Run(0.1f);
            Assert.Equal("100 / 100", GameObject.Find("SettingsScrollBar(Clone)/AmountLabel").GetComponent<UILabel>().text);
            Drag("SettingsScrollBar(Clone)/ScrollBar", "SettingsScrollBar(Clone)/LeftButton");
            Click("BackButton");
            Click("PlayButton");
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.Equal(0.4f, PlayerPrefs.GetFloat("DrawDistance"), 3);
            Assert.Equal(460f, GameObject.Find("Player").GetComponentInChildren<Camera>().farClipPlane, 1);
        }

        [Fact]
        public void RandomMatchVisitsAnotherPlayersIslandFromTheDatabase()
        {
            // Empties game_saves so the random match can only find the save made next.
            using (var db = new MySql.Data.MySqlClient.MySqlConnection(System.Environment.GetEnvironmentVariable("DB_CONNECTION_STRING")))
            {
                db.Open();
                new MySql.Data.MySqlClient.MySqlCommand("delete from game_saves", db).ExecuteNonQuery();
            }
            // This first game saves as the other player, and its save text is kept. Its local keys
            // are then deleted so that the next game saves under a new identity.
            StartGame().SaveProgress(false, true);
            string otherSave = PlayerPrefs.GetString("Save01");
            PlayerPrefs.DeleteKey("Save01");
            PlayerPrefs.DeleteKey("PlayerSaveId");
            PlayerPrefs.Save();
            // Resetting EngineLoop and the UIRoot list after the second save lets the menu start
            // as if freshly launched.
            Restart().SaveProgress(false); // this player's own game
            EngineLoop.Reset();
            UIRoot.list.Clear();

            StartMenu();
            Click("MultiplayerButton");
            Click("RandomMatchButton");
            EngineLoop.Step(EngineLoop.FrameTime);

            // Random match loads the other player's save text into AnotherPlayerIslandSave and
            // places the player at (0, 1, 50).
            Assert.Equal(otherSave, PlayerPrefs.GetString("AnotherPlayerIslandSave"));
            Assert.Equal(new Vector3(0f, 1f, 50f), GameObject.Find("Player").transform.position);
            Assert.Empty(Object.FindObjectsOfType<UiMenuPanel>());
        }

        [Fact]
        public void RandomMatchWithTheDatabaseUnreachableStillLandsOnTheIsland()
        {
            string reachable = System.Environment.GetEnvironmentVariable("DB_CONNECTION_STRING");
            // Points the connection at a server that cannot be reached. The finally block restores
            // the real string for the other tests even if a step throws.
            System.Environment.SetEnvironmentVariable("DB_CONNECTION_STRING", "Server=127.0.0.1;Port=1;Database=game;Uid=game;Pwd=game;");
            try
            {
                StartMenu();
                Click("MultiplayerButton");
                Click("RandomMatchButton");
                EngineLoop.Step(EngineLoop.FrameTime);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("DB_CONNECTION_STRING", reachable);
            }

            // Without the database the island still loads. AnotherPlayerIslandSave is set to empty
            // rather than left unset, since the default none would show otherwise, and the world
            // clock reads hour 11.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("AnotherPlayerIslandSave", "none"));
            Assert.Equal(11, Object.FindObjectOfType<WorldController>().Hours);
        }

        [Fact]
        public void InviteFriendStartsTheGameAndHostsAFriendsGame()
        {
            StartMenu();
            Click("MultiplayerButton");
            Click("InviteFriendButton");
            // Half a second of game time lets the game start as host with an opponent avatar. The
            // resource spawner message sent to the room lists exactly as many nodes as exist in
            // the scene.
            EngineLoop.Run(0.5f);

            var game = GameObject.Find("GameManager").GetComponent<Assets.Scripts.Controllers.GameManager>();
            Assert.Equal(MultiplayerMode.Host, game.CurrentMultiplayerMode);
            Assert.NotNull(Object.FindObjectOfType<Assets.Scripts.Models.OpponentViewController>());
            Assert.Empty(Object.FindObjectsOfType<UiMenuPanel>());
            var nodes = MultiplayerTests.SentWorldMessages().Single(m => (string)m["MessageType"] == "JM_CreateResourceSpawner")["Items"];
            Assert.Equal(Object.FindObjectsOfType<Assets.Scripts.Controllers.CraftResources.CraftResourceSpawner>().Length, ((List<object>)nodes).Count);
        }

        [Fact]
        public void F5SwitchesBetweenFullScreenAndAWindow()
        {
            StartMenu();
            // The first F5 goes full screen at the display's resolution; the second returns to a
            // 1280 by 720 window.
            Key(KeyCode.F5);
            Assert.True(Screen.fullScreen);
            Assert.Equal(Screen.currentResolution.width, Screen.width);

            Key(KeyCode.F5);
            Assert.False(Screen.fullScreen);
            Assert.Equal(1280, Screen.width);
            Assert.Equal(720, Screen.height);
        }

        [Fact]
        public void OneWindowShowsOnEachSideAtATime()
        {
            var game = StartGame();
            // Places a camp fire 2 ahead and a furnace 2 behind, and the first Use opens the camp
            // fire panel.
            var fire = Place("Prefabs/Items/PlacedItems/CampFire/CampFire", new Vector3(0f, 1.7f, 2f));
            Place("Prefabs/Items/PlacedItems/Furnace/Furnace", new Vector3(0f, 1.7f, -2f));
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            var firePanel = GameObject.Find("CampFirePanel(Clone)").GetComponent<UIView>();
            var closed = false;
            firePanel.OnCloseAction += () => closed = true;
            Assert.True(firePanel.IsShowing);

            // Standing at z = -4 puts the furnace in front, yet Use leaves its panel hidden while
            // the camp fire panel is still showing.
            game.Player.transform.position = new Vector3(0f, 1f, -4f);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            var furnacePanel = GameObject.Find("FurnacePanel(Clone)").GetComponent<UIView>();
            Assert.False(furnacePanel.IsShowing);

            // Hiding the camp fire panel calls OnCloseAction, after which Use does open the
            // furnace panel.
            firePanel.Hide();
            Assert.True(closed);
            Click("UseButton");
            Assert.True(furnacePanel.IsShowing);
        }

        [Fact]
        public void TheMenuBackgroundMovesAndTheLogViewerStaysAcrossScenes()
        {
            StartMenu();
            // The Caustics projector starts on its first frame texture and has moved to a later
            // one after 0.9 s. In that time the windmill turns 90 degrees.
            var frames = GameObject.Find("Caustics").GetComponent<AnimatedProjector>().frames;
            var projector = GameObject.Find("Caustics").GetComponent<Projector>();
            Assert.Same(frames[0], projector.material.GetTexture("_ShadowTex"));
            var turned = GameObject.Find("Windmill").transform.eulerAngles.y;
            EngineLoop.Run(0.9f);
            Assert.Equal(turned + 90f, GameObject.Find("Windmill").transform.eulerAngles.y, 1);
            Assert.Contains(frames.Skip(1), f => f == projector.material.GetTexture("_ShadowTex"));

            // On the next frame the clouds follow God's x and z but keep a fixed height of 80.
            GameObject.Find("God").transform.position = new Vector3(12f, 3f, -7f);
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.Equal(new Vector3(12f, 80f, -7f), GameObject.Find("Clouds").transform.position);

            // The log viewer has drawn at least once and survives loading another scene as the
            // single Reporter.
            var reporter = Object.FindObjectOfType<Reporter>();
            Assert.True(reporter.DrawCount > 0);
            EngineLoop.LoadScene("SmallIsland");
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.Same(reporter, Object.FindObjectsOfType<Reporter>().Single());
        }
    }
}
