// Stand-in for XLua.Utils' registration members used by the generated *Wrap.cs files: nothing registers those wraps, so a registration keeps nothing.
using System;
using XLua.LuaDLL;

namespace XLua
{
    public static class Utils
    {
        public const int METHOD_IDX = 0;
        public const int GETTER_IDX = 1;
        public const int SETTER_IDX = 2;

        /// <summary>
        /// Unlike XLua, which builds metatables and pushes method, getter and setter tables onto L,
        /// these empty bodies leave L untouched.
        /// </summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int metaCount, int methodCount, int getterCount, int setterCount)
        {
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer,
            lua_CSFunction csNewIndexer, Type baseType, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
        }

        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int classFieldCount, int staticGetterCount, int staticSetterCount)
        {
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
        }
    }
}
