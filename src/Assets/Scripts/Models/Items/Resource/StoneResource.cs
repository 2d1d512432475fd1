/*
 * Stackable stone resource with a prefab. Its Name is Stone rather than the class name, and
 * CobblestoneItem lists 6 of it in its Recipe.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class StoneResource : ItemBase
    {
        public StoneResource()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Stone";
            LocalizedName = "item-stone";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "stones_icon";
            Prefab = "Prefabs/Items/Stone";
        }
    }
}
