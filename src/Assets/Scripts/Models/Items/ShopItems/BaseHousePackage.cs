/*
 * Fixed shop bundle of sixteen construction pieces: 4 foundations, 6 walls, 1 door wall, 1 window
 * wall and 4 ceilings.
 */
using Assets.Scripts.Models.Items.Construction;

namespace Assets.Scripts.Models.Items.ShopItems
{
    public class BaseHousePackage : ShopItem
    {
        public BaseHousePackage()
        {
            Name = "BaseHousePackage";
            IconSprite = "base_house_package_icon";
            LocalizationName = "base_house_package_name";
            Description = "base_house_package_description";

            Items.Add(new WoodFoundation(), 4);
            Items.Add(new WoodWall(), 6);
            Items.Add(new WoodWallDoor(), 1);
            Items.Add(new WoodWallWindow(), 1);
            Items.Add(new WoodCeiling(), 4);
            // This runs after the last Add, so the total counts 4, 6, 1, 1 and 4 times the
            // ShopPrice of each piece.
            SetPrice();
        }
    }
}
