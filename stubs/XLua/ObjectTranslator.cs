// Stand-in for XLua's ObjectTranslator/ObjectTranslatorPool as the generated *Wrap.cs files call them: C# objects on the plain stack of LuaDLL.
using System;
using System.Collections.Generic;

namespace XLua
{
    public class ObjectTranslator
    {
        public void Push(IntPtr L, object o)
        {
            LuaStacks.Of(L).Add(o);
        }

        // XLua generates one such pusher per enum (here NGUI's UIBasicSprite.Flip).
        public void PushUIBasicSpriteFlip(IntPtr L, Enum value)
        {
            Push(L, value);
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            return LuaStacks.At(L, index);
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            object v = LuaStacks.At(L, index);
            return v != null && type.IsInstanceOfType(v) ? v : null;
        }

        public void Get<T>(IntPtr L, int index, out T value)
        {
            object v = LuaStacks.At(L, index);
            value = v is T ? (T)v : default(T);
        }

        /// <summary>
        /// XLua's GetDelegate wraps a Lua function found at that index in a new delegate of type T;
        /// here only a value that already is a T comes back, and anything else gives null.
        /// </summary>
        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return LuaStacks.At(L, index) as T;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            object v = LuaStacks.At(L, index);
            return v == null || v is T;
        }
    }

    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        private readonly Dictionary<IntPtr, ObjectTranslator> mTranslators = new Dictionary<IntPtr, ObjectTranslator>();

        public ObjectTranslator Find(IntPtr L)
        {
            ObjectTranslator translator;
            if (!mTranslators.TryGetValue(L, out translator))
            {
                translator = new ObjectTranslator();
                mTranslators[L] = translator;
            }
            return translator;
        }
    }
}
