// Stand-in for the game engine's physics and rendering components: plain physics (forces, drag, gravity,
// box colliders, raycasts, collision messages) and renderers that only hold a material colour; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material() { }

        public Material(Material source)
        {
            color = source.color;
        }

        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Behaviour
    {
        Material own;

        public Material material
        {
            get { return own ?? (own = new Material()); }
            set { own = value; }
        }

        internal override void OnCopied()
        {
            if (own != null) own = new Material(own);
        }
    }

    public class MeshRenderer : Renderer { }

    // A box around its object: a unit cube in the object's own units, scaled by its world scale.
    public class Collider : Behaviour
    {
        /// <summary>
        /// The box stays aligned to the world axes and ignores the object's rotation, unlike Unity,
        /// where a box collider turns with its transform.
        /// </summary>
        internal Vector3 Min => transform.position - HalfExtents;
        internal Vector3 Max => transform.position + HalfExtents;

        Vector3 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool Touches(Collider other) =>
            Min.x <= other.Max.x && Max.x >= other.Min.x && Min.y <= other.Max.y && Max.y >= other.Min.y && Min.z <= other.Max.z && Max.z >= other.Min.z;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float drag { get; set; }

        // A force acts on a mass of 1 for one physics step of 0.02 s.
        public void AddForce(Vector3 force) => velocity += force * Engine.Step;

        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            Vector3 direction = distance > 1e-5f ? away / distance : Vector3.up;
            AddForce(direction * explosionForce * (1 - distance / explosionRadius));
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static List<Collider> Colliders() => Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();

        // Finds the nearest enabled collider of an active object on the ray.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                float? t = Enter(origin, direction, c.Min, c.Max);
                if (t.HasValue && t.Value <= best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        static float? Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            // A ray that starts inside a box hits it at distance 0 here, while Unity's Raycast
            // does not detect colliders that the ray starts inside.
            float near = 0, far = float.MaxValue;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f)
                {
                    if (origin[i] < lo[i] || origin[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - origin[i]) / dir[i], t2 = (hi[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return null;
            }
            return near;
        }

        // Moves each body of an active object, then tells both scripts' objects of each new touch.
        internal static void Simulate(float dt)
        {
            List<Rigidbody> bodies = Engine.FindAll(typeof(Rigidbody)).Cast<Rigidbody>().ToList();
            foreach (Rigidbody body in bodies)
            {
                // Every body falls and moves here, since this stub has no useGravity or
                // isKinematic as Unity's Rigidbody has.
                body.velocity += gravity * dt;
                body.velocity *= 1f / (1f + body.drag * dt);
                // There is no contact response, so bodies pass through colliders, where Unity
                // would stop them or push them apart.
                body.transform.position += body.velocity * dt;
            }
            List<Collider> colliders = Colliders();
            touching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2) || !pair.Item1.Touches(pair.Item2));
            foreach (Rigidbody body in bodies)
            {
                Collider own = body.GetComponent<Collider>();
                if (own == null || !own.enabled) continue;
                foreach (Collider other in colliders)
                {
                    if (other.gameObject == body.gameObject || !own.Touches(other) || touching.Contains((own, other)) || touching.Contains((other, own))) continue;
                    touching.Add((own, other));
                    Notify(own.gameObject, other);
                    Notify(other.gameObject, own);
                }
            }
        }

        static void Notify(GameObject go, Collider other)
        {
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                if (go.activeInHierarchy) Engine.Send(script, "OnCollisionEnter", new Collision { collider = other }, true);
            }
        }

        internal static void Reset()
        {
            touching.Clear();
        }
    }
}
