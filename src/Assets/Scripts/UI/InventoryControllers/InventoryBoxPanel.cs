using Assets.Scripts.Controllers;
using Assets.Scripts.UI;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// Панель для ящиков, сейфов
    /// </summary>
    public class InventoryBoxPanel : InventoryPanel
    {
        /// <summary>
        /// Optional. When it is assigned, the take-all handler is wired in Init.
        /// </summary>
        public GameObject GetAllButton;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            // This runs after base.Init, so it overrides the CenterSideSingle value set there.
            CenterSideSingle = false;
            RightSideSingle = true;

            if (GetAllButton != null)
            {
                UIEventListener.Get(GetAllButton).onClick += OnGetAllButtonClick;
            }
        }

        private void OnGetAllButtonClick(GameObject go)
        {
            // Moves every filled slot that the player's inventory takes into it. The box entry is removed
            // from its inventory and the slot is emptied, so nothing is copied twice; what does not fit stays.
            foreach (var slot in Slots)
            {
                if (slot.Item != null && slot.Item.Item != null
                    && GameManager.Player.Inventory.AddCraftItem(slot.Item.Item, slot.Item.Amount, GameManager.Player.EquipmentPanel))
                {
                    slot.Inventory.Remove(slot.Item);
                    slot.Item = null;
                }
            }
        }

        public override bool Show()
        {
            // The right HUD buttons stay hidden while the box is open. Hide restores them.
            if (!base.Show())
            {
                return false;
            }
            GameManager.Player.MainHud.SetActiveRightButtons(false);
            return true;
        }

        public override void Hide()
        {
            GameManager.Player.MainHud.SetActiveRightButtons(true);
            base.Hide();
        }
    }
}
