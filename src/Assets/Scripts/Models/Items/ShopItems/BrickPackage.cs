/*
 * Shop bundle of amount Brick items. With the default of 10 and a Brick ShopPrice of 20, SetPrice
 * gives a Price of 200.
 */
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.ShopItems
{
    public class BrickPackage : ShopItem
    {
        public BrickPackage(int amount = 10)
        {
            Name = "BrickPackage";
            IconSprite = "bricks_icon";
            LocalizationName = "item-bricks";
            Description = "item-birkcs_description";
            Items.Add(new Brick(), amount);
            SetPrice();
        }
    }
}
