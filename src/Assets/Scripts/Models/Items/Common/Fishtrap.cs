/*
 * Defines the fish trap as a common item that is crafted from five wood and three rope and can
 * then be placed on the ground.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Trap that catches fish while it stands in water.
    /// </summary>
    public class Fishtrap : ItemBase
    {
        public Fishtrap()
        {
            Category = ItemCategory.Common;
            Name = "Fishtrap";
            LocalizedName = "item-fishtrap";
            LocalizedType = "item_type-other";
            Description = "item-fishtrap_descr";
            IconSprite = "Item_Fishtrap";
            CraftTime = 30;
            // Setting both ground placement paths, which the fence does not, gives this item a
            // placed prefab and a template prefab in the same FishTrap folder.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/FishTrap/FishTrap";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/FishTrap/FishTrapTemplate";
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 5;
            Recipe[new Rope()] = 3;
        }
    }
}
