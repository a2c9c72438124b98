// Stand-in for UnityEngine.GameObject: components, activation, tag/layer, Find, SendMessage, scene membership.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal Scene mScene;
        internal bool mIsAsset;
        readonly Transform mTransform;

        public string tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject(string name) : this(name, true)
        {
            mScene = EngineHost.activeScene;
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        // Used by Instantiate: the tree is built first, its lifecycle runs once it is complete.
        internal GameObject(string name, bool raw)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.gameObject = this;
            mComponents.Add(mTransform);
            EngineHost.allObjects.Add(this);
        }

        public Transform transform { get { return mTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t != null; t = t.parent)
                    if (!t.gameObject.mActiveSelf)
                        return false;
                return true;
            }
        }

        // Lifecycle messages run only for objects in a scene (not prefab assets), active in the hierarchy.
        internal bool isLive { get { return !mDestroyed && !transform.root.gameObject.mIsAsset && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (value == mActiveSelf)
                return;
            bool was = isLive;
            mActiveSelf = value;
            bool now = isLive;
            if (was != now)
                EngineHost.OnLiveChanged(this, now);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
                return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is MonoBehaviour)
                InitSerializedFields(c, type, 0);
            c.gameObject = this;
            mComponents.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            EngineHost.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
                if (!c.mDestroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in mComponents)
                if (!c.mDestroyed && c.GetType().Name == type)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            CollectOwn(typeof(T), list);
            return list.ToArray();
        }

        internal void CollectOwn<T>(Type type, List<T> list)
        {
            foreach (Component c in mComponents)
                if (!c.mDestroyed && type.IsInstanceOfType(c))
                    list.Add((T)(object)c);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(transform, typeof(T), includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(Transform t, Type type, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            t.gameObject.CollectOwn(type, list);
            foreach (Transform c in t.mChildren.ToArray())
                CollectInChildren(c, type, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null)
                    return (T)(object)c;
            }
            return default(T);
        }

        // ---- messages ----

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the method of that name (any access; no parameter, or one taking the value) on every behaviour of the object; an object without one is fine.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in mComponents.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.mDestroyed)
                    continue;
                MethodInfo m = EngineHost.FindMessage(c.GetType(), methodName, -1);
                if (m != null)
                    EngineHost.Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        // ---- finding ----

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity reads a name containing '/' as a path down the
            // hierarchy.
            foreach (GameObject go in EngineHost.allObjects.ToArray())
                if (go.name == name && go.isLive)
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.allObjects.ToArray())
                if (go.tag == tag && go.isLive)
                    return go;
            return null;
        }
    }
}
