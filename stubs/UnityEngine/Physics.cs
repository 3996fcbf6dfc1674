// Stand-in for the Unity engine, not Unity: transforms, axis-aligned box colliders, a character
// controller on a floor at y = 0, and ray casts.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>Keeps the local position and rotation, as Unity's SetParent(parent, false) does.</summary>
        public void SetParent(Transform parent) => this.parent = parent;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            var toLocal = parent == null ? Quaternion.identity : Quaternion.Inverse(parent.rotation);
            localPosition = parent == null ? position : toLocal * (position - parent.position);
            localRotation = toLocal * rotation;
        }
    }

    public class RectTransform : Transform { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    /// <summary>Its box stands on the transform's position: radius each way across, height upwards.</summary>
    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public bool isGrounded { get; private set; }

        /// <summary>
        /// The controller is an upright box that ignores rotation here, not a capsule as in Unity.
        /// </summary>
        internal Vector3 min => transform.position - new Vector3(radius, 0, radius);
        internal Vector3 max => transform.position + new Vector3(radius, height, radius);

        /// <summary>
        /// Only the floor at y = 0 stops the motion here, while Unity's Move also stops at
        /// colliders.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var to = transform.localPosition + motion;
            isGrounded = to.y <= 0;
            if (isGrounded) to.y = 0;
            transform.localPosition = to;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled, solid collider on an active object that the ray enters ahead of its origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            // Only box colliders can be hit here, while Unity's rays also hit a
            // CharacterController.
            foreach (var box in SceneObjects.Active<BoxCollider>())
            {
                if (!box.enabled || box.isTrigger) continue;
                float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
                Vector3 min = box.min, max = box.max;
                for (int axis = 0; axis < 3 && enter <= leave; axis++)
                {
                    float from = ray.origin[axis], step = ray.direction[axis];
                    if (step == 0)
                    {
                        if (from < min[axis] || from > max[axis]) leave = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (min[axis] - from) / step, t2 = (max[axis] - from) / step;
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    leave = System.Math.Min(leave, System.Math.Max(t1, t2));
                }
                if (enter <= leave && enter > 0 && enter < hit.distance) hit = new RaycastHit { transform = box.transform, distance = enter };
            }
            return hit.transform != null;
        }
    }
}
