/*
 * Defines a recipe item whose RecipeItem is a new DinnerDesk, shown with the shared recipe book
 * icon and using one key for both its name and description.
 */
using Assets.Scripts.Models.Items.Interior;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    /// <summary>
    /// Shop recipe that teaches the DinnerDesk.
    /// </summary>
    public class DinnerDeskRecipe : Recipe
    {
        public DinnerDeskRecipe()
        {
            Name = "Dinner Desk Recipe";
            RecipeItem = new DinnerDesk();
            LocalizedName = "recipe_dinner_desk";
            Description = "recipe_dinner_desk";
            IconSprite = "recipe_book_icon";
        }
    }
}
