// Stand-in for Unity's physics and camera, not the engine: no gravity, a flat ground at y = 0 and axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>
        /// upwardsModifier and mode are ignored, and the push goes straight into velocity with no
        /// mass. Unity shifts the explosion point down by upwardsModifier and divides the force by
        /// the body's mass.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
            {
                velocity += away.normalized * explosionForce * (1 - away.magnitude / explosionRadius);
            }
        }
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => Engine.Layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, -1);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider collider in Engine.Active<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float t1 = (collider.min[axis] - ray.origin[axis]) / ray.direction[axis];
                    float t2 = (collider.max[axis] - ray.origin[axis]) / ray.direction[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }

                if (near <= far)
                {
                    maxDistance = near;
                    // Only point is filled, unlike Unity, which also sets the hit collider,
                    // distance and normal.
                    hitInfo.point = ray.origin + ray.direction * near;
                    found = true;
                }
            }

            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Engine.Active<Collider>().Where(c =>
            Enumerable.Range(0, 3).Sum(i => MathF.Pow(Math.Clamp(position[i], c.min[i], c.max[i]) - position[i], 2)) <= radius * radius).ToArray();

        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Active<Rigidbody>())
            {
                Vector3 moved = body.transform.position + body.velocity * Time.fixedDeltaTime;
                body.transform.position = new Vector3(moved.x, Math.Max(moved.y, 0), moved.z);
            }

            Collider[] colliders = Engine.Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() ?? b.GetComponent<Rigidbody>()) != null && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        // Only OnCollisionEnter is sent, unlike Unity, which also sends
                        // OnCollisionStay and OnCollisionExit.
                        foreach (var (self, other) in new[] { (a, b), (b, a) })
                        {
                            self.gameObject.components.OfType<MonoBehaviour>().Where(m => m.on).ToList()
                                .ForEach(m => Engine.Send(m, "OnCollisionEnter", new Collision { gameObject = other.gameObject }));
                        }
                    }
                }
            }

            touching = now;
        }

        private static bool Overlap(Collider a, Collider b) => Enumerable.Range(0, 3).All(axis =>
            Math.Abs(a.transform.position[axis] - b.transform.position[axis]) * 2 < a.size[axis] + b.size[axis]);
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The vertical field of view is fixed at 60 degrees, unlike Unity, which uses the
            // camera's fieldOfView.
            float scale = MathF.Tan(MathF.PI / 6) / (Screen.height / 2f);
            Quaternion r = transform.rotation;
            Vector3 direction = r * new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
            return new Ray(transform.position, direction);
        }
    }
}
