// The engine stand-in's reader of prefab files: plain JSON trees of objects, components and the inspector values that the code reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
        private static readonly string[] _scriptAssemblies = { "Assembly-CSharp", "Plugins" };

        /// <summary>
        /// Reads a prefab as a JSON tree; the engine's own prefab assets are stored in YAML or
        /// binary serialized form, which this stub does not read.
        /// </summary>
        public static GameObject Load(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                var pending = new List<Action>();
                bool loading = EngineLoop.LoadingAssets;
                EngineLoop.LoadingAssets = true;
                try
                {
                    GameObject root = Build(doc.RootElement, null, pending, null);
                    foreach (Action a in pending) a();
                    return root;
                }
                finally
                {
                    EngineLoop.LoadingAssets = loading;
                }
            }
        }

        private static GameObject Build(JsonElement e, Transform parent, List<Action> pending, GameObject root)
        {
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject");
            root = root ?? go;
            if (parent != null) go.transform.AttachTo(parent);
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("active", out JsonElement active)) go.activeSelfFlag = active.GetBoolean();
            if (e.TryGetProperty("position", out JsonElement pos)) go.transform.localPositionValue = (Vector3)Convert(pos, typeof(Vector3), root, pending, null);
            if (e.TryGetProperty("rotation", out JsonElement rot)) go.transform.localRotationValue = Quaternion.Euler((Vector3)Convert(rot, typeof(Vector3), root, pending, null));
            if (e.TryGetProperty("scale", out JsonElement scale)) go.transform.localScaleValue = (Vector3)Convert(scale, typeof(Vector3), root, pending, null);
            if (e.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type type = FindType(typeName) ?? throw new InvalidOperationException("Prefab names an unknown component type: " + typeName);
                    Component component = type == typeof(Transform) ? go.transform : go.AttachComponent(type);
                    if (c.TryGetProperty("fields", out JsonElement fields)) SetMembers(component, fields, root, pending);
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, pending, root);
            }
            return go;
        }

        private static void SetMembers(object target, JsonElement fields, GameObject root, List<Action> pending)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                MemberInfo member = FindMember(target.GetType(), p.Name) ?? throw new InvalidOperationException(target.GetType().Name + " has no field " + p.Name);
                Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                object value = Convert(p.Value, memberType, root, pending, v => Assign(member, target, v));
                Assign(member, target, value);
            }
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        private static void Assign(MemberInfo member, object target, object value)
        {
            if (member is FieldInfo f) f.SetValue(target, value);
            else ((PropertyInfo)member).SetValue(target, value);
        }

        // A reference inside the prefab ("#path" or "#path:Type") is set once the whole tree is built, through 'late'.
        private static object Convert(JsonElement e, Type type, GameObject root, List<Action> pending, Action<object> late)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Null:
                    return null;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return e.GetBoolean();
                case JsonValueKind.Number:
                    if (type.IsEnum) return Enum.ToObject(type, e.GetInt32());
                    return System.Convert.ChangeType(e.GetDouble(), type);
                case JsonValueKind.String:
                    string s = e.GetString();
                    if (type.IsEnum) return Enum.Parse(type, s);
                    if (type == typeof(string)) return s;
                    if (s.StartsWith("@")) return Resources.Load(s.Substring(1), type == typeof(Object) ? typeof(GameObject) : type);
                    if (s.StartsWith("#"))
                    {
                        pending.Add(() => late(Resolve(root, s.Substring(1), type)));
                        return null;
                    }
                    throw new InvalidOperationException("Cannot read '" + s + "' as " + type.Name);
                case JsonValueKind.Array:
                    float[] n = e.ValueKind == JsonValueKind.Array && e.EnumerateArray().All(x => x.ValueKind == JsonValueKind.Number)
                        ? e.EnumerateArray().Select(x => x.GetSingle()).ToArray() : null;
                    if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
                    if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                    if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                    if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
                    return ConvertList(e, type, root, pending);
                default:
                    if (typeof(IDictionary).IsAssignableFrom(type))
                    {
                        var dictionary = (IDictionary)Activator.CreateInstance(type);
                        foreach (JsonProperty p in e.EnumerateObject()) dictionary[p.Name] = Convert(p.Value, type.GetGenericArguments()[1], root, pending, null);
                        return dictionary;
                    }
                    object obj = Activator.CreateInstance(type, true);
                    SetMembers(obj, e, root, pending);
                    return obj;
            }
        }

        private static object ConvertList(JsonElement e, Type type, GameObject root, List<Action> pending)
        {
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            JsonElement[] items = e.EnumerateArray().ToArray();
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    int index = i;
                    array.SetValue(Convert(items[i], element, root, pending, v => array.SetValue(v, index)), i);
                }
                return array;
            }
            IList list = (IList)Activator.CreateInstance(type);
            for (int i = 0; i < items.Length; i++)
            {
                int index = i;
                list.Add(Convert(items[i], element, root, pending, v => list[index] = v));
            }
            return list;
        }

        private static object Resolve(GameObject root, string reference, Type type)
        {
            string[] parts = reference.Split(':');
            Transform t = parts[0].Length == 0 ? root.transform : root.transform.Find(parts[0]);
            if (t == null) throw new InvalidOperationException("Prefab " + root.name + " has no object at " + parts[0]);
            if (parts.Length > 1) return t.gameObject.GetComponent(FindType(parts[1]));
            if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
            return t.gameObject.GetComponent(type);
        }

        internal static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out Type found)) return found;
            foreach (string assemblyName in _scriptAssemblies)
            {
                try
                {
                    Assembly.Load(assemblyName);
                }
                catch (System.IO.FileNotFoundException)
                {
                }
            }
            Type[] all = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name == "UnityEngine" || _scriptAssemblies.Contains(a.GetName().Name))
                .SelectMany(a => a.GetTypes()).ToArray();
            found = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            _types[name] = found;
            return found;
        }
    }
}
