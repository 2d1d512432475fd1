/*
 * Stackable leather resource with craft time 5. Like Cloth, it uses the item_type-other keys for
 * type and description instead of the resource keys.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class Leather : ItemBase
    {
        public Leather()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Leather";
            LocalizedName = "item-leather";
            LocalizedType = "item_type-other";
            Description = "item_type-other_descr";
            IconSprite = "leather_icon";
            CraftTime = 5;
        }
    }
}
