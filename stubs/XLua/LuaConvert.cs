// Part of the XLua stand-in: moves values between C# and MoonSharp Lua (tables, arrays, delegates).
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MoonSharp.Interpreter;

namespace XLua
{
    internal static class LuaConvert
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Script, DynValue> sHelpers =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Script, DynValue>();

        // Helpers written in Lua, made once per VM: get/set are Lua's own t[k] and t[k] = v (metamethods honoured);
        // class(statics) is what CS.<Type> gives: its static members, and calling it constructs an instance, as in XLua.
        public static DynValue Helpers(Script script)
        {
            return sHelpers.GetValue(script, s => s.DoString(@"return {
                get = function(t, k) return t[k] end,
                set = function(t, k, v) t[k] = v end,
                class = function(statics)
                    return setmetatable({}, { __index = statics, __newindex = statics,
                        __call = function(_, ...) return statics.__new(...) end })
                end }", null, "xlua_helpers"));
        }

        public static DynValue ToLua(Script script, object value)
        {
            if (value == null)
            {
                return DynValue.Nil;
            }
            LuaTable luaTable = value as LuaTable;
            if (luaTable != null)
            {
                return DynValue.NewTable(luaTable.table);
            }
            // A C# array becomes a Lua sequence (1-based), each element converted in turn.
            Array array = value as Array;
            // In XLua a C# array reaches Lua as userdata over the same array, indexed from 0, so
            // Lua writes change the array; here Lua gets a 1-based copy, and its writes never
            // reach the C# array.
            if (array != null)
            {
                var t = new Table(script);
                foreach (object item in array)
                {
                    t.Append(ToLua(script, item));
                }
                return DynValue.NewTable(t);
            }
            return DynValue.FromObject(script, value);
        }

        public static object ToClr(DynValue v, Type type)
        {
            if (v.Type == DataType.Tuple)
            {
                v = v.Tuple.Length > 0 ? v.Tuple[0] : DynValue.Nil;
            }
            if (v.IsNil() || v.IsVoid())
            {
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
            if (typeof(Delegate).IsAssignableFrom(type) && v.Type == DataType.Function)
            {
                return MakeDelegate(type, v);
            }
            if (type == typeof(LuaTable) || (type == typeof(object) && v.Type == DataType.Table))
            {
                return v.Type == DataType.Table ? new LuaTable(v.Table) : null;
            }
            if (type == typeof(object))
            {
                return v.ToObject();
            }
            return v.ToObject(type);
        }

        // Builds a delegate of the given type whose body calls the Lua function; a trailing params array is spread into the Lua arguments.
        private static Delegate MakeDelegate(Type delegateType, DynValue function)
        {
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            ParameterInfo[] parameters = invoke.GetParameters();
            ParameterExpression[] args = parameters.Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            bool spreadLast = parameters.Length > 0 && parameters[parameters.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
            var call = new LuaCall(function, spreadLast, invoke.ReturnType);
            Expression body = Expression.Call(Expression.Constant(call), typeof(LuaCall).GetMethod("Invoke"),
                Expression.NewArrayInit(typeof(object), args.Select(a => (Expression)Expression.Convert(a, typeof(object)))));
            if (invoke.ReturnType != typeof(void))
            {
                body = Expression.Convert(body, invoke.ReturnType);
            }
            return Expression.Lambda(delegateType, body, args).Compile();
        }

        private class LuaCall
        {
            private readonly DynValue mFunction;
            private readonly bool mSpreadLast;
            private readonly Type mReturnType;

            public LuaCall(DynValue function, bool spreadLast, Type returnType)
            {
                mFunction = function;
                mSpreadLast = spreadLast;
                mReturnType = returnType;
            }

            public object Invoke(object[] args)
            {
                Script script = mFunction.Function.OwnerScript;
                var luaArgs = new System.Collections.Generic.List<DynValue>();
                for (int i = 0; i < args.Length; ++i)
                {
                    object[] rest = args[i] as object[];
                    if (mSpreadLast && i == args.Length - 1 && rest != null)
                    {
                        foreach (object item in rest)
                        {
                            luaArgs.Add(ToLua(script, item));
                        }
                    }
                    else if (!(mSpreadLast && i == args.Length - 1 && args[i] == null))
                    {
                        luaArgs.Add(ToLua(script, args[i]));
                    }
                }
                DynValue ret = script.Call(mFunction, luaArgs.ToArray());
                return mReturnType == typeof(void) ? null : ToClr(ret, mReturnType);
            }
        }
    }
}
