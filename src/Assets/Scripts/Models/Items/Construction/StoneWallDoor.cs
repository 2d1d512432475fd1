/*
 * Sets up a stackable stone wall with a door prefab in AdditionalItemPrefab, costing 4 wood planks
 * and 6 cobblestones in 25 time units. It names the same door prefab as the brick door wall.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class StoneWallDoor : ConstructionItem
    {
        public StoneWallDoor()
        {
            Name = "Stone Wall Door";
            LocalizedName = "item-stone_wall_door";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Stone_wall_door_icon";
            CraftTime = 25;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/StoneItems/StoneWallDoor";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/StoneItems/StoneWallDoorTemplate";
            AdditionalItemPrefab = "Prefabs/HouseCraft/Doors/StoneDoor";
            // The type stays Wall, as for the plain stone wall. The door comes only through
            // AdditionalItemPrefab.
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
            Recipe[new CobblestoneItem()] = 6;
        }
    }
}
