using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Shoots bolts and reloads while bolts remain; its Name is spelt as the code asks for it.
    /// </summary>
    public class SmallCrossbow : ItemBase
    {
        public SmallCrossbow()
        {
            Category = ItemCategory.Weapons;
            Name = "SmallCorssbow";
            LocalizedName = "item-small_crossbow";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "Item_Small_Crossbow";
            InHandPrefab = "Prefabs/Items/InHand/SmallCrossbow";
            CraftTime = 20;
            DamagePoints = 60f;
            Durability = 150;
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 5;
            Recipe[new Rope()] = 3;
            Recipe[new MetalFragment()] = 2;
        }
    }
}
