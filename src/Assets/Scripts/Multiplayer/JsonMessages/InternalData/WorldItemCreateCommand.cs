/*
 * Plain data for one world item: string item id, global id, amount, durability, and float position
 * and rotation components.
 */
namespace Assets.Scripts.Multiplayer.JsonMessages.InternalData
{
    public class WorldItemCreateCommand
    {
        public string ItemId;
        public int GlobalItemId;
        public int ItemAmount;
        public int Durability;
        public float PosX;
        public float PosY;
        public float PosZ;

        public float RotX;
        public float RotY;
        public float RotZ;
    }
}
