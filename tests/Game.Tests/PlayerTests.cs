/*
 * Drives a started game with simulated touches, keys, clicks and engine time, then checks the
 * player's movement, stats, damage, sleep, death, respawn and HUD labels. xUnit builds a new
 * instance for every fact, so each test begins from a fresh game started by the constructor. Input
 * helpers only set up what the frame loop reads, so most checks follow an EngineLoop.Run or Step.
 * Where motion builds up over frames, ranges are asserted rather than exact values.
 */
using System;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : GameTest
    {
        /// <summary>
        /// Kept for the whole test; after the death reload the scene holds a different GameManager,
        /// so that test looks it up again instead of using this one.
        /// </summary>
        private readonly GameManager _game;
        private readonly PlayerViewController _player;

        public PlayerTests()
        {
            _game = StartGame();
            _player = _game.Player;
        }

        [Fact]
        public void AFingerOnTheRightHalfTurnsThePlayerAndTheStickOnTheLeftWalksThatWay()
        {
            // A 77-pixel swipe on the right half turns the player to a yaw of about 90. The left
            // stick pushed straight up then walks forward, which at that yaw is +x, so one second
            // at speed 4 ends near x = 4 with z unchanged.
            Program.Touch(new Vector2(900, 300), new Vector2(977, 300), 0.5f);
            Program.Touch(new Vector2(200, 200), new Vector2(200, 300), 1f);

            Assert.InRange(_player.transform.eulerAngles.y, 85f, 95f);
            Assert.InRange(_player.transform.position.x, 3.5f, 4.5f);
            Assert.InRange(_player.transform.position.z, -0.5f, 0.5f);
        }

        [Fact]
        public void SpaceSwitchesToKeyboardModeWhereTheMouseTurnsAndWMovesForward()
        {
            // Space toggles keyboard control. The mouse at (-90, -20) ends as a yaw of 270, that
            // is -90, and a camera pitch of 20. Two seconds of W at speed 4 then cover about 8
            // units along -x.
            Key(KeyCode.Space);
            Input.mousePosition = new Vector3(-90f, -20f, 0f);
            EngineLoop.Run(0.5f);
            Hold(KeyCode.W, 2f);

            Assert.True(_player.MoveController.KeyControls);
            Assert.InRange(_player.transform.eulerAngles.y, 269f, 271f);
            Assert.InRange(_player.MoveController.CameraPivot.localEulerAngles.x, 19f, 21f);
            Assert.InRange(_player.transform.position.x, -8.5f, -7.5f);
        }

        [Fact]
        public void AfterTheReadmeBerryWalkTheHoverLabelNamesTheBerriesThoughThePlayerFacesOffAnAxis()
        {
            // Turns in two stages, one frame at mouse x = 0 and then x = -39, leaving a yaw of 321
            // that lines up with no axis; after 2.2 seconds of walking the label must still name
            // the berries.
            Key(KeyCode.Space);
            Input.mousePosition = new Vector3(0f, -20f, 0f);
            EngineLoop.Step(EngineLoop.FrameTime);
            Input.mousePosition = new Vector3(-39f, -20f, 0f);
            EngineLoop.Run(1f);
            Hold(KeyCode.W, 2.2f);
            EngineLoop.Run(1f);

            Assert.Equal("berry", GameObject.Find("InteractionLabel").GetComponent<UILabel>().text);
        }

        [Fact]
        public void TheJumpButtonLiftsThePlayerOffTheGround()
        {
            // The player must be above 1.5 shortly after the jump and back at the standing height
            // of 1, to two decimals, three seconds later.
            Click("JumpButton");
            EngineLoop.Run(0.2f);
            Assert.True(_player.transform.position.y > 1.5f);
            EngineLoop.Run(3f);
            Assert.Equal(1f, _player.transform.position.y, 2);
        }

        [Fact]
        public void HoldingSprintRunsForwardAtDoubleSpeed()
        {
            // Sprint doubles the walking speed of 4 to 8, so one second moves the player about 8
            // along +z; releasing restores 4 within one frame.
            UICamera.Press(GameObject.Find("SprintButton"));
            EngineLoop.Run(1f);
            Assert.Equal(8f, _player.MoveController.Speed);
            Assert.InRange(_player.transform.position.z, 7.5f, 8.5f);

            UICamera.Release(GameObject.Find("SprintButton"));
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.Equal(4f, _player.MoveController.Speed);
        }

        [Fact]
        public void WalkingCountsStepsAndPlaysFootsteps()
        {
            Key(KeyCode.Space);
            EngineLoop.Run(2f);
            // Two seconds of walking must leave the stored step count between 3 and 5 and play a
            // clip whose name starts with dirt_footsteps.
            Hold(KeyCode.W, 2f);

            Assert.InRange(PlayerPrefs.GetInt("AmountMadeSteps"), 3, 5);
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name.StartsWith("dirt_footsteps"));
        }

        [Fact]
        public void StatsFallOverTimeAndAnEmptyStatDrainsHealth()
        {
            // Over 100 seconds energy, hunger and thirst lose 6, 7 and 8, that is 0.06, 0.07 and
            // 0.08 per second. Health stays at 100 while no stat is empty.
            EngineLoop.Run(100f);
            Assert.Equal(94f, _player.Energy, 1);
            Assert.Equal(93f, _player.Hunger, 1);
            Assert.Equal(92f, _player.Thirst, 1);
            Assert.Equal(100f, _player.Health, 1);
            Assert.Equal("94", GameObject.Find("Energy").GetComponent<UILabel>().text);

            // With hunger and thirst both at zero, health falls 10 in 10 seconds, 1 per second for
            // the two together.
            _player.Hunger = 0;
            _player.Thirst = 0;
            EngineLoop.Run(10f);
            Assert.Equal(90f, _player.Health, 1);
        }

        [Fact]
        public void AirRunsOutUnderWaterAndThenHealthFalls()
        {
            // Air runs out within 25 seconds under water. The next 5 seconds cost 15 health, 3 per
            // second, and 20 seconds above water fill the air back to 100.
            _player.IsUnderWater = true;
            EngineLoop.Run(25f);
            Assert.Equal(0f, _player.O2Level, 1);
            EngineLoop.Run(5f);
            Assert.Equal(85f, _player.Health, 0);

            _player.IsUnderWater = false;
            EngineLoop.Run(20f);
            Assert.Equal(100f, _player.O2Level);
        }

        [Fact]
        public void WornArmourTakesItsShareOfAHitAndTheBloodFlashes()
        {
            _player.Inventory.VestSlot = FactoryManager.ItemHolderFactory.GetItem("LeatherVest");
            _player.Inventory.HatSlot = FactoryManager.ItemHolderFactory.GetItem("Cap");

            // Vest and cap together take 8 of the 40 damage, a fifth, so health falls from 100 to
            // 68. The blood sprite shows after one frame and is hidden again within a second.
            _player.MakeDamage(40f);
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.Equal(68f, _player.Health, 3);
            Assert.True(_player.MainHud.BloodEffectSprite.gameObject.activeSelf);
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "player_hurt");
            EngineLoop.Run(1f);
            Assert.False(_player.MainHud.BloodEffectSprite.gameObject.activeSelf);
        }

        [Fact]
        public void EatingRawMeatFlashesThePoisonSprite()
        {
            var meat = FactoryManager.ItemHolderFactory.GetItem("Meat");
            _player.Inventory.QuickSlots[0] = meat;
            // The panel is refreshed so that clicking Slot0 uses the meat just put in quick slot
            // 0.
            _player.QuickslotsPanel.Refresh();
            Click("Slot0");
            EngineLoop.Run(1.1f);

            Assert.Equal(95f, _player.Health, 1);
            Assert.True(_player.MainHud.PoisoningEffectSprite.gameObject.activeSelf);
        }

        [Fact]
        public void AtZeroEnergyThePlayerPassesOutUntilEnergyIsBackAboveFive()
        {
            // Energy just above zero runs out within a second. Closing the panel does not wake the
            // player, 4 energy keeps the sleep going and 6 ends it, so the waking point lies
            // between the two.
            _player.Energy = 0.01f;
            EngineLoop.Run(1f);
            Assert.True(_player.IsSleeping);
            Assert.True(_player.MoveController.Locked);
            Assert.NotNull(GameObject.Find("FellAsleepPanel(Clone)"));
            Click("FellAsleepPanel(Clone)/Root/CloseWindowButton");
            Assert.Null(GameObject.Find("FellAsleepPanel(Clone)"));

            _player.Energy = 4f;
            EngineLoop.Run(1f);
            Assert.True(_player.IsSleeping);

            _player.Energy = 6f;
            EngineLoop.Run(1f);
            Assert.False(_player.IsSleeping);
            Assert.False(_player.MoveController.Locked);
            Assert.Null(GameObject.Find("FellAsleepPanel(Clone)"));
        }

        [Fact]
        public void DeathShowsThePanelAndItsButtonLoadsTheLastIslandAgain()
        {
            // Zero health kills the player within a second. The button then reloads SmallIsland
            // with a new GameManager whose player is at full health and free to move.
            _player.Health = 0f;
            EngineLoop.Run(1f);
            Assert.True(_player.IsDead);
            Assert.True(_player.MainHud == null);
            Assert.True(_player.MoveController.Locked);

            Click("LoadLastSaveButton");
            EngineLoop.Run(1f);

            var game = GameObject.Find("GameManager").GetComponent<GameManager>();
            Assert.NotSame(_game, game);
            Assert.Equal("SmallIsland", Application.loadedLevelName);
            Assert.Equal(100f, game.Player.Health);
            Assert.False(game.Player.MoveController.Locked);
        }

        [Fact]
        public void EnergyComesBackForTheTimeAwayTwiceAsFastOnABedUpToAHundred()
        {
            // Time away restores 30 energy per 18 minutes, so 10 becomes 40. The same span on a
            // bed counts double, 60, which takes 40 to exactly 100.
            _player.Energy = 10f;
            _player.RefreshPlayerEnergy(TimeSpan.FromMinutes(18), false);
            Assert.Equal(40f, _player.Energy, 3);
            _player.RefreshPlayerEnergy(TimeSpan.FromMinutes(18), true);
            Assert.Equal(100f, _player.Energy, 3);
        }

        [Fact]
        public void AnOpenInventoryLocksMovementUntilItCloses()
        {
            Click("InventoryButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.True(_player.MoveController.Locked);

            Click("InventoryButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.False(_player.MoveController.Locked);
        }

        [Fact]
        public void TheRespawnButtonTakesThePlayerBackToTheRespawnPointOnceInTwoMinutes()
        {
            // The first press moves the player to (0, 1, 0) at once, with no frame run. A second
            // press straight after is refused: the player stays put and the info log reports the
            // wait.
            _player.transform.position = new Vector3(30f, 1f, 30f);
            Click("RespawnButton");
            Assert.True((_player.transform.position - new Vector3(0f, 1f, 0f)).magnitude < 0.1f);

            _player.transform.position = new Vector3(30f, 1f, 30f);
            Click("RespawnButton");
            Assert.True((_player.transform.position - new Vector3(30f, 1f, 30f)).magnitude < 0.1f);
            Assert.StartsWith("Next respawn less in", _player.MainHud.InfoLog.Label.text);
        }

        [Fact]
        public void TheCrosshairLabelNamesTheItemInFrontOfThePlayer()
        {
            // A stone 4 units along +z, viewed at yaw 0 and pitch 20, is what the crosshair label
            // must name.
            var stone = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Items/Stone"));
            stone.transform.position = new Vector3(0f, 1f, 4f);
            Look(_game, 0f, 20f);

            Assert.Equal("item-stone", _player.MainHud.InteractionLabel.text);
        }
    }
}
