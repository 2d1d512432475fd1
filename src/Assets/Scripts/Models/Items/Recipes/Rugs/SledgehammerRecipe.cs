/*
 * Recipe item that carries a new SledgehammerItem at price 200. No Prefab is assigned here or in
 * Recipe, and the icon it sets is the same one the base already gives.
 */
using Assets.Scripts.Models.Items.Construction;
using Assets.Scripts.Models.Items.Weapon;
using Assets.Scripts.Models.Items.Interior;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class SledgehammerRecipe : Recipe
    {
        public SledgehammerRecipe()
        {
            Name = "Sledgehammer Recipe";
            RecipeItem = new SledgehammerItem();
            LocalizedName = "recipe_sledgehammer";
            Description = "recipe_sledgehammer";
            IconSprite = "recipe_book_icon";
            ShopPrice = 200;
        }
    }
}
