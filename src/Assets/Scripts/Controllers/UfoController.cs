/*
 * Flies this object out to a randomly chosen target point once per day cycle, pauses there, then
 * flies it home. Update compares the integer part of the WorldController's cycle time with
 * ScanStartTime. When they match and no scan is running, it rolls against AppearPobably and, on
 * success, starts StartScanning. A failed roll is repeated on every frame while the whole-number
 * time still matches. StartScanning clears _isScanning once the object is back at its start
 * position, which allows a later scan.
 */
using Assets.Scripts.Controllers.World;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class UfoController : MonoBehaviour
    {

        #region Public Fields

        /// <summary>
        /// Percent chance; the test is Random.Range(0, 100) &lt;= value, so 50 passes on 51 of 100
        /// values and any value of 99 or more always passes.
        /// </summary>
        public int AppearPobably = 50;
        public WorldController WorldController;
        public int ScanStartTime; 
        public float Speed;
        public List<Transform> TragetPoints;
        public Light Light; 


        #endregion Public Fields


        #region Private Fields

        
        bool _isScanning;
        Transform _currentTargetPosition;
        /// <summary>
        /// Home position captured in Start; the return leg moves back to it.
        /// </summary>
        Vector3 _startPosition; 

        #endregion Private Fields


        #region Unity lifecycle
        private void Start()
        {
            _startPosition = transform.position;
            Light.enabled = false;
        }

        /// <summary>
        /// MoveTowards covers Speed units per second and never overshoots, so the exact position
        /// comparisons end on arrival. The object waits 10 seconds at the target before heading
        /// back.
        /// </summary>
        IEnumerator StartScanning()
        {
            _currentTargetPosition = TragetPoints[Random.Range(0, TragetPoints.Count)];

            while (transform.position != _currentTargetPosition.position)
            {
                transform.position = Vector3.MoveTowards(transform.position, _currentTargetPosition.position, Speed * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(10);
           
            while (transform.position != _startPosition)
            {
                transform.position = Vector3.MoveTowards(transform.position, _startPosition, Speed * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            _isScanning = false;
        
        }


        private void Update()
        {
            if ((int)this.WorldController._currentCycleTime == this.ScanStartTime && !_isScanning && Random.Range(0, 100) <= AppearPobably)
            {
                
                _isScanning = true;
                StopAllCoroutines();      
                StartCoroutine(StartScanning());
            }
        }
        private void OnDestroy()
        {
            StopAllCoroutines(); 
        }

        #endregion Unity lifecycle
    }
}
