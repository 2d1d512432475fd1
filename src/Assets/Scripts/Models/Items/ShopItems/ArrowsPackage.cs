/*
 * Shop bundle of amount Arrow items, ten by default. SetPrice works out its Price as amount times
 * the Arrow ShopPrice once the item is added.
 */
using Assets.Scripts.Models.Items.Weapon;

namespace Assets.Scripts.Models.Items.ShopItems
{
    public class ArrowsPackage : ShopItem
    {
        public ArrowsPackage(int amount = 10)
        {
            Name = "ArrowsPackage";
            IconSprite = "Item_Woodplanks";
            LocalizationName = "item-wood_planks";
            Description = "item-wood_planks_description";
            Items.Add(new Arrow(), amount);
            SetPrice();
        }
    }
}
