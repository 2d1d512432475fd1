/*
 * Sets up stackable stone stairs made from 6 cobblestones in 25 time units, with ConstructionType
 * Stairs. Unlike the stone ceiling, it sets no ShopPrice, so the price stays as ItemBase leaves
 * it.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class StoneStairs : ConstructionItem
    {
        public StoneStairs()
        {
            Name = "StoneStairs";
            LocalizedName = "item-stone_stairs";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Stone_stairs_icon";
            CraftTime = 25;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/StoneItems/StoneStairs";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/StoneItems/StoneStairs_Template";
            ConstructionType = ConstructionObjectType.Stairs;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new CobblestoneItem()] = 6;
        }
    }
}
