/*
 * Builds the crafting list the player picks from and keeps it in step with the craft controller's
 * start and end events. Init(GameManager) sets the panel flags and wires the category and hide
 * buttons. Init(PlayerViewController) then creates one slot per item from a fixed list of names,
 * maps each item to its slot, subscribes to the craft events and selects the Common category.
 * Later recipes arrive through AddItem or AddLearnedItems, which create slots the same way and
 * re-run the category filter. EndCraft hands each finished item to the inventory, or to the world
 * when it does not fit, and SetCraftCondition settles or resumes a craft in progress.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using static Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Сlothing.Backpacks;
using UnityEngine;

namespace Assets.Scripts.UI.Craft
{
    public class CraftPanel : UIView
    {
        /// <summary>
        /// Instantiated under Grid once per item; it must carry CraftSlotController and
        /// UIDragScrollView, because both are fetched with GetComponent and used without a null
        /// check.
        /// </summary>
        public GameObject CraftSlotPrefab;
        public UIScrollView ScrollView;
        public UIGrid Grid;
        public CraftCategoryController CommonCategoryButton;
        public CraftCategoryController WeaponCategoryButton;
        public CraftCategoryController AmmoCategoryButton;
        public CraftCategoryController ToolsCategoryButton;
        public CraftCategoryController ResourceCategoryButton;
        public CraftCategoryController ClothingCategoryButton;
        public CraftCategoryController ConstructionCategoryButton;
        public CraftCategoryController DecorCategoryButton;
        /// <summary>
        /// Background tint of the button whose Category equals _currentCategory; every other
        /// category button gets CategoryInactiveColor.
        /// </summary>
        public Color CategoryActiveColor;
        public Color CategoryInactiveColor;
        /// <summary>
        /// Clicking this collider hides the panel through OnHiderColliderClick.
        /// </summary>
        public BoxCollider HideCollider;

        private PlayerViewController _playerVC;
        /// <summary>
        /// Every item the panel shows, in the order it was added; AddItem scans it by Name to
        /// reject duplicates.
        /// </summary>
        private List<ItemBase> _items = new List<ItemBase>();
        /// <summary>
        /// Keys are ItemBase instances, not names; category filtering and every view refresh walk
        /// this map.
        /// </summary>
        private Dictionary<ItemBase, GameObject> _itemsGo = new Dictionary<ItemBase, GameObject>();
        /// <summary>
        /// Holds the enum default until the first SelectCategory with a button, and is kept
        /// unchanged when SelectCategory gets null.
        /// </summary>
        private ItemCategory _currentCategory;
        /// <summary>
        /// Only AddItem appends here; it is null until Init(PlayerViewController) runs.
        /// </summary>
        private List<string> _learnedRecipes;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            Hideable = true;
            RightSideSingle = true;

            InitButtons();
        }

        /// <summary>
        /// Reads GameManager for every slot and event subscription, so Init(GameManager) has to run
        /// first; _learnedRecipes starts empty here.
        /// </summary>
        public void Init(PlayerViewController playerVC)
        {
            _playerVC = playerVC;
            _learnedRecipes = new List<string>();

            // Slots become children of Grid in this order, which is the order they keep within
            // each category.
            _items.Add(ItemBaseFactory.GetItem("Small Stone Hatchet"));
            _items.Add(ItemBaseFactory.GetItem("Stone Hatchet"));
            _items.Add(ItemBaseFactory.GetItem("Pick"));
            _items.Add(ItemBaseFactory.GetItem("Metal Hatchet"));
            _items.Add(ItemBaseFactory.GetItem("Hammer"));
            _items.Add(ItemBaseFactory.GetItem("Sledgehammer"));
            _items.Add(ItemBaseFactory.GetItem("Machete"));
            _items.Add(ItemBaseFactory.GetItem("Bow"));
            _items.Add(ItemBaseFactory.GetItem("Arrow"));
            _items.Add(ItemBaseFactory.GetItem("SmallCorssbow"));
            _items.Add(ItemBaseFactory.GetItem("SmallBolt"));
            _items.Add(ItemBaseFactory.GetItem("Colt"));
            _items.Add(ItemBaseFactory.GetItem("ColtAmmo"));
            _items.Add(ItemBaseFactory.GetItem("Carbine"));
            _items.Add(ItemBaseFactory.GetItem("CarbineAmmo"));
            _items.Add(ItemBaseFactory.GetItem("Mp44"));
            _items.Add(ItemBaseFactory.GetItem("Mp44Ammo"));
            _items.Add(ItemBaseFactory.GetItem("Sten"));
            _items.Add(ItemBaseFactory.GetItem("StenAmmo"));
            _items.Add(ItemBaseFactory.GetItem("Grenade"));
            _items.Add(ItemBaseFactory.GetItem("C4"));
            _items.Add(ItemBaseFactory.GetItem("Tripwire"));
            _items.Add(ItemBaseFactory.GetItem("Raft"));
            _items.Add(ItemBaseFactory.GetItem("Camp Fire"));
            _items.Add(ItemBaseFactory.GetItem("Well"));
            _items.Add(ItemBaseFactory.GetItem("Inventory Box"));
            _items.Add(ItemBaseFactory.GetItem("Furnace"));
            _items.Add(ItemBaseFactory.GetItem("Bandage"));
            _items.Add(ItemBaseFactory.GetItem("MedKit Small"));
            _items.Add(ItemBaseFactory.GetItem("MedKit Medium"));
            _items.Add(ItemBaseFactory.GetItem("MedKit Large"));
            _items.Add(ItemBaseFactory.GetItem("GardenBed"));
            _items.Add(ItemBaseFactory.GetItem("Pigsty"));
            _items.Add(ItemBaseFactory.GetItem("Torch"));
            _items.Add(ItemBaseFactory.GetItem("Crowbar"));
            _items.Add(ItemBaseFactory.GetItem("Fishrod"));
            _items.Add(ItemBaseFactory.GetItem("Fishtrap"));
            _items.Add(ItemBaseFactory.GetItem("Wood Plank"));
            _items.Add(ItemBaseFactory.GetItem("Cobblestone"));
            _items.Add(ItemBaseFactory.GetItem("GunPowder"));
            _items.Add(ItemBaseFactory.GetItem("Rope"));
            _items.Add(ItemBaseFactory.GetItem("MediumBackpack"));
            _items.Add(ItemBaseFactory.GetItem("Cap"));
            _items.Add(ItemBaseFactory.GetItem("Vest"));
            _items.Add(ItemBaseFactory.GetItem("Pants"));
            _items.Add(ItemBaseFactory.GetItem("Boots"));
            _items.Add(ItemBaseFactory.GetItem("LeatherCap"));
            _items.Add(ItemBaseFactory.GetItem("LeatherVest"));
            _items.Add(ItemBaseFactory.GetItem("LeatherPants"));
            _items.Add(ItemBaseFactory.GetItem("LeatherBoots"));
            _items.Add(ItemBaseFactory.GetItem("MetalHelmet"));
            _items.Add(ItemBaseFactory.GetItem("MetalArmor"));
            _items.Add(ItemBaseFactory.GetItem("TitaniumArmor"));
            _items.Add(ItemBaseFactory.GetItem("Shelter"));
            _items.Add(ItemBaseFactory.GetItem("Bench"));
            _items.Add(ItemBaseFactory.GetItem("Fence"));
            _items.Add(ItemBaseFactory.GetItem("StreetStairs"));

            _items.Add(ItemBaseFactory.GetItem("Wood Foundation"));
            _items.Add(ItemBaseFactory.GetItem("Wood Wall"));
            _items.Add(ItemBaseFactory.GetItem("Wood Wall Door"));
            _items.Add(ItemBaseFactory.GetItem("Wood Wall Window"));
            _items.Add(ItemBaseFactory.GetItem("Wood Ceiling"));
            _items.Add(ItemBaseFactory.GetItem("Wooden Stairs"));

            _items.Add(ItemBaseFactory.GetItem("Stone Foundation"));
            _items.Add(ItemBaseFactory.GetItem("Stone Wall"));
            _items.Add(ItemBaseFactory.GetItem("Stone Wall Door"));
            _items.Add(ItemBaseFactory.GetItem("StoneWallWindow"));
            _items.Add(ItemBaseFactory.GetItem("StoneCeiling"));
            _items.Add(ItemBaseFactory.GetItem("StoneStairs"));

            _items.Add(ItemBaseFactory.GetItem("BrickFoundation"));
            _items.Add(ItemBaseFactory.GetItem("BrickWall"));
            _items.Add(ItemBaseFactory.GetItem("BrickWallDoor"));
            _items.Add(ItemBaseFactory.GetItem("BrickWallWindow"));
            _items.Add(ItemBaseFactory.GetItem("BrickCeiling"));
            _items.Add(ItemBaseFactory.GetItem("BrickStairs"));

            _items.Add(ItemBaseFactory.GetItem("Glass Window Wall"));
            _items.Add(ItemBaseFactory.GetItem("GlassCeiling"));
            _items.Add(ItemBaseFactory.GetItem("GlassStairs"));
            _items.Add(ItemBaseFactory.GetItem("Oil Lamp"));
            _items.Add(ItemBaseFactory.GetItem("Bed"));
            _items.Add(ItemBaseFactory.GetItem("Bear Rug"));
            _items.Add(ItemBaseFactory.GetItem("Chair"));
            _items.Add(ItemBaseFactory.GetItem("KitchenTable"));

            foreach (var item in _items)
            {
                // The slot's UIDragScrollView is pointed at ScrollView so dragging on a slot
                // scrolls the whole list.
                var slot = NGUITools.AddChild(Grid.gameObject, CraftSlotPrefab);
                slot.GetComponent<CraftSlotController>().Init(item, GameManager);
                slot.GetComponent<UIDragScrollView>().scrollView = ScrollView;

                _itemsGo[item] = slot;
            }

            // Each slot also subscribes on its own, to show its progress; the panel's handlers
            // refresh all slots and deliver the finished item.
            GameManager.Player.MainHud.CraftController.StartCraftAction += StartCraft;
            GameManager.Player.MainHud.CraftController.EndCraftAction += EndCraft;

            // Until this call every new slot is active; selecting Common hides the slots of all
            // other categories.
            SelectCategory(CommonCategoryButton.gameObject);
        }

        /// <summary>
        /// Returns false and changes nothing when an item with the same Name is already listed. For
        /// example, adding "Bow" a second time returns false. Otherwise it records the name and
        /// adds a slot.
        /// </summary>
        public bool AddItem(ItemBase item)
        {
            foreach (var i in _items)
            {
                if (i.Name == item.Name)
                {
                    return false;
                }
            }

            _items.Add(item);
            _learnedRecipes.Add(item.Name);

            var slot = NGUITools.AddChild(Grid.gameObject, CraftSlotPrefab);
            slot.GetComponent<CraftSlotController>().Init(item, GameManager);
            slot.GetComponent<UIDragScrollView>().scrollView = ScrollView;

            _itemsGo[item] = slot;
            // Null keeps the current category but re-applies the filter, so a slot from another
            // category is hidden at once.
            SelectCategory(null);
            Grid.Reposition();
            ScrollView.ResetPosition();
            return true;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes a caller makes show up in the panel's
        /// record.
        /// </summary>
        public List<string> GetLearnedRecipes()
        {
            return _learnedRecipes;
        }

        /// <summary>
        /// Rebuilds items from saved names and skips any name the factory returns null for. Unlike
        /// AddItem, it does not check for names already listed and does not add to _learnedRecipes.
        /// </summary>
        public void AddLearnedItems(List<ItemBaseSaveModel> inputList)
        {
            var list = new List<ItemBase>();
            foreach (var itemModel in inputList)
            {
                var item = ItemBaseFactory.GetItem(itemModel.ItemName);
                if (item != null)
                {
                    _items.Add(item);
                    list.Add(item);
                }
            }

            // Slots are made in a second pass, only for the items the factory could create.
            foreach (var item in list)
            {
                var slot = NGUITools.AddChild(Grid.gameObject, CraftSlotPrefab);
                slot.GetComponent<CraftSlotController>().Init(item, GameManager);
                slot.GetComponent<UIDragScrollView>().scrollView = ScrollView;

                _itemsGo[item] = slot;
            }

            SelectCategory(null);
            Grid.Reposition();
            ScrollView.ResetPosition();
        }

        /// <summary>
        /// Looks for the item whose Name equals the player's CurrentCraftItem and either finishes
        /// it or sends the remaining time to ConditionCraft.
        /// </summary>
        public void SetCraftCondition()
        {
            foreach (var item in _items)
            {
                if (GameManager.Player.CurrentCraftItem == item.Name)
                {
                    // Elapsed time is measured against wall-clock time from StartCraftTime, so a
                    // craft can complete while the panel is closed and is settled on the next
                    // call. Example: started 95 s ago with CraftTime 60 gives passedSeconds 95,
                    // which finishes it.
                    var passedSeconds = ((System.DateTime.Now - GameManager.Player.StartCraftTime).TotalSeconds);
                    // A batch takes CraftTime times the amount, as the slot's progress bar shows.
                    var craftTime = item.CraftTime * GameManager.Player.currentCraftItemAmount;
                    // Otherwise the remaining whole seconds go to ConditionCraft. For example,
                    // CraftTime 30 with amount 3 gives 90; after 40.7 s it passes 90 - 40 = 50.
                    if (passedSeconds >= craftTime)
                    {
                        // An event with no subscribers is null, hence the check before invoking
                        // it.
                        if (GameManager.Player.MainHud.CraftController.EndCraftAction != null)
                            GameManager.Player.MainHud.CraftController.EndCraftAction(item,
                                GameManager.Player.currentCraftItemAmount);
                        // Cleared only after the end handlers run, so they still see the finished
                        // item as current; the amount goes back to the default of 1.
                        GameManager.Player.CurrentCraftItem = string.Empty;
                        GameManager.Player.currentCraftItemAmount = 1;
                    }
                    else
                        GameManager.Player.MainHud.CraftController.ConditionCraft(item,
                            craftTime - (int)passedSeconds, GameManager.Player.currentCraftItemAmount);
                }
            }
        }

        /// <summary>
        /// A craft changes what the inventory holds, so every slot recounts its recipe stock
        /// against it.
        /// </summary>
        private void StartCraft(ItemBase itemBase, int amount)
        {
            foreach (var go in _itemsGo.Values)
            {
                go.GetComponent<CraftSlotController>().UpdateView();
            }
        }

        /// <summary>
        /// A backpack is not stored as an item. Crafting one sets the player's BackpackType. Any
        /// other item goes to the inventory, and when AddCraftItem returns false a world object
        /// holding the item and amount is created at the drop place.
        /// </summary>
        private void EndCraft(ItemBase itemBase, int amount)
        {
            if (itemBase is BackpackBase)
            {
                _playerVC.BackpackType = (itemBase as BackpackBase).BackpackType;
            }
            else if (!_playerVC.Inventory.AddCraftItem(itemBase, amount, GameManager.Player.EquipmentPanel))
            {
                _playerVC.EquipmentPanel.DropPlace.CreateWorldObject(ItemHolderFactory.GetItem(itemBase.Name, amount, -1));
            }

            // The inventory has changed, so every slot refreshes its ingredient counts and
            // backpack state.
            foreach (var go in _itemsGo)
            {
                go.Value.GetComponent<CraftSlotController>().UpdateView();
            }
        }

        /// <summary>
        /// All eight category buttons share SelectCategory, which reads the Category of the clicked
        /// button's CraftCategoryController.
        /// </summary>
        public void InitButtons()
        {
            UIEventListener.Get(CommonCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(WeaponCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(AmmoCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(ToolsCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(ResourceCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(ClothingCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(ConstructionCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(DecorCategoryButton.gameObject).onClick += SelectCategory;
            UIEventListener.Get(HideCollider.gameObject).onClick += OnHiderColliderClick;
        }

        /// <summary>
        /// With a button, adopts that button's Category. With null, keeps the current one. For
        /// example, clicking WeaponCategoryButton tints only that button active and leaves just the
        /// slots whose item Category is Weapon visible.
        /// </summary>
        private void SelectCategory(GameObject go)
        {
            _currentCategory = (go == null) ? _currentCategory : go.GetComponent<CraftCategoryController>().Category;

            CommonCategoryButton.Background.color = _currentCategory == CommonCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;
            AmmoCategoryButton.Background.color = _currentCategory == AmmoCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;
            ToolsCategoryButton.Background.color = _currentCategory == ToolsCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;
            WeaponCategoryButton.Background.color = _currentCategory == WeaponCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;
            ResourceCategoryButton.Background.color = _currentCategory == ResourceCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;
            ClothingCategoryButton.Background.color = _currentCategory == ClothingCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;
            ConstructionCategoryButton.Background.color = _currentCategory == ConstructionCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;
            DecorCategoryButton.Background.color = _currentCategory == DecorCategoryButton.Category
                ? CategoryActiveColor
                : CategoryInactiveColor;

            // Slots outside the category are deactivated, not destroyed, so switching back brings
            // them back as they were.
            foreach (var pair in _itemsGo)
            {
                pair.Value.SetActive(pair.Key.Category == _currentCategory);
            }

            // Lays the remaining visible slots out again and scrolls the list back to its start.
            Grid.Reposition();
            ScrollView.ResetPosition();
        }

        /// <summary>
        /// Defers grid.Reposition to the end of the current frame; it runs only when started as a
        /// coroutine.
        /// </summary>
        private IEnumerator RepositionGrid(UIGrid grid)
        {
            yield return new WaitForEndOfFrame();
            grid.Reposition();
        }

        /// <summary>
        /// Returns false without touching anything when base.Show refuses. Otherwise it refreshes
        /// every slot, hides the right-side HUD buttons and slides the inventory panel with its
        /// craft tween.
        /// </summary>
        public override bool Show()
        {
            if (!base.Show())
            {
                return false;
            }

            foreach (var pair in _itemsGo)
            {
                pair.Value.GetComponent<CraftSlotController>().UpdateView();
            }

            if (Root.activeSelf)
            {
                ScrollView.ResetPosition();
            }

            GameManager.Player.MainHud.SetActiveRightButtons(false);

            // The inventory panel may be missing; Hide plays this same tween in reverse.
            if (GameManager.Player.InventoryPanel != null)
            {
                GameManager.Player.InventoryPanel.OpenCraftTweenPosition.PlayForward();
            }

            Grid.Reposition();

            return true;
        }

        /// <summary>
        /// When the player dies while the panel is showing, IsShowing is cleared and the panel's
        /// GameObject is destroyed; Unity carries out Destroy at the end of the frame.
        /// </summary>
        private void Update()
        {
            if (GameManager.Player.IsDead && IsShowing)
            {
                IsShowing = false;
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Undoes what Show changed on the HUD and the inventory tween before the base class hides
        /// the panel.
        /// </summary>
        public override void Hide()
        {
            GameManager.Player.MainHud.SetActiveRightButtons(true);

            if (GameManager.Player.InventoryPanel != null)
            {
                GameManager.Player.InventoryPanel.OpenCraftTweenPosition.PlayReverse();
            }

            base.Hide();
        }

        private void OnHiderColliderClick(GameObject go)
        {
            Hide();
        }
    }
}
