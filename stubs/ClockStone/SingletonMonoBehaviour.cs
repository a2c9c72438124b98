// Stand-in for ClockStone Audio Toolkit's SingletonMonoBehaviour<T>: the one live instance of a component, set when it wakes.
using UnityEngine;

namespace ClockStone
{
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T sInstance;

        public static T Instance
        {
            get { return sInstance; }
        }

        public static bool DoesInstanceExist()
        {
            return sInstance != null;
        }

        protected virtual void Awake()
        {
            if (sInstance == null)
            {
                sInstance = this as T;
            }
        }

        protected virtual void OnDestroy()
        {
            if (sInstance == this)
            {
                sInstance = null;
            }
        }
    }
}
