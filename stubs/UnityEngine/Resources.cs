// Stand-in for the engine's Resources: a prefab file under the Resources folder becomes a GameObject asset; art with no file is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        // Host side: the folder that holds the prefab files.
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Unity's untyped Load accepts any asset type, while this one asks for a GameObject.
        /// </summary>
        public static Object Load(string path)
        {
            return Load(path, typeof(GameObject));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.Name + ":" + path;
            if (_cache.TryGetValue(key, out Object cached)) return cached;
            Object asset;
            string file = Path.Combine(Root, path + ".prefab");
            if (File.Exists(file) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                asset = PrefabLoader.Load(file);
            }
            else if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
            {
                EngineLoop.LoadingAssets = true;
                try
                {
                    asset = new GameObject(Path.GetFileName(path));
                }
                finally
                {
                    EngineLoop.LoadingAssets = false;
                }
            }
            else if (typeof(Object).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract && !typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = Path.GetFileName(path);
            }
            else
            {
                return null;
            }
            _cache[key] = asset;
            return asset;
        }

        internal static void ClearCache()
        {
            _cache.Clear();
        }
    }
}
