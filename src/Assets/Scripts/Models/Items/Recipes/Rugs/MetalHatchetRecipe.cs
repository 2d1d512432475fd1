/*
 * Recipe item that carries a new MetalHatchetItem at price 200. Neither this constructor nor
 * Recipe sets Prefab, so it keeps the ItemBase value, and Name is the unspaced MetalHatchetRecipe.
 */
using Assets.Scripts.Models.Items.Construction;
using Assets.Scripts.Models.Items.Interior;
using Assets.Scripts.Models.Items.Weapon;

namespace Assets.Scripts.Models.Items.Recipes.Rugs
{
    public class MetalHatchetRecipe : Recipe
    {
        public MetalHatchetRecipe()
        {
            Name = "MetalHatchetRecipe";
            RecipeItem = new MetalHatchetItem();
            LocalizedName = "recipe_metal_hatchet";
            Description = "recipe_metal_hatchet";
            IconSprite = "recipe_book_icon";
            ShopPrice = 200;
        }
    }
}
