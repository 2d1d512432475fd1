/*
 * Recipe item that carries a new SquareRug at price 75 and has its own prefab path. The Recipe
 * base constructor has already run, so only the fields set here differ from its defaults.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class SquareRugRecipe : Recipe
    {
        public SquareRugRecipe()
        {
            Name = "Square Rug Recipe";
            RecipeItem = new SquareRug();
            LocalizedName = "recipe_square_rug";
            Description = "recipe_square_rug";
            IconSprite = "recipe_book_icon";
            ShopPrice = 75;

            Prefab = "Prefabs/Items/Recipes/Rugs/SquareRugRecipe";
        }
    }
}
