/*
 * Shop bundle of amount Grenade items, ten by default. SetPrice works out the price as amount
 * times the Grenade ShopPrice after the Add.
 */
using Assets.Scripts.Models.Items.Weapon;

namespace Assets.Scripts.Models.Items.ShopItems
{
    public class GrenadePackage : ShopItem
    {
        public GrenadePackage(int amount = 10)
        {
            Name = "GrenadePackage";
            IconSprite = "grenade_icon";
            LocalizationName = "grenades";
            Description = "item_type-weapon_descr";
            Items.Add(new Grenade(), amount);
            SetPrice();
        }
    }
}
