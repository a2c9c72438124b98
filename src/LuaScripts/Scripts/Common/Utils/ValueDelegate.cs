/*
 * Holds a value and notifies listeners when it changes: C# delegates added with AddCB and Lua
 * functions added by behaviour and function name. Setting value moves the old value into mPrev and
 * fires CallOnChanged only when the two differ, while SetDirect changes the value with no
 * notification. AddCB and AddLuaCB call the new listener once with the current value as both
 * arguments before registering it; AddLuaCBNotImmInvoke registers without that call.
 */
using System.Collections.Generic;
using System;

public class ValueDelegate<T> where T : IComparable
{
    public delegate void OnValueChanged(T from, T to);

    protected T mValue;
    protected T mPrev;

    public T value
    {
        get { return mValue; }
        set
        {
            mPrev = mValue;
            mValue = value;

            // For reference types a null previous value counts as a change, and Equals is not
            // called on it.
            if (mPrev == null || !IsEqual())
            {
                CallOnChanged(mPrev, mValue);
            }
        }
    }

    protected virtual bool IsEqual() { return mPrev.Equals(mValue); }

    /// <summary>
    /// Leaves mPrev untouched; the next set compares against this value.
    /// </summary>
    public void SetDirect(T v)
    {
        mValue = v;
    }


    OnValueChanged onChanged;
    public void AddCB(OnValueChanged cb)
    {
        cb(this.value, this.value);
        this.onChanged += cb;
    }

    public void RemoveCB(OnValueChanged cb)
    {
        this.onChanged -= cb;
    }

    class SLuaInfo
    {
        public LuaBehaviour lua;
        public string func;
    }

    List<SLuaInfo> mLuaFuncs = new List<SLuaInfo>();

    public void AddLuaCB(LuaBehaviour lua, string func)
    {
        lua.CallFunc(func, value, value);
        AddLuaCBNotImmInvoke(lua, func);
    }

    public void AddLuaCBNotImmInvoke(LuaBehaviour lua, string func)
    {
        SLuaInfo luaInfo = new SLuaInfo();
        luaInfo.lua = lua;
        luaInfo.func = func;
        mLuaFuncs.Add(luaInfo);
    }


    public void RemoveLuaCB(LuaBehaviour lua, string func)
    {
        SLuaInfo luaInfo = FindLuaInfo(lua, func);
        if (luaInfo != null)
        {
            mLuaFuncs.Remove(luaInfo);
        }
    }

    SLuaInfo FindLuaInfo(LuaBehaviour lua, string func)
    {
        foreach (SLuaInfo info in mLuaFuncs)
        {
            if (info.lua == lua && info.func == func)
            {
                return info;
            }
        }

        return null;
    }

    void CallLuaFuncs(T from, T to)
    {
        SafeCallLuaFunc(from, to);
    }

    /// <summary>
    /// Iterates over a copy so entries can be removed mid-loop; an entry is dropped when its
    /// behaviour is null or CallFunc returns false.
    /// </summary>
    protected void SafeCallLuaFunc(T from, T to)
    {
        SLuaInfo[] luafuncs = new SLuaInfo[mLuaFuncs.Count];
        mLuaFuncs.CopyTo(luafuncs);
        foreach (SLuaInfo info in luafuncs)
        {
            if (info.lua != null)
            {
                if (!info.lua.CallFunc(info.func, from, to))
                {
                    this.mLuaFuncs.Remove(info);
                }
            }
            else
            {
                mLuaFuncs.Remove(info);
            }
        }
    }

    public void CallOnChanged(T prev, T cur)
    {
        if (onChanged != null)
        {
            onChanged(prev, cur);
        }

        // Lua listeners get mValue, not cur, after the C# delegates have run.
        CallLuaFuncs(prev, mValue);
    }
}

public class ValueDelegateFloat : ValueDelegate<float>
{
    /// <summary>
    /// Uses == instead of Equals, so setting NaN when the value is already NaN still fires, since
    /// NaN == NaN is false.
    /// </summary>
    protected override bool IsEqual() { return mPrev == mValue; }
}

public class ValueDelegateInt : ValueDelegate<int>
{
    protected override bool IsEqual() { return mPrev == mValue; }
}
