/*
 * Sets up stackable wooden stairs made from 5 planks, craft time 20, type Stairs. It sets no
 * ShopPrice, so the price stays as ItemBase leaves it.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class WoodenStairs : ConstructionItem
    {
        public WoodenStairs()
        {
            Name = "Wooden Stairs";
            LocalizedName = "item-wooden_stairs";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Wooden_Stairs";
            CraftTime = 20;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/WoodenStairs";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/WoodenStairs_Template";
            ConstructionType = ConstructionObjectType.Stairs;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 5;
        }
    }
}
