using System.Collections.Generic;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Resources paths of the player's views, and of the resource nodes by the PrefabName their
    /// spawners carry.
    /// </summary>
    public static class GameResourcesPaths
    {
        public static string MainHudPrefab = "Prefabs/UI/MainHud";
        public static string InventoryPanelPrefab = "Prefabs/UI/InventoryPanel";
        public static string InventoryBoxPanelPrefab = "Prefabs/UI/InventoryBoxPanel";
        public static string EquipmentPanelPrefab = "Prefabs/UI/EquipmentPanel";

        public static Dictionary<string, string> Paths = new Dictionary<string, string>
        {
            { "Tree", "Prefabs/Resources/Tree" },
            { "StoneRock", "Prefabs/Resources/StoneRock" },
            { "SandRock", "Prefabs/Resources/SandRock" },
            { "TitaniumRock", "Prefabs/Resources/TitaniumRock" },
            { "Bush", "Prefabs/Resources/Bush" }
        };
    }
}
