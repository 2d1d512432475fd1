/*
 * Stackable glass resource with its own prefab and no recipe. SandResource names it, with a count
 * of 4, as its CookingResult for the Furnace converter type.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class GlassFragment : ItemBase
    {
        public GlassFragment()
        {
            Category = ItemCategory.Resource;
            Name = "GlassFragment";
            LocalizedName = "item-glass_fragment";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "glass_fragment_icon";

            Prefab = "Prefabs/Items/GlassFragments";
            IsStackable = true;
        }
    }
}
