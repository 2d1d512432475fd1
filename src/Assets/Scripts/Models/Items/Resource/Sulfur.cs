/*
 * Stackable sulfur resource with no recipe. SulfurOre yields it with a count of 6, and GunPowder
 * needs 5 of it.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class Sulfur : ItemBase
    {
        public Sulfur()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Sulfur";
            LocalizedName = "item-sulfur";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Item_Sulfur";
        }
    }
}
