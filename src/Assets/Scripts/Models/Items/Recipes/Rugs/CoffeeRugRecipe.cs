/*
 * Recipe item that carries a new CoffeeRug as its RecipeItem. The Recipe base constructor runs
 * first, so these assignments replace its defaults and lower the price from 100 to 70.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class CoffeeRugRecipe : Recipe
    {
        public CoffeeRugRecipe()
        {
            Name = "Coffee Rug Recipe";
            RecipeItem = new CoffeeRug();
            LocalizedName = "recipe_coffee_rug";
            Description = "recipe_coffee_rug";
            IconSprite = "recipe_book_icon";
            ShopPrice = 70;

            Prefab = "Prefabs/Items/Recipes/Rugs/CoffeeRugRecipe";
        }
    }
}
