/*
 * Stackable rope resource with craft time 3 and shop price 8. Its Recipe pairs Fiber with a count
 * of 4.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class Rope : ItemBase
    {
        public Rope()
        {
            Category = ItemCategory.Resource;
            Name = "Rope";
            LocalizedName = "item-rope";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "rope_icon";
            CraftTime = 3;
            ShopPrice = 8;
            IsStackable = true;

            // A new dictionary is made, so the indexer write that follows does not depend on what
            // ItemBase left in Recipe.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Fiber()] = 4;
        }
    }
}
