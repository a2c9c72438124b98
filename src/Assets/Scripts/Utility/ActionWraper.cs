/*
 * Event that combines a C# delegate with Lua callbacks, each given as a LuaBehaviour and a
 * function name. Do runs the delegate, then the Lua callbacks in the order they were added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActionWraper
{
    /// <summary>
    /// 事件
    /// </summary>
    public Action value;
    // 事件的lua执行对象列表
    private List<SLuaInfo> mLuaInfos = new List<SLuaInfo>();

    private class SLuaInfo
    {
        public LuaBehaviour lua;

        public string func;
    }

    /// <summary>
    /// 执行C#事件及LUA回调
    /// </summary>
    public void Do()
    {
        if (value != null)
        {
            value();
        }

        // Loops over a copy, so callbacks can add or remove entries during Do; those changes take
        // effect on the next Do.
        foreach (var info in mLuaInfos.ToArray())
        {
            // Unity's null check skips destroyed behaviours, but their entries stay in the list.
            if (info.lua != null)
            {
                //使用lua对象执行lua回调
                info.lua.CallFunc(info.func);
            }
        }
    }

    /// <summary>
    /// 添加LUA回调
    /// </summary>
    public void AddLuaAction(LuaBehaviour lua, string func)
    {
        var info = new SLuaInfo();
        info.lua = lua;
        info.func = func;
        // Duplicates are allowed, so the same pair added twice runs twice.
        mLuaInfos.Add(info);
    }

    /// <summary>
    /// 移除LUA事件
    /// </summary>
    public void RemoveLuaAction(LuaBehaviour lua, string func)
    {
        var info = FindLuaInfo(lua, func);
        if (info != null)
        {
            // Removes only the first matching entry.
            mLuaInfos.Remove(info);
        }
    }

    private SLuaInfo FindLuaInfo(LuaBehaviour lua, string func)
    {
        for (int i = 0; i < mLuaInfos.Count; i += 1)
        {
            var c = mLuaInfos[i];
            if (c.lua == lua && c.func == func)
            {
                return c;
            }
        }
        return null;
    }
}
