/*
 * Stackable ore with a prefab that the Furnace converter type accepts. Its CookingResult pairs a
 * new MetalFragment with a count of 8.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class MetalOre : ItemBase
    {
        public MetalOre()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "MetalOre";
            LocalizedName = "item-metal_ore";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Metal_Ore";
            Prefab = "Prefabs/Items/MetalOre";

            ItemConverterTypes = new List<ItemConverterType>{ItemConverterType.Furnace};
            // A count of 8 is the highest furnace result here, compared with 2 Brick, 4
            // GlassFragment, 6 Sulfur, 2 Titanium and 2 Coal.
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new MetalFragment(),8 }
            };
        }
    }
}
