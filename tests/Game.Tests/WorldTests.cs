/*
 * Tests gathering and world simulation on the started island. Resource nodes are found by exact
 * position, and the player is set three units south of one with a tool in hand. Each Swing clicks
 * attack and then runs 0.7 seconds. Other tests run long spans with EngineLoop to check the day
 * cycle, weather, the UFO, conditional spawn zones, swimming and sounds. The constructor runs one
 * second after start, so every test begins one second in.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items.Resource;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldTests : GameTest
    {
        private GameManager _game;

        public WorldTests()
        {
            _game = StartGame();
            EngineLoop.Run(1f);
        }

        private PlayerViewController Player
        {
            get { return _game.Player; }
        }

        private static CraftResourceSpawner NodeAt(float x, float z)
        {
            // The position must match exactly, with Y at 0. Single throws if no node, or several
            // nodes, stand there.
            return Object.FindObjectsOfType<CraftResourceSpawner>().Single(n => n.transform.position == new Vector3(x, 0f, z));
        }

        // The player stands three units south of the node at (x, z), facing it, with the tool in hand.
        private void FaceNode(float x, float z, string tool)
        {
            Player.transform.position = new Vector3(x, 1f, z - 3f);
            Look(_game, 0f, 0f);
            TakeInHand(_game, 0, tool);
        }

        private void Swing()
        {
            Click("AttackButton");
            // Each swing is followed by 0.7 seconds of engine time before anything is checked.
            EngineLoop.Run(0.7f);
        }

        private List<string> Played
        {
            // Names of every clip the game's AudioSource has played, in order, so Last gives the
            // most recent.
            get { return _game.GetComponent<AudioSource>().played.Select(c => c.name).ToList(); }
        }

        [Fact]
        public void APickMinesStoneOrOreFromARock()
        {
            var rock = NodeAt(50f, 20f);
            var before = rock.Amount;
            FaceNode(50f, 20f, "Pick");
            Swing();

            // One swing mines 4 to 6 units spread across stone, metal ore and sulfur ore. The
            // rock's Amount drops by exactly that total, and the pick is left at 199 durability.
            var mined = Player.Inventory.GetAmountResource(typeof(StoneResource)) + Player.Inventory.GetAmountResource(typeof(MetalOre))
                        + Player.Inventory.GetAmountResource(typeof(SulfurOre));
            Assert.InRange(mined, 4, 6);
            Assert.Equal(before - mined, rock.Amount);
            Assert.Contains("metal", Played);
            Assert.Equal(199, Player.Inventory.QuickSlots[0].Item.CurrentDurability);
        }

        [Fact]
        public void AToolThatDoesNotFitTheNodeIsRefused()
        {
            var rock = NodeAt(50f, 20f);
            var before = rock.Amount;
            FaceNode(50f, 20f, "Bayonet");
            Swing();

            // The bayonet does not fit a rock, so the HUD shows cant_get_resource and the rock
            // keeps its amount.
            Assert.Equal("cant_get_resource", Player.MainHud.InfoLog.Label.text);
            Assert.Equal(before, rock.Amount);
        }

        [Fact]
        public void ATreeFallsWhenItsWoodIsSpentAndIsCounted()
        {
            FaceNode(30f, 20f, "Metal Hatchet");
            var tree = NodeAt(30f, 20f);
            // The loop stops early once the tree is spent, and never runs more than 12 swings. One
            // more swing follows the loop.
            for (int i = 0; i < 12 && tree.Amount > 0; i++)
            {
                Swing();
            }
            Swing();

            Assert.True(tree.Amount <= 0);
            Assert.True(Player.Inventory.GetAmountResource(typeof(WoodResource)) >= 20);
            Assert.Contains("tree_fall", Played);
            Assert.False(tree.MiningCollider.enabled);
            // Felling is counted in the AmountFelledTrees pref and the felled_trees score, and the
            // lumberjack achievement gains progress.
            Assert.Equal(1, PlayerPrefs.GetInt("AmountFelledTrees"));
            Assert.Equal(1, PlayGamesPlatform.Instance.Scores["felled_trees"]);
            Assert.True(PlayGamesPlatform.Instance.Achievements["lumberjack"] > 0);
        }

        [Fact]
        public void ASpentRockSaysNothingIsLeft()
        {
            var rock = NodeAt(70f, 20f);
            // With Amount set to 1, the first swing still yields 4 to 6 clay and sand, and the
            // second gets there_not_left.
            rock.Amount = 1;
            FaceNode(70f, 20f, "Pick");
            Swing();
            Assert.InRange(Player.Inventory.GetAmountResource(typeof(ClayResource)) + Player.Inventory.GetAmountResource(typeof(SandResource)), 4, 6);

            Swing();
            Assert.Equal("there_not_left", Player.MainHud.InfoLog.Label.text);
        }

        [Fact]
        public void RocksYieldTheirSharesOfStoneAndOre()
        {
            var rock = NodeAt(50f, 20f);
            // 100000 units keep the rock from running out over 2000 draws. Counts are kept per
            // item name.
            rock.Amount = 100000;
            var counts = new Dictionary<string, int>();
            for (int i = 0; i < 2000; i++)
            {
                var name = rock.MineResource(_game).Item.Name;
                counts[name] = counts.TryGetValue(name, out int n) ? n + 1 : 1;
            }
            // The ranges sit around 1220, 400 and 380 out of 2000 draws, roughly 61%, 20% and 19%.
            Assert.InRange(counts["Stone"], 1120, 1320);
            Assert.InRange(counts["MetalOre"], 320, 480);
            Assert.InRange(counts["SulfurOre"], 300, 460);
        }

        [Fact]
        public void AZoneWaitingForAConditionFillsOnceItIsSaved()
        {
            // No spawner stands in the corner where x ≥ 70 and z ≥ 40 until the map_found
            // condition is set and saved. After Restart and two seconds, six spawners are there.
            Assert.DoesNotContain(Object.FindObjectsOfType<CraftResourceSpawner>(), n => n.transform.position.x >= 70f && n.transform.position.z >= 40f);
            _game.SaveLoadManager.SetConditionState("map_found", true);
            _game.SaveProgress(false);

            _game = Restart();
            EngineLoop.Run(2f);
            Assert.Equal(6, Object.FindObjectsOfType<CraftResourceSpawner>().Count(n => n.transform.position.x >= 70f && n.transform.position.z >= 40f));
        }

        [Fact]
        public void ADayPassesOnTheClockWithTheSkyTheLightAndTheWeather()
        {
            var world = Player.MainHud.WorldController;
            var sky = Object.FindObjectOfType<Sky>();
            var weather = Object.FindObjectOfType<SkyWeather>();
            // Half-second frames make 610 seconds quick to run. Sky TimeOfDay equals the smooth
            // day percent times 24, so 0.5 gives 12. The hour is the cycle time divided by 100 and
            // rounded down, so 1234 gives hour 12.
            EngineLoop.FrameTime = 0.5f;
            EngineLoop.Run(610f);

            Assert.Equal(world.GetDayNightCycleSmoothPercent() * 24f, sky.Cycle.TimeOfDay, 3);
            Assert.Equal(world.Hours, Mathf.FloorToInt(world.GetCurrentCycleTime() / 100f));
            Assert.NotEqual(SkyWeather.WeatherType.Sunny, weather.Type);
            // Rain is shown exactly when the weather is stormy.
            Assert.Equal(weather.Type == SkyWeather.WeatherType.Stormy, Player.RainObject.activeSelf);

            // After 1800 seconds in total, one day is counted in the AmountDaysOnIslands pref and
            // the days_on_islands score. The frame time is reset before the asserts.
            EngineLoop.Run(1190f);
            EngineLoop.FrameTime = 1f / 30f;
            Assert.Equal(1, PlayerPrefs.GetInt("AmountDaysOnIslands"));
            Assert.Equal(1, PlayGamesPlatform.Instance.Scores["days_on_islands"]);
        }

        [Fact]
        public void AtItsHourTheUfoFliesOutHoversAndComesBack()
        {
            var ufo = Object.FindObjectOfType<UfoController>();
            var home = ufo.transform.position;
            // Cycle time is set half a unit before 2000. After 12 seconds the UFO sits at one of
            // its TragetPoints, and after 20 more it is back at its starting position.
            Player.MainHud.WorldController.SetCurrentCycleTime(1999.5f);
            EngineLoop.Run(12f);
            Assert.Contains(ufo.TragetPoints, t => t.position == ufo.transform.position);

            EngineLoop.Run(20f);
            Assert.Equal(home, ufo.transform.position);
        }

        [Fact]
        public void WalkingIntoDeepWaterSwimsAndTheAirRunsOut()
        {
            // From z = -78 facing yaw 180, a jump, two seconds of waiting and three seconds of
            // holding W carry the player into deep water.
            Player.transform.position = new Vector3(0f, 1f, -78f);
            Look(_game, 180f, 0f);
            Key(KeyCode.Space);
            EngineLoop.Run(2f);
            Hold(KeyCode.W, 3f);

            Assert.True(Player.MoveController.InWaterMode);
            Assert.True(Player.IsUnderWater);
            Assert.True(GameObject.Find("UnderWaterEffect") != null);
            // Being under water uses up air, so O2Level has fallen below 100.
            Assert.True(Player.O2Level < 100f);
            Assert.Contains("breathing_underwater", Played);
        }

        [Fact]
        public void TheSoundManagerPlaysItsNamedSoundsOnly()
        {
            _game.SoundManager.PlaySound("player_yes");
            // PlaySound records the named clip as the latest one played. An unknown name throws
            // KeyNotFoundException.
            Assert.Equal("player_yes", Played.Last());
            Assert.Throws<KeyNotFoundException>(() => _game.SoundManager.PlaySound("no_such_sound"));
        }
    }
}
