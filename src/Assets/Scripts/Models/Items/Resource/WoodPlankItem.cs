/*
 * Stackable plank resource with a prefab, craft time 3 and shop price 8. Its Recipe pairs
 * WoodResource with 6, and WoodPlankPackage sells ten for 80 by default.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Construction;

namespace Assets.Scripts.Models.Items.Resource
{
    public class WoodPlankItem :ItemBase
    {
        public WoodPlankItem()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Wood Plank";
            LocalizedName = "item-wood_plank";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Woodplank";
            Prefab = "Prefabs/Items/WoodPlank";
            CraftTime = 3;
            ShopPrice = 8;
            // Recipe is replaced rather than added to, so any table ItemBase set up is dropped
            // before the wood entry goes in.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 6;
        }
        
    }
}
