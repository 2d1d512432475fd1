/*
 * Keeps a static registry of world items and resource spawners, keyed by global id and shared
 * across the process. Each add either takes a given id or hands out the next counter value (FreeId
 * or FreeResSpawnerId) and writes the chosen id back to the object, so the key and GlobalId agree.
 * The dictionaries are created lazily, so any of these methods may run first. ClearWorld destroys
 * everything and resets both counters to 0.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models.Interactive;
using UnityEngine;
using Assets.Scripts.Multiplayer;

namespace Assets.Scripts.Models.MultiplayerWorld
{
    public class WorldObjectsPool 
    {
        /// <summary>
        /// Next id for a locally created item. It is raised on each such add, set from messages by
        /// WorldObjectsCreator, and reset to 0 by ClearWorld.
        /// </summary>
        public static int FreeId;
        public static int FreeResSpawnerId;
        public static Dictionary<int, WorldItem> WorldItemsPool;
        public static Dictionary<int, CraftResourceSpawner> ResourceSpawnersPool;
        public static Dictionary<int, IBaseInteractive> InteractiveObjectsPool;
        public static Dictionary<int, MapConstructions.ConstructionFoundationController> ConstructionFoundationsPool;

        public static void AddWorldItem(WorldItem item, int globalId = -1)
        {
            if (WorldItemsPool == null)
            {
                WorldItemsPool = new Dictionary<int, WorldItem>();
            }
            // With globalId -1 the counter is used: if FreeId is 4, the item is stored under 4,
            // gets GlobalId 4, and FreeId becomes 5. A given id overwrites any entry already under
            // that key, and the old object is not destroyed here.
            if (globalId == -1)
            {
                WorldItemsPool[FreeId] = item;
                item.GlobalId = FreeId;
                FreeId++;
            }
            else
            {
                WorldItemsPool[globalId] = item;
                item.GlobalId = globalId;
            }
        }

        /// <summary>
        /// Destroys the item before dropping its entry; an unknown id does nothing.
        /// </summary>
        public static void RemoveWorldItem(int globalId)
        {
            if (WorldItemsPool == null)
            {
                WorldItemsPool = new Dictionary<int, WorldItem>();
            }
            if (WorldItemsPool.ContainsKey(globalId))
            {
                WorldItemsPool[globalId].DestroyItem();
                WorldItemsPool.Remove(globalId);
            }
        }

        public static void AddResourceSpawner(CraftResourceSpawner item, int globalId = -1)
        {
            if (ResourceSpawnersPool == null)
            {
                ResourceSpawnersPool = new Dictionary<int, CraftResourceSpawner>();
            }
            if (globalId == -1)
            {
                ResourceSpawnersPool[FreeResSpawnerId] = item;
                item.GlobalId = FreeResSpawnerId;
                FreeResSpawnerId++;
            }
            else
            {
                ResourceSpawnersPool[globalId] = item;
                item.GlobalId = globalId;
            }
        }

        public static void RemoveResourceSpawner(int globalId)
        {
            if (ResourceSpawnersPool == null)
            {
                ResourceSpawnersPool = new Dictionary<int, CraftResourceSpawner>();
            }
            if (ResourceSpawnersPool.ContainsKey(globalId))
            {
                // A spawner already in its destroy state is only unregistered, so DestroyObject is
                // not called on it twice.
                if (!ResourceSpawnersPool[globalId].OnDestroyState)
                {
                    ResourceSpawnersPool[globalId].DestroyObject();
                }
                ResourceSpawnersPool.Remove(globalId);
            }
        }

        /// <summary>
        /// Destroys every pooled item and spawner, empties both dictionaries and restarts ids at 0.
        /// Clear runs after each loop, because removing entries while enumerating a Dictionary
        /// throws.
        /// </summary>
        public static void ClearWorld()
        {
            if (WorldItemsPool == null)
            {
                WorldItemsPool = new Dictionary<int, WorldItem>();
            }
            foreach (KeyValuePair<int, WorldItem> i in WorldItemsPool)
            {
                i.Value.DestroyItem();
            }
            WorldItemsPool.Clear();
            FreeId = 0;

            if (ResourceSpawnersPool == null)
            {
                ResourceSpawnersPool = new Dictionary<int, CraftResourceSpawner>();
            }
            foreach (KeyValuePair<int, CraftResourceSpawner> i in ResourceSpawnersPool)
            {
                i.Value.DestroyObject();
            }
            ResourceSpawnersPool.Clear();
            FreeResSpawnerId = 0;
        }
    }
}
