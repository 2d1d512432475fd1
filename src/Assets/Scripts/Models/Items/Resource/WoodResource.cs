/*
 * Stackable wood resource that can burn, with EnergyOfBurning 10 and TimeOfBurning 15. It can be
 * cooked at both the Furnace and the Campfire converter types.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class WoodResource : ItemBase
    {
        public WoodResource()
        {
            Category = ItemCategory.Resource;
            Name = "Wood";
            LocalizedName = "item-wood";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Wood_Icon";

            Prefab = "Prefabs/Items/Wood";
            IsStackable = true;

            EnergyOfBurning = 10f;
            TimeOfBurning = 15;

            // Wood is the only resource here that lists two converter types. Both use the single
            // CookingResult of 2 Coal, since the item has only one such dictionary.
            ItemConverterTypes = new List<ItemConverterType> { ItemConverterType.Furnace, ItemConverterType.Campfire };
            CookingResult = new Dictionary<ItemBase, int> { { new Coal(), 2 } };
        }

    }
}
