/*
 * Sets up a stackable stone wall made from 8 cobblestones, craft time 25, with a prefab, a
 * template and type Wall. This is the plain variant: it leaves AdditionalItemPrefab null, while
 * the stone door and window walls fill that field.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class StoneWall : ConstructionItem
    {
        public StoneWall()
        {
            Name = "Stone Wall";
            LocalizedName = "item-stone_wall";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Stone_wall_icon";
            CraftTime = 25;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/StoneItems/StoneWall_01";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/StoneItems/StoneWall_01_Template";
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new CobblestoneItem()] = 8;
        }
    }
}
