/*
 * Holds the saved state of one foundation: its grid cell, island, item name and height, and for
 * each stage the item id placed in each of six slots. PrepareToSave fills StagesList from a live
 * foundation controller. Destroy and ClearDestroy only set IsDestroyed, which makes PrepareToSave
 * refuse.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionSquare
    {
        /// <summary>
        /// Keys of each stage dictionary, one for each slot of a stage.
        /// </summary>
        public static string Lwall = "L_Wall";
        public static string Rwall = "R_Wall";
        public static string Dwall = "D_Wall";
        public static string Uwall = "U_Wall";
        public static string Ceil = "Ceil";
        public static string Stairs = "Stairs";

        public int PosX { get; private set; }
        public int PosZ { get; private set; }

        public string IslandName { get; set; }
        public string ItemName { get; set; }
        public float Height;

        /// <summary>
        /// One dictionary per stage, in stage order, rebuilt by each PrepareToSave.
        /// </summary>
        public List<Dictionary<string, string>> StagesList;

        public bool IsDestroyed { get; private set; }

        public void SetPosition(int posX, int posZ)
        {
            PosX = posX;
            PosZ = posZ;
        }

        public bool PrepareToSave(ConstructionFoundationController FoundationController)
        {
            // A destroyed square returns false and keeps its previous StagesList.
            if (IsDestroyed)
            {
                return false;
            }
            StagesList = new List<Dictionary<string, string>>();
            foreach (var stage in FoundationController.StagesControllers)
            {
                var stageContainer = GetStageTemplate();
                // Unity's bool check is false for an empty slot or a destroyed part, and such a
                // slot keeps its empty string. Example: a stage holding only a left wall and
                // stairs saves two ids and four empty strings, while the empty top stage saves six
                // empty strings.
                if (stage.UWall)
                {
                    stageContainer[Uwall] = stage.UWall.GetComponent<ConstructionPartMarker>().ConstructionItemId;
                }
                if (stage.DWall)
                {
                    stageContainer[Dwall] = stage.DWall.GetComponent<ConstructionPartMarker>().ConstructionItemId;
                }
                if (stage.RWall)
                {
                    stageContainer[Rwall] = stage.RWall.GetComponent<ConstructionPartMarker>().ConstructionItemId;
                }
                if (stage.LWall)
                {
                    stageContainer[Lwall] = stage.LWall.GetComponent<ConstructionPartMarker>().ConstructionItemId;
                }
                if (stage.Ceiling)
                {
                    stageContainer[Ceil] = stage.Ceiling.GetComponent<ConstructionPartMarker>().ConstructionItemId;
                }
                if (stage.Stairs)
                {
                    stageContainer[Stairs] = stage.Stairs.GetComponent<ConstructionPartMarker>().ConstructionItemId;
                }
                StagesList.Add(stageContainer);
            }
            return true;
        }

        public static Dictionary<string, string> GetStageTemplate()
        {
            // A new dictionary is built on each call, so stages never share one.
            var stageContainer = new Dictionary<string, string>();
            stageContainer[Lwall] = string.Empty;
            stageContainer[Rwall] = string.Empty;
            stageContainer[Dwall] = string.Empty;
            stageContainer[Uwall] = string.Empty;
            stageContainer[Ceil] = string.Empty;
            stageContainer[Stairs] = string.Empty;
            return stageContainer;
        }

        public void ClearDestroy()
        {
            IsDestroyed = true;
        }
        /// <summary>
        /// Same effect as ClearDestroy: the data stays and only the flag changes.
        /// </summary>
        public void Destroy()
        {
            IsDestroyed = true;
        }
    }
}
