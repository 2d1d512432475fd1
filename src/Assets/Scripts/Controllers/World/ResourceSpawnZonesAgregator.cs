/*
 * Initializes every CraftResourseZone under this object, one per frame, and reports when that pass
 * has finished. Init stores the GameManager and starts the coroutine, so IsLaidOut stays false
 * until Init has been called and every zone has been processed.
 */
namespace Assets.Scripts.Controllers.World
{
    using System.Collections;
    using System.Collections.Generic;

    using Assets.Scripts.Models;

    using UnityEngine;

    public class ResourceSpawnZonesAgregator : MonoBehaviour
    {
        #region Private Fields
        private GameManager _gameManager;

        private List<CraftResourseZone> _resourceSpawnZones;

        #endregion Private Fields

        /// <summary>
        /// True once every zone has spawned its resources.
        /// </summary>
        public bool IsLaidOut { get; private set; }

        #region Public methods
        public void Init(GameManager gameManager)
        {
            this._gameManager = gameManager;
            
            StartCoroutine(InitZones());
        }

        #endregion Public methods

        #region Private methods

        private IEnumerator InitZones()
        {
            // Collected once, from this object and its children; GetComponentsInChildren without
            // arguments skips inactive objects.
            this._resourceSpawnZones = new List<CraftResourseZone>(GetComponentsInChildren<CraftResourseZone>());
            foreach (var resSpawnZone in this._resourceSpawnZones)
            {
                resSpawnZone.Init(this._gameManager);
                // Waiting a frame after each zone spreads the zones' setup over several frames.
                yield return new WaitForEndOfFrame();
            }
            // Set only after Init has been called on the last zone in the list.
            IsLaidOut = true;
        }
        #endregion Private methods
    }
}
