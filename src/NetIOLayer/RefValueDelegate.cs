/*
 * Observable value that notifies C# delegates and Lua functions when it is set. Writing value
 * stores the new value, then calls every C# callback and then each registered Lua function with
 * the old and new values. SetDirect stores a value without notifying anyone. Lua registrations are
 * kept in a list and dropped when their behaviour is null or their call returns false.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefValueDelegate<T> {
    public delegate void OnValueChanged(T from, T to);
    private T   mValue;
    public OnValueChanged   onChanged;

    class SLuaInfo
    {
        public LuaBehaviour     lua;
        public string           func;
    }
    
    private List<SLuaInfo>  mLuaFuncs   = new List<SLuaInfo>();

    public T value
    {
        get
        {
            return mValue;
        }
        set
        {
            // Callbacks fire on every assignment, even when the new value equals the old one.
            T prev  = mValue;
            mValue  = value;
            CallOnChanged(prev, mValue);
        }
    }

    public void SetDirect(T v)
    {
        mValue      = v;
    }

    // 添加c#回调

    public void AddCB(OnValueChanged cb)
    {
        // A new C# callback is called once right away with the current value as both old and new,
        // so it can sync before later changes arrive.
        cb.Invoke(value, value);
        onChanged += cb;
    }
    public void RemoveCB(OnValueChanged cb)
    {
        onChanged -= cb;
    }

    // 添加lua回调
    public void AddLuaCB(LuaBehaviour lua, string func)
    {
        lua.CallFunc(func, value, value);
        AddLuaCBNotImmInvoke(lua, func);
    }
    public void AddLuaCBNotImmInvoke(LuaBehaviour lua, string func)
    {
        // Duplicates are not checked, so a pair added twice is called twice.
        SLuaInfo prev   = new SLuaInfo();
        prev.lua        = lua;
        prev.func       = func;
        mLuaFuncs.Add(prev);
    }
    public void RemoveLuaCB(LuaBehaviour lua, string func)
    {
        // Only the first matching pair is removed.
        SLuaInfo prev   = FindLuaInfo(lua, func);
        if (null != prev)
        {
            mLuaFuncs.Remove(prev);
        }
    }
    SLuaInfo FindLuaInfo(LuaBehaviour lua, string func)
    {
        foreach (SLuaInfo item in mLuaFuncs)
        {
            if (item.lua == lua && item.func == func)
            {
                return item;
            }
        }
        return null;
    }

    void CallLuaFuncs(T from, T to)
    {
        SafeCallLuaFunc(from, to);
    }

	protected void SafeCallLuaFunc(T from, T to)
	{
		// Iterating a copy lets entries be removed from mLuaFuncs mid-loop; removing from the list
		// being enumerated would throw InvalidOperationException.
		SLuaInfo[]              prevSnapShot  = new SLuaInfo[mLuaFuncs.Count];
		mLuaFuncs.CopyTo(prevSnapShot);

		foreach (SLuaInfo item in prevSnapShot)
		{
			if (null != item.lua)
			{
				// A false result from CallFunc unregisters that function.
				if (!(item.lua.CallFunc(item.func, from, to)))
					mLuaFuncs.Remove(item);
			}
			else
			{
				mLuaFuncs.Remove(item);
			}
		}
	}

    public void CallOnChanged(T prev, T cur)
    {
        if (null != onChanged)
        {
            onChanged(prev, cur);
        }
        // Lua functions receive mValue as the new value rather than the cur argument. The two
        // differ only when CallOnChanged is called directly with some other value.
        CallLuaFuncs(prev, mValue);
    }
}
