/*
 * Exercises the game's combat through full game scenes: each test starts a game, places animals,
 * enemies or items, presses keys and interface buttons, advances the engine loop, and then checks
 * health, animator triggers, loot, ammunition, sounds and achievements. The private helpers place
 * an animal tied to a disabled habitat and read one named item from a body's inventory box. Most
 * tests follow the same order: set up the inventory or view, place the target, act, then run the
 * loop long enough for the result. Long scenarios raise the frame time before running for a minute
 * or more.
 */
using System;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Enemies;
using Assets.Scripts.Models.Items.Food;
using Assets.Scripts.Models.Items.Weapon;
using GooglePlayGames;
using MySql.Data.MySqlClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CombatTests : GameTest
    {
        /// <summary>
        /// Replaced in the restart test, so Player always reads the game that is currently running.
        /// </summary>
        private GameManager _game;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own freshly started
        /// game.
        /// </summary>
        public CombatTests()
        {
            _game = StartGame();
        }

        private PlayerViewController Player
        {
            get { return _game.Player; }
        }

        // An animal of that prefab put down in the world, owned by a habitat as the habitats own theirs; the habitat brings no
        // animals of its own.
        private T Spawn<T>(string prefab, Vector3 position) where T : Animal
        {
            var animal = Place("Prefabs/Animals/" + prefab, position).GetComponent<T>();
            animal.Player = Player;
            animal.Habitat = Place("Prefabs/Habitats/Forest", new Vector3(position.x, 0f, position.z)).GetComponent<AnimalHabitatController>();
            animal.Habitat.enabled = false;
            return animal;
        }

        /// <summary>
        /// Searches every inventory slot of the body's InventoryBox child and skips empty slots. It
        /// returns null when nothing matches and throws if two slots hold the same item name.
        /// </summary>
        private static ItemHolder Loot(Animal animal, string name)
        {
            return animal.GetComponentInChildren<InventoryBox>().GetInventory().Slots.SingleOrDefault(s => s != null && s.Item.Name == name);
        }

        [Fact]
        public void HabitatsFillWithTheirAnimals()
        {
            EngineLoop.Run(2f);
            // Counts every animal in the scene by AnimalName, so only the habitats' own animals
            // may be present when this runs.
            var names = UnityEngine.Object.FindObjectsOfType<Animal>().GroupBy(a => a.AnimalName).ToDictionary(g => g.Key, g => g.Count());
            Assert.Equal(3, names["Deer"]);
            Assert.Equal(4, names["Crab"]);
            Assert.Equal(2, names["Wolf"]);
        }

        [Fact]
        public void AnAnimalNearThePlayerTakesFrightCalmsDownWhenLeftAloneAndWandersOn()
        {
            var deer = Spawn<Animal>("Deer", new Vector3(0f, 0f, 5f));
            EngineLoop.Run(1.5f);
            Assert.Equal("Run", deer.GetComponent<Animator>().lastTrigger);

            // Moving the player far off leaves the deer alone, and the test then expects it to go
            // back to Idle.
            Player.transform.position = new Vector3(200f, 1f, 200f);
            EngineLoop.Run(3f);
            Assert.Equal("Idle", deer.GetComponent<Animator>().lastTrigger);
            // The Select is deferred, so the 300 frames are stepped only when ToList enumerates it
            // inside the assertion. The assertion passes if Walk appears on any of those frames.
            var triggers = Enumerable.Range(0, 300).Select(i => { EngineLoop.Step(EngineLoop.FrameTime); return deer.GetComponent<Animator>().lastTrigger; });
            Assert.Contains("Walk", triggers.ToList());
        }

        [Fact]
        public void ABayonetSwingWoundsADeerInReachAndItRuns()
        {
            Look(_game, 0f, 20f);
            var deer = Spawn<Animal>("Deer", new Vector3(0.3f, 0f, 1.8f));
            // The first inventory slot is put in the first quick slot, and the panel must be
            // refreshed before Slot0 can be clicked to take it in hand.
            Player.Inventory.QuickSlots[0] = Player.Inventory.Slots[0];
            Player.QuickslotsPanel.Refresh();
            Click("Slot0");
            Click("AttackButton");
            EngineLoop.Run(0.7f);

            // The deer stands within reach at 0.3, 1.8. A single swing, with 0.7 seconds for the
            // blow to land, must leave it at 55 health and running.
            Assert.Equal(55f, deer.Health, 1);
            Assert.Equal("Run", deer.GetComponent<Animator>().lastTrigger);
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "body");
        }

        [Fact]
        public void ABayonetSwingWoundsAZombieHunterInFront()
        {
            var hunter = Place("Prefabs/Enemies/ZombieHunter", new Vector3(0f, 1f, 1.4f)).GetComponent<ZombieHunter>();
            TakeInHand(_game, 0, "Bayonet");
            Look(_game, 0f, 10f);
            Click("AttackButton");
            EngineLoop.Run(0.7f);

            Assert.True(hunter.Health < 120f);
        }

        [Fact]
        public void ADeerShotDeadInFrontLeavesMeatInItsBody()
        {
            // Slot 5 holds five carbine rounds. The view is set, and 2.5 seconds pass before the
            // deer appears in front, so the weapon is ready when it arrives.
            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("CarbineAmmo", 5);
            TakeInHand(_game, 0, "Carbine");
            Look(_game, 0f, 20f);
            EngineLoop.Run(2.5f);
            var deer = Spawn<Animal>("Deer", new Vector3(0f, 0f, 3f));
            Click("AttackButton");

            // These assertions follow the click directly with no loop run, so the shot, the death
            // and the filling of the body's loot all happen within the click.
            Assert.True(deer.IsDead);
            Assert.Equal(2, Loot(deer, "Meat").Amount);
            Assert.Equal(1, PlayGamesPlatform.Instance.Achievements["beginner_hunter"]);
            // With the dead deer in front, the use button opens the body's inventory panel.
            Click("UseButton");
            Assert.True(Player.InventoryBoxPanel.IsShowing);
        }

        [Fact]
        public void EachAnimalLeavesItsOwnLoot()
        {
            var crab = Spawn<Crab>("Crab", new Vector3(30f, 0f, 30f));
            var zombie = Spawn<Zombie>("Zombie", new Vector3(-30f, 0f, 30f));
            // One frame is stepped after placing them, before the fatal hits are dealt directly
            // through Hit.
            EngineLoop.Step(EngineLoop.FrameTime);
            crab.Hit(1000f);
            zombie.Hit(1000f);

            Assert.Equal(1, Loot(crab, "Meat").Amount);
            Assert.Null(Loot(crab, "Cloth"));
            // Zombie leather comes in a range of 3 to 5, while the crab's meat and the crystal are
            // fixed at one each. The kill also counts in the AmountKilledZombies preference.
            Assert.InRange(Loot(zombie, "Leather").Amount, 3, 5);
            Assert.Equal(1, Loot(zombie, "Mystical crystal").Amount);
            Assert.Equal(1, PlayerPrefs.GetInt("AmountKilledZombies"));
        }

        [Fact]
        public void AWolfBitesAnArmouredPlayerForLess()
        {
            Player.Inventory.VestSlot = FactoryManager.ItemHolderFactory.GetItem("LeatherVest");
            Spawn<Wolf>("Wolf", new Vector3(0f, 0f, 6f));
            EngineLoop.Run(4f);

            Assert.True(Player.Health < 100f);
            // With the vest on, each bite removes the same amount, so the health lost must be a
            // whole multiple of 8.5. For example, two bites leave 83 health, and 17 mod 8.5 is 0.
            Assert.Equal(0f, (100f - Player.Health) % 8.5f, 2);
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "wolf_attack");
        }

        [Fact]
        public void AZombieLeavesAPlayerIndoorsAloneAndBitesOutside()
        {
            // The foundation is built first, then the player is moved onto it at height 3, and the
            // zombie is placed on the ground outside. Four seconds later the player must still
            // count as in the house and be unhurt.
            BuildFoundation(_game);
            Key(KeyCode.Space);
            EngineLoop.Run(1f);
            Player.transform.position = new Vector3(2f, 3f, 7.5f);
            Hold(KeyCode.S, 0.7f); // a few steps on the floor
            var zombie = Spawn<Zombie>("Zombie", new Vector3(2f, 0f, 11f));
            EngineLoop.Run(4f);
            Assert.True(Player.InHouse);
            Assert.Equal(100f, Player.Health);

            // Nine Colt rounds are given, and the 3.5 seconds of running let the pistol get ready
            // before the shot from the floor's edge.
            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("ColtAmmo", 9);
            TakeInHand(_game, 0, "Colt");
            EngineLoop.Run(3.5f);
            Hold(KeyCode.W, 0.4f); // to the floor's edge, where the aim clears it
            Click("AttackButton"); // shot from indoors, it flinches and then stands about
            EngineLoop.Run(1f);
            Assert.True(zombie.Health < 100f);
            Assert.Equal("Idle", zombie.GetComponent<Animator>().lastTrigger);

            // Putting the player back on the ground beside the floor ends InHouse, and the same
            // zombie is then expected to bite within six seconds.
            Player.transform.position = new Vector3(-2f, 1f, 6f);
            Hold(KeyCode.S, 0.7f); // and a few on the ground beside it
            EngineLoop.Run(6f);
            Assert.False(Player.InHouse);
            Assert.True(Player.Health < 100f);
        }

        [Fact]
        public void AThrownGrenadeBurstsWhereItLandsAndHurtsLessWithDistance()
        {
            // Two grenades go into quick slot 0, so after one throw the slot must hold one.
            TakeInHand(_game, 0, "Grenade", 2);
            Click("AttackButton");
            EngineLoop.Run(2.5f);
            // Bears come near just before it bursts, too late to take fright: one where it lands, one beside the player.
            var near = Spawn<Animal>("Bear", new Vector3(0f, 0f, 9f));
            // The far bear stands at z 2, beside the player, and the near one at z 9, where the
            // grenade lands. The health checks expect damage to shrink with distance from the
            // burst, and the bear at the burst to lose more than the player.
            var far = Spawn<Animal>("Bear", new Vector3(0f, 0f, 2f));
            EngineLoop.Run(1f);

            Assert.Equal(1, Player.Inventory.QuickSlots[0].Amount);
            Assert.True(near.Health < far.Health);
            Assert.True(far.Health < 300f);
            Assert.True(300f - near.Health > 100f - Player.Health);
            // The burst sound may play on any AudioSource in the scene, not only on the game's
            // own.
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.played.Any(c => c.name == "grenade_explosion"));
        }

        [Fact]
        public void AColtShootsAnAnimalSpendsAmmunitionAndReloads()
        {
            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("ColtAmmo", 9);
            TakeInHand(_game, 0, "Colt");
            EngineLoop.Run(3.5f);
            var ammoLabel = Player.MainHud.CurrentAmmoObject.GetComponentInChildren<UILabel>();
            // Nine rounds are held, and after loading the label reads 7/2. One shot leaves 8
            // rounds in the inventory and the label at 6/2: only the first number falls, while the
            // inventory total drops by one.
            Assert.Equal("7/2", ammoLabel.text);

            var boar = Spawn<Animal>("Boar", new Vector3(0f, 0f, 8f));
            Look(_game, 0f, 8f);
            Click("AttackButton");
            EngineLoop.Run(0.5f);
            // The boar is at z 8 and the view is pitched 8 down, so one hit takes it to 70.
            Assert.Equal(70f, boar.Health, 1);
            Assert.Equal(8, Player.Inventory.GetAmountResource(typeof(Ammo45Acp)));
            Assert.Equal("6/2", ammoLabel.text);
        }

        [Fact]
        public void TheMp44FiresOneStreamWhileHeldThoughPressedAgainAndStopsWhenAnotherSlotIsChosen()
        {
            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("Mp44Ammo", 30);
            TakeInHand(_game, 0, "Mp44");
            EngineLoop.Run(3.5f);
            var attack = GameObject.Find("AttackButton");
            Click(attack);
            // Click fires once, and Press comes again within the fire delay and is then held. One
            // second of holding must spend 9 to 11 rounds as a single stream, not a doubled one.
            UICamera.Press(attack); // pressed again within the fire delay, and held
            EngineLoop.Run(1f);
            Assert.InRange(30 - Player.Inventory.GetAmountResource(typeof(Mp44Ammo)), 9, 11);

            // Choosing another slot while the button is still held must stop the stream: the
            // rounds counted here stay the same over the next 0.5 seconds.
            Click("Slot1");
            var left = Player.Inventory.GetAmountResource(typeof(Mp44Ammo));
            EngineLoop.Run(0.5f);
            UICamera.Release(attack);
            Assert.Equal(left, Player.Inventory.GetAmountResource(typeof(Mp44Ammo)));
        }

        [Fact]
        public void TheCrossbowHitsAndReloadsWhileBoltsRemain()
        {
            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("SmallBolt", 2);
            TakeInHand(_game, 0, "SmallCorssbow");
            EngineLoop.Run(1f);
            var boar = Spawn<Animal>("Boar", new Vector3(0f, 0f, 8f));
            Look(_game, 0f, 8f);
            // The bolt hits within the click, so the boar's health and the remaining bolt count
            // are checked without running the loop.
            Click("AttackButton");

            Assert.Equal(60f, boar.Health, 1);
            Assert.Equal(1, Player.Inventory.GetAmountResource(typeof(SmallBolt)));
            EngineLoop.Run(1f);
            var second = Spawn<Animal>("Boar", new Vector3(0f, 0f, 8f)); // the hit boar ran off
            Click("AttackButton");
            Assert.Equal(60f, second.Health, 1);
            // Both bolts are spent, so this third click finds none and plays the dry sound.
            Click("AttackButton");
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "colt_dry");
        }

        [Fact]
        public void TheBowShootsAnArrowAtEachDrawAndHitsTheAnimalInItsPath()
        {
            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("Arrow", 3);
            TakeInHand(_game, 0, "Bow");
            var boar = Spawn<Animal>("Boar", new Vector3(0f, 0f, 12f)); // too far to take fright
            // The view is pitched down 5 toward the boar at z 12. Each draw plays the bowstring
            // sound and spends one arrow, and the arrow's flight takes part of the following
            // second.
            Look(_game, 0f, 5f);
            Click("AttackButton");
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "bowstring");
            EngineLoop.Run(1f);
            Assert.True(boar.Health < 120f);
            Assert.Equal(2, Player.Inventory.GetAmountResource(typeof(Arrow)));

            var second = Spawn<Animal>("Boar", new Vector3(0f, 0f, 12f)); // the hit boar ran off
            Click("AttackButton");
            EngineLoop.Run(1f);
            Assert.True(second.Health < 120f);
            Assert.Equal(1, Player.Inventory.GetAmountResource(typeof(Arrow)));
        }

        [Fact]
        public void WalkingOverTheTripwireSetsItOff()
        {
            // The player starts at z -27 and faces backward, then jumps and walks forward 1.5
            // seconds across the wire. The wire must take 60 health and remove itself from the
            // scene.
            Player.transform.position = new Vector3(0f, 1f, -27f);
            Look(_game, 180f, 0f);
            Key(KeyCode.Space);
            EngineLoop.Run(2f);
            Hold(KeyCode.W, 1.5f);
            EngineLoop.Run(1.5f);

            Assert.Equal(40f, Player.Health, 1);
            Assert.Null(GameObject.Find("Tripwire"));
        }

        [Fact]
        public void TheFishingRodCatchesAFishInWater()
        {
            // The player stands at z -75, facing backward with the view pitched 15 down. One cast
            // and seven seconds must put exactly one fish in the inventory.
            Player.transform.position = new Vector3(0f, 1f, -75f);
            Look(_game, 180f, 15f);
            TakeInHand(_game, 0, "Fishrod");
            Click("AttackButton");
            EngineLoop.Run(7f);
            Assert.Equal(1, Player.Inventory.GetAmountResource(typeof(Fish)));
        }

        [Fact]
        public void AutoAimTurnsTheViewToANearAnimal()
        {
            // The deer is placed along +x at eye height, and after one second the camera pivot
            // must point almost straight at it.
            Spawn<Animal>("Deer", new Vector3(5f, 1.7f, 0f));
            EngineLoop.Run(1f);
            Assert.True(Player.MoveController.CameraPivot.forward.x > 0.9f);
        }

        [Fact]
        public void HuntersComeAtNightOnTheFourthDayAndGoHomeByDay()
        {
            PlayerPrefs.SetInt("AmountDaysOnIslands", 4);
            // The day count and cycle time are set before running, and hunters must appear within
            // 16 seconds and harm the player within 40 more.
            Player.MainHud.WorldController.SetCurrentCycleTime(2100f);
            EngineLoop.FrameTime = 0.1f;
            EngineLoop.Run(16f);
            var hunters = UnityEngine.Object.FindObjectsOfType<ZombieHunter>();
            Assert.NotEmpty(hunters);
            EngineLoop.Run(40f);
            Assert.True(Player.Health < 100f);

            // The time is moved on, and after 60 seconds every hunter found earlier must be
            // heading for a ZombieHouse target.
            Player.MainHud.WorldController.SetCurrentCycleTime(900f);
            EngineLoop.Run(60f);
            Assert.All(hunters, h => Assert.True(h.target.CompareTag("ZombieHouse") || h == null));
        }

        [Fact]
        public void AStrangerAttacksOnAnotherPlayersIsland()
        {
            // The connection string comes from the DB_CONNECTION_STRING variable, and the
            // game_saves table is emptied before this game saves and restarts with the
            // AnotherPlayerIslands flag set.
            using (var db = new MySqlConnection(Environment.GetEnvironmentVariable("DB_CONNECTION_STRING")))
            {
                db.Open();
                new MySqlCommand("delete from game_saves", db).ExecuteNonQuery();
            }
            _game.SaveProgress(false);
            PlayerPrefs.SetInt("AnotherPlayerIslands", 1);
            PlayerPrefs.Save();
            _game = Restart();
            EngineLoop.FrameTime = 0.1f;
            EngineLoop.Run(60f);

            Assert.NotNull(UnityEngine.Object.FindObjectOfType<OtherPlayer>());
            Assert.True(Player.Health < 100f);
        }

        [Fact]
        public void AStrangerDancesOverTheDeadPlayerAndThenWalksHome()
        {
            var stranger = Place("Prefabs/Enemies/OtherPlayer", new Vector3(0f, 1f, 5f)).GetComponent<OtherPlayer>();
            var home = GameObject.FindWithTag("OtherPlayerHome").transform;
            // The stranger is placed 5 ahead and given the game, the player and a home. The 200
            // damage kills the player, and within a second its trigger must begin with Dance.
            stranger.Init(_game, Player, home);
            Player.MakeDamage(200f);
            EngineLoop.Run(1f);
            Assert.StartsWith("Dance", stranger.Animator.lastTrigger);
            var dancing = stranger.transform.position;
            EngineLoop.Run(2f);
            // While dancing it must not move at all. Three seconds later it must be on PistolWalk
            // and at least 1 unit nearer home than where it danced.
            Assert.Equal(dancing, stranger.transform.position);

            EngineLoop.Run(3f);
            Assert.Equal("PistolWalk", stranger.Animator.lastTrigger);
            Assert.True((stranger.transform.position - home.position).magnitude < (dancing - home.position).magnitude - 1f);
        }

        [Fact]
        public void PetsAndFishMoveAboutOnTheirOwn()
        {
            var fish = GameObject.Find("Fish");
            var husky = GameObject.Find("Husky");
            var fishStart = fish.transform.position;
            EngineLoop.Run(5f);
            Assert.NotEqual(fishStart, fish.transform.position);
            // The fish must have moved within five seconds, while the husky must still be within 2
            // units of the point 8, 0.4, 8.
            Assert.True((husky.transform.position - new Vector3(8f, 0.4f, 8f)).magnitude < 2f);
        }
    }
}
