/*
 * Shop bundle of amount SeedCarrot seeds at the full durability of 900. With the default of 10 and
 * ShopPrice 8, SetPrice yields 80.
 */
using Assets.Scripts.Models.Items.Seedling.Carrot;

namespace Assets.Scripts.Models.Items.ShopItems.Seeds
{
    public class SeedCarrotPackage : ShopItem
    {
        public SeedCarrotPackage(int amount = 10)
        {
            Name = "SeedCarrotPackage";
            IconSprite = "carrot_seed_icon";
            LocalizationName = "seed_carrot";
            Description = "seed_description";
            Items.Add(new SeedCarrot(), amount);
            SetPrice();
        }
    }
}
