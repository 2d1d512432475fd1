/*
 * Sets up a stackable food consumable with hunger effect 20 and price 30. It uses the same
 * 4-plank, 5-unit recipe as bottled water, but unlike bottled water it sets no packing item.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Food
{
    public class CannedFood : ConsumableItem
    {
        public CannedFood()
        {
            Category = ItemCategory.Food;
            IsStackable = true;
            // This Name is not the same as the class name or the LocalizedName key.
            Name = "Fish Canned Food";
            ShopPrice = 30;
            LocalizedName = "item-canned_food";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "Canned_Food_Fish";
            Prefab = "Prefabs/Items/CannedFoodFish";
            CraftTime = 5;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
            HungerEffect = 20f;
        }
    }
}
