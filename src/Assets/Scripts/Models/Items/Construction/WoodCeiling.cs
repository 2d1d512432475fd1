/*
 * Sets up a stackable ceiling piece made from 6 wood planks, craft time 20, price 70, using the
 * wooden floor prefab and template with ConstructionType Ceiling. Category comes from the
 * ConstructionItem constructor.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class WoodCeiling : ConstructionItem
    {
        public WoodCeiling()
        {
            Name = "Wood Ceiling";
            LocalizedName = "item-wooden_ceiling";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Wood_Ceiling";
            CraftTime = 20;
            ShopPrice = 70;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/WoodenFloor";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/WoodenFloor_Template";
            ConstructionType = ConstructionObjectType.Ceiling;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 6;
        }
    }
}
