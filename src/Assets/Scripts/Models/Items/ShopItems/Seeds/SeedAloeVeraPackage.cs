/*
 * Shop bundle of amount SeedAloeVera seeds, made at the full durability of 1800. The default of 10
 * at ShopPrice 10 gives a Price of 100.
 */
using Assets.Scripts.Models.Items.Seedling.AloeVera;
namespace Assets.Scripts.Models.Items.ShopItems.Seeds
{
    public class SeedAloeVeraPackage : ShopItem
    {
        public SeedAloeVeraPackage(int amount = 10)
        {
            Name = "SeedAloeVeraPackage";
            IconSprite = "default_seed_icon";
            LocalizationName = "seed_aloe_vera";
            Description = "seed_health_desciption";
            Items.Add(new SeedAloeVera(), amount);
            SetPrice();
        }
    }
}
