/*
 * Compiles Lua scripts into one environment. Script assets are gathered by name, language.lua runs
 * first, then OnLanguageLoaded, then every other script, then OnClassesLoaded. Update ticks the
 * environment each frame, and NewScript creates a Lua class instance from a ".mono" asset name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using XLua;
using System.Linq;

public class LuaGlobal : SingletonObject<LuaGlobal>
{

    private LuaEnv mLuaEnv;
    /// <summary>
    /// Keyed by asset name; for duplicate names the first asset is kept.
    /// </summary>
    private Dictionary<string, TextAsset> mScripts = new Dictionary<string, TextAsset>();

    public void CompileAllLua()
    {
        mLuaEnv = new LuaEnv();

        List<TextAsset> temp_scripts = new List<TextAsset>();
        ResLoader.LoadLuaScripts(temp_scripts);

        foreach (TextAsset txt in temp_scripts)
        {
            if (Path.GetExtension(txt.name) == ".lua")
            {
                if (!mScripts.ContainsKey(txt.name))
                {
                    mScripts[txt.name] = txt;
                }
            }
        }

        string langFileName = "language.lua";
        TextAsset langAsset = Find(langFileName);
        if (langAsset != null)
        {
            mLuaEnv.DoString(langAsset.text, langAsset.name);
        }
        // Called even when language.lua is missing.
        mLuaEnv.DoString("OnLanguageLoaded()");
        // Dictionary enumeration order is unspecified, so scripts must not depend on the order in
        // which they run.
        foreach (KeyValuePair<string, TextAsset> tuple in mScripts)
        {
            TextAsset txt = tuple.Value;

            if(txt.name == langFileName)
            {
                continue;
            }
            if (txt.name.Contains(".lua"))
            {
                mLuaEnv.DoString(txt.text, txt.name);
            }
        }

        mLuaEnv.DoString("OnClassesLoaded()");
    }

    private TextAsset Find(string name)
    {
        if (mScripts.ContainsKey(name))
        {
            return mScripts[name];
        }
        return null;
    }

    protected override void OnDestroy()
    {
        mLuaEnv = null;
        base.OnDestroy();
    }

    void Update()
    {
        if(mLuaEnv != null)
        {
            mLuaEnv.Tick();
        }
    }

    public LuaTable NewScript(TextAsset code)
    {
        if (mLuaEnv == null)
        {
            return null;
        }

        // Only logs an error and then carries on.
        if (!code.name.EndsWith(".mono"))
        {
            Debug.LogError("mono behaviour must be tailed with: .mono");
        }

        string name = code.name.Replace(".mono", "");
        // "Foo.mono" becomes `return new_class(Foo)`; the name is inserted unquoted, as a Lua
        // expression.
        object[] ret = mLuaEnv.DoString(string.Format("return new_class({0})", name));
        if (ret != null && ret.Length > 0)
        {
            return ret[0] as LuaTable;
        }
        return null;
    }
}
