// Stand-in for the Unity engine's Transform: a world position and rotation, no hierarchy and no scale.
using System;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // There is no hierarchy: local is world.
        public Vector3 localPosition { get { return position; } set { position = value; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        // Turns forward toward the point, keeping up on the world's up side.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude < 1e-5f)
            {
                return;
            }
            float pitch = MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
            float yaw = MathF.Atan2(d.x, d.z);
            rotation = Quaternion.Euler(pitch * Mathf.Rad2Deg, yaw * Mathf.Rad2Deg, 0);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return rotation.inverse * (point - position);
        }
    }

    public class RectTransform : Transform
    {
    }
}
