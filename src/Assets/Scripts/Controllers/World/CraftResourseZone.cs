namespace Assets.Scripts.Controllers.World
{
    using Assets.Scripts.Controllers.CraftResources;

    using UnityEngine;

    /// <summary>
    /// A zone of resource nodes: each child marks a place where a node of ResourcePrefab appears,
    /// with AppearPercent chance.
    /// </summary>
    public class CraftResourseZone : MonoBehaviour
    {
        public GameObject ResourcePrefab;
        public float AppearPercent = 100f;

        protected GameManager _gameManager;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            SpawnResources();
        }

        protected virtual void SpawnResources()
        {
            foreach (Transform place in transform)
            {
                if (Random.Range(0f, 100f) < AppearPercent)
                {
                    var node = Instantiate(ResourcePrefab, place.position, place.rotation);
                    node.GetComponent<CraftResourceSpawner>().Init(_gameManager);
                }
            }
        }
    }
}
