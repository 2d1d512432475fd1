using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using Assets.Scripts.Models.MultiplayerWorld;
using Assets.Scripts.Multiplayer;
using Soomla.Store;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// The game of one island scene: it holds the managers, sets them up, starts the player and
    /// loads the progress. Its object is named and tagged "GameManager"; the managers that are
    /// components sit on the same object.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public PlayerViewController Player { get; private set; }
        public SoundManager SoundManager { get; private set; }
        public DisplayManager DisplayManager { get; private set; }
        public SaveLoadManager SaveLoadManager { get; private set; }
        public ConstructionManager ConstructionManager { get; private set; }
        public JsonMessagesManager JsonMessagesManager { get; private set; }
        public WorldObjectsCreator WorldObjectsCreator { get; private set; }
        public AnalyticsSystem Analytics { get; private set; }
        public ResourcesManager ResourcesManager { get; private set; }
        public GroundPlacedItemsController GroundPlacedItemsController { get; private set; }
        public DBManager DbManager { get; private set; }
        public GooglePlayServicesController GooglePlayServicesController { get; private set; }

        public MultiplayerMode CurrentMultiplayerMode { get; set; }

        /// <summary>
        /// Raised whenever the caps balance changes.
        /// </summary>
        public Action OnChangeCapsAction;

        /// <summary>
        /// True on a device with cheating tools installed; real-money offers are then not shown.
        /// This platform has no list of installed applications, so none are found.
        /// </summary>
        public bool HasHackTools
        {
            get { return false; }
        }

        // The pools are static: the objects of the scene left behind go, and ids start afresh.
        private void Awake()
        {
            WorldObjectsPool.WorldItemsPool = new Dictionary<int, WorldItem>();
            WorldObjectsPool.ResourceSpawnersPool = new Dictionary<int, CraftResources.CraftResourceSpawner>();
            WorldObjectsPool.FreeId = WorldObjectsPool.FreeResSpawnerId = 0;
        }

        private void Start()
        {
            SoundManager = GetComponent<SoundManager>();
            DisplayManager = GetComponent<DisplayManager>();
            SaveLoadManager = GetComponent<SaveLoadManager>();
            ConstructionManager = GetComponent<ConstructionManager>();
            JsonMessagesManager = GetComponent<JsonMessagesManager>();
            WorldObjectsCreator = GetComponent<WorldObjectsCreator>();
            Analytics = GetComponent<AnalyticsSystem>();
            ResourcesManager = new ResourcesManager();
            GroundPlacedItemsController = new GroundPlacedItemsController();
            DbManager = new DBManager();
            GooglePlayServicesController = new GooglePlayServicesController();

            SoomlaStore.Initialize(new OceanIsHomeAssets());
            StoreEvents.OnMarketPurchase += OnMarketPurchase;
            StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;

            DisplayManager.Init(this);
            ConstructionManager.Init(this);
            JsonMessagesManager.Init(this);
            WorldObjectsCreator.Init(this);
            SaveLoadManager.Init(this);

            // With no save this is a new game; a starter pack bought before the first save stays bought.
            if (!PlayerPrefs.HasKey("Save01") && !PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
            {
                int starterPack = PlayerPrefs.GetInt("starter_pack", 0);
                PlayerPrefbsManager.Clear();
                PlayerPrefs.SetInt("starter_pack", starterPack);
            }

            Player = GameObject.Find("Player").GetComponent<PlayerViewController>();
            Player.BackpackType = SaveLoadManager.GetBackpackType();
            Player.Init(this);

            var zones = FindObjectOfType<ResourceSpawnZonesAgregator>();
            if (zones != null)
            {
                zones.Init(this);
            }

            if (PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
            {
                PlayerPrefs.SetString("AnotherPlayerIslandSave", DbManager.GetSave());
                SaveLoadManager.LoadingProgressOnEnemyIslands();
            }
            else
            {
                SaveLoadManager.LoadProgress();
            }
            Analytics.StartSession();
        }

        /// <summary>
        /// On another player's island only the player's own state is saved; the home position,
        /// buildings and placed items stay as they were.
        /// </summary>
        public void SaveProgress(bool onBed, bool saveToDatabase = false)
        {
            if (PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
            {
                SaveLoadManager.SaveProgressOnEnemyIslands();
            }
            else
            {
                SaveLoadManager.SaveProgress(onBed, saveToDatabase);
            }
        }

        /// <summary>
        /// A bought currency pack adds the caps its name shows ("+300"); the starter pack is
        /// recorded as bought.
        /// </summary>
        private void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra)
        {
            int caps;
            if (item.ItemId.StartsWith("buy_") && int.TryParse(item.Name, out caps))
            {
                PlayerCaps.WriteCaps(PlayerCaps.GetCaps() + caps);
                if (OnChangeCapsAction != null)
                {
                    OnChangeCapsAction();
                }
            }
            else if (item.ItemId == OceanIsHomeAssets.BUY_STARTER_PACK_ID)
            {
                PlayerPrefs.SetInt("starter_pack", 1);
            }
        }

        private void OnMarketPurchaseCancelled(PurchasableVirtualItem item)
        {
            Player.MainHud.InfoLog.ShowText(Localization.Get("purchase_failed"), type: InfoLogTextColor.Red);
        }

        private void OnDestroy()
        {
            StoreEvents.OnMarketPurchase -= OnMarketPurchase;
            StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
        }

        /// <summary>
        /// Forgets the world objects of this scene before the scene is loaded again.
        /// </summary>
        public void ClearAllSubmanagers()
        {
            WorldObjectsPool.ClearWorld();
        }
    }
}
