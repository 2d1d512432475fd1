using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using Assets.Scripts.UI.InventoryControllers;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// An inventory with the five quick slots and the four clothing slots of a player.
    /// </summary>
    public class Inventory : InventoryBase
    {
        public List<ItemHolder> QuickSlots = new List<ItemHolder>(new ItemHolder[5]);

        public ItemHolder HatSlot { get; set; }
        public ItemHolder VestSlot { get; set; }
        public ItemHolder PantsSlot { get; set; }
        public ItemHolder BootsSlot { get; set; }

        protected override IEnumerable<List<ItemHolder>> SlotLists()
        {
            yield return Slots;
            yield return QuickSlots;
        }

        /// <summary>
        /// The first stack of that item class holding at least the amount, or null.
        /// </summary>
        public ItemHolder GetItemHolder(Type itemType, int amount)
        {
            return SlotLists().SelectMany(list => list)
                .FirstOrDefault(h => h != null && itemType.IsInstanceOfType(h.Item) && h.Amount >= amount);
        }

        /// <summary>
        /// Takes the amount of that item class from its stacks; a stack used up leaves its slot
        /// empty.
        /// </summary>
        public void UseResource(Type itemType, int amount)
        {
            foreach (var list in SlotLists())
            {
                for (int i = 0; i < list.Count && amount > 0; i++)
                {
                    var holder = list[i];
                    if (holder == null || !itemType.IsInstanceOfType(holder.Item))
                    {
                        continue;
                    }
                    int taken = Math.Min(amount, holder.Amount);
                    holder.ChangeAmount(-taken);
                    amount -= taken;
                    if (holder.Amount <= 0)
                    {
                        list[i] = null;
                    }
                }
            }
            Changed();
        }

        /// <summary>
        /// Adds a crafted or taken item as a stack of its own item object, so that no two stacks
        /// share one item's wear. False when there is no room.
        /// </summary>
        public bool AddCraftItem(ItemBase item, int amount, EquipmentPanel equipmentPanel)
        {
            return Add(FactoryManager.ItemHolderFactory.GetItem(item.Name, amount, item.CurrentDurability));
        }
    }
}
