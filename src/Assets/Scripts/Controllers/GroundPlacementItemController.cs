using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// The preview of an item to place on the ground: it follows the player and stands on the
    /// highest surface below it (a floor, or else the terrain), or floats on the water where a raft
    /// or a fish trap finds it below.
    /// </summary>
    public class GroundPlacementItemController : MonoBehaviour
    {
        private PlayerViewController _player;

        public void Init(PlayerViewController player)
        {
            _player = player;
        }

        private void Update()
        {
            if (_player == null || Terrain.activeTerrain == null)
            {
                return;
            }
            var position = transform.position;
            position.y = Terrain.activeTerrain.SampleHeight(position);
            var from = new Vector3(position.x, _player.DropObjectSpawnPlace.transform.position.y, position.z);
            foreach (var hit in Physics.RaycastAll(new Ray(from, Vector3.down)))
            {
                if (!hit.collider.isTrigger && !hit.collider.transform.IsChildOf(transform) && !hit.collider.transform.IsChildOf(_player.transform))
                {
                    position.y = Mathf.Max(position.y, hit.point.y);
                }
            }
            foreach (var water in GameObject.FindGameObjectsWithTag("Water"))
            {
                var bounds = water.GetComponent<Collider>().bounds;
                if (bounds.Contains(new Vector3(position.x, bounds.center.y, position.z)))
                {
                    position.y = Mathf.Max(position.y, bounds.max.y);
                }
            }
            transform.position = position;
        }
    }
}
