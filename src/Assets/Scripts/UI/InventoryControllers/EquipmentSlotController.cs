/*
 * Drives one equipment slot of the player's inventory. It maps its slot type to one of the
 * inventory's four equipment fields, draws the item's icon and durability, wears the item down and
 * handles dragging. A drag creates a copy of the draggable item prefab under the slot, moves it
 * with the pointer and destroys it on release. A drop onto this slot from an inventory slot or a
 * quick slot swaps the two items when the item is clothing of the matching kind, and after each
 * redraw the slot calls OnUpdateViewAction so a panel can react. Init must run before any other
 * member, since Item reads Inventory.
 */
using System;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    public class EquipmentSlotController : MonoBehaviour
    {
        public UISprite ItemIcon;
        public GameObject DurabilityObject;
        public UISprite DurabilityProgress;

        public EquipmentSlotType SlotType;
        
        public string SlotName;

        /// <summary>
        /// Invoked after any drop from an inventory slot or quick slot that holds an item, whether
        /// or not the swap took place.
        /// </summary>
        public Action<EquipmentSlotController> OnDropAction;
        public Action<EquipmentSlotController> OnUpdateViewAction;

        private GameManager _gameManager;
        private GameObject _dragObject;
        private EquipmentPanel _panel;

        /// <summary>
        /// Icon height captured in Init, used to keep every item icon scaled to the slot's original
        /// height.
        /// </summary>
        private int _startIconHeight;

        public Inventory Inventory { get; private set; }

        /// <summary>
        /// Reads and writes the inventory field that matches SlotType; any other type reads as
        /// null, and writes to it are ignored.
        /// </summary>
        public ItemHolder Item
        {
            get
            {
                switch (SlotType)
                {
                    case EquipmentSlotType.Hat:
                        return Inventory.HatSlot;
                    case EquipmentSlotType.Vest:
                        return Inventory.VestSlot;
                    case EquipmentSlotType.Pants:
                        return Inventory.PantsSlot;
                    case EquipmentSlotType.Boots:
                        return Inventory.BootsSlot;
                    default:
                        return null;
                }
            }
            set
            {
                if (SlotType == EquipmentSlotType.Hat)
                    Inventory.HatSlot = value;
                if (SlotType == EquipmentSlotType.Vest)
                    Inventory.VestSlot = value;
                if (SlotType == EquipmentSlotType.Pants)
                    Inventory.PantsSlot = value;
                if (SlotType == EquipmentSlotType.Boots)
                    Inventory.BootsSlot = value;
            }
        }

        public void Init(GameManager gameManager, Inventory inventory, EquipmentPanel panel)
        {
            _gameManager = gameManager;
            Inventory = inventory;
            _panel = panel;
            _startIconHeight = ItemIcon.height;
        }

        /// <summary>
        /// A Durability of -1 marks an item that never wears. Otherwise each call takes one point
        /// off: an item with 1 point left drops to 0, is removed from the slot and the break sound
        /// plays. The view is not redrawn here.
        /// </summary>
        public void ChangeDurability()
        {
            if (Item != null && Item.Item != null && Item.Item.Durability != -1)
            {
                Item.Item.CurrentDurability--;
                if (Item.Item.CurrentDurability <= 0)
                {
                    Item = null;
                    _gameManager.SoundManager.PlaySound("break_weapon");
                }
            }
        }

        public void UpdateView()
        {
            if (Item != null)
            {
                // An emptied stack clears the slot. The recursive call then takes the empty
                // branch, hides the icon and still raises OnUpdateViewAction.
                if (Item.Amount == 0)
                {
                    Item = null;
                    UpdateView();
                    return;
                }
                ItemIcon.enabled = true;
                ItemIcon.spriteName = Item.Item.IconSprite;
                if (Item.Item.Durability != -1)
                {
                    DurabilityObject.SetActive(true);
                    // For example, 3 of 10 durability left gives a bar fill of 0.3.
                    DurabilityProgress.fillAmount = (float)Item.Item.CurrentDurability / Item.Item.Durability;
                }
                else
                {
                    DurabilityObject.SetActive(false);
                }
                GameHelper.SetSpriteSizeByHeight(ItemIcon, _startIconHeight);
            }
            else
            {
                ItemIcon.enabled = false;
                DurabilityObject.SetActive(false);
            }
            if (OnUpdateViewAction != null)
                OnUpdateViewAction(this);
        }

        private void InstantiateDragObject()
        {
            _dragObject = Instantiate(_gameManager.Player.InventoryPanel.DraggableItemPrefab);
            _dragObject.transform.parent = transform;
            _dragObject.transform.localPosition = Vector3.zero;
            _dragObject.transform.localScale = Vector3.one;
            var dragObjectController = _dragObject.GetComponent<InventoryDraggableItem>();
            dragObjectController.Init(Item);
        }

        private void OnDragStart()
        {
            if (Item == null) return;
            InstantiateDragObject();
        }

        private void OnDrag(Vector2 delta)
        {
            if (Item == null) return;
            Vector3 pos = _dragObject.transform.localPosition;
            // The pointer delta is in screen pixels; scaling it by the UI root's pixel size
            // adjustment turns it into local UI units, so the copy follows the pointer.
            float pixelSize = _gameManager.DisplayManager.UIRoot.pixelSizeAdjustment;
            pos.x += delta.x * pixelSize;
            pos.y += delta.y * pixelSize;
            _dragObject.transform.localPosition = pos;
        }

        private void OnDragEnd()
        {
            if (Item == null) return;
            Destroy(_dragObject);
        }

        /// <summary>
        /// go is the object the drag began on. The swap hands this slot's previous item, possibly
        /// null, back to the source slot, and both views are redrawn.
        /// </summary>
        private void OnDrop(GameObject go)
        {
            var slotController = go.GetComponent<InventorySlotController>();
            if (slotController != null && slotController.Item != null)
            {
                if (CheckItemPurpose(slotController.Item.Item))
                {
                    var tempItem = Item;
                    Item = slotController.Item;
                    slotController.Item = tempItem;
                    slotController.UpdateView();
                    UpdateView();
                }
                if (OnDropAction != null)
                    OnDropAction(this);
                return;
            }

            var quickSlotController = go.GetComponent<QuickSlotController>();
            if (quickSlotController != null && quickSlotController.Item != null)
            {
                if (CheckItemPurpose(quickSlotController.Item.Item))
                {
                    var tempItem = Item;
                    Item = quickSlotController.Item;
                    quickSlotController.Item = tempItem;
                    UpdateView();
                    quickSlotController.UpdateView();
                }
                if (OnDropAction != null)
                    OnDropAction(this);
                return;
            }
            
        }        
        
        /// <summary>
        /// Returns true only for clothing whose clothing category names the same body part as this
        /// slot, such as a hat item in the hat slot.
        /// </summary>
        private bool CheckItemPurpose(ItemBase item)
        {
            if (item.Category == ItemCategory.Сlothing)
            {                
                if (SlotType == EquipmentSlotType.Hat && item.ClothingCategory == ClothingCategory.Hat)
                    return true;
                if (SlotType == EquipmentSlotType.Vest && item.ClothingCategory == ClothingCategory.Vest)
                    return true;
                if (SlotType == EquipmentSlotType.Pants && item.ClothingCategory == ClothingCategory.Pants)
                    return true;
                if (SlotType == EquipmentSlotType.Boots && item.ClothingCategory == ClothingCategory.Boots)
                    return true;
            }
            return false;
        }

    }
}
