// Stand-in for the Unity engine's 2D physics (UnityEngine), not the real engine: bodies move by
// their velocity under gravity, falling bodies rest on solid static boxes, and overlapping boxes
// send the trigger and collision messages once per contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Force ? World.FrameStep * Time.timeScale : 1);

        public void Sleep() => velocity = Vector2.zero;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal Rigidbody2D body => gameObject.GetComponent<Rigidbody2D>();

        internal (float minX, float minY, float maxX, float maxY) Box()
        {
            Vector3 s = transform.localScale, p = transform.position;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            return (cx - hx, cy - hy, cx + hx, cy + hy);
        }

        internal bool Touches(Collider2D o)
        {
            var a = Box(); var b = o.Box();
            return a.minX <= b.maxX && b.minX <= a.maxX && a.minY <= b.maxY && b.minY <= a.maxY;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { contacts.Clear(); gravity = new Vector2(0, -9.81f); }

        /// <summary>A collider on the masked layers whose box overlaps the box between the two corners.</summary>
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            float minX = Math.Min(pointA.x, pointB.x), maxX = Math.Max(pointA.x, pointB.x);
            float minY = Math.Min(pointA.y, pointB.y), maxY = Math.Max(pointA.y, pointB.y);
            return Colliders().FirstOrDefault(c =>
            {
                var b = c.Box();
                return (layerMask & (1 << c.gameObject.layer)) != 0 && b.minX <= maxX && minX <= b.maxX && b.minY <= maxY && minY <= b.maxY;
            });
        }

        static List<Collider2D> Colliders() => World.All<Collider2D>().Where(c => c.enabled).ToList();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            var colliders = Colliders();
            var ground = colliders.Where(c => !c.isTrigger && c.body == null).ToList();
            foreach (var rb in World.All<Rigidbody2D>().ToList())
            {
                rb.velocity += gravity * rb.gravityScale * dt;
                Vector3 p = rb.transform.position;
                rb.transform.position = new Vector3(p.x + rb.velocity.x * dt, p.y + rb.velocity.y * dt, p.z);
                var own = rb.gameObject.GetComponent<Collider2D>();
                if (own == null || own.isTrigger || rb.velocity.y > 0) continue;
                float bottomBefore = own.Box().minY - rb.velocity.y * dt;
                foreach (var g in ground.Where(g => g.Touches(own)))
                {
                    float top = g.Box().maxY;
                    if (bottomBefore < top - 0.05f) continue;
                    rb.transform.position += new Vector3(0, top - own.Box().minY, 0);
                    rb.velocity = new Vector2(rb.velocity.x, 0);
                }
            }

            colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.body == null && b.body == null) || !a.Touches(b)) continue;
                    var key = Key(a, b);
                    now.Add(key);
                    if (contacts.Contains(key)) continue;
                    if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter2D", b); Tell(b, "OnTriggerEnter2D", a); }
                    else { Tell(a, "OnCollisionEnter2D", new Collision2D { collider = b }); Tell(b, "OnCollisionEnter2D", new Collision2D { collider = a }); }
                }
            foreach (var (a, b) in contacts.Where(k => !now.Contains(k)).ToList())
                if ((a.isTrigger || b.isTrigger) && !a.destroyed && !b.destroyed)
                { Tell(a, "OnTriggerExit2D", b); Tell(b, "OnTriggerExit2D", a); }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) =>
            a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

        static void Tell(Collider2D self, string message, object other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
                mb.Send(message, other);
        }
    }
}
