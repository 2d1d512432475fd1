/*
 * Base recipe item: usable, non-stackable and in category None. It sets a default name, text keys,
 * price 100 and book icon, which derived constructors overwrite.
 */
using Assets.Scripts.Models.Items;
namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class Recipe : ItemBase
    {
        /// <summary>
        /// Stays null until a derived constructor assigns the item this recipe stands for.
        /// </summary>
        public ItemBase RecipeItem; 

        public Recipe()
        {
            Category = ItemCategory.None;
            Usable = true;
            IsStackable = false;

            Name = "Recipe";
            ShopPrice = 100;

            LocalizedName = "recipe";
            LocalizedType = "recipe";
            Description = "recipe";
            IconSprite = "recipe_book_icon";
        }       

    }
}
