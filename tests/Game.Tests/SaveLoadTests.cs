/*
 * Checks that saving and loading bring a game back as it was. This covers inventory, stats,
 * buildings, placed items, conditions and island travel, plus saves kept in the cloud, in a MySQL
 * database and on another player's island. Each test builds state, saves it, then lets Restart
 * replace _game with the newly loaded GameManager before asserting. The Player property reads
 * through _game, so it follows the current game, not the one dropped by a restart or a boat trip.
 * Local saves sit in PlayerPrefs under Save01, and several tests delete that key so that only the
 * remote copy remains.
 */
using System;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Models.MultiplayerWorld;
using Assets.Scripts.WorkWithFiles;
using fastJSON;
using MySql.Data.MySqlClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveLoadTests : GameTest
    {
        /// <summary>
        /// Not readonly, because Restart and TravelByBoat replace it with the GameManager of the
        /// newly loaded scene.
        /// </summary>
        private GameManager _game;

        public SaveLoadTests()
        {
            _game = StartGame();
        }

        private PlayerViewController Player
        {
            get { return _game.Player; }
        }

        /// <summary>
        /// Leaves one foundation with a wood wall in its first stage, which later checks find by
        /// the wall's name.
        /// </summary>
        private void BuildHouse()
        {
            BuildFoundation(_game);
            TakeInHand(_game, 4, "Wood Wall");
            Click("AttackButton");
            EngineLoop.Run(0.5f);
        }

        /// <summary>
        /// Single throws when there is no foundation or more than one, so a bare call also checks
        /// that exactly one house exists.
        /// </summary>
        private static ConstructionFoundationController House()
        {
            return UnityEngine.Object.FindObjectsOfType<ConstructionFoundationController>().Single();
        }

        [Fact]
        public void ASavedGameComesBackWithItsInventoryBuildingAndStats()
        {
            // After the reload every value set here must return, including the vest's durability
            // of 42 and health of 50. The player stands at (2, 3, 6), and SmallIsland is stored as
            // the last island.
            BuildHouse();
            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("Wood", 7);
            Player.Inventory.QuickSlots[0] = FactoryManager.ItemHolderFactory.GetItem("Arrow", 12);
            Player.Inventory.VestSlot = FactoryManager.ItemHolderFactory.GetItem("LeatherVest", 1, 42);
            Player.Health = 50f;
            _game.SaveProgress(false);

            _game = Restart();

            Assert.Equal(7, Player.Inventory.Slots[5].Amount);
            Assert.Equal("Arrow", Player.Inventory.QuickSlots[0].Item.Name);
            Assert.Equal(42, Player.Inventory.VestSlot.Item.CurrentDurability);
            Assert.Equal(50f, Player.Health, 1);
            Assert.Equal(new Vector3(2f, 3f, 6f), Player.transform.position);
            Assert.Equal("WoodenWall_01(Clone)", House().StagesControllers[0].UWall.name);
            Assert.Equal("SmallIsland", PlayerPrefs.GetString("LastIsland"));
        }

        [Fact]
        public void AFoundationBuiltAtNegativeXComesBackWhereItStood()
        {
            Look(_game, 275f, 20f); // the aim meets the ground inside a cell, off its edge at z = 0
            TakeInHand(_game, 3, "Wood Foundation");
            EngineLoop.Run(0.5f);
            Click("AttackButton");
            _game.SaveProgress(false);

            _game = Restart();

            Assert.Equal(new Vector3(-6f, 2f, 2f), House().transform.position);
        }

        // The boat takes the player to the other island, as its panel does.
        private void TravelByBoat()
        {
            // After two seconds of engine time, the player is stood at (36, 1, 0) facing yaw 90,
            // so that Use opens the boat's panel.
            Player.Inventory.Slots[4] = FactoryManager.ItemHolderFactory.GetItem("CoffeePack", 2);
            EngineLoop.Run(2f);
            Player.transform.position = new Vector3(36f, 1f, 0f);
            Look(_game, 90f, 0f);
            Click("UseButton");
            Click("BoatPanel(Clone)/Root/TravelButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            // The trip loads a scene with its own GameManager, so _game is found again; without
            // this Player would still read the old game.
            _game = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        [Fact]
        public void AHouseAndACampfireStayOnTheirIslandThroughARoundTrip()
        {
            // A house and a campfire are built on SmallIsland. BigIsland must have neither, and
            // back on SmallIsland there must be exactly one of each.
            BuildFoundation(_game);
            Player.transform.position = new Vector3(-6f, 1f, 0f);
            TakeInHand(_game, 0, "Camp Fire");
            Click("AttackButton");

            TravelByBoat();
            Assert.Equal("BigIsland", Application.loadedLevelName);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<ConstructionFoundationController>());
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<CampFireInteractive>());

            TravelByBoat();
            Assert.Equal("SmallIsland", Application.loadedLevelName);
            House();
            Assert.Single(UnityEngine.Object.FindObjectsOfType<CampFireInteractive>());
            // Every spawner entry in WorldObjectsPool must still be live after both loads, since
            // Unity's equality counts a destroyed object as null. The pool must also hold as many
            // entries as the scene has spawners, so none is left from an unloaded scene.
            Assert.All(WorldObjectsPool.ResourceSpawnersPool.Values, node => Assert.True(node != null));
            Assert.Equal(UnityEngine.Object.FindObjectsOfType<CraftResourceSpawner>().Length, WorldObjectsPool.ResourceSpawnersPool.Count);
        }

        [Fact]
        public void APlacedBoxAndCampfireComeBackWithTheirContents()
        {
            Player.Inventory.QuickSlots[0] = FactoryManager.ItemHolderFactory.GetItem("Inventory Box");
            Player.QuickslotsPanel.Refresh();
            Click("Slot0");
            Click("AttackButton");
            // The scene also holds a box named LootBox, so it is filtered out to get the box just
            // placed.
            var box = UnityEngine.Object.FindObjectsOfType<InventoryBox>().Single(b => b.name != "LootBox");
            Player.transform.position = new Vector3(-6f, 1f, 0f);
            Look(_game, 0f, 20f);
            TakeInHand(_game, 1, "Camp Fire");
            Click("AttackButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            box.GetInventory().Add(FactoryManager.ItemHolderFactory.GetItem("Rope", 3));
            UnityEngine.Object.FindObjectOfType<CampFireInteractive>().SourceInventory.Add(FactoryManager.ItemHolderFactory.GetItem("Wood", 3));
            _game.SaveProgress(false);

            _game = Restart();
            // One frame runs after the reload, then box and campfire are looked up again, because
            // the old references belong to the dropped scene.
            EngineLoop.Step(EngineLoop.FrameTime);

            box = UnityEngine.Object.FindObjectsOfType<InventoryBox>().Single(b => b.name != "LootBox");
            Assert.Equal("Rope", box.GetInventory().Slots[0].Item.Name);
            Assert.Equal(3, box.GetInventory().Slots[0].Amount);
            var wood = UnityEngine.Object.FindObjectOfType<CampFireInteractive>().SourceInventory.Slots[0];
            Assert.Equal("Wood", wood.Item.Name);
            Assert.Equal(3, wood.Amount);
        }

        [Fact]
        public void ABoughtChairIsPlacedSavedAndLaidOutAgainAfterALoad()
        {
            // 50 caps pay for the chair. The bought chair lands in Slot_3 and is dragged to quick
            // slot Slot0 so that the attack button places it.
            PlayerCaps.WriteCaps(50);
            Click("InventoryButton");
            Click("ShopButton");
            Click("ThingsCategory");
            Click(UnityEngine.Object.FindObjectsOfType<Assets.Scripts.UI.Craft.ShopSlotController>().Single(s => s.NameLabel.text == "item-chair").BuyButton);
            Click("IngameShopPanel(Clone)/Root/CloseWindowButton");
            Drag("Slot_3", "Slot0");
            Click("InventoryButton");
            Click("Slot0");
            Click("AttackButton");
            var placed = GameObject.Find("Furniture(Clone)").transform.position;
            // From (0, 1, 0.8) at pitch 30, one bayonet strike leaves the chair at 75 health, so
            // the save must carry damage as well as position.
            Player.transform.position = new Vector3(0f, 1f, 0.8f);
            Look(_game, 0f, 30f);
            TakeInHand(_game, 1, "Bayonet");
            Click("AttackButton");
            EngineLoop.Run(0.7f);
            Assert.Equal(75f, GameObject.Find("Furniture(Clone)").GetComponent<IDestructibleThing>().GetHp());
            _game.SaveProgress(false);

            _game = Restart();

            // Position is checked right after the reload and health after 0.1 seconds. The
            // ground-placed items controller must list exactly one item, named Chair.
            Assert.Equal(placed, GameObject.Find("Furniture(Clone)").transform.position);
            EngineLoop.Run(0.1f);
            Assert.Equal(75f, GameObject.Find("Furniture(Clone)").GetComponent<IDestructibleThing>().GetHp());
            Assert.Equal("Chair", _game.GroundPlacedItemsController.GetItemsToSerialize().Single().ItemName);
        }

        [Fact]
        public void TheIslandsConditionItemPickedUpInANewGameIsSaved()
        {
            // Using the item in front of this spot sets the map_found condition, which must
            // survive the save.
            Player.transform.position = new Vector3(-4f, 1f, 8f);
            Look(_game, 0f, 20f);
            Click("UseButton");
            Assert.True(_game.SaveLoadManager.GetConditionState("map_found"));
            _game.SaveProgress(false);

            _game = Restart();
            Assert.True(_game.SaveLoadManager.GetConditionState("map_found"));
        }

        [Fact]
        public void TheBackpackSizeIsReadFromTheSaveBeforeTheInventoryIsBuilt()
        {
            // A big backpack plus 8 added slots gives 20 slots, indexes 0 to 19, and the last one
            // is filled. After the reload, inventory and panel must both have 20 slots and slot 19
            // its 2 stones, which holds only if the backpack size is read before the slots are
            // made.
            Player.BackpackType = Assets.Scripts.Models.Items.Сlothing.Backpacks.BackpackType.Big;
            Player.Inventory.AddSlots(8);
            Player.Inventory.Slots[19] = FactoryManager.ItemHolderFactory.GetItem("Stone", 2);
            _game.SaveProgress(false);

            _game = Restart();
            Assert.Equal(20, Player.Inventory.Slots.Count);
            Assert.Equal(20, Player.InventoryPanel.Slots.Count);
            Assert.Equal(2, Player.Inventory.Slots[19].Amount);
        }

        [Fact]
        public void TimeAwayMovesTheClockOnAndGivesEnergyBack()
        {
            Player.Energy = 20f;
            _game.SaveProgress(false);
            // Rewrites the local save so that its logout time is 10 minutes ago, then sets the
            // cycle time to 1000 and the draw distance to 0.5 before restarting.
            var save = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(AES.Decrypt(PlayerPrefs.GetString("Save01"), string.Empty));
            save.LogoutTs = DateTime.Now.AddMinutes(-10);
            PlayerPrefs.SetString("Save01", AES.Encrypt(JSON.Instance.ToJSON(save), string.Empty));
            PlayerPrefs.SetFloat("CurrentCycleTime", 1000f);
            PlayerPrefs.SetFloat("DrawDistance", 0.5f);
            PlayerPrefs.Save();

            _game = Restart();

            // Ten minutes away add 600 to the cycle time, giving 1600 plus a few seconds of run
            // time. Energy rises by 10 × 30/18 ≈ 16.7 to about 36.7, the rate the player tests
            // show. A draw distance of 0.5 gives a far clip plane of 550.
            Assert.InRange(Player.MainHud.WorldController.GetCurrentCycleTime(), 1600f, 1610f);
            Assert.InRange(Player.Energy, 36.5f, 37f);
            Assert.Equal(550f, Camera.main.farClipPlane);
        }

        [Fact]
        public void TheCloudSaveLoadsWhenTheLocalOneIsGone()
        {
            Player.Inventory.Slots[4] = FactoryManager.ItemHolderFactory.GetItem("Rope", 9);
            // This is the cloud save. With Save01 deleted, the restart comes up with slot 4 empty
            // until the cloud copy is loaded explicitly.
            _game.SaveLoadManager.SaveProgress(false, false, null, true);
            PlayerPrefs.DeleteKey("Save01");
            PlayerPrefs.Save();

            _game = Restart();
            Assert.Null(Player.Inventory.Slots[4]);
            _game.SaveLoadManager.LoadProgress(false, true);
            Assert.Equal(9, Player.Inventory.Slots[4].Amount);
        }

        [Fact]
        public void TheOnlineSaveLoadsFromTheDatabase()
        {
            Player.Inventory.Slots[4] = FactoryManager.ItemHolderFactory.GetItem("Fiber", 11);
            // This save goes online. With Save01 gone, slot 4 can only come back through
            // LoadProgress(true).
            _game.SaveProgress(false, true);
            PlayerPrefs.DeleteKey("Save01");
            PlayerPrefs.Save();

            _game = Restart();
            _game.SaveLoadManager.LoadProgress(true);
            Assert.Equal(11, Player.Inventory.Slots[4].Amount);
        }

        [Fact]
        public void AnotherPlayersIslandShowsThatPlayersHouseAndKeepsTheOwnSave()
        {
            // Empties game_saves, using the connection string from DB_CONNECTION_STRING, so the
            // house saved below is the only save in the table.
            using (var db = new MySqlConnection(Environment.GetEnvironmentVariable("DB_CONNECTION_STRING")))
            {
                db.Open();
                new MySqlCommand("delete from game_saves", db).ExecuteNonQuery();
            }
            BuildHouse();
            _game.SaveProgress(false, true);
            // Removing Save01 and PlayerSaveId makes the restarted game a different player from
            // the one that built the house.
            PlayerPrefs.DeleteKey("Save01");
            PlayerPrefs.DeleteKey("PlayerSaveId");
            PlayerPrefs.Save();

            _game = Restart();
            Player.Inventory.Slots[4] = FactoryManager.ItemHolderFactory.GetItem("Rope", 5);
            _game.SaveProgress(false);
            // With AnotherPlayerIslands at 1, the restart shows the other player's house. It keeps
            // this player's 5 rope and stands the player at (0, 1, 50).
            PlayerPrefs.SetInt("AnotherPlayerIslands", 1);
            PlayerPrefs.Save();

            _game = Restart();
            Assert.Equal("WoodenWall_01(Clone)", House().StagesControllers[0].UWall.name);
            Assert.Equal(5, Player.Inventory.Slots[4].Amount);
            Assert.Equal(new Vector3(0f, 1f, 50f), Player.transform.position);

            Player.Inventory.Slots[5] = FactoryManager.ItemHolderFactory.GetItem("Wood", 2);
            _game.SaveProgress(false);
            // Back at 0, the own island returns: the wood saved while visiting is kept, no house
            // stands, and the player is at (0, 1, 0).
            PlayerPrefs.SetInt("AnotherPlayerIslands", 0);
            PlayerPrefs.Save();
            _game = Restart();
            Assert.Equal(2, Player.Inventory.Slots[5].Amount);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<ConstructionFoundationController>());
            Assert.Equal(new Vector3(0f, 1f, 0f), Player.transform.position);
        }
    }
}
