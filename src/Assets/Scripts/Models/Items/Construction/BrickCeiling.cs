/*
 * Sets up a stackable ceiling piece built from 12 bricks in 30 time units, priced 70. Its
 * construction prefab and template are the brick floor ones. Category is not set here because the
 * ConstructionItem constructor, which runs first, already sets it.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class BrickCeiling : ConstructionItem
    {
        public BrickCeiling()
        {
            Name = "BrickCeiling";
            LocalizedName = "item-brick_ceiling";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "brick_floor_icon";
            CraftTime = 30;
            ShopPrice = 70;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/BrickItems/BrickFloor";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/BrickItems/BrickFloor_Template";
            ConstructionType = ConstructionObjectType.Ceiling;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Brick()] = 12;
        }
    }
}
