// Stand-in for XLua.Utils' registration members used by the generated *Wrap.cs files: keeps, per type, the functions registered by name.
using System;
using System.Collections.Generic;
using XLua.LuaDLL;

namespace XLua
{
    public static class Utils
    {
        public const int METHOD_IDX = 0;
        public const int GETTER_IDX = 1;
        public const int SETTER_IDX = 2;

        // Type -> [METHOD/GETTER/SETTER] -> name -> function.
        private static readonly Dictionary<Type, Dictionary<string, lua_CSFunction>[]> sRegistered = new Dictionary<Type, Dictionary<string, lua_CSFunction>[]>();
        private static readonly Dictionary<Type, lua_CSFunction> sCreators = new Dictionary<Type, lua_CSFunction>();
        private static Type sCurrent;

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int metaCount, int methodCount, int getterCount, int setterCount)
        {
            sCurrent = type;
            sRegistered[type] = new[]
            {
                new Dictionary<string, lua_CSFunction>(), new Dictionary<string, lua_CSFunction>(), new Dictionary<string, lua_CSFunction>(),
            };
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            sRegistered[sCurrent][idx][name] = func;
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer,
            lua_CSFunction csNewIndexer, Type baseType, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
        }

        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int classFieldCount, int staticGetterCount, int staticSetterCount)
        {
            sCurrent = type;
            sCreators[type] = creator;
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            sCurrent = null;
        }
    }
}
