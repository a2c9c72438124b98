// Stand-in for UnityEngine's physics: colliders, Rigidbody, CharacterController, Collision, rays against each enabled collider's world box, and trigger/collision messages when boxes start or stop overlapping. Nothing moves by physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 2 | 4 | 8,      // x, y, z
        FreezeRotation = 16 | 32 | 64,   // x, y, z
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The collider's box in its object's local space; a plain collider has none.
        internal virtual void GetLocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        // The world-axis box around the local box (all 8 corners through the transform).
        internal void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c, s;
            GetLocalBox(out c, out s);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    c.x + ((i & 1) == 0 ? -0.5f : 0.5f) * s.x,
                    c.y + ((i & 2) == 0 ? -0.5f : 0.5f) * s.y,
                    c.z + ((i & 4) == 0 ? -0.5f : 0.5f) * s.z);
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void GetLocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    // A capsule standing on the local y axis; its box is radius wide and height tall.
    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center = Vector3.zero;

        internal override void GetLocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f);
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints = RigidbodyConstraints.None;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    // What a collision callback receives: the other object and the contact points.
    public class Collision
    {
        readonly ContactPoint[] mContacts;

        internal Collision(GameObject other, ContactPoint[] contacts)
        {
            gameObject = other;
            mContacts = contacts ?? new ContactPoint[0];
        }

        public GameObject gameObject { get; private set; }
        public int contactCount { get { return mContacts.Length; } }
        public ContactPoint GetContact(int index) { return mContacts[index]; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        internal Collider collider;
        internal float distance;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // The nearest enabled collider (on an active object, in layerMask) whose world box the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 origin = ray.origin;
            Vector3 dir = ray.direction.normalized;
            bool found = false;
            foreach (Collider col in Object.FindObjectsOfType<Collider>())
            {
                if (col == null || !col.enabled || (layerMask & (1 << col.gameObject.layer)) == 0)
                    continue;
                Vector3 min, max;
                col.GetWorldBox(out min, out max);
                float dist;
                if (RayBox(origin, dir, min, max, out dist) && dist <= maxDistance && (!found || dist < hitInfo.distance))
                {
                    found = true;
                    hitInfo.collider = col;
                    hitInfo.distance = dist;
                    hitInfo.point = origin + dir * dist;
                }
            }
            return found;
        }

        // ---- contacts: the engine calls Simulate once a fixed step ----

        // Pairs of colliders whose world boxes overlapped at the last step.
        static List<KeyValuePair<Collider, Collider>> sTouching = new List<KeyValuePair<Collider, Collider>>();

        // Sends OnTriggerEnter/Exit(Collider) — or OnCollisionEnter/Exit(Collision) when neither is a trigger — to the
        // behaviours of both objects when two enabled colliders start or stop overlapping. As in Unity, one of the two
        // must move as a body: carry a Rigidbody or be a CharacterController.
        internal static void Simulate()
        {
            List<Collider> cols = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c != null && c.enabled)
                    cols.Add(c);
            }
            Vector3[] mins = new Vector3[cols.Count], maxs = new Vector3[cols.Count];
            bool[] bodies = new bool[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                cols[i].GetWorldBox(out mins[i], out maxs[i]);
                bodies[i] = cols[i] is CharacterController || cols[i].GetComponent<Rigidbody>() != null;
            }

            List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if ((!bodies[i] && !bodies[j]) || a.gameObject == b.gameObject)
                        continue;
                    if (mins[i].x <= maxs[j].x && mins[j].x <= maxs[i].x && mins[i].y <= maxs[j].y && mins[j].y <= maxs[i].y
                        && mins[i].z <= maxs[j].z && mins[j].z <= maxs[i].z)
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }

            List<KeyValuePair<Collider, Collider>> before = sTouching;
            sTouching = now;
            foreach (KeyValuePair<Collider, Collider> p in now)
            {
                if (!Contains(before, p))
                    Notify(p.Key, p.Value, true);
            }
            foreach (KeyValuePair<Collider, Collider> p in before)
            {
                if (!Contains(now, p) && p.Key != null && p.Value != null)
                    Notify(p.Key, p.Value, false);
            }
        }

        static bool Contains(List<KeyValuePair<Collider, Collider>> list, KeyValuePair<Collider, Collider> p)
        {
            foreach (KeyValuePair<Collider, Collider> q in list)
            {
                if ((object)q.Key == p.Key && (object)q.Value == p.Value)
                    return true;
            }
            return false;
        }

        static void Notify(Collider a, Collider b, bool enter)
        {
            if (a.isTrigger || b.isTrigger)
            {
                string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
            else
            {
                string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
                Vector3 amin, amax, bmin, bmax;
                a.GetWorldBox(out amin, out amax);
                b.GetWorldBox(out bmin, out bmax);
                // The contact point: the middle of the two boxes' common part.
                Vector3 point = new Vector3(
                    (Math.Max(amin.x, bmin.x) + Math.Min(amax.x, bmax.x)) * 0.5f,
                    (Math.Max(amin.y, bmin.y) + Math.Min(amax.y, bmax.y)) * 0.5f,
                    (Math.Max(amin.z, bmin.z) + Math.Min(amax.z, bmax.z)) * 0.5f);
                ContactPoint[] contacts = enter ? new ContactPoint[] { new ContactPoint { point = point } } : new ContactPoint[0];
                Send(a.gameObject, message, new Collision(b.gameObject, contacts));
                Send(b.gameObject, message, new Collision(a.gameObject, contacts));
            }
        }

        static void Send(GameObject go, string message, object arg)
        {
            if (go == null || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                System.Reflection.MethodInfo m = EngineHost.FindMessage(mb.GetType(), message, 1);
                if (m != null && mb != null)
                    EngineHost.Call(mb, m, new object[] { arg });
            }
        }

        // Slab test: distance along dir (unit) where the ray enters [min,max]; 0 when it starts inside.
        static bool RayBox(Vector3 o, Vector3 dir, Vector3 min, Vector3 max, out float dist)
        {
            float tNear = 0f, tFar = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z };
            float[] mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(ds[axis]) < 1e-8f)
                {
                    if (os[axis] < mins[axis] || os[axis] > maxs[axis])
                    {
                        dist = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (mins[axis] - os[axis]) / ds[axis];
                float t2 = (maxs[axis] - os[axis]) / ds[axis];
                tNear = Math.Max(tNear, Math.Min(t1, t2));
                tFar = Math.Min(tFar, Math.Max(t1, t2));
                if (tNear > tFar)
                {
                    dist = 0f;
                    return false;
                }
            }
            dist = tNear;
            return true;
        }
    }
}
