// Stand-in for Unity's 2D physics, written from this project's calls: bodies move by their velocity, circle and
// axis-aligned box colliders send trigger messages, and Raycast and OverlapCircle query them by layer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Bodies move only by this velocity, with no gravity, mass or collision response, unlike
        /// Unity, where a dynamic body falls under gravity and is pushed apart from solid
        /// colliders.
        /// </summary>
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Each shape sits at the transform's position and ignores its rotation and scale, unlike
        /// Unity, where a collider follows the transform's full pose.
        /// </summary>
        internal Vector2 center => transform.position;

        internal abstract float Distance(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Distance(Vector2 point) => Mathf.Max((point - center).magnitude - radius, 0);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override float Distance(Vector2 point)
        {
            Vector2 outside = new Vector2(Mathf.Max(Mathf.Abs(point.x - center.x) - size.x / 2, 0), Mathf.Max(Mathf.Abs(point.y - center.y) - size.y / 2, 0));
            return outside.magnitude;
        }
    }

    /// <summary>
    /// Only the collider is filled in here; Unity's hit also reports the point, normal, distance
    /// and fraction of the ray.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>
        /// An unknown name is added as a new layer in this stub, so it never gives -1, unlike
        /// Unity, which returns -1 for a layer that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders(int layerMask = ~0)
        {
            return GameObject.all.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D nearest = null;
            float nearestDistance = distance;
            foreach (Collider2D collider in Colliders(layerMask))
            {
                for (float travelled = 0; travelled <= nearestDistance; )
                {
                    float step = collider.Distance(origin + direction.normalized * travelled);
                    if (step < 1e-4f)
                    {
                        nearest = collider;
                        nearestDistance = travelled;
                        break;
                    }
                    travelled += step;
                }
            }
            return new RaycastHit2D { collider = nearest };
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).FirstOrDefault(c => c.Distance(point) < radius);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D circle)
            {
                return b.Distance(circle.center) < circle.radius;
            }
            if (b is CircleCollider2D)
            {
                return Overlap(b, a);
            }
            BoxCollider2D p = (BoxCollider2D)a, q = (BoxCollider2D)b;
            return Mathf.Abs(p.center.x - q.center.x) < (p.size.x + q.size.x) / 2 && Mathf.Abs(p.center.y - q.center.y) < (p.size.y + q.size.y) / 2;
        }

        internal static void Simulate(float deltaTime)
        {
            foreach (Rigidbody2D body in GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                if (body.constraints != RigidbodyConstraints2D.FreezeAll)
                {
                    body.transform.position += (Vector3)(body.velocity * deltaTime);
                }
            }
            List<Collider2D> colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && Overlap(a, b))
                    {
                        now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
                    }
                }
            }
            foreach ((Collider2D, Collider2D) pair in now)
            {
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach ((Collider2D, Collider2D) pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                Tell(pair, "OnTriggerExit2D");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell((Collider2D, Collider2D) pair, string message)
        {
            if (pair.Item1.gameObject.activeInHierarchy)
            {
                pair.Item1.gameObject.SendMessage(message, pair.Item2);
            }
            if (pair.Item2.gameObject.activeInHierarchy)
            {
                pair.Item2.gameObject.SendMessage(message, pair.Item1);
            }
        }
    }
}
