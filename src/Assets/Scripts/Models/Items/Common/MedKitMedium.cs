/*
 * Sets up a stackable consumable that restores 20 health, sells for 65, and takes 18 bandages and
 * 25 time units to craft. It sits between the small and large kits: 18 bandages for 20 health,
 * against 34 bandages for 40.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class MedKitMedium : ConsumableItem
    {
        public MedKitMedium()
        {
            Category = ItemCategory.Common;
            IsStackable = true;
            Name = "MedKit Medium";
            ShopPrice = 65;
            LocalizedName = "item_medkit_medium";
            LocalizedType = "item_type-other";
            Description = "recover_descr";
            IconSprite = "Item_Medkit_Medium";
            Prefab = "Prefabs/Items/MedkitMedium";
            CraftTime = 25;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Bandage()] = 18;
            HealthEffect = 20;
        }
    }
}
