/*
 * Save record for an item lying on the ground: its name, hit points, position, pitch/roll/yaw
 * angles, island and inventory contents. IslandName reads as "SmallIsland" whenever no name or an
 * empty name was stored.
 */
namespace Assets.Scripts.Models
{
    public class GroundItemSaveModel
    {
        public string ItemName;
        public float CurrentHp;
        public float PosX;
        public float PosY;
        public float PosZ;
        public float Pitch;
        public float Roll;
        public float Yaw;
        private string _islandName;
        public string IslandName
        {
            get
            {
                if (string.IsNullOrEmpty(_islandName))
                {
                    return "SmallIsland";
                }
                else
                {
                    return _islandName;
                }

            }
            set
            {
                _islandName = value;
            }
        }

        public InventoryBaseListSaveModel InventoryList;
    }
}
