/*
 * Recipe item that carries a new OldRug at price 70 and has its own prefab path. IconSprite is not
 * set here, so it stays recipe_book_icon from the Recipe base constructor.
 */
using Assets.Scripts.Models.Items.Interior.Rugs;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class OldRugRecipe : Recipe
    {
        public OldRugRecipe()
        {
            Name = "OldRugRecipe";
            RecipeItem = new OldRug();
            LocalizedName = "recipe_old_rug";
            Description = "recipe_old_rug";
            ShopPrice = 70;

            Prefab = "Prefabs/Items/Recipes/Rugs/OldRugRecipe";
        }
    }
}
