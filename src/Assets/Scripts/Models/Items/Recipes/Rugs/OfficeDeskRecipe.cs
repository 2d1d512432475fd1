/*
 * Defines a recipe item whose RecipeItem is a new OfficeDesk, shown with the shared recipe book
 * icon and using one key for both its name and description.
 */
using Assets.Scripts.Models.Items.Interior;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    /// <summary>
    /// Shop recipe that teaches the OfficeDesk.
    /// </summary>
    public class OfficeDeskRecipe : Recipe
    {
        public OfficeDeskRecipe()
        {
            Name = "Office Desk Recipe";
            RecipeItem = new OfficeDesk();
            LocalizedName = "recipe_office_desk";
            Description = "recipe_office_desk";
            IconSprite = "recipe_book_icon";
        }
    }
}
