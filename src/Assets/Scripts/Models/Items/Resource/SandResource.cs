/*
 * Stackable sand resource that the Furnace converter type accepts. Its CookingResult pairs a new
 * GlassFragment with a count of 4, and it has no prefab or price of its own.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class SandResource : ItemBase
    {
        public SandResource()
        {
            Category = ItemCategory.Resource;
            Name = "SandResource";
            LocalizedName = "item-sand";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "sand_icon";
            IsStackable = true;

            ItemConverterTypes =  new List<ItemConverterType> { ItemConverterType.Furnace };
            // Each SandResource builds its own GlassFragment key here, so two sand items never
            // share a result object.
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new GlassFragment(),4 }
            };
        }
    }
}
