/*
 * Defines the furnace as a common item that is crafted from twenty stone and five clay and can be
 * placed on the ground.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Smelts ores, sand and clay.
    /// </summary>
    public class Furnace : ItemBase
    {
        public Furnace()
        {
            Category = ItemCategory.Common;
            Name = "Furnace";
            LocalizedName = "item-furnace";
            LocalizedType = "item_type-other";
            Description = "item-furnace_descr";
            IconSprite = "Item_Furnace";
            // A CraftTime of 60 is three times the fence's 20.
            CraftTime = 60;
            // Both placement paths point into the Furnace folder, one for the placed prefab and
            // one for its template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furnace/Furnace";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furnace/FurnaceTemplate";
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new StoneResource()] = 20;
            Recipe[new ClayResource()] = 5;
        }
    }
}
