// Stand-in for UnityEngine.Transform: the parent/child tree, local and world position/rotation/scale, matrices and point conversions.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition = Vector3.zero;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        internal Transform() { }

        // ---- tree ----

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, mParent))
                return;
            for (Transform t = p; !ReferenceEquals(t, null); t = t.mParent)
                if (ReferenceEquals(t, this))
                    return; // cannot become its own descendant
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool was = gameObject.isLive;
            Scene oldScene = root.gameObject.mScene;
            SetParentRaw(p);
            if (p == null)
                gameObject.mScene = oldScene;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool now = gameObject.isLive;
            if (was != now)
                EngineHost.OnLiveChanged(gameObject, now);
        }

        internal void SetParentRaw(Transform p)
        {
            if (mParent != null)
                mParent.mChildren.Remove(this);
            mParent = p;
            if (p != null)
                p.mChildren.Add(this);
        }

        internal void SetLocalRaw(Vector3 pos, Quaternion rot, Vector3 scale)
        {
            mLocalPosition = pos;
            mLocalRotation = rot;
            mLocalScale = scale;
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.mParent != null)
                    t = t.mParent;
                return t;
            }
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }

        public void SetAsFirstSibling()
        {
            // A root does nothing here, while in Unity root transforms also have an order among
            // the scene's roots that this would change.
            if (mParent == null)
                return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Insert(0, this);
        }

        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.mChildren)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                    return null;
                cur = next;
            }
            return cur;
        }

        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        /// <summary>
        /// This property is read-only here; in Unity, eulerAngles can be assigned, and
        /// localEulerAngles also exists.
        /// </summary>
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        internal Vector3 lossyScale
        {
            get
            {
                if (mParent == null)
                    return mLocalScale;
                Vector3 p = mParent.lossyScale;
                return new Vector3(p.x * mLocalScale.x, p.y * mLocalScale.y, p.z * mLocalScale.z);
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        /// <summary>
        /// right and up have only getters here, while Unity lets both be assigned to turn the
        /// transform.
        /// </summary>
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(mLocalPosition, mLocalRotation, mLocalScale);
                return mParent == null ? local : mParent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        // ---- conversions ----

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = mLocalRotation * new Vector3(p.x * mLocalScale.x, p.y * mLocalScale.y, p.z * mLocalScale.z) + mLocalPosition;
            return mParent == null ? inParent : mParent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = mParent == null ? p : mParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(mLocalRotation) * (inParent - mLocalPosition);
            return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        // ---- moves ----

        public void Rotate(Vector3 axis, float angle)
        {
            mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
                rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }
}
