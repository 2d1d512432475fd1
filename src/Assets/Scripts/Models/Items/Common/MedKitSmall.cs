/*
 * Sets up the smallest stackable healing consumable: 10 health for 10 bandages, priced 40, craft
 * time 15. Effects it does not set, such as hunger or thirst, keep the float default of zero.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class MedKitSmall : ConsumableItem
    {
        public MedKitSmall()
        {
            Category = ItemCategory.Common;
            IsStackable = true;
            Name = "MedKit Small";
            ShopPrice = 40;
            LocalizedName = "item_medkit_small";
            LocalizedType = "item_type-other";
            Description = "recover_descr";
            IconSprite = "Item_Medkit_Small";
            Prefab = "Prefabs/Items/MedkitSmall";
            CraftTime = 15;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Bandage()] = 10;
            HealthEffect = 10;
        }
    }
}
