// Stand-in for the Unity engine's physics (namespace UnityEngine): axis-aligned box colliders, rigidbodies
// that move by their velocity and fall with gravity, raycasts and OnCollisionEnter. A plain replacement
// written from the scripts' calls, not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    // A box around its object's position (rotation and scale left out).
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 Center => transform.position + center;
    }

    public enum RigidbodyConstraints { None }
    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// Never slowed or capped here; Unity damps angular velocity by angularDrag and limits it
        /// to maxAngularVelocity.
        /// </summary>
        Vector3 angularVelocity;

        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;

        internal void Step(float dt)
        {
            if (isKinematic)
                return;
            if (useGravity)
                velocity += new Vector3(0, -9.81f, 0) * dt;
            transform.position += velocity * dt;
            if (angularVelocity != Vector3.zero)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * 180 / (float)Math.PI, angularVelocity) * transform.rotation;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static BoxCollider[] Boxes() => Object.FindObjectsOfType<BoxCollider>();

        // The nearest box that the ray enters within maxDistance; a box around the origin is passed over.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var box in Boxes())
            {
                float enter = 0, exit = float.MaxValue;
                Vector3 min = box.Center - box.size / 2, max = box.Center + box.size / 2;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                    if (d == 0)
                    {
                        if (o < lo || o > hi)
                            exit = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * enter };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.Center - b.Center, reach = (a.size + b.size) / 2;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        // One step: bodies move, then each pair that starts to overlap, one of them with a Rigidbody, is told.
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.Step(Time.fixedDeltaTime);
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            // Overlaps are only reported, never pushed apart, and a kinematic Rigidbody counts
            // too; Unity separates colliding bodies and sends OnCollisionEnter only when a
            // non-kinematic Rigidbody takes part.
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && (boxes[i].GetComponent<Rigidbody>() || boxes[j].GetComponent<Rigidbody>()) && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            var entered = now.Where(pair => !touching.Contains(pair)).ToArray();
            touching = now;
            foreach (var (a, b) in entered)
            {
                a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject }, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject }, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
