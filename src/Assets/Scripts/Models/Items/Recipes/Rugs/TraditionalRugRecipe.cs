/*
 * Recipe item that carries a new TraditionalRug at price 50 and has its own prefab. IconSprite is
 * not set, so the recipe_book_icon chosen by the Recipe base remains.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class TraditionalRugRecipe : Recipe
    {
        public TraditionalRugRecipe()
        {
            Name = "Traditional Rug Recipe";
            RecipeItem = new TraditionalRug();
            LocalizedName = "recipe_traditional_rug";
            Description = "recipe_traditional_rug";
            ShopPrice = 50;

            Prefab = "Prefabs/Items/Recipes/Rugs/TraditionalRugRecipe";
        }
    }
}
