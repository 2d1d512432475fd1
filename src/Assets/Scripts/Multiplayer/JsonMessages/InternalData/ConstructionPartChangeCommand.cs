/*
 * Plain data for one construction part change: integer X/Z position, stage, part id, and item and
 * island names.
 */
namespace Assets.Scripts.Multiplayer.JsonMessages.InternalData
{
    public class ConstructionPartChangeCommand
    {
        public int PosX;
        public int PosZ;
        public int Stage;
        public int PartId;
        public string ItemName;
        public string IslandName;
    }
}
