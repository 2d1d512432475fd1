/*
 * Shop bundle of amount sunflower Seed items at the full durability of 1000. Ten at ShopPrice 8
 * prices it at 80.
 */
using Assets.Scripts.Models.Items.Seedling.Sunflower;

namespace Assets.Scripts.Models.Items.ShopItems.Seeds
{
    public class SeedPackage : ShopItem
    {
        public SeedPackage(int amount = 10)
        {
            Name = "SeedPackage";
            IconSprite = "seed_icon";
            LocalizationName = "seed";
            Description = "seed_description";
            Items.Add(new Seed(), amount);
            SetPrice();
        }
    }
}
