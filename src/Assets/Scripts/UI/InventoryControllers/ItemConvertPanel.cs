/*
 * Keeps two slot grids, an input grid bound to InputInventory and an output grid bound to
 * OutputInventory, in place of the single grid of its base. Its own builders replace the base slot
 * creation, and each slot is bound to its inventory as it is built. Redraws come from the
 * inventories' OnChange events rather than the base's polling coroutine, which here ends at once.
 * Showing the panel hides the HUD's right-hand buttons and hiding it brings them back.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// Контроллер панели конвертации предметов
    /// </summary>
    public class ItemConvertPanel : InventoryPanel
    {
        /// <summary>
        /// Входящий инвентарь
        /// </summary>
        public InventoryBase InputInventory;
        /// <summary>
        /// Инвентарь с выходящих предметов
        /// </summary>
        public InventoryBase OutputInventory;

        /// <summary>
        /// Выходные слоты
        /// </summary>
        public List<InventorySlotController> OutputSlots;
        public UIGrid OutputSlotsGrid;
        public int OutputSlotsCount;

        /// <summary>
        /// Кнопка запуска конвертации
        /// </summary>
        public GameObject StartConvertButton;

        /// <summary>
        /// Кнопка остановки конвертации
        /// </summary>
        public GameObject StopConvertButton;

        /// <summary>
        /// Кнопка использования предмета
        /// </summary>
        public GameObject UseButton;

        /// <summary>
        /// Текст для слотов
        /// </summary>
        public List<string> InputSlotsText;
        
        /// <summary>
        /// Инициализация панели
        /// </summary>
        /// <param name="gameManager"></param>
        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            Hideable = true;
            CenterSideSingle = false;
            RightSideSingle = true;
            // Both lists must exist before the Refresh below, because Refresh walks the input and
            // output slots alike.
            InitInputSlots();
            InitOutputSlots();
            Refresh();

            // Subscribed after the first draw; a change in either inventory redraws both grids.
            InputInventory.OnChange += Refresh;
            OutputInventory.OnChange += Refresh;
        }

        /// <summary>
        /// Left empty so base.Init creates no unbound slots; InitInputSlots builds them afterwards.
        /// </summary>
        protected override void InitSlots()
        {
        }

        private void InitInputSlots()
        {
            Slots = new List<InventorySlotController>();
            for (var i = 0; i < SlotsCount; i++)
            {
                var slot = NGUITools.AddChild(SlotsGrid.gameObject, SlotItemPrefab);
                slot.name = "Slot_" + i;
                var slotController = slot.GetComponent<InventorySlotController>();
                slotController.Init(GameManager, InputInventory, this, i);
                // InputSlotsText may be shorter than SlotsCount: with 3 slots and 2 texts, the
                // third slot gets no hint. Slots that do get one need a HelperText on the prefab.
                if (InputSlotsText.Count > i)
                {
                    slotController.HelperText.text = Localization.Get(InputSlotsText[i]);
                }
                Slots.Add(slotController);

            }
            SlotsGrid.Reposition();
        }
        
        private void InitOutputSlots()
        {
            OutputSlots = new List<InventorySlotController>();
            for (var i = 0; i < OutputSlotsCount; i++)
            {
                var slot = NGUITools.AddChild(OutputSlotsGrid.gameObject, SlotItemPrefab);
                slot.name = "OutputSlot_" + i;
                var slotController = slot.GetComponent<InventorySlotController>();
                slotController.Init(GameManager, OutputInventory, this, i);
                OutputSlots.Add(slotController);

            }
            OutputSlotsGrid.Reposition();
        }

        /// <summary>
        /// Unlike the base, there is no check for a missing inventory; it relies on Init having
        /// built both lists.
        /// </summary>
        public override void Refresh()
        {
            for (var i = 0; i < Slots.Count; i++)
            {
                if (Slots[i].Item != null && Slots[i].Item.Amount == 0)
                {
                    Slots[i].Item = null;
                }
                Slots[i].UpdateView();
            }
            for (var i = 0; i < OutputSlots.Count; i++)
            {
                if (OutputSlots[i].Item != null && OutputSlots[i].Item.Amount == 0)
                {
                    OutputSlots[i].Item = null;
                }
                OutputSlots[i].UpdateView();
            }
        }

        protected override IEnumerator OnUpdate()
        {
            // Ends the coroutine that base.Init starts, so this panel neither polls NeedsRefresh
            // nor runs the player-death check.
            yield break;
        }

        public override bool Show()
        {
            base.Show();
            GameManager.Player.MainHud.SetActiveRightButtons(false);
            return true;
        }

        public override void Hide()
        {
            base.Hide();
            GameManager.Player.MainHud.SetActiveRightButtons(true);
        }
    }
}
