/*
 * Stackable ore with a prefab that the Furnace converter type accepts. Its CookingResult pairs a
 * new Sulfur with a count of 6.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Resource
{
    public class SulfurOre : ItemBase
    {
        public SulfurOre()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "SulfurOre";
            LocalizedName = "item-sulfur_ore";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Sulfur_Ore";
            Prefab = "Prefabs/Items/SulfurOre";

            // GunPowder needs 5 Sulfur, so one result of 6 covers one GunPowder recipe with 1 left
            // over.
            ItemConverterTypes = new List<ItemConverterType> { ItemConverterType.Furnace };
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new Sulfur(),6 }
            };
        }
    }
}
