// Stand-in for XLua's low-level Lua C API (XLua.LuaDLL) as the generated *Wrap.cs files call it:
// each state L is a plain value stack kept here; nothing registers those wraps with the MoonSharp VM.
using System;
using System.Collections.Generic;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TUSERDATA = 7,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    // The value stack of one state; index 1 is the bottom, as in Lua.
    internal static class LuaStacks
    {
        private static readonly Dictionary<IntPtr, List<object>> sStacks = new Dictionary<IntPtr, List<object>>();

        public static List<object> Of(IntPtr L)
        {
            List<object> stack;
            if (!sStacks.TryGetValue(L, out stack))
            {
                stack = new List<object>();
                sStacks[L] = stack;
            }
            return stack;
        }

        public static object At(IntPtr L, int index)
        {
            List<object> stack = Of(L);
            int i = index > 0 ? index - 1 : stack.Count + index;
            return i >= 0 && i < stack.Count ? stack[i] : null;
        }
    }
}

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        public static int lua_gettop(IntPtr L)
        {
            return LuaStacks.Of(L).Count;
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            if (index > lua_gettop(L) || -index > lua_gettop(L))
            {
                return LuaTypes.LUA_TNONE;
            }
            object v = LuaStacks.At(L, index);
            if (v == null) return LuaTypes.LUA_TNIL;
            if (v is bool) return LuaTypes.LUA_TBOOLEAN;
            if (v is double || v is long) return LuaTypes.LUA_TNUMBER;
            if (v is string) return LuaTypes.LUA_TSTRING;
            return LuaTypes.LUA_TUSERDATA;
        }

        public static string lua_tostring(IntPtr L, int index)
        {
            object v = LuaStacks.At(L, index);
            return v is string || v is double || v is long ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        public static bool lua_toboolean(IntPtr L, int index)
        {
            object v = LuaStacks.At(L, index);
            return v != null && !(v is bool && !(bool)v);
        }

        /// <summary>
        /// Real lua_tonumber also converts a numeric string such as "10" to its number; here any
        /// string, like any other non-number, gives 0.
        /// </summary>
        public static double lua_tonumber(IntPtr L, int index)
        {
            object v = LuaStacks.At(L, index);
            return v is double || v is long ? Convert.ToDouble(v) : 0;
        }

        /// <summary>
        /// Real xlua_tointeger, like lua_tonumber, also reads a numeric string; here a string gives
        /// 0.
        /// </summary>
        public static int xlua_tointeger(IntPtr L, int index)
        {
            object v = LuaStacks.At(L, index);
            return v is double || v is long ? (int)Convert.ToInt64(v) : 0;
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            LuaStacks.Of(L).Add(value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            LuaStacks.Of(L).Add(value);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            LuaStacks.Of(L).Add((long)value);
        }

        // In Lua this raises the error and never returns.
        public static int luaL_error(IntPtr L, string message)
        {
            throw new InvalidOperationException(message);
        }
    }
}
