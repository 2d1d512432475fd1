/*
 * Shows an InventoryBase as a grid of slot objects made from a prefab and keeps the grid in step
 * with it. Init builds the slots, the panel for moving items between inventories and a polling
 * coroutine, and wires the buttons. SetInventory must then bind each slot to an inventory and an
 * index: until then Refresh returns at once and the slots have nothing to read. The coroutine
 * redraws when the inventory raises its NeedsRefresh flag, and it destroys the panel if the player
 * dies while it is showing. When IsBackpack is set, the slot count and background height follow
 * the player's backpack type, and crafting a backpack adds slots.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Сlothing.Backpacks;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Menu;
using UnityEngine;

namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// Панель отображения инвентаря
    /// </summary>
    public class InventoryPanel : UIView
    {
        /// <summary>
        /// Панель перемещения ммеду инвентарями
        /// </summary>
        public MoveToInventoryPanel MoveToInvPanel;

        /// <summary>
        /// Префаб панели перетаскивания
        /// </summary>
        public GameObject MoveToInvPanelPrefab;

        /// <summary>
        /// Префаб объекта перетаскивания
        /// </summary>
        public GameObject DraggableItemPrefab;

        /// <summary>
        /// Префаб слота
        /// </summary>
        public GameObject SlotItemPrefab;

        /// <summary>
        /// Кол-во слотов
        /// </summary>
        public int SlotsCount;

        /// <summary>
        /// Слоты
        /// </summary>
        public List<InventorySlotController> Slots;

        public UIGrid SlotsGrid;

        public TweenPosition OpenCraftTweenPosition;

        public GameObject OpenChestButton;

        public GameObject DiaryButton;
        public GameObject ShopButton;

        public DiaryPanel DiaryPanel;

        public GameObject DiaryCloseButton;

        public BoxCollider HideCollider;
        public UISprite Background;
        public bool IsBackpack;

        private InventoryBase _inventory;
        /// <summary>
        /// Background height captured in Init before any resize, so SetBackPackView adds 200 or 400
        /// to the original height rather than to an earlier increase.
        /// </summary>
        private int _backStartHeight;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);

            Hideable = true;
            CenterSideSingle = true;
            if (Background != null)
            {
                _backStartHeight = Background.height;
            }

            // Runs before InitSlots so SlotsCount is already 12, 16 or 20 when the slots are
            // created; its Refresh call does nothing yet because no inventory is bound.
            SetBackPackView();
            InitSlots();
            InitMoveToInventoryPanel();
            // Polls every 0.1 s rather than every frame; the loop runs until OnDestroy stops it.
            StartCoroutine(OnUpdate());
            if (DiaryPanel != null)
            {
                DiaryPanel.Hide();
                UIEventListener.Get(DiaryButton).onClick += OpenDiary;
                UIEventListener.Get(DiaryCloseButton).onClick += CloseDiary;
            }
            if (OpenChestButton != null)
            {
                UIEventListener.Get(OpenChestButton).onClick += OpenChestPanel;
            }
            if (HideCollider != null)
            {
                UIEventListener.Get(HideCollider.gameObject).onClick += HideColliderClick;
            }
            if (ShopButton != null)
            {
                UIEventListener.Get(ShopButton).onClick += OnShopClicked;
            }
            if (IsBackpack)
            {
                // Only the backpack panel listens for finished crafts, so only it can grow its
                // grid through EndCraft.
                GameManager.Player.MainHud.CraftController.EndCraftAction += EndCraft;
            }
        }

        private void SetBackPackView()
        {
            if (IsBackpack)
            {
                // Base of 12 slots; Medium adds 4 and 200 height, Big adds 4 twice and 400 height.
                // For example, a Big backpack gives 12 + 4 + 4 = 20 slots and the start height
                // plus 400.
                SlotsCount = 12;
                if (GameManager.Player.BackpackType == BackpackType.Medium)
                {
                    SlotsCount += 4;
                    if (Background != null)
                    {
                        Background.height = _backStartHeight + 200;
                    }
                }
                else if (GameManager.Player.BackpackType == BackpackType.Big)
                {
                    SlotsCount += 4;
                    SlotsCount += 4;
                    if (Background != null)
                    {
                        Background.height = _backStartHeight + 400;
                    }
                }
                SlotsGrid.Reposition();
                Refresh();
            }
        }

        /// <summary>
        /// A click outside first closes an open diary and nothing else; only when the diary is shut
        /// does it close the player's equipment, box and interactive panels and then this one.
        /// </summary>
        private void HideColliderClick(GameObject go)
        {
            if (DiaryPanel != null && DiaryPanel.IsShowing)
            {
                DiaryPanel.Hide();
                GameManager.SoundManager.PlaySound("close_book");
            }
            else
            {
                if (GameManager.Player.EquipmentPanel != null)
                    GameManager.Player.EquipmentPanel.Hide();
                if (GameManager.Player.InventoryBoxPanel != null)
                    GameManager.Player.InventoryBoxPanel.Hide();
                if (GameManager.Player.InteractivePanel != null)
                {
                    GameManager.Player.InteractivePanel.Hide();
                }
                Hide();
            }
        }

        /// <summary>
        /// Инициализиция слотов ячейками
        /// </summary>
        protected virtual void InitSlots()
        {
            // Creates a new list of controllers without calling Init on them, so each slot's Item
            // getter has no inventory to read until SetInventory binds it.
            Slots = new List<InventorySlotController>();
            for (var i = 0; i < SlotsCount; i++)
            {
                var slot = NGUITools.AddChild(SlotsGrid.gameObject, SlotItemPrefab);
                slot.name = "Slot_" + i;
                var slotController = slot.GetComponent<InventorySlotController>();
                Slots.Add(slotController);
                
            }
            SlotsGrid.Reposition();
        }

        private void AddSlots(int amount)
        {
            // Grows the bound inventory's slot storage first so the new indices exist in it. For
            // example, with SlotsCount 16 and amount 4 the new slots are Slot_16 to Slot_19, bound
            // to indices 16 to 19, and SlotsCount becomes 20.
            _inventory.AddSlots(amount);
            for (var i = 0; i < amount; i++)
            {
                var slot = NGUITools.AddChild(SlotsGrid.gameObject, SlotItemPrefab);
                slot.name = "Slot_" + (SlotsCount + i);
                var slotController = slot.GetComponent<InventorySlotController>();
                slotController.Init(GameManager, _inventory, this, SlotsCount + i);
                Slots.Add(slotController);

            }
            // Updated only after the loop, because the loop uses the old count as the base index.
            SlotsCount = SlotsCount + amount;
            SlotsGrid.Reposition();
        }
        
        /// <summary>
        /// Инициализация панели перемещения слотов
        /// </summary>
        protected void InitMoveToInventoryPanel()
        {
            // Created under this panel's parent rather than as a child, which is why OnDestroy
            // destroys it separately.
            var viewObject = NGUITools.AddChild(transform.parent.gameObject, MoveToInvPanelPrefab);
            MoveToInvPanel = viewObject.GetComponent<MoveToInventoryPanel>();
            MoveToInvPanel.Hide();
        }
        
        /// <summary>
        /// Открытие инвентаря
        /// </summary>
        /// <param name="inventory"></param>
        public void SetInventory(InventoryBase inventory)
        {
            // Slot i shows inventory.Slots[i]; nothing is redrawn here, so the slots change on
            // screen at the next Refresh.
            _inventory = inventory;
            for (var i = 0; i < Slots.Count; i++)
            {
                Slots[i].Init(GameManager, inventory, this, i);
            }
        }

        /// <summary>
        /// Показать панель инвентаря
        /// </summary>
        /// <returns>Показывается ли панель</returns>
        public override bool Show()
        {
            base.Show();
            // When the craft panel is open, the tween moves this panel forward.
            if (GameManager.Player.MainHud.CraftPanel.Root.activeSelf)
            {
                OpenCraftTweenPosition.PlayForward();
            }
            // The preference is cleared before the diary opens, so the diary opens by itself only
            // while that flag is still true.
            if (PlayerPrefbsManager.IsTrue("FirstRun"))
            {
                PlayerPrefbsManager.SetFalse("FirstRun");
                OpenDiary(null);
            }
            return true;
        }

        /// <summary>
        /// Writes null into the inventory for any stack whose amount reached 0, so a used-up stack
        /// shows as an empty slot; then redraws every slot.
        /// </summary>
        public virtual void Refresh()
        {
            if (_inventory == null)
                return;
            for (var i = 0; i < Slots.Count; i++)
            {
                if (Slots[i].Item != null && Slots[i].Item.Amount == 0)
                {
                    Slots[i].Item = null;
                }
                Slots[i].UpdateView();
            }
        }

        protected virtual IEnumerator OnUpdate()
        {
            while (true)
            {
                if (_inventory != null && _inventory.NeedsRefresh)
                {
                    _inventory.NeedsRefresh = false;
                    Refresh();
                }
                // Marks the panel hidden and destroys it; OnDestroy then stops this coroutine and
                // removes the move panel.
                if (GameManager.Player.IsDead && IsShowing)
                {
                    IsShowing = false;
                    Destroy(gameObject);
                }
                yield return new WaitForSeconds(0.1f);
            }
        }

        void OnDestroy()
        {
            StopAllCoroutines();
            if (MoveToInvPanel != null)
            {
                Destroy(MoveToInvPanel.gameObject);
            }
        }

        private void OpenDiary(GameObject go)
        {
            if (DiaryPanel == null)
                return;
            DiaryPanel.Show(GameManager);
            GameManager.SoundManager.PlaySound("open_book");
        }

        private void CloseDiary(GameObject go)
        {
            if (DiaryPanel == null)
                return;
            DiaryPanel.Hide();
            GameManager.SoundManager.PlaySound("close_book");
        }

        private void OpenChestPanel(GameObject go)
        {
            // Loads the prefab from Resources on each click; the view is initialised after
            // DisplayManager shows it.
            var chestsPanelPrefab = Resources.Load<GameObject>("Prefabs/UI/ChestsPanel");
            var chestsPanel = GameManager.DisplayManager.ShowView(chestsPanelPrefab);
            chestsPanel.Init(GameManager);
        }

        private void UpdateBackpack(BackpackType type)
        {
            // Each upgrade adds the rows of 4 slots up to its size. For example, Medium turns 12 into
            // 16 and Big turns 12 or 16 into 20. SetBackPackView then sets the count and background
            // for the type.
            if (type == BackpackType.Medium && SlotsCount < 16)
            {
                AddSlots(4);
            }
            if (type == BackpackType.Big && SlotsCount < 20)
            {
                AddSlots(20 - SlotsCount);
            }
            // SetBackPackView reads the player's BackpackType, not the type passed in here.
            SetBackPackView();
        }

        private void EndCraft(ItemBase itemBase, int amount)
        {
            // Only crafted backpacks change the panel; the crafted amount is not used.
            if (itemBase is BackpackBase)
            {
                UpdateBackpack((itemBase as BackpackBase).BackpackType);
            }
        }

        private void OnShopClicked(GameObject go)
        {
            var prefab = Resources.Load<GameObject>("Prefabs/UI/IngameShopPanel");
            // The shop panel is added under the first UIRoot in UIRoot.list.
            var panel = NGUITools.AddChild(UIRoot.list[0].gameObject, prefab).GetComponent<UiIngameShopView>();
            panel.Init(GameManager);
        }
    }
}
