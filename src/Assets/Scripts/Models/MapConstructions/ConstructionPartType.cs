namespace Assets.Scripts.Models.MapConstructions
{
    /// <summary>
    /// The slots of one floor of a house, sent as int.
    /// </summary>
    public enum ConstructionPartType
    {
        UWall,
        DWall,
        LWall,
        RWall,
        Ceiling,
        Stairs
    }
}
