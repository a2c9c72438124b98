// Stand-in for XLua's code-generation attributes (LuaCallCSharp, CSharpCallLua, GenFlag): markers only, the MoonSharp bridge needs no generated code.
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Interface)]
    public class CSharpCallLuaAttribute : Attribute
    {
    }
}
