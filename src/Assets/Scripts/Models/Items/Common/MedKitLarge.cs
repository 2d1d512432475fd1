/*
 * Sets up a stackable consumable that restores 40 health, sells for 100, and is crafted from 34
 * bandages in 35 time units. Usable and Consumable are set by the ConsumableItem constructor,
 * which runs before this body.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class MedKitLarge : ConsumableItem
    {
        public MedKitLarge()
        {
            Category = ItemCategory.Common;
            IsStackable = true;
            Name = "MedKit Large";
            ShopPrice = 100;
            LocalizedName = "item_medkit_large";
            LocalizedType = "item_type-other";
            Description = "recover_descr";
            IconSprite = "Item_Medkit_Large";
            Prefab = "Prefabs/Items/MedkitLarge";
            CraftTime = 35;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Bandage()] = 34;
            HealthEffect = 40;
        }
    }
}
