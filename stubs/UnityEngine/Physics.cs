// Stand-in for UnityEngine's physics: box colliders as world-aligned boxes around their transform,
// Physics.Raycast against them, Rigidbody flags and layer masks. Trigger contacts are found each
// frame by StandIn.Step.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Only the center turns with the transform and the size stays on the world axes, whereas
        /// Unity turns and scales the whole box.
        /// </summary>
        internal Vector3 Min => transform.position + transform.rotation * center - size * 0.5f;
        internal Vector3 Max => transform.position + transform.rotation * center + size * 0.5f;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        // The nearest active box on a layer in the mask that the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in StandIn.Colliders())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                // A ray that starts inside a box hits it at distance 0 here, whereas Unity does
                // not detect a collider that the ray starts inside.
                float near = 0, far = maxDistance;
                Vector3 min = box.Min, max = box.Max;
                if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far)
                    && near < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = box.transform, distance = near };
            }
            return hitInfo.transform != null;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }
}
