/*
 * Recipe item that carries a new HammerItem at price 200. Neither this constructor nor Recipe sets
 * Prefab, so that field keeps whatever value ItemBase gives it.
 */
using Assets.Scripts.Models.Items.Construction;
using Assets.Scripts.Models.Items.Weapon;
using Assets.Scripts.Models.Items.Interior;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class HammerRecipe : Recipe
    {
        public HammerRecipe()
        {
            Name = "Hammer Recipe";
            RecipeItem = new HammerItem();
            LocalizedName = "recipe_hammer";
            Description = "recipe_hammer";
            IconSprite = "recipe_book_icon";
            ShopPrice = 200;
        }
    }
}
