/*
 * Stackable gunpowder resource with craft time 3. Its Recipe pairs 5 Sulfur with 5 Coal, and
 * Ammo45Acp needs 1 of it.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class GunPowder : ItemBase
    {
        public GunPowder()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "GunPowder";
            LocalizedName = "item-gunpowder";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Gunpowder";
            CraftTime = 3;

            // A new table is built before the indexer writes, so both entries go into this item's
            // own dictionary.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Sulfur()] = 5;
            Recipe[new Coal()] = 5;
        }
    }
}
