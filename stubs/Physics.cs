// Stand-in for the Unity engine's physics, camera, renderer and audio components: Unity is the host
// program and is not rebuilt. Colliders are world boxes centred on their transform (rotation
// ignored); rays and triggers test those boxes. Drawing and sound output are the renderer's and the
// device's, so MeshRenderer and AudioSource only keep the state the scripts read.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The world box the collider covers, centred on its transform.</summary>
        public Vector3 size = Vector3.one;

        internal Box Bounds() { return new Box(transform.position - size / 2f, transform.position + size / 2f); }
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    internal struct Box
    {
        public Vector3 min, max;
        public Box(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

        public bool Overlaps(Box o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }

        // Distance along the ray to where it enters the box; none when it starts inside or misses.
        public float? Enter(Ray ray)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near < 0f) return null;
            return near;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 2;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }

        /// <summary>The nearest enabled collider of an active object, the Ignore Raycast layer skipped.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (var c in Host.components.OfType<Collider>())
            {
                if (!c.enabled || c.destroyed || c.gameObject.layer == IgnoreRaycastLayer || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) continue;
                float? t = c.Bounds().Enter(ray);
                if (t.HasValue && t.Value <= best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t.Value, distance = t.Value };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Host.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
            }
        }

        float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, Focal);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = Focal / local.z;
            return new Vector3(Screen.width / 2f + local.x * k, Screen.height / 2f + local.y * k, local.z);
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        float startedAt = float.NegativeInfinity;

        /// <summary>A clip is taken to last one second of unscaled time.</summary>
        public bool isPlaying { get { return Host.realTime - startedAt < 1f; } }

        public void Play() { startedAt = Host.realTime; }
    }
}
