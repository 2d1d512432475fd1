/*
 * Sets up a stackable wooden wall that also names a door prefab in AdditionalItemPrefab. At 4
 * planks, 20 time units and price 50, it costs the same as the plain wood wall.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class WoodWallDoor : ConstructionItem
    {
        public WoodWallDoor()
        {
            Name = "Wood Wall Door";
            LocalizedName = "item-wooden_wall_door";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Wood_Wall_Door";
            CraftTime = 20;
            ShopPrice = 50;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/WoodenWallDoor01";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/WoodenWallDoor01_Template";
            AdditionalItemPrefab = "Prefabs/HouseCraft/Doors/Door";
            // It is typed as Wall, like the plain wood wall. The door is carried only by
            // AdditionalItemPrefab.
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
        }
    }
}
