// Stand-in for Unity's engine (not rebuilt): 2D box triggers (axis-aligned), layers, a 3D raycast that finds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        [NonSerialized] internal int gen;
        [NonSerialized] internal object[] asArg;
        [NonSerialized] internal float minX, maxX, minY, maxY;
        internal override void EnabledChanged() { if (!enabledField) gen++; }
        internal virtual Vector2 Size { get { return Vector2.zero; } }
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2 boxSize = Vector2.one;
        public Vector2 size { get { return boxSize; } set { boxSize = value; } }
        internal override Vector2 Size { get { return boxSize; } }
    }

    public struct LayerMask
    {
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
        public static int NameToLayer(string layerName)
        {
            int i;
            return layerName != null && layers.TryGetValue(layerName, out i) ? i : -1;
        }
    }

    public static class Physics2D
    {
        static readonly uint[] ignore = new uint[32];
        sealed class Pair { internal Collider2D a, b; internal int genA, genB, seen; }
        static readonly Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();
        static readonly List<Collider2D> live = new List<Collider2D>();
        static readonly List<Pair> enter = new List<Pair>(), stay = new List<Pair>(), exit = new List<Pair>();
        static readonly List<long> removed = new List<long>();
        static int step;

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { Physics2D.ignore[layer1] |= 1u << layer2; Physics2D.ignore[layer2] |= 1u << layer1; }
            else { Physics2D.ignore[layer1] &= ~(1u << layer2); Physics2D.ignore[layer2] &= ~(1u << layer1); }
        }

        internal static void ClearPairs() { pairs.Clear(); }

        internal static void Step()
        {
            step++;
            live.Clear();
            foreach (var c in EngineHost.colliders)
            {
                if (c.destroyed || !c.enabledField || !c.go.activeInHierarchy) continue;
                var t = c.go.tr;
                Vector3 p = t.position, s = t.lossyScale;
                Vector2 sz = c.Size;
                float cx = p.x + c.offset.x * s.x, cy = p.y + c.offset.y * s.y;
                // Half-extents come only from position and lossy scale, so a rotated object keeps
                // an axis-aligned box here. In Unity, a BoxCollider2D turns with its transform.
                float hx = Math.Abs(sz.x * s.x) / 2f, hy = Math.Abs(sz.y * s.y) / 2f;
                c.minX = cx - hx; c.maxX = cx + hx; c.minY = cy - hy; c.maxY = cy + hy;
                live.Add(c);
            }
            enter.Clear(); stay.Clear(); exit.Clear();
            int n = live.Count;
            for (int i = 0; i < n; i++)
            {
                var a = live[i];
                int la = a.go.layer & 31;
                for (int j = i + 1; j < n; j++)
                {
                    var b = live[j];
                    if (a.maxX <= b.minX || b.maxX <= a.minX || a.maxY <= b.minY || b.maxY <= a.minY) continue;
                    // Pairs are reported without checking isTrigger or any Rigidbody2D. Unity
                    // sends trigger messages only when a collider is a trigger and one side has a
                    // Rigidbody2D.
                    if (a.go == b.go || (ignore[la] & (1u << (b.go.layer & 31))) != 0) continue;
                    var x = a.id < b.id ? a : b; var y = a.id < b.id ? b : a;
                    long key = ((long)x.id << 32) | (uint)y.id;
                    Pair p;
                    if (pairs.TryGetValue(key, out p))
                    {
                        if (p.genA == x.gen && p.genB == y.gen) { p.seen = step; stay.Add(p); continue; }
                        exit.Add(p);
                    }
                    p = new Pair { a = x, b = y, genA = x.gen, genB = y.gen, seen = step };
                    pairs[key] = p;
                    enter.Add(p);
                }
            }
            removed.Clear();
            foreach (var kv in pairs) if (kv.Value.seen != step) { exit.Add(kv.Value); removed.Add(kv.Key); }
            foreach (var k in removed) pairs.Remove(k);
            foreach (var p in exit) Tell(p, Methods.TriggerExit);
            foreach (var p in enter) Tell(p, Methods.TriggerEnter);
            foreach (var p in stay) Tell(p, Methods.TriggerStay);
        }

        static void Tell(Pair p, int msg)
        {
            Send(p.a, p.b, msg);
            Send(p.b, p.a, msg);
        }

        static void Send(Collider2D self, Collider2D other, int msg)
        {
            var go = self.go;
            if (go.destroyed || !go.activeInHierarchy) return;
            var args = other.asArg ?? (other.asArg = new object[] { other });
            var cs = go.comps;
            for (int i = 0; i < cs.Count; i++)
            {
                var b = cs[i] as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                var m = b.M.m[msg];
                if (m != null) EngineHost.Call(b, m, args);
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Always reports no hit in this stub, unlike Unity, which casts against the scene's 3D
        /// colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
    }
}
