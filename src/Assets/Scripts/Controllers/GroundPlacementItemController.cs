using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// The preview of an item to place on the ground: it follows the player and stands on the
    /// terrain.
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
            transform.position = position;
        }
    }
}
