/*
 * On Awake, disables all listed cameras and then re-enables one chosen at random, so the list must
 * hold at least one entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class BackgroundCameraSelector : MonoBehaviour
    {
        public List<GameObject> Cameras;

        // Use this for initialization
        void Awake()
        {

            foreach (GameObject go in Cameras) {
                go.SetActive(false);
            }

            Cameras[Random.Range(0, Cameras.Count)].SetActive(true);
        }
    }
}
