/*
 * Shows one quick slot and edits it in place. Item reads and writes the inventory's QuickSlots
 * entry at the index Init gave, so the slot keeps no copy of its own, and Init must run before any
 * use. UpdateView clears a stack whose amount has dropped to zero or below, then draws its icon
 * and, for stackable items, its count. OnDrop takes items dragged onto the slot from an inventory
 * slot or another quick slot.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// One quick slot: it shows and writes the inventory's quick slot of its index, and takes
    /// items dropped on it from the inventory or another quick slot.
    /// </summary>
    public class QuickSlotController : MonoBehaviour
    {
        public UISprite ItemIcon;
        public UILabel ItemAmountLabel;
        public GameObject ActiveSprite;

        private Inventory _inventory;
        private int _index;

        public ItemHolder Item
        {
            get { return _inventory.QuickSlots[_index]; }
            set { _inventory.QuickSlots[_index] = value; }
        }

        public void Init(Inventory inventory, int index)
        {
            _inventory = inventory;
            _index = index;
        }

        public void SetActive(bool active)
        {
            ActiveSprite.SetActive(active);
        }

        /// <summary>
        /// A used-up stack leaves the slot empty.
        /// </summary>
        public void UpdateView()
        {
            if (Item != null && Item.Amount <= 0)
            {
                Item = null;
            }
            ItemIcon.enabled = Item != null;
            ItemIcon.spriteName = Item != null ? Item.Item.IconSprite : string.Empty;
            ItemAmountLabel.text = Item != null && Item.Item.IsStackable ? Item.Amount.ToString() : string.Empty;
        }

        private void OnDrop(GameObject go)
        {
            var slot = go.GetComponent<InventorySlotController>();
            if (slot != null && slot.Item != null)
            {
                // With the same name and a stackable item, the amounts are added, so 5 dropped on
                // 3 gives 8, and the inventory slot is emptied. Otherwise the two holders swap, so
                // a drop on an empty quick slot moves the item.
                if (Item != null && Item.Item.Name == slot.Item.Item.Name && Item.Item.IsStackable)
                {
                    Item.ChangeAmount(slot.Item.Amount);
                    slot.Item = null;
                }
                else
                {
                    var swapped = Item;
                    Item = slot.Item;
                    slot.Item = swapped;
                }
                slot.UpdateView();
                UpdateView();
                return;
            }
            var quickSlot = go.GetComponent<QuickSlotController>();
            // Dropping a quick slot onto itself does nothing.
            if (quickSlot != null && quickSlot != this)
            {
                var swapped = Item;
                Item = quickSlot.Item;
                quickSlot.Item = swapped;
                quickSlot.UpdateView();
                UpdateView();
            }
        }
    }
}
