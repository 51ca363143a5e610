// Stand-in for Unity's Physics and ForceMode: gravity, raycasts against the colliders' world
// boxes, and a plain step that moves rigidbodies by their velocity and keeps them out of solid
// static colliders (the only collision response).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        static readonly Vector3 kDefaultGravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity = kDefaultGravity;

        internal static void ResetState()
        {
            gravity = kDefaultGravity;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Cast(new Ray(origin, direction), out hit, distance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Cast(ray, out hit, distance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray, out hitInfo, distance, layerMask);
        }

        // Nearest enabled collider of an active scene object on a layer in the mask whose world box the
        // ray enters within distance. As in the engine, a collider the ray starts inside is not hit.
        static bool Cast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float best = distance;
            foreach (Collider c in SceneColliders())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(ray.origin)) continue;
                float d;
                if (!b.IntersectRay(ray, out d) || d > best) continue;
                best = d;
                found = true;
                Vector3 p = ray.GetPoint(d);
                hitInfo.point = p;
                hitInfo.distance = d;
                hitInfo.normal = FaceNormal(b, p);
                hitInfo.collider = c;
            }
            return found;
        }

        static Vector3 FaceNormal(Bounds b, Vector3 p)
        {
            Vector3 lo = b.min, hi = b.max;
            Vector3 normal = Vector3.up;
            float bestGap = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float gapLo = Mathf.Abs(p[i] - lo[i]);
                float gapHi = Mathf.Abs(p[i] - hi[i]);
                if (gapLo < bestGap) { bestGap = gapLo; normal = Vector3.zero; normal[i] = -1f; }
                if (gapHi < bestGap) { bestGap = gapHi; normal = Vector3.zero; normal[i] = 1f; }
            }
            return normal;
        }

        internal static IEnumerable<Collider> SceneColliders()
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = o as Collider;
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) yield return c;
            }
        }

        // Called by the frame loop after each FixedUpdate step.
        internal static void Simulate(float dt)
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                Rigidbody body = o as Rigidbody;
                if (body == null || !body.gameObject.activeInHierarchy) continue;
                body.Step(dt);
                PushOut(body);
            }
        }

        const float kContactOffset = 0.01f;

        // The plainest contact: a moving body's solid colliders are pushed out of the solid colliders
        // of objects without a rigidbody, along the axis of least overlap (to the contact offset),
        // and lose their speed into that face. No other response, and no collision messages.
        static void PushOut(Rigidbody body)
        {
            if (body.isKinematic || body.IsSleeping()) return;
            foreach (Collider own in body.GetComponents<Collider>())
            {
                if (!own.enabled || own.isTrigger) continue;
                foreach (Collider other in SceneColliders())
                {
                    if (other.isTrigger || other.attachedRigidbody != null) continue;
                    Bounds a = own.bounds, b = other.bounds;
                    if (!a.Intersects(b)) continue;
                    int axis = 0;
                    float push = float.PositiveInfinity;
                    for (int i = 0; i < 3; i++)
                    {
                        float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
                        if (up < Mathf.Abs(push)) { axis = i; push = up; }
                        if (down < Mathf.Abs(push)) { axis = i; push = -down; }
                    }
                    Vector3 move = Vector3.zero;
                    move[axis] = push + (push < 0f ? -kContactOffset : kContactOffset);
                    body.transform.position = body.transform.position + move;
                    Vector3 v = body.velocity;
                    if (v[axis] * move[axis] < 0f) { v[axis] = 0f; body.velocity = v; }
                }
            }
        }
    }
}
