/*
 * Builds and runs the in-game shop window, whose main, recipes, things and dollars categories are
 * four grids sharing one scroll view. Init starts the Soomla in-app billing service in the
 * background and builds the item lists through FactoryManager.ItemBaseFactory. It then fills each
 * grid with slot prefabs, binds the dollar purchase slots to store item ids, opens the first
 * visible category and hooks balance updates. Hide stops the billing service again. The balance
 * label is set from PlayerCaps on the game manager's caps event, after an ad reward and on
 * RefreshBalance. SelectCategory switches the active grid, tab colours and sale banner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.UI.Craft;
using Assets.Scripts.Models;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.ShopItems;
using Assets.Scripts.Models.Items.ShopItems.Seeds;
using Random = UnityEngine.Random;
using Assets.Scripts.UI.MainMenuControllers;
using Soomla.Store;

namespace Assets.Scripts.UI.Menu
{
    /// <summary>
    /// After SelectCategory receives a known name, exactly one grid is active and only its tab has
    /// the active colour.
    /// </summary>
    public class UiIngameShopView : UIView
    {
        /// <summary>
        /// Never set.
        /// </summary>
        private bool _disablePause;
        private GameManager _gameManager;

        public GameObject CloseWindowButton;
        public GameObject ShopSlotPrefab;
        public UIScrollView ScrollView;

        public UIGrid DollarsGrid;
        public UIGrid MainGrid;
        public UIGrid RecipesGrid;
        public UIGrid ThingsGrid;

        public UILabel CurrentBalance;

        public GameObject DollarsCategoryButton;
        public GameObject MainCategoryButton;
        public GameObject RecipeCategoryButton;
        public GameObject ThingCategoryButton;

        public UISprite DollarsCategoryBackground;
        public UISprite MainCategoryBackground;
        public UISprite RecipeCategoryBackground;
        public UISprite ThingCategoryBackground;

        /// <summary>
        /// SelectCategory paints the selected tab's background with CategoryActiveColor and the
        /// other three with CategoryInactiveColor.
        /// </summary>
        public Color CategoryActiveColor;
        public Color CategoryInactiveColor;

        public AdsController AdsButton;

        /// <summary>
        /// Init and SelectCategory both read this flag, so it must be set before Init for Init's
        /// hide-all branch to apply. In SelectCategory it hides the main, recipe and things tabs
        /// but leaves the dollars tab.
        /// </summary>
        public bool OnlyPurchase { get; set; }

        /// <summary>
        /// Init binds each IAP slot to one store item id and display name from OceanIsHomeAssets.
        /// </summary>
        public ShopIAPSlotController DollarsItem500;
        public ShopIAPSlotController DollarsItem1500;
        public ShopIAPSlotController DollarsItem3000;
        public ShopIAPSlotController DollarsItem7000;
        public ShopIAPSlotController DollarsItem12000;
        public ShopIAPSlotController DollarsItem18000;
        public ShopIAPSlotController DollarsItem100000;

        /// <summary>
        /// The sale banner is visible only while the dollars category is selected.
        /// </summary>
        public GameObject SaleObject;

        private bool _earnPressed;
        private float _startTime;

        private const int MoneyToWatch = 30;
        private const int MoneyToTryWatch = 5;

        /// <summary>
        /// ShowPanel loads prefabs from a Resources folder using these paths. The fields are static
        /// and writable, so assigning one changes what every later ShowPanel call given that field
        /// loads.
        /// </summary>
        public static string MainMenuPrefabPath = "Prefabs/UI/MainMenu/MainMenuPanel";
        public static string OptionsPanelPrefabPath = "Prefabs/UI/MainMenu/OptionsPanel";
        public static string LoadingScreenPrefabPath = "Prefabs/UI/MainMenu/LoadingScreen";
        public static string EarnMoneyPanelPrefabPath = "Prefabs/UI/MainMenu/EarnMoneyPanel";
        public static string AboutPanelPrefabPath = "Prefabs/UI/MainMenu/AboutPanel";
        public static string WarningDialogPanelPrefabPath = "Prefabs/UI/MainMenu/WarningDialogPanel";
        public static string ConfirmDialogPanelPrefabPath = "Prefabs/UI/MainMenu/ConfirmDialogPanel";
        public static string SettingsScrollBarPrefabPath = "Prefabs/UI/MainMenu/SettingsScrollBar";

        /// <summary>
        /// Init fills these catalog lists once, and each entry becomes one slot in its grid in list
        /// order.
        /// </summary>
        private List<ItemBase> _mainItems = new List<ItemBase>();
        private List<ItemBase> _recipeItems = new List<ItemBase>();
        private List<ItemBase> _thingItems = new List<ItemBase>();

        private string _zoneID = string.Empty;
        private float _timeout = 15f;
        private float _yieldTime = 1f;

        public override void Init(GameManager gameManager)
        {
            // base.Init runs first so GameManager and the view's base state are set before any
            // slot receives this view.
            base.Init(gameManager);
            _gameManager = gameManager;
            // Hide stops this background billing service, so within this class Init and Hide are
            // its start and stop points.
            SoomlaStore.StartIabServiceInBg();
         
            UIEventListener.Get(CloseWindowButton).onClick += CloseWindow;

            // All four tabs share one handler that switches on the clicked GameObject's name. The
            // tab objects must therefore be named MainCategory, RecipeCategory, ThingsCategory and
            // DollarsCategory to select anything.
            UIEventListener.Get(DollarsCategoryButton).onClick += SelectCategory;
            UIEventListener.Get(MainCategoryButton).onClick += SelectCategory;
            UIEventListener.Get(RecipeCategoryButton).onClick += SelectCategory;
            UIEventListener.Get(ThingCategoryButton).onClick += SelectCategory;

            // The ads button receives the game manager and calls OnAdsFinished back with its
            // reward.
            AdsButton.Init(_gameManager, OnAdsFinished);

            #region INITITEMS
            // Items are looked up by exact name string, so each name must be one the factory
            // knows.
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("CoffeePack"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("MedKit Small"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("MedKit Medium"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("MedKit Large"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("Bottled Water"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("Fish Canned Food"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("Bayonet"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("C4"));
            _mainItems.Add(FactoryManager.ItemBaseFactory.GetItem("Pig"));

            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Closed Cupboard Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Dinner Desk Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Office Desk Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Room Devider Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("ZebraRugRecipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Square Rug Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Cyrcle Rug Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Coffee Rug Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Sheep Rug Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("OldRugRecipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Childhood Rug Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Traditional Rug Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Modern Rug Recipe"));
            _recipeItems.Add(FactoryManager.ItemBaseFactory.GetItem("Wilson Recipe"));

            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("SlotMachine"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Glass Window Wall"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("GlassCeiling"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("GlassStairs"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Bed"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("OfficeDesk"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("DinnerDesk"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("CoffeeTable"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("KitchenTable"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Chair"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Sofa"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("CupboardClosed"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("CupboardRoomDivider"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Zebra Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Bear Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Cyrcle Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Coffee Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Square Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Sheep Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Old Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Childhood Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Traditional Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Modern Rug"));
            _thingItems.Add(FactoryManager.ItemBaseFactory.GetItem("Wilson"));
            #endregion

            // Packaged goods that are not catalog items pass a null item and the package as the
            // fourth Init argument. The main grid receives wood planks, the base house,
            // cobblestone and bricks first, then the main items, then the four seed packages, in
            // that order.
            var mainShopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainShopSlot.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this, new WoodPlankPackage(10));
            // Pointing each slot's UIDragScrollView at the shared ScrollView makes a drag that
            // starts on a slot scroll the list.
            var mainSlotController = mainShopSlot.GetComponent<UIDragScrollView>();
            mainSlotController.scrollView = ScrollView;

            var mainShop = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainShop.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this, new BaseHousePackage());
            mainSlotController = mainShop.GetComponent<UIDragScrollView>();
            mainSlotController.scrollView = ScrollView;

            var mainStoneShopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainStoneShopSlot.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this,
                new CobblestonePackage(10));
            mainSlotController = mainStoneShopSlot.GetComponent<UIDragScrollView>();
            mainSlotController.scrollView = ScrollView;

            var mainBrickShopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainBrickShopSlot.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this, new BrickPackage(10));
            mainSlotController = mainBrickShopSlot.GetComponent<UIDragScrollView>();
            mainSlotController.scrollView = ScrollView;

            // Catalog items use the three-argument Init, one slot per list entry, added after the
            // four packages.
            foreach (var item in _mainItems)
            {
                var shopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
                shopSlot.GetComponent<ShopSlotController>().Init(item, gameManager.Player, this);
                var newSlotController = shopSlot.GetComponent<UIDragScrollView>();
                newSlotController.scrollView = ScrollView;
            }

            // The seed packages follow the catalog items, so they come last in the main grid.
            var mainSeedShopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainSeedShopSlot.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this, new SeedPackage(10));
            var mainSeedSlotController = mainSeedShopSlot.GetComponent<UIDragScrollView>();
            mainSeedSlotController.scrollView = ScrollView;

            var mainCornSeedShopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainCornSeedShopSlot.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this,
                new SeedCornPackage(10));
            mainSeedSlotController = mainCornSeedShopSlot.GetComponent<UIDragScrollView>();
            mainSeedSlotController.scrollView = ScrollView;

            var mainCarrotSeedShopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainCarrotSeedShopSlot.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this,
                new SeedCarrotPackage(10));
            mainSeedSlotController = mainCarrotSeedShopSlot.GetComponent<UIDragScrollView>();
            mainSeedSlotController.scrollView = ScrollView;

            var mainAloeVeraSeedShopSlot = NGUITools.AddChild(MainGrid.gameObject, ShopSlotPrefab);
            mainAloeVeraSeedShopSlot.GetComponent<ShopSlotController>().Init(null, gameManager.Player, this,
                new SeedAloeVeraPackage(10));
            mainSeedSlotController = mainAloeVeraSeedShopSlot.GetComponent<UIDragScrollView>();
            mainSeedSlotController.scrollView = ScrollView;

            // Recipes and things fill their own grids. Those grids stay hidden until
            // SelectCategory activates them.
            foreach (var recipeItem in _recipeItems)
            {
                var shopSlot = NGUITools.AddChild(RecipesGrid.gameObject, ShopSlotPrefab);
                shopSlot.GetComponent<ShopSlotController>().Init(recipeItem, gameManager.Player, this);
                var newSlotController = shopSlot.GetComponent<UIDragScrollView>();
                newSlotController.scrollView = ScrollView;
            }

            foreach (var thingItem in _thingItems)
            {
                var shopSlot = NGUITools.AddChild(ThingsGrid.gameObject, ShopSlotPrefab);
                shopSlot.GetComponent<ShopSlotController>().Init(thingItem, gameManager.Player, this);
                var newSlotController = shopSlot.GetComponent<UIDragScrollView>();
                newSlotController.scrollView = ScrollView;
            }
            // Each dollars slot gets the store item id its purchase uses and the name it shows.
            DollarsItem500.Init(OceanIsHomeAssets.BUY_500_SUVG.ItemId, OceanIsHomeAssets.BUY_500_SUVG.Name);
            DollarsItem1500.Init(OceanIsHomeAssets.BUY_1500_SUVG.ItemId, OceanIsHomeAssets.BUY_1500_SUVG.Name);
            DollarsItem3000.Init(OceanIsHomeAssets.BUY_3000_SUVG.ItemId, OceanIsHomeAssets.BUY_3000_SUVG.Name);
            DollarsItem7000.Init(OceanIsHomeAssets.BUY_7000_SUVG.ItemId, OceanIsHomeAssets.BUY_7000_SUVG.Name);
            DollarsItem12000.Init(OceanIsHomeAssets.BUY_12000_SUVG.ItemId, OceanIsHomeAssets.BUY_12000_SUVG.Name);
            DollarsItem18000.Init(OceanIsHomeAssets.BUY_18000_SUVG.ItemId, OceanIsHomeAssets.BUY_18000_SUVG.Name);
            DollarsItem100000.Init(OceanIsHomeAssets.BUY_100000_SUVG.ItemId, OceanIsHomeAssets.BUY_100000_SUVG.Name);

            // There are three cases. HasHackTools with OnlyPurchase hides every grid and tab and
            // selects no category. HasHackTools alone removes the dollars tab and grid and opens
            // the main category. Otherwise the dollars category opens first.
            if (_gameManager.HasHackTools && OnlyPurchase)
            {
                MainGrid.gameObject.SetActive(false);
                RecipesGrid.gameObject.SetActive(false);
                ThingsGrid.gameObject.SetActive(false);
                DollarsGrid.gameObject.SetActive(false);
                MainCategoryButton.SetActive(false);
                RecipeCategoryButton.SetActive(false);
                ThingCategoryButton.SetActive(false);
                DollarsCategoryButton.SetActive(false);
            }
            else if (_gameManager.HasHackTools)
            {
                DollarsCategoryButton.SetActive(false);
                DollarsGrid.gameObject.SetActive(false);
                SelectCategory("MainCategory");
            }
            else
            {
                SelectCategory("DollarsCategory");
            }
            // The subscription keeps the label current when caps change elsewhere, and
            // RefreshBalance sets the text now without waiting for a change.
            gameManager.OnChangeCapsAction += UpdateCaps;
            RefreshBalance();
        }

        /// <summary>
        /// Adds the ad reward to the stored caps and writes the total back before showing it. For
        /// example, 120 stored plus a Reward of 30 writes and shows 150.
        /// </summary>
        private void OnAdsFinished()
        {
            var sum = PlayerCaps.GetCaps();

            sum += AdsButton.Reward;

            PlayerCaps.WriteCaps(sum);
            CurrentBalance.text = sum.ToString();
        }

        /// <summary>
        /// Shows the same text as RefreshBalance, in the parameterless form that OnChangeCapsAction
        /// accepts.
        /// </summary>
        private void UpdateCaps()
        {
            CurrentBalance.text = PlayerCaps.GetCaps().ToString();
        }

        /// <summary>
        /// Tab click handler, where the clicked object's name is the category key.
        /// </summary>
        private void SelectCategory(GameObject go)
        {
            SelectCategory(go.name);
        }

        /// <summary>
        /// Hides the sale banner first so that only the dollars branch turns it back on. A known
        /// name colours its tab active and the rest inactive, activates only its grid and
        /// repositions that grid so its slots are laid out after activation. An unknown name
        /// changes no grid or colour, but the banner still ends up hidden and the scroll still
        /// resets.
        /// </summary>
        public void SelectCategory(string categoryName)
        {
            SaleObject.SetActive(false);
            if (categoryName == "MainCategory")
            {
                MainCategoryBackground.color = CategoryActiveColor;
                RecipeCategoryBackground.color = CategoryInactiveColor;
                ThingCategoryBackground.color = CategoryInactiveColor;
                DollarsCategoryBackground.color = CategoryInactiveColor;
                MainGrid.gameObject.SetActive(true);
                RecipesGrid.gameObject.SetActive(false);
                ThingsGrid.gameObject.SetActive(false);
                DollarsGrid.gameObject.SetActive(false);
                MainGrid.Reposition();

            }
            else if (categoryName == "RecipeCategory")
            {
                MainCategoryBackground.color = CategoryInactiveColor;
                RecipeCategoryBackground.color = CategoryActiveColor;
                ThingCategoryBackground.color = CategoryInactiveColor;
                DollarsCategoryBackground.color = CategoryInactiveColor;
                MainGrid.gameObject.SetActive(false);
                RecipesGrid.gameObject.SetActive(true);
                ThingsGrid.gameObject.SetActive(false);
                DollarsGrid.gameObject.SetActive(false);
                RecipesGrid.Reposition();
            }
            else if (categoryName == "ThingsCategory")
            {
                MainCategoryBackground.color = CategoryInactiveColor;
                RecipeCategoryBackground.color = CategoryInactiveColor;
                ThingCategoryBackground.color = CategoryActiveColor;
                DollarsCategoryBackground.color = CategoryInactiveColor;
                MainGrid.gameObject.SetActive(false);
                RecipesGrid.gameObject.SetActive(false);
                ThingsGrid.gameObject.SetActive(true);
                DollarsGrid.gameObject.SetActive(false);
                ThingsGrid.Reposition();
            }
            else if (categoryName == "DollarsCategory")
            {
                MainCategoryBackground.color = CategoryInactiveColor;
                RecipeCategoryBackground.color = CategoryInactiveColor;
                ThingCategoryBackground.color = CategoryInactiveColor;
                DollarsCategoryBackground.color = CategoryActiveColor;
                MainGrid.gameObject.SetActive(false);
                RecipesGrid.gameObject.SetActive(false);
                ThingsGrid.gameObject.SetActive(false);
                DollarsGrid.gameObject.SetActive(true);
                DollarsGrid.Reposition();
                SaleObject.SetActive(true);
            }
            // This runs after every branch, so the non-dollar tabs stay hidden in purchase-only
            // mode even when a category name is passed in directly.
            if (OnlyPurchase)
            {
                MainCategoryButton.SetActive(false);
                RecipeCategoryButton.SetActive(false);
                ThingCategoryButton.SetActive(false);
            }
            // Resetting the shared scroll view makes the newly shown grid start at its beginning
            // instead of at the previous grid's offset.
            ScrollView.ResetPosition();
        }
		
		/// <summary>
		/// Reads PlayerCaps each time rather than caching, so the label matches the last written
		/// value.
		/// </summary>
		public void RefreshBalance()
		{
			CurrentBalance.text = PlayerCaps.GetCaps().ToString();
		}

        private void CloseWindow(GameObject go)
        {
            Hide();
        }

        /// <summary>
        /// Loads the prefab at panelPath from Resources and adds it as a child of the first UIRoot
        /// in UIRoot.list. It returns the new object's UiMenuPanel component, which is null if the
        /// prefab has none. At least one UIRoot must exist.
        /// </summary>
        public static UiMenuPanel ShowPanel(string panelPath)
        {
            GameObject prefab = Resources.Load<GameObject>(panelPath);
            var uiController = NGUITools.AddChild(UIRoot.list[0].gameObject, prefab).GetComponent<UiMenuPanel>();

            return uiController;
        }

        /// <summary>
        /// Stops the background billing service started in Init, then lets the base class hide the
        /// view.
        /// </summary>
        public override void Hide()
        {
            SoomlaStore.StopIabServiceInBg();
            base.Hide();
        }
    }
}
