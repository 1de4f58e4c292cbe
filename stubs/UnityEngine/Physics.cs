// Stand-in for the Unity engine's physics: named layers, ray casts against sphere and axis-aligned box colliders,
// and the types that collision messages carry. Nothing falls or collides by itself: the example and the tests
// deliver OnTriggerEnter, OnTriggerStay and OnCollisionEnter with GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        // A new name gets the next user layer, from 8 on.
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            int index = names.IndexOf(layerName);
            return index == 0 ? 0 : index + 7;
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest enabled collider of an active object on a layer in the mask, hit within maxDistance.
        // A collider that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject gameObject in Engine.objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0))
            {
                foreach (Collider collider in gameObject.components.OfType<Collider>().Where(c => c.enabled))
                {
                    float distance = collider.Cast(origin, direction.normalized);
                    if (distance <= nearest)
                    {
                        nearest = distance;
                        hitInfo.collider = collider;
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }

    public abstract class Collider : Behaviour
    {
        public Vector3 center;

        // Distance along the ray to the surface, or infinity for a miss.
        internal abstract float Cast(Vector3 origin, Vector3 direction);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Cast(Vector3 origin, Vector3 direction)
        {
            Vector3 offset = origin - (transform.position + center);
            float b = Vector3.Dot(offset, direction);
            float c = Vector3.Dot(offset, offset) - radius * radius;
            float discriminant = b * b - c;
            if (c <= 0 || b > 0 || discriminant < 0)
            {
                return float.PositiveInfinity;
            }
            return -b - MathF.Sqrt(discriminant);
        }
    }

    // Axis-aligned: the object's rotation is not applied.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override float Cast(Vector3 origin, Vector3 direction)
        {
            Vector3 min = transform.position + center - size * 0.5f, max = min + size;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Slab(origin.x, direction.x, min.x, max.x, ref near, ref far);
            Slab(origin.y, direction.y, min.y, max.y, ref near, ref far);
            Slab(origin.z, direction.z, min.z, max.z, ref near, ref far);
            return near > 0 && near <= far ? near : float.PositiveInfinity;
        }

        static void Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (MathF.Abs(direction) < 1e-6f)
            {
                if (origin < min || origin > max)
                {
                    far = float.NegativeInfinity;
                }
                return;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
        }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    // What OnCollisionEnter receives: the other object and its Rigidbody.
    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }

        public Collision(GameObject other)
        {
            this.gameObject = other;
        }
    }
}
