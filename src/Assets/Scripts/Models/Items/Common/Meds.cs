/*
 * Sets up a stackable consumable that restores 50 health, more than any medkit here. It is crafted
 * from 4 wood planks in 5 time units. No ShopPrice is assigned, so the price stays as ItemBase
 * leaves it.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class Meds : ConsumableItem
    {
        public Meds()
        {
            Category = ItemCategory.Common;
            IsStackable = true;
            Name = "Meds";
            LocalizedName = "item_meds";
            LocalizedType = "item_type-other";
            Description = "item_type-other_descr";
            IconSprite = "Meds";
            Prefab = "Prefabs/Items/Meds";
            CraftTime = 5;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
            HealthEffect = 50;
        }
    }
}
