// Stand-in for Unity's plain components and helpers (AudioSource, Camera, Light, renderers, Material,
// Canvas, Sprite, Gizmos, StaticBatchingUtility, KeyCode, attributes): fields only, no rendering or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, RightControl, LeftControl
    }

    public class AudioSource : Behaviour
    {
        public bool mute, loop, playOnAwake = true;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, farClipPlane = 1000;
        public float aspect = (float)Screen.width / Screen.height;
        public float[] layerCullDistances = new float[32];
        /// <summary>A plain perspective projection onto a Screen.width x Screen.height screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (z * h * aspect) + 1) * 0.5f * Screen.width, (l.y / (z * h) + 1) * 0.5f * Screen.height, l.z);
        }
    }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material instance;
        public Material sharedMaterial = new Material();
        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get { if (instance == null) instance = new Material(sharedMaterial); return instance; }
            set { instance = value; }
        }
        public bool isPartOfStaticBatch { get; internal set; }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Canvas : Behaviour { }
    public class Sprite : Object
    {
        static readonly Dictionary<string, Sprite> placeholders = new Dictionary<string, Sprite>();
        /// <summary>A blank placeholder sprite of that name (no art ships).</summary>
        public static Sprite Placeholder(string spriteName)
        {
            if (!placeholders.TryGetValue(spriteName, out Sprite s)) placeholders[spriteName] = s = new Sprite { name = spriteName };
            return s;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>Marks the renderers under root as statically batched; nothing is drawn.</summary>
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (Renderer r in staticBatchRoot.GetComponentsInChildren<Renderer>(true)) r.isPartOfStaticBatch = true;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string itemName) { } }
}
