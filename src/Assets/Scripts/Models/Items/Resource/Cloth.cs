/*
 * Stackable resource with craft time 5 and no shop price of its own. For its type and description
 * it uses the item_type-other keys, not the resource keys that most resources here use.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class Cloth : ItemBase
    {
        public Cloth()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Cloth";
            LocalizedName = "item-cloth";
            LocalizedType = "item_type-other";
            Description = "item_type-other_descr";
            IconSprite = "Item_Cloth";
            CraftTime = 5;
        }
    }
}
