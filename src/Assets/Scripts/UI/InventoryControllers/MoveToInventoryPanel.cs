/*
 * Moves part of a stack between two inventory slots. Show records both slots and starts the amount
 * at the whole stack, and the plus and minus buttons step it. Move adds the amount to the target,
 * takes it from the source and refreshes both slot views. Show must run before any button, since
 * the amount is clamped against the source stack.
 */
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// Asks how much of a stack to move into a slot of another inventory.
    /// </summary>
    public class MoveToInventoryPanel : MonoBehaviour
    {
        public UILabel AmountLabel;
        public GameObject PlusButton;
        public GameObject MinusButton;
        public GameObject MoveButton;
        public GameObject CancelButton;

        private InventorySlotController _from;
        private InventorySlotController _to;
        private int _amount;

        private void Awake()
        {
            UIEventListener.Get(PlusButton).onClick += go => SetAmount(_amount + 1);
            UIEventListener.Get(MinusButton).onClick += go => SetAmount(_amount - 1);
            UIEventListener.Get(MoveButton).onClick += OnMoveClick;
            UIEventListener.Get(CancelButton).onClick += go => Hide();
        }

        public void Show(InventorySlotController from, InventorySlotController to)
        {
            _from = from;
            _to = to;
            gameObject.SetActive(true);
            SetAmount(from.Item.Amount);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void SetAmount(int amount)
        {
            // Keeps the amount from 1 to the source stack: with a stack of 5, plus at 5 stays 5
            // and minus at 1 stays 1.
            _amount = Mathf.Clamp(amount, 1, _from.Item.Amount);
            AmountLabel.text = _amount.ToString();
        }

        /// <summary>
        /// The amount joins a stack of the same item in the target slot, or fills it when empty;
        /// a slot holding another item takes nothing.
        /// </summary>
        private void OnMoveClick(GameObject go)
        {
            var moved = _from.Item;
            if (_to.Item == null)
            {
                // A new holder is built from the item's name, so the target gets its share with
                // the source's durability while the source keeps its own holder.
                _to.Item = FactoryManager.ItemHolderFactory.GetItem(moved.Item.Name, _amount, moved.Item.CurrentDurability);
            }
            else if (_to.Item.Item.Name == moved.Item.Name && moved.Item.IsStackable)
            {
                _to.Item.ChangeAmount(_amount);
            }
            else
            {
                Hide();
                return;
            }
            // The amount leaves the source only after the target has taken it.
            moved.ChangeAmount(-_amount);
            if (moved.Amount <= 0)
            {
                // An emptied stack is dropped from the source inventory.
                _from.Inventory.Remove(moved);
            }
            _from.UpdateView();
            _to.UpdateView();
            Hide();
        }
    }
}
