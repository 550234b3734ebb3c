/*
 * Stand-in for the game engine's 2D physics (UnityEngine): box colliders, rigid bodies that fall
 * and land on static solids, raycasts and box casts with layer masks, and trigger-enter messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Axis-aligned box colliders and bodies moved by a fixed-step pass: falls land on static
    /// solids, and trigger pairs fire once when they begin to overlap.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        struct Box
        {
            public float x0, y0, x1, y1;
            public bool Overlaps(Box b) => x0 < b.x1 && b.x0 < x1 && y0 < b.y1 && b.y0 < y1;
        }

        static Box BoxOf(BoxCollider2D c)
        {
            // Rotation is ignored, so every box stays axis-aligned, unlike Unity, which rotates
            // box colliders with their transform.
            Vector3 p = c.transform.position, s = c.transform.lossyScale;
            float cx = p.x + c.offset.x * s.x, cy = p.y + c.offset.y * s.y;
            float w = Math.Abs(c.size.x * s.x) / 2, h = Math.Abs(c.size.y * s.y) / 2;
            return new Box { x0 = cx - w, x1 = cx + w, y0 = cy - h, y1 = cy + h };
        }

        static IEnumerable<BoxCollider2D> Usable(int layerMask)
            => Engine.colliders.Where(c => !c.destroyed && c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.gameObject.activeInHierarchy);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        /// <summary>Every collider the segment touches, nearest first; one holding the origin at 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length == 0)
                return new RaycastHit2D[0];
            Vector2 d = direction * (1 / length);
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D c in Usable(layerMask))
            {
                Box b = BoxOf(c);
                float t0 = 0, t1 = distance;
                if (Slab(origin.x, d.x, b.x0, b.x1, ref t0, ref t1) && Slab(origin.y, d.y, b.y0, b.y1, ref t0, ref t1))
                    hits.Add(new RaycastHit2D { collider = c, distance = t0, point = origin + d * t0 });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f)
                return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        /// <summary>Only a cast of distance 0 is used: the first collider that overlaps the box.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The angle and direction are ignored as well; Unity sweeps a rotated box along the
            // direction.
            Box q = new Box { x0 = origin.x - size.x / 2, x1 = origin.x + size.x / 2, y0 = origin.y - size.y / 2, y1 = origin.y + size.y / 2 };
            BoxCollider2D c = Usable(layerMask).FirstOrDefault(x => BoxOf(x).Overlaps(q));
            return c == null ? default : new RaycastHit2D { collider = c, point = origin };
        }

        /// <summary>
        /// Gravity moves each body; a fall stops on top of a solid collider of an object without a
        /// body. Then each body's colliders are checked against all others for triggers that begin
        /// to overlap, and both sides' scripts get OnTriggerEnter2D.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var all = Usable(-1).Select(c => (c, box: BoxOf(c), body: c.GetComponentInParent<Rigidbody2D>())).ToList();
            var solids = all.Where(x => x.body == null && !x.c.isTrigger).Select(x => x.box).ToList();
            Rigidbody2D[] moving = Engine.bodies.Where(r => !r.destroyed && r.gameObject.activeInHierarchy).ToArray();
            foreach (Rigidbody2D r in moving)
            {
                // Gravity is a fixed 9.81 downward here, while Unity reads the configurable
                // Physics2D.gravity.
                r.velocity.y -= 9.81f * r.gravityScale * dt;
                float dy = r.velocity.y * dt;
                BoxCollider2D own = r.GetComponent<BoxCollider2D>();
                // Only downward motion onto static solids is blocked; Unity resolves contacts in
                // every direction and between moving bodies too.
                if (dy < 0 && own != null && own.enabled && !own.isTrigger)
                {
                    Box b = BoxOf(own);
                    foreach (Box s in solids)
                    {
                        if (s.x0 < b.x1 && b.x0 < s.x1 && b.y0 >= s.y1 - 1e-4f && b.y0 + dy < s.y1)
                        {
                            dy = Math.Max(dy, s.y1 - b.y0);
                            r.velocity.y = 0;
                        }
                    }
                }
                r.transform.position += new Vector3(r.velocity.x * dt, dy, 0);
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            foreach (Rigidbody2D r in moving)
            {
                foreach (BoxCollider2D c in r.GetComponentsInChildren<BoxCollider2D>().Where(c => c.enabled))
                {
                    Box b = BoxOf(c);
                    foreach (var other in all)
                    {
                        if (other.body == r || !(c.isTrigger || other.c.isTrigger) || !b.Overlaps(other.box))
                            continue;
                        var pair = c.id < other.c.id ? (c, other.c) : (other.c, c);
                        if (now.Add(pair) && !touching.Contains(pair))
                            entered.Add(pair);
                    }
                }
            }
            touching = now;
            // Only enter messages are sent; Unity also sends OnTriggerStay2D and OnTriggerExit2D.
            foreach (var (a, b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (!m.destroyed && self.gameObject.activeInHierarchy)
                    Engine.Invoke(m, Engine.TriggerMessage, other);
        }
    }
}
