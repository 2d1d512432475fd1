/*
 * Shows one reward from an opened chest as an icon with its amount, and grants that reward to the
 * player. Init must run before AddItem, which reads the item, the amount and the game manager that
 * Init stores.
 */
using Assets.Scripts.Controllers;
using static Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.UI.Environment
{
    public class ChestItem : MonoBehaviour
    {
        public UISprite IconSprite;
        public UILabel AmountLabel;

        private GameManager _gameManager;
        private ItemBase _item;
        private int _amount;

        public void Init(ItemBase item, int amount, GameManager gameManager)
        {
            _gameManager = gameManager;
            _item = item;
            _amount = amount;

            IconSprite.spriteName = item.IconSprite;
            IconSprite.MakePixelPerfect();
            AmountLabel.text = amount.ToString();
        }

        public void AddItem()
        {
            // The whole stack of _amount goes in at once; if the inventory refuses it, an equal
            // new stack is dropped into the world instead.
            if (!_gameManager.Player.Inventory.Add(ItemHolderFactory.GetItem(_item.Name, _amount)))
            {
                _gameManager.Player.EquipmentPanel.DropPlace
                    .CreateWorldObject(ItemHolderFactory.GetItem(_item.Name, _amount));
            }
            _gameManager.Player.InventoryPanel.Refresh();
            // Saving is skipped when the AnotherPlayerIslands pref is 1, but the inventory refresh
            // and the analytics event still happen.
            var anotherIslands = PlayerPrefs.GetInt ("AnotherPlayerIslands", 0) == 1;
            if (!anotherIslands)
            {
                _gameManager.Player.GameManager.SaveProgress(false);
            }
            _gameManager.Player.GameManager.Analytics.LogEvent("Open Chest", _item.Name, _item.Name, 1);
        }
    }
}
