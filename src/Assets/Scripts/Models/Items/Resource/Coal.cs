/*
 * Stackable charcoal resource with no recipe or price of its own. WoodResource yields it with a
 * count of 2, and GunPowder needs 5 of it.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class Coal : ItemBase
    {
        public Coal()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Coal";
            LocalizedName = "item-charcoal";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Charcoal";
        }
    }
}
