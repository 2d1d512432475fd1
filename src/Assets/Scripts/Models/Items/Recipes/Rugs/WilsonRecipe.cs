/*
 * Recipe item that carries a new Wilson at price 30. Its prefab lies outside the Rugs folder, and
 * its icon is inherited from Recipe.
 */
using Assets.Scripts.Models.Items.Interior;
namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class WilsonRecipe : Recipe
    {
        public WilsonRecipe()
        {
            Name = "Wilson Recipe";
            RecipeItem = new Wilson();
            LocalizedName = "recipe_wilson";
            Description = "recipe_wilson";
            ShopPrice = 30;

            Prefab = "Prefabs/Items/Recipes/WilsonRecipe";
        }
    }
}
