/*
 * Recipe item that carries a new SheepRug and has its own prefab. It lowers the inherited price
 * from 100 to 50 and keeps the inherited recipe_book_icon.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class SheepRugRecipe : Recipe
    {
        public SheepRugRecipe()
        {
            Name = "Sheep Rug Recipe";
            RecipeItem = new SheepRug();
            LocalizedName = "recipe_sheep_rug";
            Description = "recipe_sheep_rug";
            ShopPrice = 50;

            Prefab = "Prefabs/Items/Recipes/Rugs/SheepRugRecipe";
        }
    }
}
