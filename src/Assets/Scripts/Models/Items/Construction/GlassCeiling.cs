/*
 * Sets up a stackable ceiling piece made from 50 glass fragments in 25 time units, priced 40. Like
 * the brick ceiling, it uses a floor prefab and template. Its ConstructionType is set to Ceiling.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class GlassCeiling : ConstructionItem
    {
        public GlassCeiling()
        {
            Name = "GlassCeiling";
            LocalizedName = "item-glass_ceiling";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "glass_ceiling_icon";
            CraftTime = 25;
            ShopPrice = 40;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/GlassItems/GlassFloor";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/GlassItems/GlassFloor_Template";
            ConstructionType = ConstructionObjectType.Ceiling;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new GlassFragment()] = 50;
        }
    }
}
