/*
 * Sets up a Farm-category item placed on the ground, with price 150 and Durability 10000. The
 * constructor argument sets the current durability.
 */
namespace Assets.Scripts.Models.Items.Farm
{
    public class PigItem : ItemBase
    {
        public PigItem(int currentDurability = -1)
        {
            Category = ItemCategory.Farm;
            Name = "Pig";
            LocalizedName = "pig";
            LocalizedType = "item_type-other";
            Description = "pig_descr";

            IconSprite = "pig-icon";
            GroundPlacementPrefab = "Prefabs/Animals/Pig/Pig";

            ShopPrice = 150;
            Durability = 10000;
            // The value -1 means full durability. For example, new PigItem() gives 10000, while
            // new PigItem(250) gives 250. Durability must be assigned before this line for the -1
            // case to read 10000.
            CurrentDurability = currentDurability == -1 ? Durability : currentDurability;
        }
    }
}
