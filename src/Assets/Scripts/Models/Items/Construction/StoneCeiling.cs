/*
 * Sets up a stackable ceiling piece made from 6 cobblestones, craft time 25, price 70, using the
 * stone floor prefab and template. The stone stairs have the same 6-cobblestone cost and 25-unit
 * craft time, but no price.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class StoneCeiling : ConstructionItem
    {
        public StoneCeiling()
        {
            Name = "StoneCeiling";
            LocalizedName = "item-stone_ceiling";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Stone_floor_icon";
            CraftTime = 25;
            ShopPrice = 70;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/StoneItems/StoneFloor";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/StoneItems/StoneFloor_Template";
            ConstructionType = ConstructionObjectType.Ceiling;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new CobblestoneItem()] = 6;
        }
    }
}
