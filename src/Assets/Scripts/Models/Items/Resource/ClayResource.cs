/*
 * Stackable clay resource that the Furnace converter type accepts. Its CookingResult pairs a new
 * Brick with a count of 2.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class ClayResource : ItemBase
    {
        public ClayResource()
        {
            Category = ItemCategory.Resource;
            Name = "ClayResource";
            LocalizedName = "item-clay";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "clay_icon";
            IsStackable = true;

            ItemConverterTypes = new List<ItemConverterType> { ItemConverterType.Furnace };
            // A new Brick object is the key and 2 is the count. The Brick constructor runs here,
            // so every ClayResource builds its own Brick.
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new Brick(),2 }
            };
        }
    }
}
