// Stand-in for UnityEngine.Object: names, Unity's null rule for destroyed objects, Instantiate, Destroy, DontDestroyOnLoad, FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int sNextId = 1;

        string mName = "";
        internal readonly int mInstanceId = sNextId++;
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && mDestroyed); }

        public override int GetHashCode() { return mInstanceId; }

        static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Instantiate ----

        // Copies the GameObject tree with its components; references that point inside the tree point at the copies.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var srcRoot = original as GameObject;
            // Unity can also instantiate a component, giving back the matching component of the
            // cloned object; this stub accepts only a GameObject and throws ArgumentException for
            // anything else.
            if (IsNull(srcRoot))
                throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcRoot, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, c.GetType(), map);
            }
            root.transform.SetParentRaw(parent);
            root.mScene = parent != null ? parent.root.gameObject.mScene : EngineHost.activeScene;
            EngineHost.OnTreeCreated(root);
            return (T)(Object)root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            map[src] = go;
            map[src.transform] = go.transform;
            go.tag = src.tag;
            go.layer = src.layer;
            go.mActiveSelf = src.mActiveSelf;
            go.transform.SetLocalRaw(src.transform.localPosition, src.transform.localRotation, src.transform.localScale);
            foreach (Component c in src.mComponents)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (copy is MonoBehaviour)
                    InitSerializedFields(copy, copy.GetType(), 0);
                copy.gameObject = go;
                copy.name = c.name;
                if (c is Behaviour b)
                    ((Behaviour)copy).mEnabled = b.mEnabled;
                go.mComponents.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.mChildren)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        // Copies the fields Unity would carry (values, strings, object references, arrays, lists, [Serializable] classes),
        // pointing references to objects inside the cloned tree at their copies; other fields keep the fresh instance's value.
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity copies only serialized fields (public, or marked SerializeField, and
                    // not NonSerialized), so private fields come back at their defaults there;
                    // this stub copies every non-readonly instance field of a copyable type,
                    // private ones included.
                    if (f.IsInitOnly || f.IsLiteral || !Copyable(f.FieldType))
                        continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
            }
        }

        static bool Copyable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsValueType)
                return !t.IsGenericType || t.IsGenericType && Nullable.GetUnderlyingType(t) != null;
            if (t.IsArray)
                return Copyable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Copyable(t.GetGenericArguments()[0]);
            // the game's own [Serializable] classes (not the framework's collections, which Unity does not serialize)
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System");
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null)
                return null;
            if (v is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType)
                return v;
            if (depth > 8)
                return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list)
                    nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (!Copyable(t))
                return v;
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return v; }
            CopyFields(v, copy, t, map);
            return copy;
        }

        // Unity's serializer never leaves a serialized field of a script null: arrays and lists start empty, strings "",
        // the game's [Serializable] classes get an instance. Object references stay null.
        internal static void InitSerializedFields(object o, Type type, int depth)
        {
            if (depth > 7)
                return;
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        || !Copyable(f.FieldType) || f.GetValue(o) != null)
                        continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                        f.SetValue(o, "");
                    else if (ft.IsArray)
                        f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        object v = Activator.CreateInstance(ft, true);
                        f.SetValue(o, v);
                        if (!(v is IList))
                            InitSerializedFields(v, ft, depth + 1);
                    }
                }
            }
        }

        // ---- Destroy ----

        // Done at the end of the frame, as Unity does.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineHost.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null)
                return;
            // Unity's DontDestroyOnLoad works only on root objects and warns otherwise; this stub
            // instead moves the whole tree of the target's root into the kept scene.
            go.transform.root.gameObject.mScene = EngineHost.dontDestroyScene;
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in EngineHost.FindLive(typeof(T)))
                return (T)o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in EngineHost.FindLive(typeof(T)))
                list.Add((T)o);
            return list.ToArray();
        }
    }
}
