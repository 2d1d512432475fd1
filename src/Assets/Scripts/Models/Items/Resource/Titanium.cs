/*
 * Stackable titanium resource with no recipe, prefab or price set. TitaniumOre yields it with a
 * count of 2.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class Titanium : ItemBase
    {
        public Titanium()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Titanium";
            LocalizedName = "item-titanium";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "titanium_icon";
        }
    }
}
