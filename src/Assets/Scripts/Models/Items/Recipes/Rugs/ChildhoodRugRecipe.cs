/*
 * Defines a recipe item whose RecipeItem is a new ChildhoodRug, shown with the shared recipe book
 * icon and using one key for both its name and description.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    /// <summary>
    /// Shop recipe that teaches the ChildhoodRug.
    /// </summary>
    public class ChildhoodRugRecipe : Recipe
    {
        public ChildhoodRugRecipe()
        {
            Name = "Childhood Rug Recipe";
            RecipeItem = new ChildhoodRug();
            LocalizedName = "recipe_childhood_rug";
            Description = "recipe_childhood_rug";
            IconSprite = "recipe_book_icon";
        }
    }
}
