/*
 * Defines the garden bed as a common item crafted from five wood planks and two manure.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Bed of soil for seeds.
    /// </summary>
    public class GardenBed : ItemBase
    {
        public GardenBed()
        {
            Category = ItemCategory.Common;
            Name = "GardenBed";
            LocalizedName = "item-garden_bed";
            LocalizedType = "item_type-other";
            Description = "item-garden_bed_descr";
            IconSprite = "Item_Garden_Bed";
            // No placement prefab is set here, so the garden bed keeps whatever placement values
            // the base class gives, unlike the furnace or fish trap.
            CraftTime = 30;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 5;
            Recipe[new Manure()] = 2;
        }
    }
}
