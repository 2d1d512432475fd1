/*
 * Shop bundle of amount CobblestoneItem items. With the default of 10 and a ShopPrice of 10 each,
 * SetPrice gives a Price of 100, and an amount of 0 gives 0.
 */
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.ShopItems
{
    public class CobblestonePackage : ShopItem
    {
        public CobblestonePackage(int amount = 10)
        {
            Name = "CobblestonePackage";
            IconSprite = "cobblestone_icon";
            LocalizationName = "item-cobblestones";
            Description = "item-cobblestone_description";
            Items.Add(new CobblestoneItem(), amount);
            SetPrice();
        }
    }
}
