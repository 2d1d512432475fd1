/*
 * Handles the HUD's row of quick slots. Init subscribes a click handler to each slot, and
 * SetInventory binds slot i to the inventory's quick slot i before drawing them all. A click moves
 * the active marker to the tapped slot, records its item as the player's previous selection and
 * has the player use it. It then redraws every slot, so a stack used up drops from its slot.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
    /// <summary>
    /// The five quick slots of the HUD. Tapping one makes it the active slot and puts its item in
    /// the player's hand, or uses it.
    /// </summary>
    public class QuickslotsPanel : MonoBehaviour
    {
        public List<QuickSlotController> Slots;

        public QuickSlotController ActiveSlot { get; private set; }

        private GameManager _gameManager;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            foreach (var slot in Slots)
            {
                UIEventListener.Get(slot.gameObject).onClick += OnSlotClick;
            }
        }

        public void SetInventory(Inventory inventory)
        {
            for (int i = 0; i < Slots.Count; i++)
            {
                Slots[i].Init(inventory, i);
            }
            Refresh();
        }

        public void Refresh()
        {
            foreach (var slot in Slots)
            {
                slot.UpdateView();
            }
        }

        private void OnSlotClick(GameObject go)
        {
            if (ActiveSlot != null)
            {
                ActiveSlot.SetActive(false);
            }
            ActiveSlot = go.GetComponent<QuickSlotController>();
            ActiveSlot.SetActive(true);
            var player = _gameManager.Player;
            // An empty slot gives null to PrevSelectedItem, and UseItem is still called with a
            // null holder.
            player.PrevSelectedItem = ActiveSlot.Item == null ? null : ActiveSlot.Item.Item;
            player.UseItem(ActiveSlot.Item);
            Refresh();
        }
    }
}
