/// <summary>
/// The topics of the diary's help pages.
/// </summary>
public enum DiaryHelpType
{
    None,
    Food,
    Craft,
    Hunting,
    Inventory,
    Campfire,
    Furnace,
    Resources,
    Fishing,
    Actions
}
