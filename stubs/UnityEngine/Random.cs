// Stand-in for UnityEngine.Random: one shared xorshift128 generator (seeded from the clock at start).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static uint s0, s1, s2, s3;
        static readonly object gate = new object();

        static Random() { InitState(Environment.TickCount); }

        static void InitState(int seed)
        {
            lock (gate)
            {
                s0 = (uint)seed;
                s1 = s0 * 1812433253u + 1u;
                s2 = s1 * 1812433253u + 1u;
                s3 = s2 * 1812433253u + 1u;
            }
        }

        static uint NextUInt()
        {
            lock (gate)
            {
                uint t = s0 ^ (s0 << 11);
                s0 = s1; s1 = s2; s2 = s3;
                s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
                return s3;
            }
        }

        // In [0, 1], both ends included.
        static float value => (float)(NextUInt() / (double)uint.MaxValue);

        // Float: min and max both included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // Int: min included, max excluded (min itself when they are equal; (max, min] when max < min).
        public static int Range(int min, int max)
        {
            if (min < max) return (int)(min + (long)(NextUInt() % (ulong)((long)max - min)));
            if (min > max) return (int)(min - (long)(NextUInt() % (ulong)((long)min - max)));
            return min;
        }

        // A point inside the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        // A point inside the sphere of radius 1.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
