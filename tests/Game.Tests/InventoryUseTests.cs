/*
 * Drives the running game through its HUD and UI panels. Each test starts a fresh game, seeds the
 * player's inventory or the world, clicks and drags named UI objects, and then checks both the
 * inventory model and what the panels show. Changes made straight on the Inventory model reach the
 * screen only after the panel's Refresh, which is why the helpers call it. The tests cover
 * dragging between slots, quick slots, equipment and boxes, using consumables, picking up and
 * dropping world items, crafting a backpack, tool wear, and the diary and help screens.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.ItemEffects;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class InventoryUseTests : GameTest
    {
        /// <summary>
        /// Full scene path to the slots of the box panel. It is used where a bare Slot_N could
        /// match either the box panel or the inventory panel, since both are open at once.
        /// </summary>
        private const string BoxSlots = "UI Root/Camera/InventoryBoxPanel(Clone)/Root/Slots/";
        private readonly GameManager _game;
        private readonly PlayerViewController _player;

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own freshly started
        /// game and player.
        /// </summary>
        public InventoryUseTests()
        {
            _game = StartGame();
            _player = _game.Player;
        }

        /// <summary>
        /// With a negative slot the holder goes through Add, so it stacks or takes the first free
        /// slot. With a slot index it overwrites that slot outright. The returned holder is the
        /// same object the inventory now holds.
        /// </summary>
        private ItemHolder Give(string name, int amount = 1, int slot = -1)
        {
            var holder = FactoryManager.ItemHolderFactory.GetItem(name, amount);
            if (slot < 0) _player.Inventory.Add(holder);
            else _player.Inventory.Slots[slot] = holder;
            _player.InventoryPanel.Refresh();
            return holder;
        }

        /// <summary>
        /// Reads the text of the UILabel on the object at this path. A path that finds nothing
        /// makes the call throw, which fails the test.
        /// </summary>
        private string Label(string path)
        {
            return GameObject.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheHudOpensTheInventoryWithEquipmentAndTapsOutsideCloseTheDiaryThenTheInventory()
        {
            // The HUD button opens equipment together with the inventory. Labels in these tests
            // show localization keys, so the starting bayonet in slot 0 reads item-bayonet.
            Click("InventoryButton");
            Assert.True(_player.InventoryPanel.IsShowing);
            Assert.True(_player.EquipmentPanel.IsShowing);
            Assert.Equal("item-bayonet", Label("Slot_0/Name"));

            Click("EquipmentButton");
            Assert.False(_player.EquipmentPanel.IsShowing);
            // The first tap on the hide collider closes only the diary and keeps the inventory
            // open; the second tap closes the inventory.
            Click("InventoryPanel(Clone)/Root/HideCollider");
            Assert.False(_player.InventoryPanel.DiaryPanel.IsShowing);
            Assert.True(_player.InventoryPanel.IsShowing);
            Click("InventoryPanel(Clone)/Root/HideCollider");
            Assert.False(_player.InventoryPanel.IsShowing);
        }

        [Fact]
        public void DraggingMergesStacksOfOneStackableItemAndSwapsAnythingElse()
        {
            Give("Wood", 3, 4);
            Give("Wood", 5, 5);
            Give("Bayonet", 1, 6);
            Click("InventoryButton");

            // The two wood stacks merge into the target, 3 + 5 = 8. The source slot becomes null,
            // the drag preview object is gone and the amount label shows 8.
            Drag("Slot_4", "Slot_5");
            Assert.Null(GameObject.Find("InventoryDraggableItem(Clone)"));
            Assert.Null(_player.Inventory.Slots[4]);
            Assert.Equal(8, _player.Inventory.Slots[5].Amount);
            Assert.Equal("8", Label("Slot_5/Amount"));

            // Dropping a slot onto itself leaves its stack unchanged rather than merging it with
            // itself.
            Drag("Slot_5", "Slot_5");
            Assert.Equal(8, _player.Inventory.Slots[5].Amount);

            // Two bayonets do not stack, so the drag swaps them; NotSame shows they stay two
            // separate holders.
            Drag("Slot_0", "Slot_6");
            Assert.Equal("Bayonet", _player.Inventory.Slots[0].Item.Name);
            Assert.Equal("Bayonet", _player.Inventory.Slots[6].Item.Name);
            Assert.NotSame(_player.Inventory.Slots[0], _player.Inventory.Slots[6]);

            // Wood dropped onto a bayonet swaps the two as well.
            Drag("Slot_5", "Slot_0");
            Assert.Equal("Wood", _player.Inventory.Slots[0].Item.Name);
            Assert.Equal("Bayonet", _player.Inventory.Slots[5].Item.Name);

            Give("Crowbar", 1, 7);
            Assert.NotNull(GameObject.Find("Slot_7/Durability"));
            // The durability bar follows the slot's contents. Once wood replaces the crowbar in
            // slot 7, that slot no longer has a Durability object.
            Drag("Slot_0", "Slot_7");
            Assert.Equal("Wood", _player.Inventory.Slots[7].Item.Name);
            Assert.Null(GameObject.Find("Slot_7/Durability"));
        }

        [Fact]
        public void ItemsMoveBetweenTheInventoryAndTheQuickSlots()
        {
            Click("InventoryButton");
            // Slot_N names inventory slots and SlotN names quick slots. The bottled water from
            // starting slot 1 moves whole to quick slot 0 and back again.
            Drag("Slot_1", "Slot0");
            Assert.Null(_player.Inventory.Slots[1]);
            Assert.Equal("Bottled Water", _player.Inventory.QuickSlots[0].Item.Name);

            Drag("Slot0", "Slot_5");
            Assert.Null(_player.Inventory.QuickSlots[0]);
            Assert.Equal("Bottled Water", _player.Inventory.Slots[5].Item.Name);
        }

        [Fact]
        public void ChoosingAQuickSlotPutsATorchInTheHandAndAnEmptySlotClearsIt()
        {
            // The torch is set straight on the model, so Refresh is needed before the quick slot
            // panel shows it.
            _player.Inventory.QuickSlots[0] = FactoryManager.ItemHolderFactory.GetItem("Torch");
            _player.QuickslotsPanel.Refresh();

            // Choosing the torch's quick slot makes it the active slot and puts a hand weapon
            // object under WeaponPlacer.
            Click("Slot0");
            Assert.Same(_player.Inventory.QuickSlots[0], _player.QuickslotsPanel.ActiveSlot.Item);
            Assert.True(_player.CurrentHandWeapon != null);
            Assert.Same(_player.WeaponPlacer.transform, _player.CurrentHandWeapon.transform.parent);

            // Choosing an empty quick slot clears the hand. The check uses == null because Unity's
            // overloaded equality also treats destroyed objects as null.
            Click("Slot1");
            Assert.True(_player.CurrentHandWeapon == null);
        }

        [Fact]
        public void DrinkingBottledWaterRaisesThirstAndGivesBackTheEmptyBottle()
        {
            // Clicking the quick slot that holds water drinks it: thirst goes from 50 to 70. The
            // single bottle leaves the quick slot, and an empty bottle appears among the ordinary
            // slots.
            _player.Thirst = 50f;
            Click("InventoryButton");
            Drag("Slot_1", "Slot0");
            Click("Slot0");

            Assert.Equal(70f, _player.Thirst, 1);
            Assert.Null(_player.Inventory.QuickSlots[0]);
            Assert.Contains(_player.Inventory.Slots, h => h != null && h.Item.Name == "Empty Bottled Water");
        }

        [Fact]
        public void AMedKitHeals()
        {
            _player.Health = 50f;
            // Starts with a stack of two medium med kits. One click heals 20, from 50 to 70, and
            // uses one kit, which leaves 1.
            _player.Inventory.QuickSlots[2] = FactoryManager.ItemHolderFactory.GetItem("MedKit Medium", 2);
            _player.QuickslotsPanel.Refresh();

            Click("Slot2");
            Assert.Equal(70f, _player.Health, 1);
            Assert.Equal(1, _player.Inventory.QuickSlots[2].Amount);
        }

        [Fact]
        public void DroppingOnTheDropPlacePutsTheItemIntoTheWorld()
        {
            Click("InventoryButton");
            // Dropping on DropPlace empties the slot, creates exactly one WorldItem of that type
            // and logs the item's key.
            Drag("Slot_0", "DropPlace");

            Assert.Null(_player.Inventory.Slots[0]);
            Assert.Single(Object.FindObjectsOfType<WorldItem>(), w => w.ItemType == "Bayonet");
            Assert.Equal("dropped: item-bayonet", _player.MainHud.InfoLog.Label.text);
        }

        [Fact]
        public void TheUseButtonPicksUpTheItemInFrontOfThePlayer()
        {
            // The stone is placed where the Use button reaches. Unity destroys the picked-up
            // object only at the end of the frame, so a frame is stepped before checking that it
            // is gone.
            var stone = Place("Prefabs/Items/Stone", new Vector3(0f, 1.7f, 2f));
            Click("UseButton");

            Assert.Equal(1, _player.Inventory.GetAmountResource(typeof(Assets.Scripts.Models.Items.Resource.StoneResource)));
            Assert.Equal("+1 item-stone", _player.MainHud.InfoLog.Label.text);
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.True(stone == null);
        }

        [Fact]
        public void AFullInventoryLeavesTheItemInTheWorldAndSaysSo()
        {
            // Non-stacking bayonets fill slots 3 to 11 so that, together with the starting items,
            // no slot is free and the stone has nowhere to go.
            for (int i = 3; i < 12; i++) Give("Bayonet", 1, i);
            var stone = Place("Prefabs/Items/Stone", new Vector3(0f, 1.7f, 2f));
            Click("UseButton");

            Assert.Equal("no_place_in_inventory", _player.MainHud.InfoLog.Label.text);
            Assert.True(stone != null);
        }

        // An inventory box in front of the player, holding 10 wood and 2 ropes.
        private static InventoryBase BoxWithWoodAndRopes()
        {
            // A frame is stepped before GetInventory so that the newly placed box has run its
            // start-up code.
            var box = Place("Prefabs/Items/PlacedItems/InventoryBox", new Vector3(0f, 1.7f, 2f));
            EngineLoop.Step(EngineLoop.FrameTime);
            var inventory = box.GetComponent<InventoryBox>().GetInventory();
            inventory.Add(FactoryManager.ItemHolderFactory.GetItem("Wood", 10));
            inventory.Add(FactoryManager.ItemHolderFactory.GetItem("Rope", 2));
            return inventory;
        }

        [Fact]
        public void AStackMovesFromABoxThroughTheAmountPanelAndTakeAllEmptiesTheBox()
        {
            var boxInventory = BoxWithWoodAndRopes();

            Click("UseButton");
            Assert.True(_player.InventoryBoxPanel.IsShowing);
            Assert.True(_player.InventoryPanel.IsShowing);

            // Dragging the box's 10 wood to inventory slot 5 opens the amount panel, which starts
            // at the full 10. Two Minus clicks bring it down to 8, so 8 move and 2 stay in the
            // box.
            Drag(BoxSlots + "Slot_0", "UI Root/Camera/InventoryPanel(Clone)/Root/Slots/Slot_5");
            Assert.Equal("10", Label("MoveToInventoryPanel(Clone)/Amount"));
            Click("MinusButton");
            Click("MinusButton");
            Click("MoveButton");
            Assert.Equal(8, _player.Inventory.Slots[5].Amount);
            Assert.Equal(2, boxInventory.Slots[0].Amount);

            // Take all moves the rest: the 2 remaining wood join slot 5 to make 10, both ropes
            // come across, and every box slot becomes null.
            Click("GetAllButton");
            Assert.True(boxInventory.Slots.All(s => s == null));
            Assert.Equal(10, _player.Inventory.Slots[5].Amount);
            Assert.Equal(2, _player.Inventory.GetAmountResource(typeof(Assets.Scripts.Models.Items.Resource.Rope)));
        }

        [Fact]
        public void TakeAllIntoAFullInventoryLeavesWhatDoesNotFitInTheBox()
        {
            var boxInventory = BoxWithWoodAndRopes();
            // Every empty slot gets one wood, so from now on only more wood can fit, and only by
            // stacking.
            for (int i = 0; i < _player.Inventory.Slots.Count; i++)
            {
                if (_player.Inventory.Slots[i] == null) Give("Wood", 1, i);
            }

            Click("UseButton");
            // Take all moves the stackable wood but leaves the ropes in box slot 1, because no
            // free slot exists for them.
            Click("GetAllButton");
            Assert.Null(boxInventory.Slots[0]);
            Assert.Equal("Rope", boxInventory.Slots[1].Item.Name);
            Assert.Equal(0, _player.Inventory.GetAmountResource(typeof(Assets.Scripts.Models.Items.Resource.Rope)));
        }

        [Fact]
        public void ClothesGoOnTheirSlotFillTheProtectionBarAndWearWithEachHit()
        {
            Give("LeatherVest", 1, 4);
            Give("Cap", 1, 5);
            Click("InventoryButton");

            // A vest dropped on the hat slot is refused. The hat slot stays empty and the vest
            // stays in slot 4 for the next drag.
            Drag("Slot_4", "HatSlot");
            Assert.Null(_player.Inventory.HatSlot);
            Drag("Slot_4", "VestSlot");
            Drag("Slot_5", "HatSlot");
            Assert.Equal("LeatherVest", _player.Inventory.VestSlot.Item.Name);
            // Vest and cap together fill the bar to 0.2, which is 20 out of 100. After the vest
            // comes off only 0.05 is left, so the vest counted for 15 and the cap for 5.
            Assert.Equal(0.2f, _player.EquipmentPanel.ProgressSpite.fillAmount, 3);

            // A 10-damage hit wears the worn vest down to 99 durability.
            _player.MakeDamage(10f);
            Assert.Equal(99, _player.Inventory.VestSlot.Item.CurrentDurability);

            Drag("VestSlot", "Slot_4");
            Assert.Null(_player.Inventory.VestSlot);
            Assert.Equal(0.05f, _player.EquipmentPanel.ProgressSpite.fillAmount, 3);
        }

        /// <summary>
        /// Minimal clothing item for the tests. Its slot comes from the constructor and its damage
        /// resistance is 60, so two of them make 120.
        /// </summary>
        private class Plate : ItemBase
        {
            public Plate(ClothingCategory slot)
            {
                Name = "Plate";
                Category = ItemCategory.Сlothing;
                ClothingCategory = slot;
                ItemEffect = new ItemEffectDamageResistance(60);
            }
        }

        [Fact]
        public void TheProtectionBarStopsAtAHundred()
        {
            // Hat and vest plates give 60 + 60 = 120. UpdateShieldProgress is called directly
            // because the slots were set on the model, and the fill stops at 1 instead of reaching
            // 1.2.
            _player.Inventory.HatSlot = new ItemHolder(new Plate(ClothingCategory.Hat), 1);
            _player.Inventory.VestSlot = new ItemHolder(new Plate(ClothingCategory.Vest), 1);
            _player.EquipmentPanel.UpdateShieldProgress();
            Assert.Equal(1f, _player.EquipmentPanel.ProgressSpite.fillAmount);
        }

        [Fact]
        public void AFinishedBackpackCraftGivesSixteenSlots()
        {
            // Gives 10 leather and 5 rope for the craft, then runs 121 seconds of game time so it
            // finishes. The finished backpack never sits in a slot; it grows both the inventory
            // and its panel to 16 slots.
            Give("Leather", 10);
            Give("Rope", 5);
            _player.MainHud.CraftController.Craft(FactoryManager.ItemBaseFactory.GetItem("MediumBackpack"), 1);
            EngineLoop.Run(121f);

            Assert.Equal(16, _player.Inventory.Slots.Count);
            Assert.Equal(16, _player.InventoryPanel.Slots.Count);
            Assert.DoesNotContain(_player.Inventory.Slots, h => h != null && h.Item.Name == "MediumBackpack");
        }

        [Fact]
        public void AToolWearsWithEachHit()
        {
            // The box placed 2 ahead is the target. The starting slot 0 item is moved into quick
            // slot 0 and chosen, so the attack uses it.
            Place("Prefabs/Items/PlacedItems/InventoryBox", new Vector3(0f, 1.2f, 2f));
            _player.Inventory.QuickSlots[0] = _player.Inventory.Slots[0];
            _player.Inventory.Slots[0] = null;
            _player.QuickslotsPanel.Refresh();
            Click("Slot0");

            Click("AttackButton");
            EngineLoop.Run(1f);

            // One hit takes a single point of the tool's durability, 199 left, and the info log
            // shows the Damaged message for the hit.
            Assert.Equal(199, _player.Inventory.QuickSlots[0].Item.CurrentDurability);
            Assert.Equal("Damaged (175/200)", _player.MainHud.InfoLog.Label.text);
        }

        [Fact]
        public void TheDiaryOpensFromTheInventoryAndShowsATopic()
        {
            Click("InventoryButton");
            // Opening the diary plays the open_book clip, which the game's AudioSource records in
            // played.
            Click("DiaryButton");
            Assert.True(_player.InventoryPanel.DiaryPanel.IsShowing);
            Assert.Contains(_game.GetComponent<AudioSource>().played, c => c.name == "open_book");

            Click("FoodButton");
            // Picking the food topic shows its description, while no craft description object
            // exists.
            Assert.Equal("diary_help_food", Label("FoodDescription"));
            Assert.Null(GameObject.Find("CraftDescription"));
        }

        [Fact]
        public void TheHelpScreenTurnsItsPagesAndLocksMovementWhileOpen()
        {
            // The help pages wrap around. Next goes from the first page to mining, and two Prev
            // clicks from there pass the first page and land on building construction, which is
            // the last page.
            Click("HelpButton");
            Assert.Equal("help_description_base_resources", Label("HelperScreen(Clone)/Root/Description"));
            Click("NextButton");
            Assert.Equal("help_description_resource_mining", Label("HelperScreen(Clone)/Root/Description"));
            Click("PrevButton");
            Click("PrevButton");
            Assert.Equal("help_description_building_construction", Label("HelperScreen(Clone)/Root/Description"));
            // Movement stays locked while the help screen is open. The unlock is only seen after a
            // frame, once the closed screen has gone.
            Assert.True(_player.MoveController.Locked);

            Click("CloseWindowButton");
            EngineLoop.Step(EngineLoop.FrameTime);
            Assert.False(_player.MoveController.Locked);
        }

        [Fact]
        public void ANewGameOpensTheDiaryOnceAfterFifteenSeconds()
        {
            // Running 16 seconds passes the 15-second delay. The diary opens over the inventory
            // and FirstRun is cleared, so the diary does not open again.
            EngineLoop.Run(16f);
            Assert.True(_player.InventoryPanel.IsShowing);
            Assert.True(_player.InventoryPanel.DiaryPanel.IsShowing);
            Assert.False(PlayerPrefbsManager.IsTrue("FirstRun"));
        }
    }
}
