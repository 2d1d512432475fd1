/*
 * Recipe item that carries a new ZebraRug at price 80 and has its own prefab. Its Name is the
 * unspaced ZebraRugRecipe, unlike the spaced names of most other rug recipes.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class ZebraRugRecipe : Recipe
    {
        public ZebraRugRecipe()
        {
            Name = "ZebraRugRecipe";
            RecipeItem = new ZebraRug();
            LocalizedName = "recipe_zebra_rug";
            Description = "recipe_zebra_rug";
            IconSprite = "recipe_book_icon";
            ShopPrice = 80;

            Prefab = "Prefabs/Items/Recipes/Rugs/ZebraRugRecipe";
        }
    }
}
