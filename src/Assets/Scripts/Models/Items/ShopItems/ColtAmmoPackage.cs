/*
 * Shop bundle of amount Ammo45Acp rounds, ten by default. Ammo45Acp sets no ShopPrice itself, so
 * the Price depends on the value it inherits.
 */
using Assets.Scripts.Models.Items.Weapon;
namespace Assets.Scripts.Models.Items.ShopItems
{
    public class ColtAmmoPackage : ShopItem
    {

        public ColtAmmoPackage(int amount = 10)
        {
            Name = "ColtAmmoPackage";
            IconSprite = "Item_Woodplanks";
            LocalizationName = "item-wood_planks";
            Description = "item-wood_planks_description";
            Items.Add(new Ammo45Acp(), amount);
            SetPrice();
        }
    }
}
