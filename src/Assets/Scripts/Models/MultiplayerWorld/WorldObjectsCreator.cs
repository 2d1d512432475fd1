/*
 * Creates and removes world items and craft-resource spawners on this client, and keeps
 * WorldObjectsPool and other players in step. Local actions change the pool and, when the player
 * has a multiplayer controller, broadcast a JSON message built by the message factory. The
 * Incoming methods apply such messages from other players without broadcasting again. An item id
 * of -1 marks an object made here, which takes the pool's next free id, while any other id comes
 * from a message and is kept as is. Init must run first, since the create paths and local removals
 * read the stored GameManager.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Multiplayer;
using Assets.Scripts.Multiplayer.JsonMessages;
using Assets.Scripts.Multiplayer.JsonMessages.InternalData;
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts.Models.MultiplayerWorld
{
    public class WorldObjectsCreator : MonoBehaviour
    {
        private GameManager _gameManager;
        /// <summary>
        /// Caches spawner prefabs by prefab name, so each name is loaded from Resources once per
        /// creator.
        /// </summary>
        private readonly Dictionary<string, GameObject> _prefabsDictionary=new Dictionary<string, GameObject>();

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
        }

        /// <summary>
        /// Builds a world item from an item holder, places it, registers it in the pool and shows a
        /// drop line in the HUD log. With itemId -1 the drop is local: the pool assigns the next
        /// free id and the item is sent to other players. Any other value is an id received from
        /// the network, and nothing is sent back, so the message is not echoed.
        /// </summary>
        public void CreateWorldItem(ItemHolder item, Vector3 position, Vector3 rotation, int itemId = -1)
        {
            GameObject resultObject = null;
            WorldItem worldItem = null;
            if (!string.IsNullOrEmpty(item.Item.Prefab))
            {
                resultObject = _gameManager.ResourcesManager.Instantiate(item.Item.Prefab);
            }
            // Falls back to the default prefab when the item has no prefab of its own or it could
            // not be instantiated; that prefab carries no item type, so ItemType is set from the
            // item name.
            if (resultObject == null)
            {
                resultObject = _gameManager.ResourcesManager.Instantiate(item.Item.DefaultPrefab);
                resultObject.GetComponent<WorldItem>().ItemType = item.Item.Name;
            }
            worldItem = resultObject.GetComponent<WorldItem>();
            worldItem.Amount = item.Amount;
            worldItem.LocalizationName = item.Item.LocalizedName;
            worldItem.CurrentDurability = item.Item.CurrentDurability;
            // Amount, name and durability are set before Init is called, so they are in place when
            // it runs.
            worldItem.Init(_gameManager);

            if (itemId != -1)
            {
                worldItem.GlobalId = itemId;
            }
            resultObject.transform.position = position;
            resultObject.transform.rotation = Quaternion.Euler(rotation);

            // With itemId -1 the pool stores the item under FreeId and writes that id into
            // GlobalId, so the broadcast below carries the new id.
            WorldObjectsPool.AddWorldItem(worldItem, itemId);

            string dropString = Localization.Get("dropped");
            _gameManager.Player.MainHud.InfoLog.ShowText(dropString + ": " + Localization.Get(item.Item.LocalizedName), -1, InfoLogTextColor.Red);

            if (itemId == -1)
            {
                MultiplayerController controller = _gameManager.Player.GetMultiplayerController();
                if (controller != null)
                {
                    object data = FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateWorldItem",
                        new List<WorldItem> { worldItem }, null);
                    string message = fastJSON.JSON.Instance.ToJSON(data);
                    _gameManager.JsonMessagesManager.SendMessageToAll(message);
                }
            }
        }

        /// <summary>
        /// Applies another player's creation message, creating each listed item under its sent id,
        /// then sets the next free id. If CurrentFreeId is -1, the next id is the highest received
        /// id plus one: ids 3, 7 and 5 give FreeId 8. maxGlobalId starts at 0, so an empty list
        /// gives FreeId 1.
        /// </summary>
        public void CreateWorldItemIncoming(JM_CreateWorldItem message)
        {
            int maxGlobalId=0;
            foreach (WorldItemCreateCommand w in message.Items)
            {
                ItemHolder item = new ItemHolder(FactoryManager.ItemBaseFactory.GetItem(w.ItemId), w.ItemAmount);
                CreateWorldItem(item, new Vector3(w.PosX, w.PosY, w.PosZ), new Vector3(w.RotX, w.RotY, w.RotZ),
                    w.GlobalItemId);
                if (w.GlobalItemId > maxGlobalId)
                {
                    maxGlobalId = w.GlobalItemId;
                }
                ConsoleLogger.Instance.ShowLogText("CreateWorldItem");
            }

            if (message.CurrentFreeId != -1)
            {
                WorldObjectsPool.FreeId = message.CurrentFreeId;
            }
            else
            {
                WorldObjectsPool.FreeId = maxGlobalId + 1;
            }
        }

        /// <summary>
        /// Destroys and unregisters each listed id; ids the pool does not hold are ignored.
        /// </summary>
        public void RemoveWorldItemIncoming(JM_RemoveWorldItem message)
        {
            foreach (int id in message.ItemIds)
            {
                WorldObjectsPool.RemoveWorldItem(id);
            }
        }

        /// <summary>
        /// An item with GlobalId -1 was never registered in the pool, so it is only destroyed here.
        /// A registered item is announced to other players first, and then the pool destroys and
        /// unregisters it.
        /// </summary>
        public void RemoveWorldItem(WorldItem item)
        {
            if (item.GlobalId == -1)
            {
                item.DestroyItem();
            }
            else
            {
                MultiplayerController controller = _gameManager.Player.GetMultiplayerController();
                if (controller != null)
                {
                    object data = FactoryManager.JsonMessageFactory.BuildMessage("JM_RemoveWorldItem",
                        new List<WorldItem> { item }, null);
                    string message = fastJSON.JSON.Instance.ToJSON(data);
                    _gameManager.JsonMessagesManager.SendMessageToAll(message);
                }
                WorldObjectsPool.RemoveWorldItem(item.GlobalId);
            }
        }

        /// <summary>
        /// Unregisters the spawner without destroying it, unlike
        /// WorldObjectsPool.RemoveResourceSpawner. The removal is broadcast when a controller
        /// exists, and receivers destroy their copy through RemoveResourceSpawnerIncoming.
        /// </summary>
        public void RemoveResourceSpawner(CraftResourceSpawner item)
        {
            WorldObjectsPool.ResourceSpawnersPool.Remove(item.GlobalId);
            MultiplayerController controller = _gameManager.Player.GetMultiplayerController();
            if (controller != null)
            {
                object data = FactoryManager.JsonMessageFactory.BuildMessage("JM_RemoveResourceSpawner",
                    new List<CraftResourceSpawner> { item }, null);
                string message = fastJSON.JSON.Instance.ToJSON(data);
                _gameManager.JsonMessagesManager.SendMessageToAll(message);
            }
        }

        /// <summary>
        /// Builds spawners from a message, copying each spawner's settings and its sent id.
        /// FreeResSpawnerId is then set the same way CreateWorldItemIncoming sets FreeId.
        /// </summary>
        public void CreateResourceSpawnersIncoming(JM_CreateResourceSpawner message)
        {
            int maxGlobalId = 0;
            foreach (ResourceSpawnerCreateCommand r in message.Items)
            {
                if (!_prefabsDictionary.ContainsKey(r.PrefabName))
                {
                    // A prefab name with no known resource path is skipped, so that spawner is not
                    // created and its id does not count toward the next free id.
                    if (!GameResourcesPaths.Paths.ContainsKey(r.PrefabName))
                    {
                        continue;
                    }
                    _prefabsDictionary[r.PrefabName] = Resources.Load<GameObject>(GameResourcesPaths.Paths[r.PrefabName]);
                }

                GameObject instance =
                    Instantiate(_prefabsDictionary[r.PrefabName],
                        new Vector3(r.PosX, r.PosY, r.PosZ),
                        Quaternion.Euler(new Vector3(r.RotX, r.RotY, r.RotZ)));
                CraftResourceSpawner spawner = instance.GetComponent<CraftResourceSpawner>();
                spawner.Amount = r.Amount;
                spawner.MaxMinedAmount = r.MaxMinedAmount;
                spawner.MinMinedAmount = r.MinMinedAmount;
                spawner.PrefabName = r.PrefabName;
                spawner.StepMining = r.StepMining;
                spawner.GlobalId = r.GlobalItemId;
                spawner.SelfDestroyWhenEmpty = r.SelfDestroyWhenEmpty;
                // ResourceType arrives as an integer and is cast to the enum, so both sides need
                // the same enum order.
                spawner.ResourceType = (CraftResourceType)r.ResourceType;

                // The spawner is registered before InitGM, so it already has its id and pool entry
                // when it is initialised.
                WorldObjectsPool.AddResourceSpawner(spawner, spawner.GlobalId);
                spawner.InitGM(_gameManager);
                if (r.GlobalItemId > maxGlobalId)
                {
                    maxGlobalId = r.GlobalItemId;
                }
                ConsoleLogger.Instance.ShowLogText("CreateResSpawner");
            }

            if (message.CurrentFreeId != -1)
            {
                WorldObjectsPool.FreeResSpawnerId = message.CurrentFreeId;
            }
            else
            {
                WorldObjectsPool.FreeResSpawnerId = maxGlobalId + 1;
            }
        }

        /// <summary>
        /// Destroys each listed spawner through the pool, which skips spawners already being
        /// destroyed.
        /// </summary>
        public void RemoveResourceSpawnerIncoming(JM_RemoveResourceSpawner message)
        {
            foreach (int id in message.ItemIds)
            {
                WorldObjectsPool.RemoveResourceSpawner(id);
            }
        }
    }
}
