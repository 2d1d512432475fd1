/*
 * Sets up a Tool-category item with a world prefab and a separate InHandPrefab, crafted from 2
 * cloth and 5 wood in 10 time units. It derives from ItemBase, not ConsumableItem, so it carries
 * no stat effects.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class TorchItem : ItemBase
    {
        public TorchItem()
        {
            Category = ItemCategory.Tool;
            Name = "Torch";
            LocalizedName = "item-torch";
            LocalizedType = "item_type-other";
            Description = "item-torch_descr";
            IconSprite = "Item_Torch";
            Prefab = "Prefabs/Items/TorchItem";
            InHandPrefab = "Prefabs/Items/TorchItemInHand";
            CraftTime = 10;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 2;
            Recipe[new WoodResource()] = 5;
        }
    }
}
