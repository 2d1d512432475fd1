/*
 * Static helpers over Unity PlayerPrefs: Clear resets the saved progress keys, and three helpers
 * store boolean flags as integers.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public static class PlayerPrefbsManager
    {
        /// <summary>
        /// starter_pack and FirstRun are written with explicit values rather than deleted, so later
        /// reads see 0 and 1 instead of whatever default a caller passes.
        /// </summary>
        public static void Clear()
        {
            PlayerPrefs.SetInt("starter_pack", 0);
            PlayerPrefs.DeleteKey("Save01");
            PlayerPrefs.DeleteKey("AmountDaysOnIslands");
            PlayerPrefs.DeleteKey("CurrentHouse");
            PlayerPrefs.DeleteKey("LastIsland");
            PlayerPrefs.DeleteKey("AmountKilledZombies");

            PlayerPrefs.DeleteKey("DiaryPortal");
            PlayerPrefs.DeleteKey("DiaryHelicopter");
            PlayerPrefs.DeleteKey("PortalOpened");
            PlayerPrefs.SetInt("FirstRun", 1);
        }

        public static bool IsTrue(string key)
        {
            // Any nonzero stored value counts as true, and a missing key reads as 0, which is
            // false.
            return PlayerPrefs.GetInt(key, 0) != 0;
        }

        public static void SetTrue(string key)
        {
            PlayerPrefs.SetInt(key, 1);
        }

        public static void SetFalse(string key)
        {
            PlayerPrefs.SetInt(key, 0);
        }
    }
}
