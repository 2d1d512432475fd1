using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Charge placed on a door; it is not equipment, so choosing it puts it in the hand.
    /// </summary>
    public class C4 : ItemBase
    {
        public C4()
        {
            Category = ItemCategory.Weapons;
            Name = "C4";
            LocalizedName = "item-c4";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_c4";
            InHandPrefab = "Prefabs/Items/InHand/C4";
            CraftTime = 30;
            IsStackable = true;
            ShopPrice = 300;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new GunPowder()] = 20;
            Recipe[new MetalFragment()] = 10;
        }
    }
}
