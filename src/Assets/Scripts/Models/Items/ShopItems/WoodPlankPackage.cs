/*
 * Shop bundle of amount WoodPlankItem items. The default of 10 at ShopPrice 8 gives a Price of 80,
 * while crafting the same ten would take 60 WoodResource.
 */
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.ShopItems
{
    public class WoodPlankPackage : ShopItem
    {
        public WoodPlankPackage(int amount = 10)
        {
            Name = "WoodPlanksPackage";
            IconSprite = "Item_Woodplanks";
            LocalizationName = "item-wood_planks";
            Description = "item-wood_planks_description";
            Items.Add(new WoodPlankItem(), amount);
            SetPrice();
        }
    }
}
