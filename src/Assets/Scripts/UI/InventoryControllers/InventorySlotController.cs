/*
 * One cell of an inventory grid, which keeps no item of its own: it reads and writes
 * inventory.Slots at its index, so each change it makes goes straight into the bound
 * InventoryBase. Init has to run before Item, UpdateView or the drag handlers are used. NGUI's
 * drag messages drive it. Dragging a filled cell creates a floating copy from the panel's prefab
 * that follows the pointer. Dropping onto another cell merges, swaps or moves the item between
 * inventory, quick and equipment slots, and then redraws both cells.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// Контроллер ячейки
    /// </summary>
    public class InventorySlotController : MonoBehaviour
    {
        /// <summary>
        /// Текст с названием
        /// </summary>
        public UILabel ItemNameLabel;
        /// <summary>
        /// Текст с количеством
        /// </summary>
        public UILabel ItemAmountLabel;
        /// <summary>
        /// Спрайт иконки
        /// </summary>
        public UISprite ItemIcon;
        /// <summary>
        /// Панель прочности
        /// </summary>
        public GameObject DurabilityObject;
        /// <summary>
        /// Спрайт прочности
        /// </summary>
        public UISprite DurabilityProgress;
        /// <summary>
        /// Helper Text
        /// </summary>
        public UILabel HelperText;

        private GameManager _gameManager;
        private InventoryPanel _panel;
        
        /// <summary>
        /// Объект перетаскивания предмета
        /// </summary>
        private GameObject _dragObject;

        /// <summary>
        /// Icon height at Init, used by UpdateView so every item sprite is sized to this same
        /// height.
        /// </summary>
        private int _startImageHeight;

        /// <summary>
        /// Слот инвентаря
        /// </summary>
        public ItemHolder Item
        {
            get
            {
                // Depends on Init having set Inventory and InventorySlotId; null means the cell is
                // empty.
                return Inventory.Slots[InventorySlotId];
            }
            set
            {
                // Writes into the inventory's array, so setting null empties the slot in the model
                // as well as on screen.
                Inventory.Slots[InventorySlotId] = value;
            }
        }

        /// <summary>
        /// Id ячейки в слоте
        /// </summary>
        public int InventorySlotId { get; private set; }

        /// <summary>
        /// Инвентарь
        /// </summary>
        public InventoryBase Inventory { get; private set; }

        /// <summary>
        /// Инициализация ссылок на другие объекты
        /// </summary>
        public void Init(GameManager gameManager, InventoryBase inventory, InventoryPanel panel, int inventorySlotId)
        {
            _gameManager = gameManager;
            InventorySlotId = inventorySlotId;
            Inventory = inventory;
            _panel = panel;
            _startImageHeight = ItemIcon.height;
             if (DurabilityObject != null)
            {
                DurabilityObject.SetActive(false);
            }
            
        }
        
        /// <summary>
        /// Обновление каторинки слота
        /// </summary>
        public void UpdateView()
        {
            if (Item != null)
            {
                ItemIcon.enabled = true;
                ItemIcon.spriteName = Item.Item.IconSprite;
                ItemNameLabel.text = Localization.Get(Item.Item.LocalizedName);
                ItemAmountLabel.text = Item.Amount.ToString();
                // The amount text is set for every item but shown only for stackable ones.
                ItemAmountLabel.enabled = Item.Item.IsStackable;
                
                if (HelperText != null)
                    HelperText.enabled = false;

                GameHelper.SetSpriteSizeByHeight(ItemIcon, _startImageHeight);
				
				if (DurabilityObject != null)
                {
                    DurabilityObject.SetActive(false);
                    // The bar is hidden first so a reused cell does not keep an old bar. It is
                    // shown only for Resource and Tool items where neither Durability nor
                    // CurrentDurability is -1.
                    if (Item.Item.Category == ItemCategory.Resource || Item.Item.Category == ItemCategory.Tool)
                    {
                        if (Item.Item.Durability != -1 && Item.Item.CurrentDurability != -1)
                        {
                            DurabilityObject.SetActive(true);
                            // The float casts avoid integer division: with current 30 and maximum
                            // 120 the fill is 0.25, where integer division would give 0.
                            DurabilityProgress.fillAmount = (float) Item.Item.CurrentDurability / (float) Item.Item.Durability;
                        }
                    }
                }
            }
            else
            {
                ItemIcon.enabled = false;
                ItemNameLabel.text = string.Empty;
                ItemAmountLabel.text = string.Empty;
                // Hint text appears only while the cell is empty; ItemConvertPanel fills it for
                // its input cells.
                if (HelperText != null)
                    HelperText.enabled = true;
                if (DurabilityObject != null)
                {
                    DurabilityObject.SetActive(false);
                }
            }
        }

        private void InstantiateDragObject()
        {
            _dragObject = Instantiate(_panel.DraggableItemPrefab);
            // The copy sits at the cell's origin with unit scale, so the offsets added in OnDrag
            // start from the cell's centre.
            _dragObject.transform.parent = transform;
            _dragObject.transform.localPosition = Vector3.zero;
            _dragObject.transform.localScale = Vector3.one;
            var dragObjectController = _dragObject.GetComponent<InventoryDraggableItem>();
            dragObjectController.Init(Item);
        }
        
        /// <summary>
        /// Начало перетаскивания слота
        /// </summary>
        private void OnDragStart()
        {
            if (Item == null)
            {
                return;
            }
            InstantiateDragObject();
        }
        
        /// <summary>
        /// Перетаскивание слота
        /// </summary>
        /// <param name="delta"></param>
        private void OnDrag(Vector2 delta)
        {
            if (Item == null)
            {
                return;
            }
            var dragPosition = _dragObject.transform.localPosition;
            // The pointer delta is in screen pixels; multiplying by pixelSizeAdjustment turns it
            // into UI root units so the copy keeps up with the pointer at any screen size.
            var factor = _gameManager.DisplayManager.UIRoot.pixelSizeAdjustment;
            dragPosition.x += delta.x*factor;
            dragPosition.y += delta.y*factor;
            _dragObject.transform.localPosition = dragPosition;
        }

        
        private void OnDragEnd()
        {
            if (Item == null)
            {
                return;
            }
            Destroy(_dragObject);
        }

        /// <summary>
        /// Объект перетаскивается над данной ячейкой
        /// </summary>
        /// <param name="go"></param>
        private void OnDrop(GameObject go)
        {
            // go is the dragged source and this cell is the target; the source must hold an item
            // for any inventory-to-inventory action.
            var droppedSlot = go.GetComponent<InventorySlotController>();
            // A drag released over its own slot changes nothing.
            if (droppedSlot != null && droppedSlot != this && droppedSlot.Item != null)
            {
                // Within one inventory, equal names that are both stackable merge; for example, 3
                // wood dropped on 5 wood leaves 8 here and removes the source entry. Otherwise the
                // two cells swap.
                if (droppedSlot.Inventory == Inventory)
                {
                    if (droppedSlot.Item != null && Item != null && droppedSlot.Item.Item.Name == Item.Item.Name
                        && droppedSlot.Item.Item.IsStackable && Item.Item.IsStackable)
                    {
                        Item.ChangeAmount(droppedSlot.Item.Amount);
                        Inventory.Remove(droppedSlot.Item);
                        droppedSlot.Item = null;
                        UpdateView();
                        droppedSlot.UpdateView();
                        return;
                    }
                    else
                    {
                        // The swap also covers an empty target: the item moves here and the source
                        // cell gets null.
                        var swappedItem = droppedSlot.Item;
                        droppedSlot.Item = Item;
                        Item = swappedItem;
                        droppedSlot.UpdateView();
                        UpdateView();
                        return;
                    }
                        
                }
                else
                {
                    if (droppedSlot.Item != null)
                    {
                        // Across inventories, a single item merges or swaps at once; a larger
                        // stack opens MoveToInvPanel with both cells so the player can pick an
                        // amount.
                        if (droppedSlot.Item.Amount == 1)
                        {
                            if (droppedSlot.Item != null && Item != null && droppedSlot.Item.Item.Name == Item.Item.Name
                                && droppedSlot.Item.Item.IsStackable && Item.Item.IsStackable)
                            {
                                Item.ChangeAmount(droppedSlot.Item.Amount);
                                droppedSlot.Inventory.Remove(droppedSlot.Item);
                                droppedSlot.Item = null;
                                UpdateView();
                                droppedSlot.UpdateView();
                                return;
                            }
                            else
                            {
                                var swappedItem = Item;
                                Item = droppedSlot.Item;
                                droppedSlot.Item = swappedItem;
                                droppedSlot.UpdateView();
                                UpdateView();    
                            }
                        }
                        else
                        {
                            _panel.MoveToInvPanel.Show(droppedSlot, this);
                        }
                    }
                }
                
            }
            var slot = go.GetComponent<QuickSlotController>();
            // From a quick slot, a matching stackable item merges its amount here and clears the
            // quick slot; otherwise the two swap when this cell is filled, or the item moves in
            // when it is empty.
            if (slot != null && slot.Item != null)
            {
                if (Item != null && slot.Item.Item.Name == Item.Item.Name && slot.Item.Item.IsStackable)
                {
                    Item.ChangeAmount(slot.Item.Amount);
                    slot.Item = null;
                    UpdateView();
                    slot.UpdateView();
                    return;
                }
                else
                {
                    if (Item != null)
                    {
                        var swappedItem = slot.Item;
                        slot.Item = Item;
                        Item = swappedItem;
                        slot.UpdateView();
                        UpdateView();
                        return;
                    }
                    else
                    {
                        Item = slot.Item;
                        slot.Item = null;
                        UpdateView();
                        slot.UpdateView();
                    }
                }
            }
            var equipSlot = go.GetComponent<EquipmentSlotController>();
            // An equipment item moves only into an empty cell; dropping it on a filled cell
            // changes nothing.
            if (equipSlot != null && equipSlot.Item != null)
            {
                if (Item != null)
                {
                    return;
                }
                Item = equipSlot.Item;
                equipSlot.Item = null;
                UpdateView();
                equipSlot.UpdateView();
            }
        }
    }
}
