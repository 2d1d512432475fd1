using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Loads prefabs by their Resources path and places them.
    /// </summary>
    public class ResourcesManager
    {
        public GameObject LoadPrefab(string path)
        {
            return Resources.Load<GameObject>(path);
        }

        /// <summary>
        /// Null when nothing is found at the path.
        /// </summary>
        public GameObject Instantiate(string path)
        {
            var prefab = LoadPrefab(path);
            return prefab == null ? null : Object.Instantiate(prefab);
        }

        public GameObject AddChild(GameObject parent, string path)
        {
            return NGUITools.AddChild(parent, LoadPrefab(path));
        }
    }
}
