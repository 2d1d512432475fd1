/*
 * Defines a recipe item whose RecipeItem is a new CupboardClosed, shown with the shared recipe
 * book icon and using one key for both its name and description.
 */
using Assets.Scripts.Models.Items.Interior;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    /// <summary>
    /// Shop recipe that teaches the CupboardClosed.
    /// </summary>
    public class ClosedCupboardRecipe : Recipe
    {
        public ClosedCupboardRecipe()
        {
            Name = "Closed Cupboard Recipe";
            RecipeItem = new CupboardClosed();
            LocalizedName = "recipe_closed_cupboard";
            Description = "recipe_closed_cupboard";
            IconSprite = "recipe_book_icon";
        }
    }
}
