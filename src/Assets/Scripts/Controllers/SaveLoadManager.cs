/*
 * Keeps the player's progress as an encrypted JSON string under the PlayerPrefs key "Save01" and
 * moves it between that store, a server database, a cloud save and the live scene. The load
 * methods decrypt and parse the string into CurrentProgress. They then copy position, stats,
 * inventory, constructions, ground items, learned recipes and day-cycle time onto the player and
 * the managers. SaveProgress works the other way: it builds a fresh model from the live scene,
 * encrypts it and writes it back, and can also send it to the cloud or the database.
 * CurrentProgress is the shared state: loads fill it, the condition methods read and change its
 * Conditions map, and SaveProgress carries those conditions and recipes into the next save. Init
 * must run before any other instance method, because each one reaches the player and managers
 * through the stored GameManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items.Сlothing.Backpacks;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.WorkWithFiles;
using fastJSON;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// A MonoBehaviour, so it lives on a scene object; all of its persistence goes through
    /// PlayerPrefs, the AES helper and the shared fastJSON instance.
    /// </summary>
    public class SaveLoadManager : MonoBehaviour
    {
        /// <summary>
        /// The last parsed or created save model. Any load path replaces it, and the fresh-game
        /// branch of LoadProgress also sets it. IsConditionExist, GetConditionState and
        /// SetConditionState dereference it without a null check, so one of those must have run
        /// before they are called.
        /// </summary>
        public PlayerSaveItemModel CurrentProgress;

        /// <summary>
        /// Set only by Init; every other instance method reads the player and managers through this
        /// reference.
        /// </summary>
        private GameManager _gameManager;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
        }

        /// <summary>
        /// Reads the stored save only to learn the backpack size, but it also assigns
        /// CurrentProgress as a side effect. With no local "Save01" and fromServer false, it
        /// returns Small and leaves CurrentProgress untouched.
        /// </summary>
        public BackpackType GetBackpackType(bool fromServer = false)
        {
            // fromServer skips the local key check, because the data then comes from DbManager by
            // the id kept in "PlayerSaveId".
            if (PlayerPrefs.HasKey("Save01") || fromServer)
            {
                string encoded;
                if (fromServer)
                {
                    encoded = _gameManager.DbManager.GetSaveById(PlayerPrefs.GetInt("PlayerSaveId"));
                }
                else
                {
                    encoded = PlayerPrefs.GetString("Save01");
                }

                // The stored string is encrypted, so it is decrypted before JSON parsing; a string
                // that does not decrypt or parse fails here before any state changes.
                var decrypted = AES.Decrypt(encoded, string.Empty);
                
                // This flag lives on the singleton JSON.Instance, so it is set again before every
                // parse and serialize in this class, and the change is seen by any other user of
                // that instance.
                JSON.Instance.Parameters.EnableAnonymousTypes = true;
                
                CurrentProgress = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(decrypted);

                // The model keeps the backpack as an int, so the cast maps it back onto the enum;
                // an int outside the enum's members still casts without error.
                return (BackpackType) CurrentProgress.BackpackType;
            }

            return BackpackType.Small;
        }

        /// <summary>
        /// Derives the number of main inventory slots to restore from the backpack currently set on
        /// the player. The base is 12, Medium adds 4 (16) and Big adds 8 (20); Small or any other
        /// value stays at 12. Both load methods call it only after Player.BackpackType has been set
        /// from the save, so the count matches the saved backpack.
        /// </summary>
        private int GetMaxInventorySlots()
        {
            int maxInventorySlot = 12;
            if (_gameManager.Player.BackpackType == BackpackType.Medium)
            {
                maxInventorySlot += 4;
            }
            if (_gameManager.Player.BackpackType == BackpackType.Big)
            {
                maxInventorySlot += 4;
                maxInventorySlot += 4;
            }

            return maxInventorySlot;
        }

        /// <summary>
        /// Full load for the home island. Display settings are applied first. Then the save is read
        /// from one of three sources: the server when fromServer is set, otherwise the cloud when
        /// fromCloud is set, otherwise local PlayerPrefs. It is pushed into the scene in a fixed
        /// order: transform, stats, spawn overrides, energy, constructions, ground items,
        /// inventory, panels, recipes and cycle time. With no save and neither flag set, it starts
        /// a new game with starter items. Craft state is read from PlayerPrefs afterwards in every
        /// case.
        /// </summary>
        public void LoadProgress(bool fromServer = false, bool fromCloud = false)
        {
            var Player = _gameManager.Player;

            Vector3 tempPos = Player.transform.localPosition;

            // FindWithTag only returns active objects, so the other-island spawn marker is found
            // here and turned off on the home island.
            var anotherIslandStartPosition = GameObject.FindWithTag("AnotherIslandStartPosition");
            if (anotherIslandStartPosition != null)
            {
                anotherIslandStartPosition.gameObject.SetActive(false);
            }
            

            if (PlayerPrefs.HasKey("DrawDistance"))
            {
                // Maps the stored draw-distance value onto the camera's far clip plane as 100 plus
                // 900 times the value; a stored 0.5 gives 100 + 450 = 550.
                var DD = 100 + (PlayerPrefs.GetFloat("DrawDistance") * 900);
                var cam = Player.GetComponentInChildren<Camera>();
                cam.farClipPlane = DD;
            }

            if (PlayerPrefs.HasKey("SoundVolume"))
            {
                var soundVolume = PlayerPrefs.GetFloat("SoundVolume");
                // Takes the first AudioSource the scene search returns and multiplies its current
                // volume, so the setting scales the volume set in the scene rather than replacing
                // it.
                AudioSource music = FindObjectOfType<AudioSource>();
                music.volume *= soundVolume;
            }

            if (PlayerPrefs.HasKey("ControlSensivity"))
            {
                var sensivity = PlayerPrefs.GetFloat("ControlSensivity");
                var fps = Player.GetComponent<FpsControls>();
                fps.SensivityMult = sensivity;
            }

            // Any of the three sources leads into the restore branch; only the local source is
            // checked for existence first.
            if (PlayerPrefs.HasKey("Save01") || fromServer || fromCloud)
            {
                var loaded = string.Empty;
                if (fromServer)
                {
                    loaded = _gameManager.DbManager.GetSaveById(PlayerPrefs.GetInt("PlayerSaveId"));
                }
                else if (fromCloud)
                {
                    // The cloud controller holds raw bytes, which GetString turns back into the
                    // stored string by copying two bytes per char, the inverse of GetBytes in
                    // SaveProgress.
                    loaded = GetString(_gameManager.GooglePlayServicesController.SaveData);
                }
                else
                {
                    loaded = PlayerPrefs.GetString("Save01");
                }
                
                var loadedData = AES.Decrypt(loaded, string.Empty);

                JSON.Instance.Parameters.EnableAnonymousTypes = true;

                CurrentProgress = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(loadedData);

                // Saves without a Conditions map get an empty one, so the condition methods can
                // use the dictionary directly.
                if (CurrentProgress.Conditions == null)
                {
                    CurrentProgress.Conditions = new Dictionary<string, bool>();
                }

                // Time since the last save was written, measured with local clock time on both
                // ends; it feeds both the energy refresh and the day-cycle advance below.
                TimeSpan offlineTime = DateTime.Now.Subtract(CurrentProgress.LogoutTs);

                // Position and Rotation are lists of three floats in x, y, z order, as
                // SaveProgress writes them; a list shorter than three throws here.
                tempPos.x = CurrentProgress.Position[0];
                tempPos.y = CurrentProgress.Position[1];
                tempPos.z = CurrentProgress.Position[2];

                Player.transform.localEulerAngles = new Vector3(CurrentProgress.Rotation[0], CurrentProgress.Rotation[1], CurrentProgress.Rotation[2]);

                Player.transform.localPosition = tempPos;

                // Each stat is read by key from the Stats map; SaveProgress writes all six keys,
                // and a save missing any of them throws KeyNotFoundException at that line.
                Player.Health = CurrentProgress.Stats["health"];
                Player.Hunger = CurrentProgress.Stats["hunger"];
                Player.Thirst = CurrentProgress.Stats["thirst"];
                Player.Comfort = CurrentProgress.Stats["comfort"];
                Player.Mood = CurrentProgress.Stats["mood"];
                Player.Energy = CurrentProgress.Stats["energy"];
                Player.BackpackType = (BackpackType)CurrentProgress.BackpackType;

                // Arriving by boat or portal overrides the saved position with a tagged spawn
                // point. The boat flag is checked first, so if both are set only the boat spawn
                // applies and the portal flag stays set. Each flag is cleared after use so the
                // next load falls back to the saved position.
                if (PlayerPrefbsManager.IsTrue("from_boat"))
                {
                    var startPosition = GameObject.FindWithTag("FromBoatPostion");
                    if (startPosition != null)
                    {
                        Player.transform.localPosition = startPosition.transform.localPosition;
                    }

                    PlayerPrefbsManager.SetFalse("from_boat");
                }
                else if (PlayerPrefbsManager.IsTrue("from_portal"))
                {
                    var startPosition = GameObject.FindWithTag("FromPortalPostion");
                    if (startPosition != null)
                    {
                        Player.transform.localPosition = startPosition.transform.localPosition;
                    }

                    PlayerPrefbsManager.SetFalse("from_portal");
                }

                // Receives the real offline duration and whether the player saved in bed.
                Player.RefreshPlayerEnergy(offlineTime, CurrentProgress.OnBed);
                
                // The manager's squares must be replaced before RebuildMapConstructions, which
                // rebuilds from that list; a save without squares leaves the scene's existing
                // constructions as they are.
                if (CurrentProgress.ConstructionSquares != null)
                {
                    _gameManager.ConstructionManager.ConstructionSquares = CurrentProgress.ConstructionSquares;
                    _gameManager.ConstructionManager.RebuildMapConstructions();
                }
                
                if (CurrentProgress.GroundItems != null)
                {
                    _gameManager.GroundPlacedItemsController.PlaceSavedItems(CurrentProgress.GroundItems, _gameManager);
                }


                // Main slots use keys "Slot0", "Slot1" and so on up to the backpack's slot count;
                // saved slots beyond that count are not restored. An item key must have a matching
                // amount entry, and a missing durability entry is passed as -1.
                var maxInventorySlot = GetMaxInventorySlots();
                for (int i = 0; i < maxInventorySlot; i++)
                {
                    if (CurrentProgress.PlayerInventory.ItemsInSlots.ContainsKey("Slot" + i))
                    {
                        Player.Inventory.Slots[i] = FactoryManager.ItemHolderFactory.GetItem(
                            CurrentProgress.PlayerInventory.ItemsInSlots["Slot" + i], CurrentProgress.PlayerInventory.ItemsAmountInSlots["Slot" + i], 
                            CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInSlots.ContainsKey("Slot" + i) ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInSlots["Slot" + i] : -1);
                    }
                    
                }

                // Quick slots are fixed at five, keyed "0" to "4". The item map may be null and is
                // then skipped, but the amount and durability maps are read without a null check
                // once an item key is found.
                for (int i = 0; i < 5; i++)
                {
                    if (CurrentProgress.PlayerInventory.ItemsInQuickSlots != null && CurrentProgress.PlayerInventory.ItemsInQuickSlots.ContainsKey(i.ToString()))
                    {
                        Player.Inventory.QuickSlots[i] = FactoryManager.ItemHolderFactory.GetItem(
                            CurrentProgress.PlayerInventory.ItemsInQuickSlots[i.ToString()], CurrentProgress.PlayerInventory.ItemsAmountInQuickSlots[i.ToString()], 
                            CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInQuickSlots.ContainsKey(i.ToString()) ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInQuickSlots[i.ToString()] : -1);
                    }
                }

                // Each equipment slot is restored separately by its key ("hat", "vest", "pants",
                // "boots") with the same amount and durability lookup as the other slots; a
                // missing key leaves that slot as it was.
                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("hat"))
                {
                    Player.Inventory.HatSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["hat"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["hat"], 
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("hat") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["hat"] : -1);
                }

                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("vest"))
                {
                    Player.Inventory.VestSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["vest"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["vest"],
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("vest") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["vest"] : -1);
                }

                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("pants"))
                {
                    Player.Inventory.PantsSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["pants"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["pants"],
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("pants") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["pants"] : -1);
                }

                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("boots"))
                {
                    Player.Inventory.BootsSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["boots"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["boots"],
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("boots") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["boots"] : -1);
                }

                // The quick-slot and equipment panels are refreshed only after every slot is
                // filled, so they show the loaded inventory.
                Player.QuickslotsPanel.SetInventory(Player.Inventory);
                Player.EquipmentPanel.UpdateView();

                Player.MainHud.CraftPanel.AddLearnedItems(CurrentProgress.LearnedRecipes);
                
                // Only the part of the offline time that does not fill whole day cycles is added.
                // For example, with a 1200-second cycle and 3000 seconds offline, 3000 % 1200 =
                // 600 seconds are added to the saved cycle time.
                double sec = offlineTime.TotalSeconds % Player.MainHud.WorldController.GetFullCycleTime();
                // A cloud load writes its cycle time into PlayerPrefs first, so the read just
                // below uses the cloud value instead of the local one.
                if (fromCloud)
                {
                    PlayerPrefs.SetFloat("CurrentCycleTime", CurrentProgress.CurrentCycleTime);
                }

                var savedCycleTime = PlayerPrefs.GetFloat("CurrentCycleTime", 0);
                Player.MainHud.WorldController.SetCurrentCycleTime(savedCycleTime + (float)sec);

            }
            else 
            {
                // New game: a model with an empty Conditions map is created, so the condition
                // methods and the next SaveProgress have a valid CurrentProgress. The starter
                // items are added through Inventory.Add, and the cycle starts at 1100.
                CurrentProgress = new PlayerSaveItemModel { Conditions = new Dictionary<string, bool>() };
                Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("Bayonet", 1, -1));
                Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("Bottled Water", 1, -1));
                Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("CoffeePack", 1, -1));

                Player.MainHud.WorldController.SetCurrentCycleTime(1100);
            }

            // After a cloud load the counters and craft state are copied into PlayerPrefs. The
            // craft reads below and the next SaveProgress both take them from there, so this must
            // happen before those reads.
            if (fromCloud)
            {
                PlayerPrefs.SetString("StartCraftTime", CurrentProgress.StartCraftTime);
                PlayerPrefs.SetString("CurrentCraftItem", CurrentProgress.CurrentCraftItem);
                PlayerPrefs.SetInt("CurrentCraftItemAmount", CurrentProgress.CurrentCraftItemAmount);

                PlayerPrefs.SetInt("AmountDaysOnIslands", CurrentProgress.AmountDaysOnIslands);
                // The saved AmountHours is stored under the key "CurrentHouse", the same key
                // SaveProgress reads it back from.
                PlayerPrefs.SetInt("CurrentHouse", CurrentProgress.AmountHours);
                PlayerPrefs.SetInt("AmountKilledZombies", CurrentProgress.AmountKilledZombies);
                PlayerPrefs.SetInt("AmountFelledTrees", CurrentProgress.AmountFelledTrees);
                PlayerPrefs.SetInt("AmountRobbedIslands", CurrentProgress.AmountRobbedIslands);
                PlayerPrefs.SetInt("AmountMadeSteps", CurrentProgress.AmountMadeSteps);

                PlayerPrefs.SetInt("DiaryPortal", CurrentProgress.DiaryPortal);
                PlayerPrefs.SetInt("DiaryHelicopter", CurrentProgress.DiaryHelicopter);

                PlayerPrefs.SetInt("PortalOpened", CurrentProgress.PortalOpened);
                
                PlayerPrefs.SetInt("CloudSaveId", CurrentProgress.CloudSaveId);
            }

            
            // With no stored craft start, the current time is used. The string is formatted and
            // parsed with the invariant culture, the same culture SaveProgress writes it with, so
            // the round trip does not depend on the device locale.
            var startCraftTime = PlayerPrefs.GetString("StartCraftTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
            Player.StartCraftTime = DateTime.Parse(startCraftTime, CultureInfo.InvariantCulture);

            // Current Craft Item Points reset after game load
            Player.CurrentCraftItem = PlayerPrefs.GetString("CurrentCraftItem", string.Empty);
            // Defaults to an amount of 1 and an empty item name when nothing is stored.
            Player.currentCraftItemAmount = PlayerPrefs.GetInt("CurrentCraftItemAmount", 1);

            // Set Craft Panel Items in Table Tops
            Player.MainHud.CraftPanel.SetCraftCondition();


            //set disable to allow start after death
            Player.EnableConstructionMode(false);
        }

        /// <summary>
        /// Load used on another player's island. It applies the same display settings, but reads
        /// only the local "Save01". It restores the player's own stats, inventory, recipes and
        /// cycle time, then moves the player to that island's spawn point. Constructions and ground
        /// items come from the separate "AnotherPlayerIslandSave" data loaded at the end, not from
        /// the player's own save. With no save, the new-game branch gives two starter items and
        /// does not set CurrentProgress.
        /// </summary>
        public void LoadingProgressOnEnemyIslands()
        {
            var Player = _gameManager.Player;

            Vector3 tempPos = Player.transform.localPosition;

            if (PlayerPrefs.HasKey("DrawDistance"))
            {
                var DD = 100 + (PlayerPrefs.GetFloat("DrawDistance") * 900);
                var cam = Player.GetComponentInChildren<Camera>();
                cam.farClipPlane = DD;
            }

            if (PlayerPrefs.HasKey("SoundVolume"))
            {
                var soundVolume = PlayerPrefs.GetFloat("SoundVolume");
                AudioSource music = FindObjectOfType<AudioSource>();
                music.volume *= soundVolume;
            }

            if (PlayerPrefs.HasKey("ControlSensivity"))
            {
                var sensivity = PlayerPrefs.GetFloat("ControlSensivity");
                var fps = Player.GetComponent<FpsControls>();
                fps.SensivityMult = sensivity;
            }
            // There is no server or cloud source here; without a local save the player gets the
            // new-game setup below.
            if (PlayerPrefs.HasKey("Save01"))
            {
                var encoded = PlayerPrefs.GetString("Save01");
                var decrypted = AES.Decrypt(encoded, string.Empty);

                JSON.Instance.Parameters.EnableAnonymousTypes = true;

                CurrentProgress = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(decrypted);

                if (CurrentProgress.Conditions == null)
                {
                    CurrentProgress.Conditions = new Dictionary<string, bool>();
                }

                TimeSpan offlineTime = DateTime.Now.Subtract(CurrentProgress.LogoutTs);

                tempPos.x = CurrentProgress.Position[0];
                tempPos.y = CurrentProgress.Position[1];
                tempPos.z = CurrentProgress.Position[2];

                Player.transform.localEulerAngles = new Vector3(CurrentProgress.Rotation[0], CurrentProgress.Rotation[1], CurrentProgress.Rotation[2]);

                Player.transform.localPosition = tempPos;

                Player.Health = CurrentProgress.Stats["health"];
                Player.Hunger = CurrentProgress.Stats["hunger"];
                Player.Thirst = CurrentProgress.Stats["thirst"];
                Player.Comfort = CurrentProgress.Stats["comfort"];
                Player.Mood = CurrentProgress.Stats["mood"];
                Player.Energy = CurrentProgress.Stats["energy"];
                Player.BackpackType = (BackpackType)CurrentProgress.BackpackType;

                // Unlike LoadProgress, the saved position is overridden by the island's spawn
                // marker in world space, and the facing is set to a 40-degree yaw. A boat or
                // portal spawn found below still replaces that position.
                GameObject startPosition = GameObject.FindWithTag("AnotherIslandStartPosition");
                if (startPosition != null)
                {
                    Player.transform.position = startPosition.transform.position;
                    Player.transform.localRotation = Quaternion.Euler(new Vector3(0, 40));
                }

                if (PlayerPrefbsManager.IsTrue("from_boat"))
                {
                    startPosition = GameObject.FindWithTag("FromBoatPostion");
                    if (startPosition != null)
                    {
                        Player.transform.localPosition = startPosition.transform.localPosition;
                    }

                    PlayerPrefbsManager.SetFalse("from_boat");
                }
                else if (PlayerPrefbsManager.IsTrue("from_portal"))
                {
                    startPosition = GameObject.FindWithTag("FromPortalPostion");
                    if (startPosition != null)
                    {
                        Player.transform.localPosition = startPosition.transform.localPosition;
                    }

                    PlayerPrefbsManager.SetFalse("from_portal");
                }

                Player.RefreshPlayerEnergy(offlineTime, CurrentProgress.OnBed);

                
                // Slot restoration matches LoadProgress: the backpack-dependent main slot count,
                // five quick slots and four keyed equipment slots, with -1 standing in for missing
                // durability.
                var maxInventorySlot = GetMaxInventorySlots();
                for (int i = 0; i < maxInventorySlot; i++)
                {
                    if (CurrentProgress.PlayerInventory.ItemsInSlots.ContainsKey("Slot" + i))
                    {
                        Player.Inventory.Slots[i] = FactoryManager.ItemHolderFactory.GetItem(
                            CurrentProgress.PlayerInventory.ItemsInSlots["Slot" + i], CurrentProgress.PlayerInventory.ItemsAmountInSlots["Slot" + i],
                            CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInSlots.ContainsKey("Slot" + i) ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInSlots["Slot" + i] : -1);
                    }
                }
                for (int i = 0; i < 5; i++)
                {
                    if (CurrentProgress.PlayerInventory.ItemsInQuickSlots != null && CurrentProgress.PlayerInventory.ItemsInQuickSlots.ContainsKey(i.ToString()))
                    {
                        Player.Inventory.QuickSlots[i] = FactoryManager.ItemHolderFactory.GetItem(
                            CurrentProgress.PlayerInventory.ItemsInQuickSlots[i.ToString()], CurrentProgress.PlayerInventory.ItemsAmountInQuickSlots[i.ToString()],
                            CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInQuickSlots.ContainsKey(i.ToString()) ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInQuickSlots[i.ToString()] : -1);
                    }
                }

                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("hat"))
                {
                    Player.Inventory.HatSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["hat"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["hat"],
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("hat") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["hat"] : -1);
                }

                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("vest"))
                {
                    Player.Inventory.VestSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["vest"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["vest"],
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("vest") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["vest"] : -1);
                }

                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("pants"))
                {
                    Player.Inventory.PantsSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["pants"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["pants"],
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("pants") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["pants"] : -1);
                }

                if (CurrentProgress.PlayerInventory.ItemsInEquipSlots != null && CurrentProgress.PlayerInventory.ItemsInEquipSlots.ContainsKey("boots"))
                {
                    Player.Inventory.BootsSlot = FactoryManager.ItemHolderFactory.GetItem(
                        CurrentProgress.PlayerInventory.ItemsInEquipSlots["boots"], CurrentProgress.PlayerInventory.ItemsAmountInEquipSlots["boots"],
                        CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots.ContainsKey("boots") ? CurrentProgress.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["boots"] : -1);
                }

                Player.QuickslotsPanel.SetInventory(Player.Inventory);

                Player.EquipmentPanel.UpdateView();

                Player.MainHud.CraftPanel.AddLearnedItems(CurrentProgress.LearnedRecipes);
                
                // Same cycle advance as LoadProgress: the offline seconds modulo the full cycle
                // length are added to the locally stored cycle time.
                double sec = offlineTime.TotalSeconds % Player.MainHud.WorldController.GetFullCycleTime();

                var savedCycleTime = PlayerPrefs.GetFloat("CurrentCycleTime", 0);
                Player.MainHud.WorldController.SetCurrentCycleTime(savedCycleTime + (float)sec);
            }
            else
            {
                Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("Bayonet", 1, -1));
                Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("Bottled Water", 1, -1));

                Player.MainHud.WorldController.SetCurrentCycleTime(1100);
            }

            // Current Craft Item Points reset after game load
            var startCraftTime = PlayerPrefs.GetString("StartCraftTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
            // The craft state comes from PlayerPrefs, written by the last SaveProgress or cloud
            // load, and is parsed with the invariant culture.
            Player.StartCraftTime = DateTime.Parse(startCraftTime, CultureInfo.InvariantCulture);
            Player.CurrentCraftItem = PlayerPrefs.GetString("CurrentCraftItem", string.Empty);
            Player.currentCraftItemAmount = PlayerPrefs.GetInt("CurrentCraftItemAmount", 1);

            // Set Craft Panel Items in Table Tops
            Player.MainHud.CraftPanel.SetCraftCondition();

            //set disable to allow start after death
            Player.EnableConstructionMode(false);
            
            // Runs last, so the other island's constructions and ground items are placed after the
            // player's own state is restored.
            LoadAnotherPlayerIslandData();
        }

        /// <summary>
        /// Loads the other island's layout from its own PlayerPrefs entry. It is skipped when the
        /// entry is missing or empty. The entry is decrypted and parsed like a player save, but
        /// only its construction squares and ground items are used. The squares replace the
        /// manager's list before the rebuild, and the ground items are placed with the extra true
        /// argument that the home-island load does not pass.
        /// </summary>
        private void LoadAnotherPlayerIslandData()
        {
            var fromAnotherIslandSavedData = PlayerPrefs.GetString("AnotherPlayerIslandSave", string.Empty);
            if (string.IsNullOrEmpty(fromAnotherIslandSavedData))
            {
                return;
            }
            
            var decrypted = AES.Decrypt(fromAnotherIslandSavedData, string.Empty);
            JSON.Instance.Parameters.EnableAnonymousTypes = true;
            
            var saveItemModel = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(decrypted);
            if (saveItemModel.ConstructionSquares != null)
            {
                _gameManager.ConstructionManager.ConstructionSquares = saveItemModel.ConstructionSquares;
                _gameManager.ConstructionManager.RebuildMapConstructions();
            }
            
            if (saveItemModel.GroundItems != null)
            {
                _gameManager.GroundPlacedItemsController.PlaceSavedItems(saveItemModel.GroundItems, _gameManager, true);
            }
        }

        /// <summary>
        /// Builds a new save model from the live player and writes it encrypted to "Save01". When
        /// playerSave is given, its position, rotation, constructions and ground items are kept
        /// instead of the live ones; SaveProgressOnEnemyIslands uses this to keep the home island's
        /// layout while saving stats and inventory taken on another island. toCloud also sends the
        /// encrypted string to the cloud, and saveToDatabase also sends it to DbManager.
        /// </summary>
        public void SaveProgress(bool onBed = false, bool saveToDatabase = false, PlayerSaveItemModel playerSave = null, bool toCloud = false)
        {
            var Player = _gameManager.Player;
            Vector3 tempPos = Player.transform.localPosition;
            Vector3 tempRotation = Player.transform.localEulerAngles;

            // Stats use the same six keys the load methods read back, and LogoutTs records local
            // clock time; the next load subtracts it from DateTime.Now to get the offline time.
            PlayerSaveItemModel playerSaveItemModel = new PlayerSaveItemModel()
            {
                Stats = new Dictionary<string, float>()
                {
                    {"health", Player.Health},
                    {"mood", Player.Mood},
                    {"hunger", Player.Hunger},
                    {"thirst", Player.Thirst},
                    {"energy", Player.Energy},
                    {"comfort", Player.Comfort}
                },
                BackpackType = (int)Player.BackpackType,
                OnBed = onBed,
                LogoutTs = DateTime.Now
            };

            if (playerSave != null)
            {
                playerSaveItemModel.Position = playerSave.Position;
                playerSaveItemModel.Rotation = playerSave.Rotation;
                playerSaveItemModel.ConstructionSquares = playerSave.ConstructionSquares;
                playerSaveItemModel.GroundItems = playerSave.GroundItems;
            }
            else 
            {
                playerSaveItemModel.Position = new List<float>() { tempPos.x, tempPos.y, tempPos.z };
                playerSaveItemModel.Rotation = new List<float>() { tempRotation.x, tempRotation.y, tempRotation.z };

                var constructionSquares = new List<ConstructionSquare>();
                // A null list on the manager is saved as an empty list, so the model always has a
                // ConstructionSquares list on this path.
                if (_gameManager.ConstructionManager.ConstructionSquares != null)
                {
                    constructionSquares = _gameManager.ConstructionManager.ConstructionSquares;
                }
                foreach (var square in constructionSquares)
                {
                    // A square of another island stands there only and keeps what it saved.
                    ConstructionFoundationController foundation;
                    if (_gameManager.ConstructionManager.SqToContrLink.TryGetValue(square, out foundation))
                    {
                        square.PrepareToSave(foundation);
                    }
                }

                playerSaveItemModel.ConstructionSquares = constructionSquares;

                // Grounded GameObjects
                playerSaveItemModel.GroundItems = _gameManager.GroundPlacedItemsController.GetItemsToSerialize();
            }

            playerSaveItemModel.PlayerInventory = new InventorySaveModel();


            // Saves every slot in Slots, not only the backpack-limited count that the load methods
            // restore. Empty slots are skipped, so their keys are absent and the load leaves those
            // slots alone.
            for (int i = 0; i < Player.Inventory.Slots.Count; i++)
            {
                ItemHolder slotItem = Player.Inventory.Slots[i];
                if (slotItem != null)
                {
                    playerSaveItemModel.PlayerInventory.ItemsInSlots["Slot" + i] = slotItem.Item.Name;
                    playerSaveItemModel.PlayerInventory.ItemsAmountInSlots["Slot" + i] = slotItem.Amount;
                    playerSaveItemModel.PlayerInventory.ItemsCurrentDurabilityInSlots["Slot" + i] = slotItem.Item.CurrentDurability;
                }
            }

            // Quick-slot keys are the index as a string, matching the "0" to "4" lookup used when
            // loading.
            for (int i = 0; i < Player.Inventory.QuickSlots.Count; i++)
            {
                ItemHolder slotItem = Player.Inventory.QuickSlots[i];
                if (slotItem != null)
                {
                    playerSaveItemModel.PlayerInventory.ItemsInQuickSlots[i.ToString()] = slotItem.Item.Name;
                    playerSaveItemModel.PlayerInventory.ItemsAmountInQuickSlots[i.ToString()] = slotItem.Amount;
                    playerSaveItemModel.PlayerInventory.ItemsCurrentDurabilityInQuickSlots[i.ToString()] = slotItem.Item.CurrentDurability;
                }
            }

            if (Player.Inventory.HatSlot != null)
            {
                playerSaveItemModel.PlayerInventory.ItemsInEquipSlots["hat"] = Player.Inventory.HatSlot.Item.Name;
                playerSaveItemModel.PlayerInventory.ItemsAmountInEquipSlots["hat"] = Player.Inventory.HatSlot.Amount;
                playerSaveItemModel.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["hat"] = Player.Inventory.HatSlot.Item.CurrentDurability;
            }

            if (Player.Inventory.VestSlot != null)
            {
                playerSaveItemModel.PlayerInventory.ItemsInEquipSlots["vest"] = Player.Inventory.VestSlot.Item.Name;
                playerSaveItemModel.PlayerInventory.ItemsAmountInEquipSlots["vest"] = Player.Inventory.VestSlot.Amount;
                playerSaveItemModel.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["vest"] = Player.Inventory.VestSlot.Item.CurrentDurability;
            }

            if (Player.Inventory.PantsSlot != null)
            {
                playerSaveItemModel.PlayerInventory.ItemsInEquipSlots["pants"] = Player.Inventory.PantsSlot.Item.Name;
                playerSaveItemModel.PlayerInventory.ItemsAmountInEquipSlots["pants"] = Player.Inventory.PantsSlot.Amount;
                playerSaveItemModel.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["pants"] = Player.Inventory.PantsSlot.Item.CurrentDurability;
            }

            if (Player.Inventory.BootsSlot != null)
            {
                playerSaveItemModel.PlayerInventory.ItemsInEquipSlots["boots"] = Player.Inventory.BootsSlot.Item.Name;
                playerSaveItemModel.PlayerInventory.ItemsAmountInEquipSlots["boots"] = Player.Inventory.BootsSlot.Amount;
                playerSaveItemModel.PlayerInventory.ItemsCurrentDurabilityInEquipSlots["boots"] = Player.Inventory.BootsSlot.Item.CurrentDurability;
            }

            // Writes one fixed entry into CurrentCraft; the load methods shown here do not read
            // this field.
            playerSaveItemModel.CurrentCraft = new Dictionary<string, float>()
            {
                { "MetalHatchet", 1414145.2f }
            };

            // Conditions
            if (CurrentProgress != null && CurrentProgress.Conditions != null)
            {
                // The same dictionary object is reused, so later SetConditionState calls also
                // change the map held by this saved model.
                playerSaveItemModel.Conditions = CurrentProgress.Conditions;
            }
            else
            {
                playerSaveItemModel.Conditions = new Dictionary<string, bool>();
            }

            playerSaveItemModel.LearnedRecipes = new List<ItemBaseSaveModel>();

            // Recipes from the last loaded save are listed first, then every recipe the craft
            // panel reports is appended. No duplicate check is made, so a recipe present in both
            // is listed twice.
            if (CurrentProgress != null && CurrentProgress.LearnedRecipes != null)
            {
                playerSaveItemModel.LearnedRecipes.AddRange(CurrentProgress.LearnedRecipes);
            }

            var recipes = Player.MainHud.CraftPanel.GetLearnedRecipes();
            foreach (var recipe in recipes)
            {
                playerSaveItemModel.LearnedRecipes.Add(new ItemBaseSaveModel { ItemName = recipe });
            }

            // Written with the invariant culture so the load methods can parse it on any device
            // locale.
            playerSaveItemModel.StartCraftTime = Player.StartCraftTime.ToString(CultureInfo.InvariantCulture);
            playerSaveItemModel.CurrentCraftItem = Player.CurrentCraftItem;
            playerSaveItemModel.CurrentCraftItemAmount = Player.currentCraftItemAmount;

            playerSaveItemModel.CurrentCycleTime = _gameManager.Player.MainHud.WorldController.GetCurrentCycleTime();
            playerSaveItemModel.LastIslandName = Application.loadedLevelName;
            
            // Counters are kept in PlayerPrefs during play and copied into the model here; a cloud
            // load writes them back under the same keys.
            playerSaveItemModel.AmountDaysOnIslands = PlayerPrefs.GetInt("AmountDaysOnIslands", 0);
            playerSaveItemModel.AmountHours = PlayerPrefs.GetInt("CurrentHouse", 0);
            
            playerSaveItemModel.AmountKilledZombies = PlayerPrefs.GetInt("AmountKilledZombies", 0);
            playerSaveItemModel.AmountFelledTrees = PlayerPrefs.GetInt("AmountFelledTrees", 0);
            playerSaveItemModel.AmountRobbedIslands = PlayerPrefs.GetInt("AmountRobbedIslands", 0);
            playerSaveItemModel.AmountMadeSteps = PlayerPrefs.GetInt("AmountMadeSteps", 0);
            
            playerSaveItemModel.DiaryPortal = PlayerPrefs.GetInt("DiaryPortal", 0);
            playerSaveItemModel.DiaryHelicopter = PlayerPrefs.GetInt("DiaryHelicopter", 0);

            playerSaveItemModel.PortalOpened = PlayerPrefs.GetInt("PortalOpened", 0);
            
            playerSaveItemModel.CloudSaveId = PlayerPrefs.GetInt("CloudSaveId", 0);

            JSON.Instance.Parameters.EnableAnonymousTypes = true;
            
            string json = JSON.Instance.ToJSON(playerSaveItemModel);
            // The JSON string is encrypted before storage; the same encrypted string goes to
            // PlayerPrefs, the cloud and the database.
            var encoded = AES.Encrypt(json, "YOUR_SAVE_ENCRYPTION_KEY");
            
            PlayerPrefs.SetString("Save01", encoded);
            
            // The craft state, cycle time and last island name are also kept as plain PlayerPrefs
            // entries, because the load methods read them from there rather than from the
            // decrypted model.
            PlayerPrefs.SetString("StartCraftTime", playerSaveItemModel.StartCraftTime);
            PlayerPrefs.SetString("CurrentCraftItem", playerSaveItemModel.CurrentCraftItem);
            PlayerPrefs.SetInt("CurrentCraftItemAmount", playerSaveItemModel.CurrentCraftItemAmount);

            PlayerPrefs.SetFloat("CurrentCycleTime", playerSaveItemModel.CurrentCycleTime);
            
            PlayerPrefs.SetString("LastIsland", playerSaveItemModel.LastIslandName);

            // Flushes PlayerPrefs to disk now instead of waiting for the application to quit.
            PlayerPrefs.Save();

            if (toCloud)
            {
                // The encrypted string is sent as raw UTF-16 bytes; the cloud branch of
                // LoadProgress reverses this with GetString.
                _gameManager.GooglePlayServicesController.SaveGame(GetBytes(encoded));
            }

            if (saveToDatabase)
            {
                // The database receives the day counter together with the encrypted save.
                _gameManager.DbManager.SaveProgress(PlayerPrefs.GetInt("AmountDaysOnIslands", 0), encoded);
            }
        }

        /// <summary>
        /// Saves while on another island. It reloads the last stored save into CurrentProgress and
        /// passes it as playerSave, so the stored position, rotation, constructions and ground
        /// items carry over unchanged. Stats, inventory, recipes, conditions and counters come from
        /// the live player. Requires an existing "Save01"; an empty string fails at decryption or
        /// parsing.
        /// </summary>
        public void SaveProgressOnEnemyIslands()
        {
            string encoded = PlayerPrefs.GetString("Save01");
            var decrypted = AES.Decrypt(encoded, string.Empty);

            JSON.Instance.Parameters.EnableAnonymousTypes = true;

            CurrentProgress = PlayerSaveItemModel.ParseJsonStringToSaveItemModel(decrypted);

            if (CurrentProgress.Conditions == null)
            {
                CurrentProgress.Conditions = new Dictionary<string, bool>();
            }

            SaveProgress(false, false, CurrentProgress);
        }

        // Условия пишем в сейв, 
        // IsConditionExist("tutorialBandage") - проверяет запрос к кондишену
        // если его нет - будет false
        // GetConditionState - возвращает текущее значение, его сперва проверяем в if
        // иначе - ошибка
        // SetConditionState("tutorialBandage") - устанавливаем его true или false 
        // когда нужно

        public bool IsConditionExist(string condition)
        {
            // Only checks the key; the stored value may be either true or false.
            return CurrentProgress.Conditions.ContainsKey(condition);
        }

        public bool GetConditionState(string condition)
        {            
            // если в Conditions есть этот кондишен возращаем его значение
            if (CurrentProgress.Conditions.ContainsKey(condition))
            {
                return CurrentProgress.Conditions[condition];
            }

            // если не существует говорим что false
            return false;
        }

        /// <summary>
        /// Adds the key if it is missing and overwrites it otherwise; the change reaches disk only
        /// when SaveProgress next runs.
        /// </summary>
        public void SetConditionState(string condition, bool state)
        {
            CurrentProgress.Conditions[condition] = state;                        
        }

        /// <summary>
        /// Copies the string's UTF-16 code units as raw bytes, two per char, in the machine's byte
        /// order with no encoding step. For example, "abc" becomes 6 bytes.
        /// </summary>
        public static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public static string GetString(byte[] bytes)
        {
            // Rebuilds one char from every two bytes. An odd byte count makes the copy longer than
            // the char buffer, so BlockCopy throws; an even count reverses GetBytes exactly.
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }
    }
}
