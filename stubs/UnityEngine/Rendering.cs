// Stand-in for the engine's cameras, lights, renderers, materials and textures: they hold the values set on them and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get { return (Camera)EngineLoop.FindObjects(typeof(Camera)).FirstOrDefault(c => ((Camera)c).isActiveAndEnabled && ((Camera)c).tag == "MainCamera"); }
        }

        /// <summary>
        /// Read-only here and taken from the screen size; Unity's aspect can also be set.
        /// </summary>
        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((position.x * 2f - 1f) * tan * aspect, (position.y * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        [NonSerialized] private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value)
        {
            _properties[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            return _properties.TryGetValue(propertyName, out object v) ? (Color)v : Color.white;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            _properties[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return _properties.TryGetValue(propertyName, out object v) ? (Texture)v : null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        public Material material
        {
            // Returns the shared material itself, so changes reach every user of it; Unity copies
            // the shared material on first access.
            get { return sharedMaterial ?? (sharedMaterial = new Material { name = name }); }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Projector : Behaviour
    {
        public Material material;
    }

    public class GUITexture : Behaviour
    {
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1f;
    }
}
