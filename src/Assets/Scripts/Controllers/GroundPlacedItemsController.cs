/*
 * Keeps ground-placed items paired with the scene objects that show them, turns them into save
 * models, and builds them again from a save. PlaceSavedItems creates the saved items that belong
 * to the loaded scene and records them through ItemPlaced. It holds the saved items of other
 * islands untouched. GetItemsToSerialize then writes the live placed objects followed by those
 * held items, so one save keeps the items of every island. Health goes back one frame after
 * placement through a coroutine on the GameManager, and inventories are rebuilt slot by slot from
 * their saved lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Keeps the items that the player placed on the ground, to save them with their pose, health
    /// and inventories, and places saved ones again.
    /// </summary>
    public class GroundPlacedItemsController
    {
        /// <summary>
        /// Each placed item with its scene object; a pair whose object has been destroyed stays
        /// here until the next serialization removes it.
        /// </summary>
        private readonly List<KeyValuePair<ItemBase, GameObject>> _placedItems = new List<KeyValuePair<ItemBase, GameObject>>();
        /// <summary>
        /// Saved items whose island is not the loaded scene, kept so they are written back
        /// unchanged with the next save.
        /// </summary>
        private readonly List<GroundItemSaveModel> _otherIslandItems = new List<GroundItemSaveModel>();

        public void ItemPlaced(ItemBase item, GameObject placed)
        {
            _placedItems.Add(new KeyValuePair<ItemBase, GameObject>(item, placed));
        }

        public List<GroundItemSaveModel> GetItemsToSerialize()
        {
            // Destroyed objects compare equal to null under Unity's equality, so items removed
            // from the world are dropped here and never saved.
            _placedItems.RemoveAll(p => p.Value == null);
            return _placedItems.Select(p => ToSaveModel(p.Key, p.Value)).Concat(_otherIslandItems).ToList();
        }

        /// <summary>
        /// Every placed object must carry a GroundItemController, because IslandName is read from
        /// it without a check. Rotation is stored as Euler angles in degrees and is set back the
        /// same way.
        /// </summary>
        private static GroundItemSaveModel ToSaveModel(ItemBase item, GameObject placed)
        {
            var angles = placed.transform.eulerAngles;
            var model = new GroundItemSaveModel
            {
                ItemName = item.Name,
                PosX = placed.transform.position.x,
                PosY = placed.transform.position.y,
                PosZ = placed.transform.position.z,
                Pitch = angles.x,
                Yaw = angles.y,
                Roll = angles.z,
                IslandName = placed.GetComponent<GroundItemController>().IslandName
            };
            var destructible = placed.GetComponent<IDestructibleThing>();
            if (destructible != null)
            {
                model.CurrentHp = destructible.GetHp();
            }
            var inventoryThing = placed.GetComponent<IInventoryThing>();
            if (inventoryThing != null)
            {
                model.InventoryList = new InventoryBaseListSaveModel();
                foreach (var inventory in inventoryThing.GetInventoryList())
                {
                    // Slots keep their positions: an empty slot is saved as null, so a chest with
                    // items in slots 0 and 2 saves [item, null, item].
                    model.InventoryList.InventoryList.Add(new InventoryBaseSaveModel
                    {
                        SlotAmount = inventory.MaxSlotsAmount,
                        Items = inventory.Slots.Select(h => h == null || h.Item == null ? null : new ItemHolderSaveModel
                        {
                            ItemName = h.Item.Name,
                            Amount = h.Amount,
                            CurrentDurability = h.Item.CurrentDurability
                        }).ToList()
                    });
                }
            }
            return model;
        }

        /// <summary>
        /// Places the saved items of this island and keeps those of the other islands for the save. Items placed on
        /// another player's island are not kept for the player's own save.
        /// </summary>
        public void PlaceSavedItems(List<GroundItemSaveModel> items, GameManager gameManager, bool otherIsland = false)
        {
            foreach (var saved in items)
            {
                // The island is matched against the loaded scene name. When otherIsland is set,
                // foreign items are neither placed nor kept.
                if (saved.IslandName != Application.loadedLevelName)
                {
                    if (!otherIsland)
                    {
                        _otherIslandItems.Add(saved);
                    }
                    continue;
                }
                var item = FactoryManager.ItemBaseFactory.GetItem(saved.ItemName);
                // An item whose name is unknown, or that has no ground prefab, is skipped. It is
                // held in neither list, so it is missing from the next save.
                if (item == null || string.IsNullOrEmpty(item.GroundPlacementPrefab))
                {
                    continue;
                }
                var placed = gameManager.ResourcesManager.Instantiate(item.GroundPlacementPrefab);
                placed.transform.position = new Vector3(saved.PosX, saved.PosY, saved.PosZ);
                // Position and rotation come back as saved. The next line makes sure a
                // GroundItemController carries the island name, which ToSaveModel later reads.
                placed.transform.eulerAngles = new Vector3(saved.Pitch, saved.Yaw, saved.Roll);
                (placed.GetComponent<GroundItemController>() ?? placed.AddComponent<GroundItemController>()).IslandName = saved.IslandName;
                var destructible = placed.GetComponent<IDestructibleThing>();
                if (destructible != null)
                {
                    // Health is restored by a coroutine run on the GameManager, so the placed
                    // object needs no script of its own to run it.
                    gameManager.StartCoroutine(PutBackHp(destructible, saved.CurrentHp));
                }
                var inventoryThing = placed.GetComponent<IInventoryThing>();
                if (inventoryThing != null && saved.InventoryList != null)
                {
                    // Inventories are replaced only when the save holds a list; otherwise the
                    // object keeps whatever inventory it was created with.
                    inventoryThing.SetInventoryList(saved.InventoryList.InventoryList.Select(ToInventory).ToList());
                }
                if (!otherIsland)
                {
                    ItemPlaced(item, placed);
                }
            }
        }

        // The saved health goes back a frame later, once the thing's own Start has taken its full strength as its maximum;
        // every placed thing keeps its health in StrengthPoints.
        private static IEnumerator PutBackHp(IDestructibleThing destructible, float hp)
        {
            yield return null;
            // FieldInfo.SetValue does no numeric conversion, so the StrengthPoints field must be a
            // public float to accept the boxed hp.
            destructible.GetType().GetField("StrengthPoints").SetValue(destructible, hp);
        }

        /// <summary>
        /// Init prepares the slots for MaxSlotsAmount. Saved entries fill slots by index up to the
        /// shorter of the two lists, so entries beyond the slot count are dropped. A null entry
        /// leaves its slot as Init made it.
        /// </summary>
        private static InventoryBase ToInventory(InventoryBaseSaveModel saved)
        {
            var inventory = new InventoryBase { MaxSlotsAmount = saved.SlotAmount };
            inventory.Init();
            for (int i = 0; i < saved.Items.Count && i < inventory.Slots.Count; i++)
            {
                var item = saved.Items[i];
                if (item != null)
                {
                    inventory.Slots[i] = FactoryManager.ItemHolderFactory.GetItem(item.ItemName, item.Amount, item.CurrentDurability);
                }
            }
            return inventory;
        }
    }
}
