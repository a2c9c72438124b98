// Stand-in for XLua's LuaEnv: a Lua VM (MoonSharp) whose global CS.<Namespace>.<Type> reaches C# types.
using System;
using System.Collections.Generic;
using System.Reflection;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;

namespace XLua
{
    public class LuaEnv
    {
        private readonly Script mScript;

        static LuaEnv()
        {
            // MoonSharp takes the UnityEngine stand-ins for a Unity player and then fails to reach Unity's own assets: tell it this is plain .NET.
            Type detector = typeof(MoonSharp.Interpreter.Platforms.PlatformAutoDetector);
            detector.GetMethod("AutoDetectPlatformFlags", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            detector.GetProperty("IsRunningOnUnity").SetValue(null, false);
            // Any C# object handed to Lua gets its type described on first use.
            UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
            // A LuaTable crossing into Lua is its table again; a Lua table asked for as LuaTable is wrapped.
            Script.GlobalOptions.CustomConverters.SetClrToScriptCustomConversion<LuaTable>((script, t) => DynValue.NewTable(t.table));
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Table, typeof(LuaTable), v => new LuaTable(v.Table));
        }

        public LuaEnv()
        {
            mScript = new Script(CoreModules.Preset_Complete);
            mScript.Options.DebugPrint = s => UnityEngine.Debug.Log("LUA: " + s);
            mScript.Globals["CS"] = NamespaceTable("");
        }

        // Runs a chunk; returns what it returns (tables as LuaTable, numbers as double, C# objects as themselves).
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            DynValue ret = mScript.DoString(chunk, null, chunkName);
            if (chunkName != "chunk")
            {
                UnityEngine.Debug.Log("[xlua] ran " + chunkName);
            }
            var values = new List<object>();
            if (ret.Type == DataType.Tuple)
            {
                foreach (DynValue v in ret.Tuple)
                {
                    values.Add(LuaConvert.ToClr(v, typeof(object)));
                }
            }
            else if (ret.Type != DataType.Void)
            {
                values.Add(LuaConvert.ToClr(ret, typeof(object)));
            }
            return values.ToArray();
        }

        // XLua frees the references C# dropped here; MoonSharp's objects are collected by .NET, so nothing is pending.
        public void Tick()
        {
        }

        // The table behind CS.<prefix>: indexing it finds the type <prefix><key>, or else a deeper namespace.
        private Table NamespaceTable(string prefix)
        {
            var table = new Table(mScript);
            var meta = new Table(mScript);
            meta["__index"] = DynValue.NewCallback((ctx, args) =>
            {
                string name = prefix + args[1].CastToString();
                Type type = FindType(name);
                DynValue found = type != null ? StaticsOf(type) : DynValue.NewTable(NamespaceTable(name + "."));
                table.Set(args[1], found);
                return found;
            });
            table.MetaTable = meta;
            return table;
        }

        // The type's static members, those of its base classes included (e.g. ChannelBase.Get() declared by SingletonObject<ChannelBase>).
        private DynValue StaticsOf(Type type)
        {
            if (!type.IsClass)
            {
                return UserData.CreateStatic(type);
            }
            var descriptors = new List<IUserDataDescriptor>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                descriptors.Add(UserData.RegisterType(t, InteropAccessMode.Default, null));
            }
            DynValue statics = UserData.CreateStatic(new CompositeUserDataDescriptor(descriptors, type));
            return LuaConvert.Helpers(mScript).Table.Get("class").Function.Call(statics);
        }

        private static Type FindType(string fullName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
