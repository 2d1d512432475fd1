/*
 * Stackable fiber resource with no recipe, craft time or price of its own. Rope lists 4 Fiber in
 * its Recipe.
 */
namespace Assets.Scripts.Models.Items.Resource
{

    public class Fiber : ItemBase
    {
        public Fiber()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Fiber";
            LocalizedName = "item-fiber";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "fiber_Icon";
        }
    }
}
