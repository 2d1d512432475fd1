/*
 * Sets up a stackable wooden wall made from 4 planks, craft time 20, price 50, with a prefab, a
 * template and type Wall. The wood door and window walls have the same cost, time and price. They
 * differ in their prefabs and in setting AdditionalItemPrefab.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class WoodWall : ConstructionItem
    {
        public WoodWall()
        {
            Name = "Wood Wall";
            LocalizedName = "item-wooden_wall";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Wood_Wall";
            CraftTime = 20;
            ShopPrice = 50;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/WoodenWall_01";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/WoodenWall_01_Template";
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
        }
    }
}
