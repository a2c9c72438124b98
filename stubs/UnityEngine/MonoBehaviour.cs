// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: access to the owner object, enabled, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only the GetComponent family is passed on to the owner object; Unity's CompareTag,
    /// SendMessage and GetComponentsInParent are not in this stub.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }

        public override string name
        {
            get { return gameObject != null ? gameObject.name : base.name; }
            set { if (gameObject != null) gameObject.name = value; else base.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.isLive && !mDestroyed)
                {
                    if (value)
                        EngineHost.EnableBehaviour(mb);
                    else
                        EngineHost.DisableBehaviour(mb);
                }
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    /// <summary>
    /// Offers only Invoke, CancelInvoke and the Coroutine-handle forms of the coroutine calls;
    /// Unity's InvokeRepeating, IsInvoking and string-named StartCoroutine and StopCoroutine are
    /// not in this stub.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted, mOnEnableCalled;

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }

        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (gameObject == null || !gameObject.isLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }
}
