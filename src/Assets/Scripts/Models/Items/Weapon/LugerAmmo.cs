/*
 * Describes Luger ammunition as an equipment item in the ammo category, with display keys and a
 * craft time of 5.
 */
namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Ammunition of the Luger.
    /// </summary>
    public class LugerAmmo : EquipmentItem
    {
        public LugerAmmo()
        {
            Category = ItemCategory.Ammo;
            Name = "LugerAmmo";
            LocalizedName = "ammo_lugerammo";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_luger_ammo";
            CraftTime = 5;
            // Stackable, like the other ammo items here.
            IsStackable = true;
        }
    }
}
