/*
 * Sets up stackable stairs costing 70 glass fragments, crafted in 30 time units and priced 60.
 * That is the largest glass amount among the three glass pieces here; the ceiling and window wall
 * each take 50.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class GlassStairs : ConstructionItem
    {
        public GlassStairs()
        {
            Name = "GlassStairs";
            LocalizedName = "item-glass_stairs";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "glass_stairs_icon";
            CraftTime = 30;
            ShopPrice = 60;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/GlassItems/GlassStairs";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/GlassItems/GlassStairs_Template";
            ConstructionType = ConstructionObjectType.Stairs;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new GlassFragment()] = 70;
        }
    }
}
