/*
 * Shop bundle of amount SeedCorn seeds at the full durability of 1200. Ten by default at ShopPrice
 * 8 gives a Price of 80.
 */
using Assets.Scripts.Models.Items.Seedling.Corn;

namespace Assets.Scripts.Models.Items.ShopItems.Seeds
{
    public class SeedCornPackage : ShopItem
    {
        public SeedCornPackage(int amount = 10)
        {
            Name = "SeedCornPackage";
            IconSprite = "corn_seed_icon";
            LocalizationName = "seed_corn";
            Description = "seed_description";
            Items.Add(new SeedCorn(), amount);
            SetPrice();
        }
    }
}
