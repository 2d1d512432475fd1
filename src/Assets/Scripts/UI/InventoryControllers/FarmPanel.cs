/*
 * Runs the farm screen, where the player places animals from their inventory into a farm object.
 * FarmItem is one cell that shows an item's icon, amount and age and passes clicks on. FarmPanel
 * fills one grid with a cell for each inventory stack named "Pig" and a fixed set of cells with
 * the farm's own inventory slots. Show builds both lists and Hide destroys the available cells, so
 * each opening starts from the current inventory. Placing takes one pig from the first available
 * stack and asks the farm to add an animal, or opens the in-game shop when the player has none.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.UI.Menu;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    public class FarmItem : MonoBehaviour
    {
        public UISprite Icon;
        public UILabel AmountLabel;
        public BoxCollider Collider;
        public UISprite AgeSprite;

        private Action<FarmItem, ItemHolder> _onClickAction;

        public ItemHolder ItemHolder { get; set; }
        
        public void Set(ItemHolder itemHolder, Action<FarmItem, ItemHolder> onClickAction)
        {
            ItemHolder = itemHolder;
            UpdateView();
            _onClickAction = onClickAction;
            // Removing the handler before adding it keeps repeated Set calls on one cell from
            // firing the click more than once.
            UIEventListener.Get(Collider.gameObject).onClick -= OnClickItem;
            UIEventListener.Get(Collider.gameObject).onClick += OnClickItem;
        }

        public void UpdateAge(float value)
        {
            if ( AgeSprite != null)
                AgeSprite.fillAmount = value;
        }
        
        public void UpdateView()
        {
            if (ItemHolder == null || ItemHolder.Item == null)
            {
                if (AmountLabel != null)
                    AmountLabel.enabled = false;
                Icon.enabled = false;
                if (AgeSprite != null)
                    AgeSprite.gameObject.SetActive(false);
            }
            else
            {
                if (AmountLabel != null)
                {
                    AmountLabel.enabled = true;
                    AmountLabel.text = ItemHolder.Amount.ToString();
                }
                Icon.enabled = true;
                Icon.spriteName = ItemHolder.Item.IconSprite;
                if (AgeSprite != null)
                {
                    AgeSprite.gameObject.SetActive(true);
                    // The age fill is the used part of the item's durability: 30 left out of 120
                    // gives 1 - 0.25 = 0.75.
                    AgeSprite.fillAmount = 1 - (((float)ItemHolder.Item.CurrentDurability) / ((float) ItemHolder.Item.Durability));
                }
            }
        }

        private void OnClickItem(GameObject go)
        {
            if (_onClickAction != null)
                _onClickAction(this, ItemHolder);
        }

        private void OnDestroy()
        {
            _onClickAction = null;
        }
    }

    public class FarmPanel : UIView
    {
        public GameObject FarmItemPrefab;

        public UIGrid AvailableFarmGrid;
        /// <summary>
        /// Cells for the player's pig stacks, built by InitAvailableItems and destroyed by Hide and
        /// UpdateAvailableItems.
        /// </summary>
        private readonly List<FarmItem> _availableItems = new List<FarmItem>();

        public UIGrid CurrentFarmGrid;

        public GameObject CloseButton;
        public GameObject PlaceButton;

        /// <summary>
        /// Fixed cells assigned in the scene; cell i shows slot i of the farm's inventory.
        /// </summary>
        public List<FarmItem> CurrentItems;

        public FarmInteractive Interactive { get; private set; }

        public void Init(GameManager gameManager, FarmInteractive interactive)
        {
            base.Init(gameManager);
            Hideable = true;
            Interactive = interactive;
            UIEventListener.Get(PlaceButton).onClick += OnPlaceClick;
            UIEventListener.Get(CloseButton).onClick += OnCloseClick;
        }

        private void OnPlaceClick(GameObject go)
        {
            Place();
        }

        private void OnCloseClick(GameObject go)
        {
            Hide();
        }

        public override bool Show()
        {
            base.Show();
            InitAvailableItems();
            SetCurrentItems();
            return true;
        }

        private void InitAvailableItems()
        {
            // Adds cells without clearing the list, so it must follow a clear, as it does in Hide
            // and UpdateAvailableItems.
            foreach (var itemHolder in GameManager.Player.Inventory.Slots)
            {
                if (itemHolder == null || itemHolder.Item == null)
                    continue;
                
                if (itemHolder.Item.Name == "Pig")
                {
                    var farmItem = NGUITools.AddChild(AvailableFarmGrid.gameObject, FarmItemPrefab).GetComponent<FarmItem>();
                    farmItem.Set(itemHolder, null);
                    _availableItems.Add(farmItem);
                }
            }
            AvailableFarmGrid.Reposition();
        }

        private void UpdateAvailableItems()
        {
            foreach (var farmItem in _availableItems)
            {
                NGUITools.Destroy(farmItem.gameObject);
            }
            _availableItems.Clear();
            InitAvailableItems();
        }
        
        public void SetCurrentItems()
        {
            for (int i = 0; i < CurrentItems.Count; i++)
            {
                // Cells beyond the farm inventory's slot count, or over an empty slot, are
                // cleared. For example, with 4 cells and 2 slots, cells 2 and 3 show nothing.
                if (Interactive.Inventory.Slots.Count <= i || Interactive.Inventory.Slots[i] == null || Interactive.Inventory.Slots[i].Item == null)
                {
                    CurrentItems[i].ItemHolder = null;
                    CurrentItems[i].UpdateView();
                }
                else
                {
                    CurrentItems[i].Set(Interactive.Inventory.Slots[i], null);

                }
            }
        }

        private void Place()
        {
            if (_availableItems.Count == 0)
            {
                // With no pig to place, the shop opens under the first UI root, and the list is
                // rebuilt when the shop closes so anything gained there is picked up.
                var shopPanelPrefab = Resources.Load<GameObject>("Prefabs/UI/IngameShopPanel");
                var shopPanel = NGUITools.AddChild(UIRoot.list[0].gameObject, shopPanelPrefab).GetComponent<UiIngameShopView>();
                shopPanel.Init(GameManager);
                shopPanel.SelectCategory("MainCategory");
                shopPanel.OnCloseAction += () =>
                {
                    UpdateAvailableItems();
                };
            }
            else
            {                
                // Free space is judged from the displayed farm cells, which SetCurrentItems fills
                // during Show.
                bool freeSpace = false;
                foreach (var farmItem in CurrentItems)
                {
                    if (farmItem.ItemHolder == null)
                        freeSpace = true;
                }
                if (freeSpace)
                {
                    // A stack of one is removed from the inventory and its cell is destroyed. A
                    // larger stack loses one and its cell is redrawn, so 3 becomes 2.
                    if (_availableItems[0].ItemHolder.Amount == 1)
                    {
                        GameManager.Player.Inventory.Remove(_availableItems[0].ItemHolder);
                        NGUITools.Destroy(_availableItems[0].gameObject);
                        _availableItems.Remove(_availableItems[0]);
                    }
                    else
                    {
                        _availableItems[0].ItemHolder.ChangeAmount(-1);
                        _availableItems[0].UpdateView();
                    }
                    Interactive.AddAnimal(true, null);
                }
            }
        }

        /// <summary>
        /// Clearing the list here lets the next Show rebuild it from the current inventory without
        /// duplicate cells.
        /// </summary>
        public override void Hide()
        {
            foreach (var farmItem in _availableItems)
            {
                NGUITools.Destroy(farmItem.gameObject);
            }
            _availableItems.Clear();
            base.Hide();
        }
    }
}
