/*
 * Stackable resource with burn values equal to those of WoodResource: 10 for EnergyOfBurning and
 * 15 for TimeOfBurning. It has no converter or recipe.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class Jir : ItemBase
    {
        public Jir()
        {
            Category = ItemCategory.Resource;
            Name = "Jir";
            LocalizedName = "fat";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "Animal_Fat_icon";
            IsStackable = true;
            
            EnergyOfBurning = 10f;
            TimeOfBurning = 15;
            
        }
    }
    
}
