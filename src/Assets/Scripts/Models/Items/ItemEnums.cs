namespace Assets.Scripts.Models.Items
{
    public enum ItemCategory
    {
        None,
        Food,
        Resource,
        Construction,
        Farm,
        Ammo,
        Seedling,
        Common,
        Tool,
        Weapons,
        Сlothing
    }

    /// <summary>
    /// The equipment slot that a piece of clothing is worn in.
    /// </summary>
    public enum ClothingCategory
    {
        Hat,
        Vest,
        Pants,
        Boots
    }

    /// <summary>
    /// The converters that can turn an item into its CookingResult.
    /// </summary>
    public enum ItemConverterType
    {
        Furnace,
        Campfire,
        OilLamp
    }

    public enum ConstructionObjectType
    {
        Foundation,
        Wall,
        Ceiling,
        Stairs,
        Pillar
    }
}
