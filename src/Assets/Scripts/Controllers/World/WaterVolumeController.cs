/*
 * A trigger volume that switches player water states as colliders enter and leave it. A collider
 * carrying the player view toggles water mode on the head object found among its children. A
 * collider carrying the head object itself toggles its underwater state.
 */
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    public class WaterVolumeController : MonoBehaviour
    {
        public MeshRenderer WaterMesh;

        private void OnTriggerEnter(Collider otherCollider)
        {
            var player = otherCollider.GetComponent<PlayerViewController>();
            if (player != null)
            {
                // This assumes the player has a PlayerHeadObject child; the result is used without
                // a null check.
                player.GetComponentInChildren<PlayerHeadObject>().InWaterMode(true);
            }
            // The second check is separate from the first, so a collider with both components gets
            // both calls.
            var plH = otherCollider.GetComponent<PlayerHeadObject>();
            if (plH != null)
            {
                plH.UnderWater(true);
            }
        }

        private void OnTriggerExit(Collider otherCollider)
        {
            var player = otherCollider.GetComponent<PlayerViewController>();
            if (player != null)
            {
                player.GetComponentInChildren<PlayerHeadObject>().InWaterMode(false);
            }

            var plH = otherCollider.GetComponent<PlayerHeadObject>();
            if (plH != null)
            {
                plH.UnderWater(false);
            }
        }
    }
}
