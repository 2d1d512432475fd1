namespace Assets.Scripts.Models.Items.Seedling.Sunflower
{
    /// <summary>
    /// Campfire product of Seed and Sunflower.
    /// </summary>
    public class GrilledSeed : ConsumableItem
    {
        public GrilledSeed()
        {
            Category = ItemCategory.Food;
            IsStackable = true;

            Name = "GrilledSeed";
            LocalizedName = "grilled_seed";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "seed_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            HungerEffect = 4;
        }
    }
}
