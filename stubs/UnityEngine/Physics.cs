// Stand-in for the game engine's physics raycasts against box colliders (not the engine itself).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>An axis-aligned box of the given size around transform.position + center.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Vector3 normal;
        /// <summary>The hit's place on the box face, 0..1 on each axis of the face.</summary>
        public Vector2 textureCoord;
    }

    public static class Physics
    {
        /// <summary>The nearest hit on an active, enabled BoxCollider in front of the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            bool found = false;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (box.enabled && box.gameObject.activeInHierarchy
                    && RaycastBox(ray, box, out RaycastHit hit)
                    && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        private static bool RaycastBox(Ray ray, BoxCollider box, out RaycastHit hit)
        {
            hit = default;
            Vector3 direction = ray.direction.normalized;
            Vector3 origin = ray.origin;
            Vector3 min = box.transform.position + box.center - box.size * 0.5f;
            Vector3 max = min + box.size;

            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int nearAxis = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Get(origin, axis), d = Get(direction, axis);
                float lo = Get(min, axis), hi = Get(max, axis);
                if (d == 0)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2)
                {
                    float swap = t1; t1 = t2; t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    nearAxis = axis;
                }
                far = Mathf.Min(far, t2);
            }
            // A ray starting inside the box does not hit it.
            if (near < 0 || near > far)
            {
                return false;
            }

            Vector3 point = origin + direction * near;
            Vector3 normal = Set(Vector3.zero, nearAxis, Get(direction, nearAxis) > 0 ? -1 : 1);
            // u runs along x (z on an x face), v along y (z on a y face).
            int uAxis = nearAxis == 0 ? 2 : 0;
            int vAxis = nearAxis == 1 ? 2 : 1;
            Vector2 uv = new Vector2(
                Mathf.InverseLerp(Get(min, uAxis), Get(max, uAxis), Get(point, uAxis)),
                Mathf.InverseLerp(Get(min, vAxis), Get(max, vAxis), Get(point, vAxis)));

            hit = new RaycastHit { collider = box, distance = near, point = point, normal = normal, textureCoord = uv };
            return true;
        }

        private static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        private static Vector3 Set(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value;
            else if (axis == 1) v.y = value;
            else v.z = value;
            return v;
        }
    }
}
