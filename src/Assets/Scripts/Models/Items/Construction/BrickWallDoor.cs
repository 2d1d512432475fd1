/*
 * Sets up a stackable wall piece with a construction prefab and template. It also names a door
 * prefab in AdditionalItemPrefab. It is crafted from 8 bricks and 4 wood planks in 30 time units.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class BrickWallDoor : ConstructionItem
    {
        public BrickWallDoor()
        {
            Name = "BrickWallDoor";
            LocalizedName = "item-brick_wall_door";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "brick_wall_door_icon";
            CraftTime = 30;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/BrickItems/BrickWallDoor";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/BrickItems/BrickWallDoorTemplate";
            AdditionalItemPrefab = "Prefabs/HouseCraft/Doors/StoneDoor";
            // It is typed as Wall, the same as the plain brick wall. The door comes through
            // AdditionalItemPrefab, not through a separate type.
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Brick()] = 8;
            Recipe[new WoodPlankItem()] = 4;
        }
    }
}
