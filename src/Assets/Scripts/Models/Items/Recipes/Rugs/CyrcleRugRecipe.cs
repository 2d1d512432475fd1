/*
 * Recipe item that carries a new CyrcleRug as its RecipeItem. The base Recipe constructor runs
 * first, so these values replace its defaults, and the price of 100 becomes 70.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class CyrcleRugRecipe : Recipe
    {
        public CyrcleRugRecipe()
        {
            Name = "Cyrcle Rug Recipe";
            RecipeItem = new CyrcleRug();
            LocalizedName = "recipe_circle_rug";
            Description = "recipe_circle_rug";
            IconSprite = "recipe_book_icon";
            ShopPrice = 70;

            Prefab = "Prefabs/Items/Recipes/Rugs/CyrcleRugRecipe";
        }
    }
}
