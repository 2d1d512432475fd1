/*
 * Plain data for one construction square to create: integer X/Z position, float height, island and
 * item names, and a list of string-to-string dictionaries, one per stage.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages.InternalData
{
    public class ConstructionSquareCreateCommand
    {
        public int PosX;
        public int PosZ;
        public float Height;
        public string IslandName;
        public string ItemName;
        public List<Dictionary<string, string>> StagesList;
    }
}
