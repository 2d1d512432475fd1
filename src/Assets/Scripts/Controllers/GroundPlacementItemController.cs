using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// The preview of an item to place on the ground: it follows the player and stands on the
    /// terrain, or floats on the water where a raft or a fish trap finds it below.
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
