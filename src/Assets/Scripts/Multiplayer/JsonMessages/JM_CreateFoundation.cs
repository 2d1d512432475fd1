/*
 * One foundation to create, with integer X/Z position, height and island name, tagged by
 * MessageType.
 */
namespace Assets.Scripts.Multiplayer.JsonMessages
{
    public class JM_CreateFoundation
    {
        public string MessageType = "JM_CreateFoundation";
        public int PosX;
        public int PosZ;
        public float Height;
        public string IslandName;
    }
}
