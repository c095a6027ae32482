// Stand-in for Unity's fixed step and its 2D bodies and colliders (Unity engine): FixedUpdate at steps of
// Time.fixedDeltaTime game time, each followed by a step that moves each non-kinematic Rigidbody2D by its velocity and
// gravity (no ground data exists: a body's starting height is its ground, where it lands and slides to a stop), then
// OnTriggerEnter2D to both objects when the boxes of two active, enabled colliders, one of them a trigger, start to overlap.
// No physics engine: no collision response, rotation or mass.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool fixedAngle { get; set; }
        internal float? ground;
        const float Gravity = -9.81f;

        internal override void SetLive(bool live) { if (!live) ground = null; }

        internal void Step(float dt)
        {
            Vector3 p = transform.position;
            if (ground == null) ground = p.y;
            Vector2 v = velocity + new Vector2(0f, Gravity * gravityScale * dt);
            p += (Vector3)(v * dt);
            if (p.y <= ground.Value && v.y <= 0f)
            {
                // On the ground: no fall, and the horizontal speed wears off as ground friction (0.4) takes it.
                float slow = 0.4f * Mathf.Abs(Gravity * gravityScale) * dt;
                p.y = ground.Value;
                v = new Vector2(Mathf.Abs(v.x) <= slow ? 0f : v.x - Mathf.Sign(v.x) * slow, 0f);
            }
            transform.position = p;
            velocity = v;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Vector2 Size { get { return Vector2.zero; } }

        // A collider that leaves the scene or is disabled has no more contacts.
        internal override void SetLive(bool live) { if (!(live && enabled)) FixedStep.Forget(this); }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.TransformPoint(offset), b = other.transform.TransformPoint(other.offset);
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Mathf.Abs(a.x - b.x) * 2f <= Size.x * Mathf.Abs(sa.x) + other.Size.x * Mathf.Abs(sb.x)
                && Mathf.Abs(a.y - b.y) * 2f <= Size.y * Mathf.Abs(sa.y) + other.Size.y * Mathf.Abs(sb.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    static class FixedStep
    {
        static float pending;
        static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        // Runs the fixed steps that this frame's game time holds (at most a third of a second's worth, as Unity's
        // maximum delta time allows).
        internal static void Run(List<MonoBehaviour> behaviours)
        {
            float dt = Time.fixedDeltaTime, frameDelta = Time.deltaTime;
            pending = Mathf.Min(pending + frameDelta, 1f / 3f);
            while (pending >= dt)
            {
                pending -= dt;
                Time.deltaTime = dt;
                foreach (MonoBehaviour mb in behaviours) if (mb.running && mb.started && !mb.destroyed) EngineMessages.Call(mb, "FixedUpdate");
                List<Collider2D> colliders = new List<Collider2D>();
                foreach (GameObject g in PlayerLoop.scene.ToArray())
                    if (g.live)
                        foreach (Component c in g.components.ToArray())
                        {
                            if (c is Rigidbody2D && !((Rigidbody2D)c).isKinematic) ((Rigidbody2D)c).Step(dt);
                            if (c is Collider2D && ((Collider2D)c).enabled) colliders.Add((Collider2D)c);
                        }
                Triggers(colliders);
            }
            Time.deltaTime = frameDelta;
        }

        static void Triggers(List<Collider2D> colliders)
        {
            contacts.RemoveWhere(p => !colliders.Contains(p.Key) || !colliders.Contains(p.Value) || !p.Key.Overlaps(p.Value));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Live(a) || !Live(b) || !a.Overlaps(b)) continue;
                    if (!contacts.Add(new KeyValuePair<Collider2D, Collider2D>(a, b))) continue;
                    // A message may hide or disable either side; what is gone by then hears nothing.
                    if (Live(a) && Live(b)) a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    if (Live(a) && Live(b)) b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
        }

        static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.live; }

        internal static void Forget(Collider2D c) { contacts.RemoveWhere(p => p.Key == c || p.Value == c); }

        internal static void Reset() { pending = 0f; contacts.Clear(); }
    }
}
