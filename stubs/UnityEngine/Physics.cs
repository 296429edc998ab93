// Stand-in for Unity's physics, plain: Rigidbody moves by its velocity, colliders are world-space boxes
// (rotation ignored) that raise OnTriggerEnter/OnTriggerExit, Physics.Linecast hits them, and LayerMask
// reads the project's layer names from ProjectSettings/TagManager.json. No real dynamics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        internal virtual void GetBox(out Vector3 center, out Vector3 half) { center = transform.position; half = Vector3.zero; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override void GetBox(out Vector3 c, out Vector3 half)
        {
            c = transform.TransformPoint(center);
            Vector3 s = Vector3.Scale(size * 0.5f, transform.lossyScale);
            half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override void GetBox(out Vector3 c, out Vector3 half)
        {
            c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            half = new Vector3(r, r, r);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                if (Object.Alive(go) && go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Collider col && col.enabled && Object.Alive(col)) list.Add(col);
            return list;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (rb != null && !rb.isKinematic && dt > 0) go.transform.position += rb.velocity * dt;
            }
            List<Collider> colliders = LiveColliders();
            var boxes = colliders.ToDictionary(c => c, c => { c.GetBox(out Vector3 ce, out Vector3 h); return (ce, h); });
            var moving = colliders.Where(c => c.attachedRigidbody != null).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in moving)
                foreach (Collider b in colliders)
                {
                    if (a == b || !(a.isTrigger || b.isTrigger) || a.attachedRigidbody == b.attachedRigidbody) continue;
                    var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    if (now.Contains(pair)) continue;
                    var ba = boxes[a]; var bb = boxes[b];
                    if (Math.Abs(ba.ce.x - bb.ce.x) < ba.h.x + bb.h.x && Math.Abs(ba.ce.y - bb.ce.y) < ba.h.y + bb.h.y && Math.Abs(ba.ce.z - bb.ce.z) < ba.h.z + bb.h.z)
                        now.Add(pair);
                }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach (var pair in now) if (!before.Contains(pair)) Notify(pair, "OnTriggerEnter");
            foreach (var pair in before)
                if (!now.Contains(pair) && Object.Alive(pair.Item1) && Object.Alive(pair.Item2) && pair.Item1.enabled && pair.Item2.enabled
                    && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Notify(pair, "OnTriggerExit");
        }

        static void Notify((Collider a, Collider b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }
        static void Deliver(Collider self, Collider other, string message)
        {
            if (!Object.Alive(self) || !Object.Alive(other)) return;
            Engine.SendPhysicsMessage(self.gameObject, message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendPhysicsMessage(rb.gameObject, message, other);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = end - start;
            float best = float.MaxValue;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.GetBox(out Vector3 ce, out Vector3 h);
                float tmin = 0, tmax = 1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float lo = ce[i] - h[i], hi = ce[i] + h[i];
                    if (Math.Abs(d[i]) < 1e-9f) { if (start[i] < lo || start[i] > hi) miss = true; continue; }
                    float t1 = (lo - start[i]) / d[i], t2 = (hi - start[i]) / d[i];
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    if (tmin > tmax) miss = true;
                }
                if (!miss && tmin < best)
                {
                    best = tmin;
                    hitInfo.point = start + d * tmin;
                    hitInfo.distance = d.magnitude * tmin;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        int mask;
        static Dictionary<int, string> names;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }

        static Dictionary<int, string> Names()
        {
            if (names != null) return names;
            names = new Dictionary<int, string> { { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" } };
            string file = Path.Combine(Engine.DataPath, "ProjectSettings", "TagManager.json");
            if (File.Exists(file))
                foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("layers").EnumerateObject())
                    names[int.Parse(p.Name)] = p.Value.GetString();
            return names;
        }
        public static int NameToLayer(string layerName)
        {
            foreach (var p in Names()) if (p.Value == layerName) return p.Key;
            return -1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
