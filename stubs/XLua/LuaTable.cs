// Stand-in for XLua's LuaTable: a C# handle on a Lua table (MoonSharp Table).
using System;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaTable : IDisposable
    {
        internal Table table { get; private set; }

        internal LuaTable(Table t)
        {
            table = t;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            Script script = table.OwnerScript;
            LuaConvert.Helpers(script).Table.Get("set").Function.Call(table, LuaConvert.ToLua(script, key), LuaConvert.ToLua(script, value));
        }

        // Follows a dotted path ("a.b.c") through nested tables (metatables' __index included); a function found is handed back as the delegate T.
        public T GetInPath<T>(string path)
        {
            Closure get = LuaConvert.Helpers(table.OwnerScript).Table.Get("get").Function;
            DynValue v = DynValue.NewTable(table);
            foreach (string part in path.Split('.'))
            {
                if (v.Type != DataType.Table)
                {
                    return (T)LuaConvert.ToClr(DynValue.Nil, typeof(T));
                }
                v = get.Call(v, DynValue.NewString(part));
            }
            return (T)LuaConvert.ToClr(v, typeof(T));
        }

        public void Dispose()
        {
            table = null;
        }
    }
}
