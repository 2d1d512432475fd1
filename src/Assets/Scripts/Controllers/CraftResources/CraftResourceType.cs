namespace Assets.Scripts.Controllers.CraftResources
{
    /// <summary>
    /// What a resource node gives when mined, and which tools can mine it.
    /// </summary>
    public enum CraftResourceType
    {
        Stones,
        Wood,
        SandRock,
        TitaniumRock,
        Fiber
    }
}
