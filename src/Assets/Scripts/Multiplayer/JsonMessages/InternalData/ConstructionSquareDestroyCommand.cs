/*
 * Plain data that names a construction square to destroy by its integer X/Z position.
 */
namespace Assets.Scripts.Multiplayer.JsonMessages.InternalData
{
    public class ConstructionSquareDestroyCommand
    {
        public int PosX;
        public int PosZ;
    }
}
