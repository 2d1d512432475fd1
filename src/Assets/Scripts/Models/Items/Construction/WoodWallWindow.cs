/*
 * Sets up a stackable wooden wall that names a window prefab in AdditionalItemPrefab. This window
 * prefab differs from the one used by the brick and stone window walls. Its recipe, craft time and
 * price match the plain wood wall: 4 planks, 20 and 50.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;


namespace Assets.Scripts.Models.Items.Construction
{
    public class WoodWallWindow : ConstructionItem
    {
        public WoodWallWindow()
        {
            Name = "Wood Wall Window";
            LocalizedName = "item-wooden_wall_window";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Wood_Wall_Window";
            CraftTime = 20;
            ShopPrice = 50;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/WoodenWallWindow01";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/WoodenWallWindow01_Template";
            AdditionalItemPrefab = "Prefabs/HouseCraft/Windows/Window_Basic_1";
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
        }
    }
}
