/*
 * Carries one construction part change: its slot, stage, grid cell, part item and island.
 */
namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstrPartChangedMessage
    {
        public ConstructionPartType ConstructionPart;
        public int StageId;
        public int PosX;
        public int PosZ;
        public string ItemName;
        public string IslandName;
    }
}
