/*
 * Recipe item that carries a new ModernRug and has its own prefab path. It sets no IconSprite, so
 * recipe_book_icon from the Recipe base stays, and its price of 100 equals the base default.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class ModernRugRecipe : Recipe
    {
        public ModernRugRecipe()
        {
            Name = "Modern Rug Recipe";
            RecipeItem = new ModernRug();
            LocalizedName = "recipe_modern_rug";
            Description = "recipe_modern_rug";
            ShopPrice = 100;

            Prefab = "Prefabs/Items/Recipes/Rugs/ModernRugRecipe";
        }
    }
}
