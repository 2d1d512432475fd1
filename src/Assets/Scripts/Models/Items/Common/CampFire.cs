/*
 * Defines the camp fire item, made from five stones and five wood with CraftTime 30.
 * GroundPlacedItemsController instantiates its GroundPlacementPrefab when a saved camp fire is
 * placed again, after ItemBaseFactory resolves the Name Camp Fire. An item with no such prefab
 * would be skipped there.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Fire place that cooks food and burns wood into coal.
    /// </summary>
    public class CampFire : ItemBase
    {
        public CampFire()
        {
            Category = ItemCategory.Common;
            Name = "Camp Fire";
            LocalizedName = "item-camp_fire";
            LocalizedType = "item_type-other";
            Description = "item-camp_fire_descr";
            IconSprite = "Item_Camp_Fire";
            CraftTime = 30;
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/CampFire/CampFire";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/CampFire/CampFireTemplate";
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new StoneResource()] = 5;
            Recipe[new WoodResource()] = 5;
        }
    }
}
