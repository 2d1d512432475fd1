namespace Assets.Scripts.Models.Items.Other
{
    /// <summary>
    /// Crystal dropped by zombies; the portal takes 100 of them.
    /// </summary>
    public class MysticalCrystal : ItemBase
    {
        public MysticalCrystal()
        {
            Category = ItemCategory.Resource;
            Name = "Mystical crystal";
            LocalizedName = "item-mystical_crystal";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Mystical_Crystal";
            IsStackable = true;
        }
    }
}
