/*
 * Base class for building pieces. Its constructor sets the Construction category before any
 * subclass body runs. Its fields hold the piece type, the prefab paths and the build-square
 * offsets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.Items
{
    public class ConstructionItem : ItemBase
    {
        public ConstructionObjectType ConstructionType;
        public string ConstructionPrefab;
        public string ConstructionPrefabTemplate;
        /// <summary>
        /// Set by the WallDoor and WallWindow pieces in this document; every other piece leaves it
        /// null.
        /// </summary>
        public string AdditionalItemPrefab;

        /// <summary>
        /// Initialized here so each instance owns an empty list that subclass constructors can Add
        /// to without checking for null.
        /// </summary>
        public List<Vector3> PositionsInBuildSquare = new List<Vector3>();

        public ConstructionItem()
        {
            Category = ItemCategory.Construction;
        }
    }
}
