/*
 * Stackable ore that the Furnace converter type accepts. Its CookingResult pairs a new Titanium
 * with a count of 2, and unlike MetalOre and SulfurOre it sets no prefab.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class TitaniumOre : ItemBase
    {
        public TitaniumOre()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "TitaniumOre";
            LocalizedName = "item-titanium_ore";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "titanium_ore_icon";

            ItemConverterTypes = new List<ItemConverterType> { ItemConverterType.Furnace };
            // The key is a new Titanium built inside this constructor.
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new Titanium(),2 }
            };
        }
    }
}
