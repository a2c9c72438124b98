// Stand-in for UnityEngine's small geometric value types: Ray, Plane, LayerMask.
using System.Collections.Generic;

namespace UnityEngine
{
    // A half-line; direction is kept unit length.
    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

        public Vector3 direction => dir;
    }

    // The plane dot(normal, p) + distance = 0.
    public struct Plane
    {
        Vector3 normal;
        float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        // True when the ray meets the plane in front of its origin; enter = distance along the ray.
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
            if (Mathf.Approximately(along, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = toPlane / along;
            return enter > 0f;
        }
    }

    // Layers by name: Unity's built-in ones, then the project's layers numbered from 8 in the order first asked for.
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };
        static int nextLayer = 8;

        // -1 for an empty name or when all 32 layers are taken.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (layers)
            {
                if (layers.TryGetValue(layerName, out int layer)) return layer;
                if (nextLayer > 31) return -1;
                layers[layerName] = nextLayer;
                return nextLayer++;
            }
        }
    }
}
