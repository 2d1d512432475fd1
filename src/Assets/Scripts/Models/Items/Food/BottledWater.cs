/*
 * Sets up a stackable food consumable with thirst effect 20 and price 20. Its recipe is 4 planks,
 * crafted in 5 time units.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Food
{
    public class BottledWater : ConsumableItem
    {
        public BottledWater()
        {
            Category = ItemCategory.Food;
            IsStackable = true;
            Name = "Bottled Water";
            ShopPrice = 20;
            LocalizedName = "item-bottled_water";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "Water_Bottle";
            Prefab = "Prefabs/Items/WaterBottle";
            CraftTime = 5;
            // IsFullPacking and PackingItem tie this item to the item named "Empty Bottled Water".
            // The link is a Name string, not a type reference.
            IsFullPacking = true;
            PackingItem = "Empty Bottled Water";
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
            ThirstEffect = 20;
        }
    }
}
