using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Models;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// A fixed number of slots, each empty (null) or holding one stack. A stackable item joins the
    /// stack of the same name; anything else takes the first empty slots, one to a slot.
    /// </summary>
    public class InventoryBase
    {
        public int MaxSlotsAmount;
        public List<ItemHolder> Slots = new List<ItemHolder>();

        /// <summary>
        /// Set on every change; the inventory panel clears it when it redraws.
        /// </summary>
        public bool NeedsRefresh;
        public Action OnChange;

        /// <summary>
        /// Sizes the slots and keeps the stacks already held. An inventory with no size set takes its
        /// owner's backpack size: 12 slots, and 4 more for each size above the small one.
        /// </summary>
        public void Init(PlayerViewController owner = null)
        {
            if (MaxSlotsAmount == 0 && owner != null)
            {
                MaxSlotsAmount = 12 + 4 * (int)owner.BackpackType;
            }
            var slots = new List<ItemHolder>(new ItemHolder[MaxSlotsAmount]);
            for (int i = 0; i < Slots.Count && i < MaxSlotsAmount; i++)
            {
                slots[i] = Slots[i];
            }
            Slots = slots;
            Changed();
        }

        /// <summary>
        /// Every list of slots that holds this inventory's items.
        /// </summary>
        protected virtual IEnumerable<List<ItemHolder>> SlotLists()
        {
            yield return Slots;
        }

        public bool Add(ItemHolder item)
        {
            if (item == null || item.Item == null)
            {
                return false;
            }
            if (item.Item.IsStackable)
            {
                var stack = SlotLists().SelectMany(list => list)
                    .FirstOrDefault(h => h != null && h.Item != null && h.Item.Name == item.Item.Name);
                if (stack != null)
                {
                    stack.ChangeAmount(item.Amount);
                    Changed();
                    return true;
                }
            }
            // An item that is not stackable takes one slot each, every one its own item object with its own wear.
            int count = item.Item.IsStackable ? 1 : Math.Max(item.Amount, 1);
            var free = Enumerable.Range(0, Slots.Count).Where(i => Slots[i] == null || Slots[i].Item == null || Slots[i].Amount <= 0).Take(count).ToList();
            if (free.Count < count)
            {
                return false;
            }
            foreach (int index in free)
            {
                Slots[index] = count == 1 ? item : FactoryManager.ItemHolderFactory.GetItem(item.Item.Name, 1, item.Item.CurrentDurability);
            }
            Changed();
            return true;
        }

        public void Remove(ItemHolder item)
        {
            foreach (var list in SlotLists())
            {
                int index = list.IndexOf(item);
                if (index >= 0)
                {
                    list[index] = null;
                    Changed();
                    return;
                }
            }
        }

        public int GetAmountResource(Type itemType)
        {
            return SlotLists().SelectMany(list => list)
                .Where(h => h != null && itemType.IsInstanceOfType(h.Item))
                .Sum(h => h.Amount);
        }

        public void AddSlots(int amount)
        {
            MaxSlotsAmount += amount;
            Slots.AddRange(new ItemHolder[amount]);
            Changed();
        }

        protected void Changed()
        {
            NeedsRefresh = true;
            if (OnChange != null)
            {
                OnChange();
            }
        }
    }
}
