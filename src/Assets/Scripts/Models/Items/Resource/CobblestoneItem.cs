/*
 * Stackable cobblestone resource with a prefab, craft time 5 and shop price 10. Its Recipe pairs
 * StoneResource with 6, and CobblestonePackage sells ten for 100 by default.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Construction;

namespace Assets.Scripts.Models.Items.Resource
{
    public class CobblestoneItem : ItemBase
    {
        public CobblestoneItem()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Cobblestone";
            LocalizedName = "item-cobblestone";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "cobblestone_icon";

            Prefab = "Prefabs/Items/Cobblestone";
            CraftTime = 5;
            ShopPrice = 10;
            // A new dictionary is made first, so the indexer write below does not depend on
            // whatever ItemBase left in Recipe.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new StoneResource()] = 6;
        }
        
    }
}
