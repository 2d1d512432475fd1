/*
 * Defines a recipe item whose RecipeItem is a new CupboardRoomDivider, shown with the shared
 * recipe book icon and using one key for both its name and description.
 */
using Assets.Scripts.Models.Items.Interior;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    /// <summary>
    /// Shop recipe that teaches the CupboardRoomDivider.
    /// </summary>
    public class RoomDeviderRecipe : Recipe
    {
        public RoomDeviderRecipe()
        {
            Name = "Room Devider Recipe";
            RecipeItem = new CupboardRoomDivider();
            LocalizedName = "recipe_room_devider";
            Description = "recipe_room_devider";
            IconSprite = "recipe_book_icon";
        }
    }
}
