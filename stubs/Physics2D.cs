// Stand-in for Unity's 2D physics queries: LayerMask (names from ProjectSettings/TagManager.asset),
// BoxCollider2D, CircleCollider2D, Physics2D.Linecast and Raycast. Nothing is simulated.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        static string[] layerNames;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>The layers: list of the project's tag manager settings, copied beside the build output.</summary>
        static string[] LayerNames()
        {
            if (layerNames != null) return layerNames;
            // The names come from reading ProjectSettings/TagManager.asset beside the build
            // output, so this throws if that file is absent; Unity knows its layer names without
            // any such file.
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
            return layerNames = lines.SkipWhile(l => l.Trim() != "layers:").Skip(1)
                .TakeWhile(l => l.TrimStart().StartsWith("-")).Select(l => l.Trim().Substring(1).Trim()).ToArray();
        }

        public static int NameToLayer(string layerName) => Array.IndexOf(LayerNames(), layerName);

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(layer => layer >= 0).Aggregate(0, (mask, layer) => mask | 1 << layer);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
    }

    public struct Ray2D
    {
        public Vector2 origin, direction;
        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        /// <summary>
        /// The offset is added in world units, ignoring the object's scale and rotation; Unity
        /// treats a collider's offset as local, so there it scales and turns with the transform.
        /// </summary>
        internal Vector2 Center => (Vector2)transform.position + offset;

        public abstract bool OverlapPoint(Vector2 point);

        /// <summary>The fraction of the segment at which it enters this collider, with the normal there.</summary>
        internal abstract bool Cast(Vector2 start, Vector2 motion, out float fraction, out Vector2 normal);
    }

    /// <summary>An axis-aligned box: size times the object's world scale.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Rotation is ignored here and the box stays aligned to the world axes, while Unity's
        /// BoxCollider2D turns with its object.
        /// </summary>
        Vector2 HalfSize => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x), Mathf.Abs(size.y * transform.lossyScale.y)) / 2;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 d = point - Center, half = HalfSize;
            return Mathf.Abs(d.x) <= half.x && Mathf.Abs(d.y) <= half.y;
        }

        internal override bool Cast(Vector2 start, Vector2 motion, out float fraction, out Vector2 normal)
        {
            Vector2 min = Center - HalfSize, max = Center + HalfSize;
            fraction = 0;
            normal = -motion.normalized;
            if (start.x > min.x && start.x < max.x && start.y > min.y && start.y < max.y) return true;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            if (!Slab(start.x, motion.x, min.x, max.x, ref enter, ref exit, out bool enterX)) return false;
            if (!Slab(start.y, motion.y, min.y, max.y, ref enter, ref exit, out bool enterY)) return false;
            if (enter < 0 || enter > 1 || enter > exit) return false;
            fraction = enter;
            normal = enterY ? new Vector2(0, -Mathf.Sign(motion.y)) : new Vector2(-Mathf.Sign(motion.x), 0);
            return true;
        }

        static bool Slab(float start, float motion, float min, float max, ref float enter, ref float exit, out bool entersHere)
        {
            entersHere = false;
            if (motion == 0) return start >= min && start <= max;
            float t1 = (min - start) / motion, t2 = (max - start) / motion;
            if (Mathf.Min(t1, t2) > enter)
            {
                enter = Mathf.Min(t1, t2);
                entersHere = true;
            }
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return true;
        }
    }

    /// <summary>A circle: radius times the larger axis of the object's world scale.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float WorldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));

        public override bool OverlapPoint(Vector2 point) => (point - Center).magnitude <= WorldRadius;

        internal override bool Cast(Vector2 start, Vector2 motion, out float fraction, out Vector2 normal)
        {
            Vector2 fromCenter = start - Center;
            float r = WorldRadius;
            fraction = 0;
            normal = -motion.normalized;
            if (fromCenter.sqrMagnitude < r * r) return true;
            float a = motion.sqrMagnitude, b = 2 * Vector2.Dot(fromCenter, motion), c = fromCenter.sqrMagnitude - r * r;
            float discriminant = b * b - 4 * a * c;
            if (a == 0 || discriminant < 0) return false;
            fraction = (-b - Mathf.Sqrt(discriminant)) / (2 * a);
            if (fraction < 0 || fraction > 1 || b >= 0) return false;
            normal = (fromCenter + motion * fraction).normalized;
            return true;
        }
    }

    public static class Physics2D
    {
        /// <summary>The nearest hit among enabled colliders of active objects on the mask's layers; no hit leaves collider null.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            Vector2 motion = end - start;
            foreach (var collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (!collider.enabled || (layerMask & 1 << collider.gameObject.layer) == 0) continue;
                if (!collider.Cast(start, motion, out float fraction, out Vector2 normal)) continue;
                float distance = fraction * motion.magnitude;
                if (distance < best.distance)
                    best = new RaycastHit2D { collider = collider, point = start + motion * fraction, normal = normal, distance = distance };
            }
            if (best.collider == null) best.distance = 0;
            return best;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            Linecast(origin, origin + direction.normalized * distance, layerMask);
    }
}
