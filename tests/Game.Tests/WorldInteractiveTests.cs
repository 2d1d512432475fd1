/*
 * Checks the placed and built-in world objects a player can use. Each test puts items into
 * inventory slots with Give and either places the object or walks to it. It clicks Use, drags
 * slots into the object's panel and lets engine time run with EngineLoop. It then checks the
 * object's inventories, lights, labels, the loaded level and player prefs. Travel tests find the
 * GameManager again after the level changes, because Player reads through _game.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Food;
using Assets.Scripts.Models.Items.Resource;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldInteractiveTests : GameTest
    {
        /// <summary>
        /// Path prefix of the inventory panel's slot objects; adding "Slot_4" names slot index 4
        /// for Drag.
        /// </summary>
        private const string Inventory = "InventoryPanel(Clone)/Root/Slots/";
        private GameManager _game;

        public WorldInteractiveTests()
        {
            _game = StartGame();
        }

        private PlayerViewController Player
        {
            get { return _game.Player; }
        }

        /// <summary>
        /// Writes the item holder straight into the slot, replacing whatever was there. It then
        /// refreshes the panel so the slot shows the item before any Drag.
        /// </summary>
        private void Give(int slot, string name, int amount)
        {
            Player.Inventory.Slots[slot] = FactoryManager.ItemHolderFactory.GetItem(name, amount);
            Player.InventoryPanel.Refresh();
        }

        // The player walks up to a spot and turns to face the way given.
        private void GoTo(float x, float z, float yaw)
        {
            Player.transform.position = new Vector3(x, 1f, z);
            // Pitch is zero, so the player looks level in the direction of the yaw.
            Look(_game, yaw, 0f);
        }

        // Standing at the water's edge and facing the water, the player places the item from the hand.
        private void PlaceOnTheWater(string item)
        {
            // The raft and fish trap tests use (0, -79) facing yaw 180 as their spot at the
            // water's edge. The item goes into hand slot 0, and one frame passes before the
            // placing click.
            GoTo(0f, -79f, 180f);
            TakeInHand(_game, 0, item);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("AttackButton");
        }

        private static int Amount(InventoryBase inventory, System.Type type)
        {
            return inventory.GetAmountResource(type);
        }

        [Fact]
        public void ACampfireBurnsWoodAndCooksWhatIsInItsInputSlots()
        {
            var fire = Place("Prefabs/Items/PlacedItems/CampFire/CampFire", new Vector3(0f, 1.7f, 2f)).GetComponent<CampFireInteractive>();
            // Three wood go to slot 4 and two seeds to slot 5. After one frame, Use opens the
            // campfire panel together with the inventory panel.
            Give(4, "Wood", 3);
            Give(5, "Seed", 2);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            Assert.True(Player.InventoryPanel.IsShowing);

            // Each drag is confirmed with MoveButton: the wood goes into input slot 0 and the
            // seeds into input slot 1.
            Drag(Inventory + "Slot_4", "CampFirePanel(Clone)/Root/Input/Slot_0");
            Click("MoveButton");
            Drag(Inventory + "Slot_5", "CampFirePanel(Clone)/Root/Input/Slot_1");
            Click("MoveButton");
            Click("CampFirePanel(Clone)/Root/StartButton");
            Assert.True(fire.LightGameObject.activeSelf);
            // After 15.5 seconds the three wood are gone and the output holds two coal and one
            // grilled seed. The fire keeps burning until Stop is clicked.
            EngineLoop.Run(15.5f);

            Assert.Equal(2, Amount(fire.DestinationInventory, typeof(Coal)));
            Assert.Equal(1, Amount(fire.DestinationInventory, typeof(Assets.Scripts.Models.Items.Seedling.Sunflower.GrilledSeed)));
            Assert.Equal(0, Amount(fire.SourceInventory, typeof(WoodResource)));
            Assert.True(fire.LightGameObject.activeSelf);

            Click("CampFirePanel(Clone)/Root/StopButton");
            Assert.False(fire.LightGameObject.activeSelf);
        }

        [Fact]
        public void TheIslandsLootBoxHoldsStartingItems()
        {
            Player.transform.position = new Vector3(5f, 1f, 3f);
            // From (5, 1, 3) with yaw 0 and pitch 20, Use opens the island's LootBox, which holds
            // ten wood and one pick.
            Look(_game, 0f, 20f);
            Click("UseButton");

            Assert.True(Player.InventoryBoxPanel.IsShowing);
            var loot = GameObject.Find("LootBox").GetComponent<InventoryBox>().GetInventory();
            Assert.Equal(10, Amount(loot, typeof(WoodResource)));
            Assert.Equal(1, Amount(loot, typeof(Assets.Scripts.Models.Items.Weapon.Pick)));
        }

        [Fact]
        public void APlacedSlotMachineOpensItsPanelOnUse()
        {
            Look(_game, 0f, 20f);
            // The slot machine goes into hand slot 0 and is placed with the attack button. One
            // frame passes before Use opens its panel.
            TakeInHand(_game, 0, "SlotMachine");
            Click("AttackButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");

            Assert.NotNull(GameObject.Find("SlotMachinePanel(Clone)/Root"));
        }

        [Fact]
        public void UseOnAnOpenCampfireClosesItsPanel()
        {
            Player.transform.position = new Vector3(0f, 1f, -2f); // the UI must not stand between the player and the fire
            Place("Prefabs/Items/PlacedItems/CampFire/CampFire", new Vector3(0f, 1.7f, 1f));
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            var panel = GameObject.Find("CampFirePanel(Clone)").GetComponent<Assets.Scripts.UI.UIView>();
            Assert.True(panel.IsShowing);

            // A second Use while the campfire panel is showing closes it, and the inventory panel
            // closes with it.
            Click("UseButton");
            Assert.False(panel.IsShowing);
            Assert.False(Player.InventoryPanel.IsShowing);
        }

        [Fact]
        public void ABoxPanelIsRefusedWhileTheCraftPanelShows()
        {
            Place("Prefabs/Items/PlacedItems/InventoryBox", new Vector3(0f, 1.7f, 2f));
            // The craft panel opens first. Use on the box is then refused, and the craft panel
            // stays shown.
            Click("CraftButton");
            Click("UseButton");

            Assert.False(Player.InventoryBoxPanel.IsShowing);
            Assert.True(Player.MainHud.CraftPanel.IsShowing);
        }

        [Fact]
        public void WithoutWoodNothingBurnsOrCooks()
        {
            var fire = Place("Prefabs/Items/PlacedItems/CampFire/CampFire", new Vector3(0f, 1.7f, 2f)).GetComponent<CampFireInteractive>();
            // Only seeds go in, so Start has no fuel. After 20 seconds the light is off and every
            // output slot is still empty.
            Give(5, "Seed", 2);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            Drag(Inventory + "Slot_5", "CampFirePanel(Clone)/Root/Input/Slot_1");
            Click("MoveButton");
            Click("CampFirePanel(Clone)/Root/StartButton");
            EngineLoop.Run(20f);

            Assert.False(fire.LightGameObject.activeSelf);
            Assert.All(fire.DestinationInventory.Slots, Assert.Null);
        }

        [Fact]
        public void AFurnaceSmeltsOre()
        {
            var furnace = Place("Prefabs/Items/PlacedItems/Furnace/Furnace", new Vector3(0f, 1.7f, 2f)).GetComponent<FurnaceInteractive>();
            Give(4, "Wood", 2);
            // Two wood and one metal ore smelt into eight metal fragments within 16 seconds.
            Give(5, "MetalOre", 1);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            Drag(Inventory + "Slot_4", "FurnacePanel(Clone)/Root/Input/Slot_0");
            Click("MoveButton");
            Drag(Inventory + "Slot_5", "FurnacePanel(Clone)/Root/Input/Slot_1");
            Click("FurnacePanel(Clone)/Root/StartButton");
            EngineLoop.Run(16f);

            Assert.Equal(8, Amount(furnace.DestinationInventory, typeof(MetalFragment)));
        }

        [Fact]
        public void APigGoesFromTheInventoryIntoThePenAndGrowsThere()
        {
            var pigsty = Place("Prefabs/HouseCraft/Farm/Pigsty/Pigsty", new Vector3(0f, 1.2f, 5f)).GetComponent<FarmInteractive>();
            Give(4, "Pig", 1);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            // The Amount label shows the one pig available, and PlaceButton moves it into pen cell
            // 0.
            Assert.Equal("1", GameObject.Find("FarmPanel(Clone)/Root/Available/FarmItem(Clone)/Amount").GetComponent<UILabel>().text);
            Click("FarmPanel(Clone)/Root/PlaceButton");
            Assert.Equal("1", GameObject.Find("FarmPanel(Clone)/Root/Pen/Cell0/Amount").GetComponent<UILabel>().text);

            // Placing spawns exactly one Pig in the scene. Its ItemModel is the same object as pen
            // slot 0, and inventory slot 4 is emptied.
            var pig = Object.FindObjectsOfType<Assets.Scripts.Models.Animals.Pig>().Single();
            Assert.Null(Player.Inventory.Slots[4]);
            Assert.Same(pig.ItemModel, pigsty.Inventory.Slots[0]);
            // The pig lands within 2.5 units of X = 0. Ten seconds later it has moved, and its
            // item's current durability has dropped below full.
            Assert.InRange(pig.transform.position.x, -2.5f, 2.5f);
            var placedAt = pig.transform.position;
            EngineLoop.Run(10f);
            Assert.NotEqual(placedAt, pig.transform.position);
            Assert.True(pig.ItemModel.Item.CurrentDurability < pig.ItemModel.Item.Durability);

            // With no pig left to place, PlaceButton opens the shop instead.
            Click("FarmPanel(Clone)/Root/PlaceButton");
            Assert.NotNull(GameObject.Find("IngameShopPanel(Clone)"));
        }

        [Fact]
        public void TheBedSavesOnTheBedAndLeavesForTheMenuButNotOnAnotherIsland()
        {
            Place("Prefabs/Items/PlacedItems/Bed/Bed", new Vector3(0f, 1.7f, 2f));
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            // Save and exit loads MainMenuScene after one frame.
            Click("SleepInBedPanel(Clone)/Root/SaveAndExitButton");
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.Equal("MainMenuScene", Application.loadedLevelName);
            // Save01 holds the encrypted save; once decrypted and parsed it has OnBed set.
            // DBManager stores the same string under the PlayerSaveId id.
            var save = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(
                Assets.Scripts.WorkWithFiles.AES.Decrypt(PlayerPrefs.GetString("Save01"), string.Empty));
            Assert.True(save.OnBed);
            Assert.Equal(PlayerPrefs.GetString("Save01"), new Assets.Scripts.DBManager().GetSaveById(PlayerPrefs.GetInt("PlayerSaveId")));
        }

        [Fact]
        public void TheBoatTakesTwoCoffeePacksToTheOtherIslandAndItsArrivalPoint()
        {
            // Two coffee packs are given, and the trip takes one of them.
            Give(4, "CoffeePack", 2);
            EngineLoop.Run(2f);
            // Two seconds pass, then the boat is reached from (36, 0) facing yaw 90.
            GoTo(36f, 0f, 90f);
            Click("UseButton");
            Click("BoatPanel(Clone)/Root/TravelButton");
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.Equal("BigIsland", Application.loadedLevelName);
            // Loading the level brings a new GameManager, so _game is found again before Player is
            // read. The arrival point is (50, 1, 0), and this island's boat points back to
            // SmallIsland.
            _game = GameObject.Find("GameManager").GetComponent<GameManager>();
            Assert.Equal(new Vector3(50f, 1f, 0f), Player.transform.position);
            Assert.Equal(1, Player.Inventory.GetAmountResource(typeof(CoffeePack)));
            Assert.Equal("SmallIsland", GameObject.Find("Boat").GetComponent<BoatInteractive>().IslandName);
        }

        [Fact]
        public void WithoutTheFareTheBoatOpensTheShopOrTurnsTheMeatLabelRed()
        {
            // Emptying slot 2 leaves the player without the fare. The meat button's label turns
            // red, the travel button opens the shop, and the level does not change.
            Player.Inventory.Slots[2] = null;
            EngineLoop.Run(2f);
            GoTo(36f, 0f, 90f);
            Click("UseButton");
            Click("BoatPanel(Clone)/Root/TravelMeatButton");
            Assert.Equal(Color.red, GameObject.Find("BoatPanel(Clone)/Root/TravelMeatButton/Label").GetComponent<UILabel>().color);
            Click("BoatPanel(Clone)/Root/TravelButton");
            Assert.NotNull(GameObject.Find("IngameShopPanel(Clone)"));
            Assert.Equal("SmallIsland", Application.loadedLevelName);
        }

        [Fact]
        public void ThePortalTakesAHundredCrystalsTheFirstTimeThenIsFree()
        {
            // The hundred crystals in slot 4 pay for the first trip: the slot ends empty and
            // PortalOpened is set.
            Give(4, "Mystical crystal", 100);
            EngineLoop.Run(2f);
            GoTo(-36f, 0f, -90f);
            Click("UseButton");
            Click("PortalPanel(Clone)/Root/TravelButton");
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.Equal("BigIsland", Application.loadedLevelName);
            _game = GameObject.Find("GameManager").GetComponent<GameManager>();
            Assert.Equal(new Vector3(-50f, 1f, 0f), Player.transform.position);
            Assert.Null(Player.Inventory.Slots[4]);
            Assert.True(Assets.Scripts.PlayerPrefbsManager.IsTrue("PortalOpened"));

            // On BigIsland the portal is reached from the same point (-36, 0). With PortalOpened
            // set, the button reads "go" and the trip back costs nothing.
            EngineLoop.Run(2f);
            GoTo(-36f, 0f, -90f);
            Click("UseButton");
            Assert.Equal("go", GameObject.Find("PortalPanel(Clone)/Root/TravelButton/Label").GetComponent<UILabel>().text);
            Click("PortalPanel(Clone)/Root/TravelButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.Equal("SmallIsland", Application.loadedLevelName);
        }

        [Fact]
        public void TheWellQuenchesThirstAndFillsEmptyBottles()
        {
            Place("Prefabs/Items/PlacedItems/Well/Well", new Vector3(0f, 1.7f, 2f));
            Give(4, "Empty Bottled Water", 1);
            // Thirst starts at 30, and Drink raises it to 100.
            Player.Thirst = 30f;
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");

            Click("WellPanel(Clone)/Root/DrinkButton");
            Assert.Equal(100f, Player.Thirst, 1);
            Drag(Inventory + "Slot_4", "WellPanel(Clone)/Root/Input/Slot_0");
            // Start converts the empty bottle at once, with no engine time run: output slot 0
            // holds Bottled Water.
            Click("WellPanel(Clone)/Root/StartButton");
            Assert.Equal("Bottled Water", GameObject.Find("WellPanel(Clone)").GetComponent<Assets.Scripts.UI.InventoryControllers.ItemConvertPanel>().OutputInventory.Slots[0].Item.Name);
        }

        [Fact]
        public void TheOilLampBurnsFatForLight()
        {
            var lamp = Place("Prefabs/Items/PlacedItems/OilLamp/OilLamp", new Vector3(0f, 1.7f, 2f)).GetComponent<OilLampInteractive>();
            // Jir goes into slot 4 as the fuel. The inventory button is clicked after Use and
            // before the drag.
            Give(4, "Jir", 1);
            EngineLoop.Step(EngineLoop.FrameTime);
            Click("UseButton");
            Click("InventoryButton");
            Drag(Inventory + "Slot_4", "OilLampPanel(Clone)/Root/Input/Slot_0");
            Click("OilLampPanel(Clone)/Root/StartButton");
            Assert.True(lamp.LightGameObject.activeSelf);
            // The light is on after Start and off once 20 seconds have passed.
            EngineLoop.Run(20f);
            Assert.False(lamp.LightGameObject.activeSelf);
        }

        [Fact]
        public void ARaftPlacedAtTheWatersEdgeFloatsAndShowsItsPanel()
        {
            PlaceOnTheWater("Raft");
            var raft = GameObject.Find("Raft(Clone)");
            EngineLoop.Run(1f);
            // After one second the raft rests at a height of 2.9, checked to three decimals.
            Assert.Equal(2.9f, raft.transform.position.y, 3);

            // The player steps to z = -77 and looks along yaw 180 with pitch -20 before Use opens
            // the raft panel.
            Player.transform.position = new Vector3(0f, 1f, -77f);
            Look(_game, 180f, -20f);
            Click("UseButton");
            Assert.NotNull(GameObject.Find("RaftPanel(Clone)/Root"));
        }

        [Fact]
        public void TheHelicopterWritesTheDiaryAndHasNoFuel()
        {
            // From (0, -35) facing yaw 180, Use sets the DiaryHelicopter pref and reports no_fuel.
            GoTo(0f, -35f, 180f);
            Click("UseButton");
            Assert.True(Assets.Scripts.PlayerPrefbsManager.IsTrue("DiaryHelicopter"));
            Assert.Equal("no_fuel", Player.MainHud.InfoLog.Label.text);
        }

        [Fact]
        public void TheSlotMachineShowsAndHidesItsPanel()
        {
            EngineLoop.Run(0.5f);
            GoTo(-20f, 7f, 0f);
            Click("UseButton");
            Assert.NotNull(GameObject.Find("SlotMachinePanel(Clone)/Root"));
            // A second Use on the same slot machine removes its panel.
            Click("UseButton");
            Assert.Null(GameObject.Find("SlotMachinePanel(Clone)/Root"));
        }

        [Fact]
        public void AFishTrapOnWaterCatchesAFishNowAndThenUpToTen()
        {
            PlaceOnTheWater("Fishtrap");
            var trap = Object.FindObjectOfType<InventoryFishTrap>();
            // 201 seconds of normal frames catch one or two fish.
            EngineLoop.Run(201f);
            Assert.InRange(trap.GetInventory().GetAmountResource(typeof(Fish)), 1, 2);

            // One-second frames make 3000 seconds quick to run, and the catch stops at ten.
            // FrameTime is set back to 1/30 before the assert, so it is restored even if the check
            // fails.
            EngineLoop.FrameTime = 1f;
            EngineLoop.Run(3000f);
            EngineLoop.FrameTime = 1f / 30f;
            Assert.Equal(10, trap.GetInventory().GetAmountResource(typeof(Fish)));
        }
    }
}
