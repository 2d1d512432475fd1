/*
 * Checks the inventory model directly, with no scene involved. Each InventoryBase or Inventory is
 * given a slot count, initialised, filled through the item factory and then read back slot by
 * slot. Add puts an item into an existing stack of the same stackable item before it takes the
 * first free slot, and it refuses an item that has nowhere to go. UseResource draws an amount from
 * both ordinary and quick slots. Remove sets a slot to null without shrinking the slot list.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items.Weapon;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests : GameTest
    {
        /// <summary>
        /// Init runs only after MaxSlotsAmount is set, so the slots it prepares match that count;
        /// the last test reads Slots.Count back as 2.
        /// </summary>
        private static InventoryBase Box(int slots)
        {
            var inventory = new InventoryBase { MaxSlotsAmount = slots };
            inventory.Init();
            return inventory;
        }

        private static ItemHolder Item(string name, int amount = 1)
        {
            return FactoryManager.ItemHolderFactory.GetItem(name, amount);
        }

        [Fact]
        public void StackableItemsJoinTheirStackOthersTakeTheNextFreeSlot()
        {
            var box = Box(3);
            Assert.True(box.Add(Item("Wood", 5)));
            Assert.True(box.Add(Item("Wood", 7)));
            Assert.True(box.Add(Item("Bayonet")));
            Assert.True(box.Add(Item("Bayonet")));

            // The two wood stacks, 5 and 7, end up together in slot 0 as 12. Each bayonet does not
            // stack, so each one takes the next free slot.
            Assert.Equal(12, box.Slots[0].Amount);
            Assert.Equal("Bayonet", box.Slots[1].Item.Name);
            Assert.Equal("Bayonet", box.Slots[2].Item.Name);
            Assert.Equal(12, box.GetAmountResource(typeof(Assets.Scripts.Models.Items.Resource.WoodResource)));
        }

        [Fact]
        public void AFullInventoryRefusesANewItemButStillTakesMoreOfAHeldStack()
        {
            var box = Box(1);
            Assert.True(box.Add(Item("Stone", 2)));
            // The only slot already holds stone, so new wood has nowhere to go and Add returns
            // false. More stone still joins the stack it holds: 2 + 3 = 5.
            Assert.False(box.Add(Item("Wood")));
            Assert.True(box.Add(Item("Stone", 3)));
            Assert.Equal(5, box.Slots[0].Amount);
        }

        [Fact]
        public void UsingAResourceTakesItAcrossSlotsAndQuickSlotsAndEmptiesUsedUpSlots()
        {
            var inventory = new Inventory { MaxSlotsAmount = 4 };
            inventory.Init();
            inventory.Slots[1] = Item("Arrow", 3);
            inventory.QuickSlots[0] = Item("Arrow", 4);

            Assert.Equal(7, inventory.GetAmountResource(typeof(Arrow)));
            // Taking 5 of the 7 arrows uses all 3 in slot 1, which becomes null. The other 2 come
            // from the quick slot's 4, which leaves 2 there.
            inventory.UseResource(typeof(Arrow), 5);

            Assert.Null(inventory.Slots[1]);
            Assert.Equal(2, inventory.QuickSlots[0].Amount);
            // GetItemHolder finds a holder with at least the amount asked for. The quick slot
            // meets a request for 2 arrows, but no holder has 3.
            Assert.Same(inventory.QuickSlots[0], inventory.GetItemHolder(typeof(Arrow), 2));
            Assert.Null(inventory.GetItemHolder(typeof(Arrow), 3));
        }

        [Fact]
        public void RemovingAStackEmptiesItsSlot()
        {
            var box = Box(2);
            var bayonet = Item("Bayonet");
            box.Add(Item("Wood"));
            box.Add(bayonet);
            box.Remove(bayonet);
            Assert.Null(box.Slots[1]);
            Assert.Equal(2, box.Slots.Count);
        }
    }
}
