/*
 * Stackable resource with a prefab under the Environment folder. No recipe, price or converter is
 * set here.
 */
namespace Assets.Scripts.Models.Items.Resource
{
	public class Manure : ItemBase
	{
		public Manure()
		{
            Category = ItemCategory.Resource;
            IsStackable = true;

			Name = "Manure";
			LocalizedName = "manure";
			LocalizedType = "item_type-resource";
			Description = "item_type-resource_descr";
			IconSprite = "manure_icon";
			Prefab = "Prefabs/Items/Environment/Manure/Manure";
		}
	}
}
