// Stand-in for the Unity engine: plain physics. Bodies move by their velocity, changed by the forces added
// and damped by drag; kinematic bodies stay. Steered wheels turn their body. Colliders are boxes; there is
// no gravity response or contact solving. Enter messages go out once, when two colliders start to overlap,
// and a body that runs into a solid collider stops there.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        internal Vector3 force;
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float drag { get; set; }
        public float mass { get; set; } = 1;
        public Vector3 centerOfMass { get; set; }
        public void AddForce(Vector3 f) => force += f;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 worldCenter => transform.position + transform.rotation * Vector3.Scale(transform.scale, center);
        internal Vector3 halfSize => Vector3.Scale(transform.scale, size) / 2;

        internal (Vector3 min, Vector3 max) Bounds()
        {
            var c = worldCenter; var h = halfSize; var q = transform.rotation;
            var e = new Vector3(0, 0, 0);
            foreach (var axis in new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) })
            {
                var a = q * axis;
                e += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
            }
            return (c - e, c + e);
        }
    }

    public struct WheelFrictionCurve { public float stiffness { get; set; } }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle;
        public float radius = 0.5f;
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };

        // The wheel turns with its body's speed along the body's forward.
        public float rpm
        {
            get
            {
                var body = attachedRigidbody;
                return body ? Vector3.Dot(body.velocity, body.transform.forward) / (2 * Mathf.PI * radius) * 60 : 0;
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static IEnumerable<BoxCollider> Boxes() => Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled);

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            foreach (var box in Boxes())
            {
                float d = Intersect(ray, box);
                // Only collider and distance are filled in, and point and normal keep their
                // defaults; Unity sets both on a hit.
                if (!float.IsPositiveInfinity(d) && d <= maxDistance && (!hit.collider || d < hit.distance)) hit = new RaycastHit { collider = box, distance = d };
            }
            return hit.collider;
        }

        // Distance along the ray to the box (in the box's own axes), or infinity.
        static float Intersect(Ray ray, BoxCollider box)
        {
            var inv = Quaternion.Inverse(box.transform.rotation);
            var o = inv * (ray.origin - box.worldCenter); var d = inv * ray.direction; var h = box.halfSize;
            float near = 0, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i]) > hs[i]) return float.PositiveInfinity; continue; }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside a box hits it at distance 0 here, while Unity does not
            // report a collider that contains the ray's origin.
            return near <= far ? near : float.PositiveInfinity;
        }

        /// <summary>
        /// Each box is tested through its axis-aligned world bounds, so a rotated box can be found
        /// somewhat beyond its true surface; Unity tests the collider's own shape.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Boxes().Where(b =>
        {
            var (min, max) = b.Bounds();
            var p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
            return (p - position).magnitude <= radius;
        }).ToArray();

        internal static void Reset() => touching.Clear();

        internal static void Step(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    body.velocity = (body.velocity + body.force / body.mass * dt) * Math.Max(0, 1 - body.drag * dt);
                    Steer(body, dt);
                    body.transform.position += body.velocity * dt;
                }
                body.force = Vector3.zero;
            }
            var boxes = Boxes().ToList();
            var bounds = boxes.ToDictionary(b => b, b => b.Bounds());
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((!ra && !rb) || ra == rb) continue;
                    var (amin, amax) = bounds[a]; var (bmin, bmax) = bounds[b];
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Tell(a, b, trigger); Tell(b, a, trigger);
                    if (trigger) continue;
                    if (ra && !ra.isKinematic) ra.velocity = Vector3.zero;
                    if (rb && !rb.isKinematic) rb.velocity = Vector3.zero;
                }
            touching = now;
        }

        // A body whose steered wheels are turned turns about its up axis by speed * tan(steer angle) / wheelbase,
        // the wheelbase taken along its forward from the other wheels to the steered ones, the same way going
        // forward or in reverse. Its velocity turns with it: the wheels don't slide sideways.
        static void Steer(Rigidbody body, float dt)
        {
            var wheels = body.GetComponentsInChildren<WheelCollider>().Where(w => w.enabled && w.attachedRigidbody == body).ToList();
            var steered = wheels.Where(w => w.steerAngle != 0).ToList();
            var others = wheels.Except(steered).ToList();
            if (steered.Count == 0 || others.Count == 0) return;
            var forward = body.transform.forward;
            float wheelbase = Vector3.Dot(Mean(steered) - Mean(others), forward);
            if (Math.Abs(wheelbase) < 1e-3f) return;
            float speed = Math.Abs(Vector3.Dot(body.velocity, forward));
            float angle = speed * (float)Math.Tan(steered.Average(w => w.steerAngle) * Math.PI / 180) / wheelbase * dt * 180 / (float)Math.PI;
            var turn = Quaternion.Euler(0, angle, 0);
            body.transform.rotation = turn * body.transform.rotation;
            body.velocity = turn * body.velocity;
        }

        static Vector3 Mean(List<WheelCollider> wheels) => wheels.Aggregate(Vector3.zero, (sum, w) => sum + w.transform.position) / wheels.Count;

        // Sends the Enter message to the scripts of the collider's object and of its body's object.
        static void Tell(Collider self, Collider other, bool trigger)
        {
            object arg = trigger ? (object)other : new Collision { collider = other };
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            // Disabled scripts get no message here, whereas Unity sends collision and trigger
            // messages to disabled MonoBehaviours as well.
            foreach (var go in targets)
                foreach (var script in go.components.OfType<MonoBehaviour>().ToList())
                    if (script.enabled && go.activeInHierarchy) SceneHost.Send(script, trigger ? "OnTriggerEnter" : "OnCollisionEnter", arg);
        }
    }
}
