/*
 * Fills one shop row either from a single item or from a bundle, and handles the row's two
 * purchase buttons. Init stores the player, the item, the owning shop view and the optional
 * bundle. Whether the bundle is null decides which fields fill the labels and which purchase path
 * a click takes. A purchase deducts caps first, then puts the goods in the inventory, or drops
 * them into the world when the inventory refuses them. It then saves unless the
 * AnotherPlayerIslands pref is 1, refreshes the shop balance and logs an analytics event; if caps
 * run short, the shop switches to its DollarsCategory tab instead.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Models;
using static Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Other;
using Assets.Scripts.Models.Items.ShopItems;
using Assets.Scripts.UI.Menu;

namespace Assets.Scripts.UI.Craft
{
    public class ShopSlotController : MonoBehaviour
    {
        public UISprite IconSprite;
        public UILabel NameLabel;
        public UILabel DescriptionLabel;
        public UILabel PriceLabel;
        public UILabel AmountLabel;
        public GameObject BuyButton;
        public GameObject BuyAndUseButton;

        /// <summary>
        /// Used by the single-item paths; when a bundle is given, _shopItem supplies the price, the
        /// label text and the contents.
        /// </summary>
        private ItemBase _item;
        private PlayerViewController _playerVC;
        private UiIngameShopView _shopView;
        private ShopItem _shopItem;

        public void Init(ItemBase item, PlayerViewController playerVC, UiIngameShopView shopView, ShopItem shopItem = null)
        {
            _playerVC = playerVC;
            _item = item;
            _shopView = shopView;
            _shopItem = shopItem;
            if (_shopItem == null)
            {
                InitByItem();
            }
            else
            {
                InitByShopItem();
            }
            // Handlers are added rather than replaced, so each further Init call on the same slot
            // adds one more purchase per click.
            UIEventListener.Get(BuyButton).onClick += BuyClicked;
            UIEventListener.Get(BuyAndUseButton).onClick += BuyAndUseClicked;
        }

        private void InitByItem()
        {
            if (AmountLabel != null)
            {
                AmountLabel.enabled = false;
            }
            IconSprite.spriteName = _item.IconSprite;
            IconSprite.MakePixelPerfect();
            NameLabel.text = Localization.Get(_item.LocalizedName);
            DescriptionLabel.text = Localization.Get(_item.Description);
            PriceLabel.text = _item.ShopPrice.ToString();
            // Buy and use is offered only for usable items.
            BuyAndUseButton.SetActive(_item.Usable);
        }

        private void InitByShopItem()
        {
            if (AmountLabel != null)
            {
                AmountLabel.enabled = true;
                // The label shows the count of the last pair the loop visits, or 1 if the bundle
                // is empty; for example, a bundle visited as 100 Wood then 50 Stone shows 50.
                int amount = 1;
                foreach (KeyValuePair<ItemBase, int> itemPair in _shopItem.Items)
                {
                    amount = itemPair.Value;
                }
                AmountLabel.text = amount.ToString();
            }

            IconSprite.spriteName = _shopItem.IconSprite;
            IconSprite.MakePixelPerfect();
            NameLabel.text = Localization.Get(_shopItem.LocalizationName);
            DescriptionLabel.text = Localization.Get(_shopItem.Description);
            PriceLabel.text = _shopItem.Price.ToString();
            BuyAndUseButton.SetActive(false);
        }

        private void BuyItem()
        {
            if (PayPrice())
            {
                // Add returning false means the item did not fit, so a fresh one-unit holder is
                // built again and placed in the world at the drop place rather than lost.
                if (!_playerVC.Inventory.Add(ItemHolderFactory.GetItem(_item.Name, 1)))
                {
                    _playerVC.EquipmentPanel.DropPlace.CreateWorldObject(ItemHolderFactory.GetItem(_item.Name, 1));
                }
                _playerVC.InventoryPanel.Refresh();
                // Only the save depends on this pref; the charge, the inventory refresh, the
                // balance refresh and the analytics happen either way.
                var anotherIslands = PlayerPrefs.GetInt ("AnotherPlayerIslands", 0) == 1;
                if (!anotherIslands)
                {
                    _playerVC.GameManager.SaveProgress(false);
                }
                _shopView.RefreshBalance();
                _playerVC.GameManager.Analytics.LogEvent("Buy", _item.Name, _item.Name, 1);
            }
            else
            {
                // Not enough caps: nothing is charged, and the shop jumps to its DollarsCategory
                // tab.
                _shopView.SelectCategory("DollarsCategory");
            }
        }

        private void BuyShopItem()
        {
            if (PayPriceShopItem())
            {
                // Every pair is granted with its own amount, and each stack that does not fit is
                // dropped separately.
                foreach (KeyValuePair<ItemBase, int> itemPair in _shopItem.Items)
                {
                    if (!_playerVC.Inventory.Add(ItemHolderFactory.GetItem(itemPair.Key.Name, itemPair.Value)))
                    {
                        _playerVC.EquipmentPanel.DropPlace.CreateWorldObject(ItemHolderFactory.GetItem(itemPair.Key.Name, itemPair.Value));
                    }
                }
                _playerVC.InventoryPanel.Refresh();
                var anotherIslands = PlayerPrefs.GetInt ("AnotherPlayerIslands", 0) == 1;
                if (!anotherIslands)
                {
                    _playerVC.GameManager.SaveProgress(false);
                }
                _shopView.RefreshBalance();
                // Bundles are logged by their localization key, because they have no item name of
                // their own.
                _playerVC.GameManager.Analytics.LogEvent("Buy", _shopItem.LocalizationName, _shopItem.LocalizationName, 1);
            }
            else
            {
                _shopView.SelectCategory("DollarsCategory");
            }
        }

        public void BuyClicked(GameObject go)
        {
            if (_shopItem == null)
            {
                BuyItem();
                return;
            }
            BuyShopItem();
        }


        public void BuyAndUseClicked(GameObject go)
        {
            if (PayPrice())
            {
                // The bought item goes straight to UseItem and never enters the inventory, so no
                // inventory refresh follows.
                _playerVC.UseItem(ItemHolderFactory.GetItem(_item.Name, 1));
                var anotherIslands = PlayerPrefs.GetInt ("AnotherPlayerIslands", 0) == 1;
                if (!anotherIslands)
                {
                    _playerVC.GameManager.SaveProgress(false);
                }
                _shopView.RefreshBalance();
                _playerVC.GameManager.Analytics.LogEvent("Buy and use", _item.Name, _item.Name, 1);
            }
            else
            {
                _shopView.SelectCategory("DollarsCategory");
            }
        }

        private bool PayPrice()
        {
            int caps = PlayerCaps.GetCaps();
            // A price equal to the balance is allowed: with 100 caps and a price of 100, 0 is
            // written back; with a price of 101, nothing is written and false is returned.
            if (_item.ShopPrice <= caps)
            {
                caps -= _item.ShopPrice;
                PlayerCaps.WriteCaps(caps);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same check and deduction as PayPrice, but against the bundle's price.
        /// </summary>
        private bool PayPriceShopItem()
        {
            int caps = PlayerCaps.GetCaps();
            if (_shopItem.Price <= caps)
            {
                caps -= _shopItem.Price;
                PlayerCaps.WriteCaps(caps);
                return true;
            }
            return false;
        }
    }
}
