/*
 * Sets up a Construction-category item placed through GroundPlacementPrefab instead of being a
 * ConstructionItem. So, unlike the stairs pieces derived from ConstructionItem, it has no
 * ConstructionType. It costs 10 wood planks and 20 time units.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class StreetStairs : ItemBase
    {
        public StreetStairs()
        {
            Category = ItemCategory.Construction;
            Name = "StreetStairs";
            LocalizedName = "item-street_stairs";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "street_stairs_icon";
            GroundPlacementPrefab = "Prefabs/HouseCraft/Other/StreetStairs/StreetStairs";
            GroundPlacementTemplatePrefab = "Prefabs/HouseCraft/Other/StreetStairs/StreetStairsTemplate";
            CraftTime = 20;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 10;
        }
    }
}
