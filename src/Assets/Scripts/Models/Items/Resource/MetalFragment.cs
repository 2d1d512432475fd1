/*
 * Stackable metal resource with no recipe of its own. MetalOre yields it with a count of 8, and
 * Ammo45Acp needs 2 of it.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class MetalFragment : ItemBase
    {
        public MetalFragment()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "MetalFragment";
            LocalizedName = "item-metal_fragment";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Metal_Fragment";
        }
    }
}
