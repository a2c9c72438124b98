/*
 * Binds a Lua script to a Unity object. The TextAsset in code is run through LuaGlobal to produce
 * a table, which receives gameObject, transform, this and the inspector-set LuaParam values, and
 * then the object's lifecycle events by function name. The table is built lazily on first access
 * to table, normally from Awake. Update and LateUpdate are cached at build time, while other hooks
 * are looked up on each CallFunc. Widget callbacks are routed to a Lua function named after the
 * sending widget with "@" removed, and OnDestroy calls Lua OnDestroy and then disposes the table.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// One serialized key for the Lua table. PushParameters uses the first slot that is set, in this
/// order: arrayObjects, value, floatValue, strValue, then boolValue.
/// </summary>
[System.Serializable]
public class LuaParam
{
    [SerializeField]
    public string key;
    [SerializeField]
    public Object value;
    [SerializeField]
    public float floatValue;
    [SerializeField]
    public string strValue;
    [SerializeField]
    public bool arrayFold;
    [SerializeField]
    public int arraySize;
    [SerializeField]
    public Object[] arrayObjects;
    /// <summary>
    /// Three states: 1 means true, -1 means false, and 0 means unset, which makes PushParameters
    /// skip this slot.
    /// </summary>
    [SerializeField]
    public int boolValue;
    public bool boolWraper
    {
        get { return boolValue == 1; }
        // Writing false stores -1 rather than 0, so the value still counts as set.
        set { boolValue = value == true ? 1 : -1; }
    }

    /// <summary>
    /// Because SyncArraySize compacts before trimming, a null slot is dropped first. For example,
    /// [A, null, B] at size 3 becomes [A, B].
    /// </summary>
    public void DecObject()
    {
        if (arraySize <= 0)
        {
            return;
        }
        arraySize--;
        SyncArraySize();
    }

    /// <summary>
    /// Rebuilds arrayObjects to exactly arraySize entries. Non-null objects are kept in order up to
    /// the limit, and the rest is padded with null, so interior nulls move to the end. For example,
    /// [A, null, B] becomes [A, B] with size 2 and [A, B, null, null] with size 4. A size of zero
    /// or less sets the array to null.
    /// </summary>
    public void SyncArraySize()
    {
        if (arraySize > 0)
        {
            List<Object> val = new List<Object>();
            if (arrayObjects != null)
            {
                foreach (Object obj in arrayObjects)
                {
                    if (obj != null && val.Count < arraySize)
                    {
                        val.Add(obj);
                    }
                }
            }
            if (val.Count < arraySize)
            {
                int more = arraySize - val.Count;
                for (int i = 0; i < more; ++i)
                {
                    val.Add(null);
                }
            }
            arrayObjects = val.ToArray();
        }
        else
        {
            arrayObjects = null;
        }
    }
}

[LuaCallCSharp(GenFlag.No)]
public class LuaBehaviour : MonoBehaviour
{
    [HideInInspector]
    public TextAsset code;
    [HideInInspector]
    public LuaParam[] parameters;

    private LuaTable mLuaTable;
    private LuaFunc mLuaUpdate;
    private LuaFunc mLuaLateUpdate;

    /// <summary>
    /// Builds the table on first access, so another component may read it before this object's
    /// Awake has run.
    /// </summary>
    public LuaTable table
    {
        get
        {
            InitTable();
            return mLuaTable;
        }
    }


    public string className
    {
        get { return mClassName; }
    }

    /// <summary>
    /// Script asset name without ".mono"; it is set only when the table is created.
    /// </summary>
    private string mClassName = "";

    /// <summary>
    /// Every key and value given to AddValue, stored whether or not the table exists yet.
    /// </summary>
    private Dictionary<string, object> mTableValues = new Dictionary<string, object>();

    /// <summary>
    /// Does nothing when no code is assigned. If the script yields no table, it logs an error and
    /// will try again on the next access.
    /// </summary>
    private void InitTable()
    {
        if (mLuaTable == null && code != null)
        {
            mLuaTable = SingletonObject<LuaGlobal>.Get()?.NewScript(code);
            if(mLuaTable != null && gameObject != null)
            {
                mLuaTable.Set("gameObject", gameObject);
                mLuaTable.Set("transform", transform);
                mLuaTable.Set("this", this);
                // Only these two are cached because they run every frame; other hooks are looked
                // up by name in CallFunc.
                mLuaUpdate = mLuaTable.GetInPath<LuaFunc>("Update");
                mLuaLateUpdate = mLuaTable.GetInPath<LuaFunc>("LateUpdate");
                PushParameters(parameters);
                // An asset named "Foo.mono" gives the class name "Foo".
                mClassName = code.name.Replace(".mono", "");
            }
            else
            {
                Debug.LogError("script return null:" + code.name);
            }
        }
    }

    /// <summary>
    /// The table is passed first so Lua functions receive it as self.
    /// </summary>
    [CSharpCallLua]
    public delegate void LuaFunc(LuaTable t, params object[] args);

    protected virtual void Awake()
    {
        InitTable();
        CallFunc("Awake");
    }

    protected virtual void Start()
    {
        CallFunc("Start");
    }

    protected void PushParameters(LuaParam[] parameters)
    {
        if (mLuaTable == null)
        {
            return;
        }

        if (parameters == null)
        {
            return;
        }

        for (int i = 0, imax = parameters.Length; i < imax; ++i)
        {
            LuaParam param = parameters[i];
            if (param == null)
            {
                continue;
            }

            // Array entries that are LuaBehaviours are replaced by their tables, which builds
            // those tables on the spot if needed.
            if (param.arrayObjects != null && param.arrayObjects.Length > 0)
            {
                object[] lua_objs = new object[param.arrayObjects.Length];
                for (int j = 0; j < param.arrayObjects.Length; ++j)
                {
                    LuaBehaviour behaviour = param.arrayObjects[j] as LuaBehaviour;
                    if (behaviour != null)
                    {
                        lua_objs[j] = behaviour.table;
                    }
                    else
                    {
                        lua_objs[j] = param.arrayObjects[j];
                    }
                }
                mLuaTable.Set(param.key, lua_objs);

            }
            else if (param.value != null)
            {
                AddValue(param.key, param.value);
            }
            else if (param.floatValue != 0.0f)
            {
                AddValue(param.key, param.floatValue);
            }
            else if (!string.IsNullOrEmpty(param.strValue))
            {
                AddValue(param.key, param.strValue);
            }
            else if (param.boolValue != 0)
            {
                AddValue(param.key, param.boolValue == 1 ? true : false);
            }
            else
            {
                // A parameter with nothing set still writes its key, with a null value.
                AddValue(param.key, null);
            }
        }
    }

    /// <summary>
    /// A LuaBehaviour value is stored as its Lua table, so scripts see each other's tables rather
    /// than the component.
    /// </summary>
    public void AddValue(string key, object value)
    {
        LuaBehaviour behaviour = value as LuaBehaviour;
        if (behaviour != null)
        {
            value = behaviour.table;
        }
        mTableValues[key] = value;

        // Before the table exists, the value is only recorded in mTableValues.
        if (mLuaTable != null)
        {
            mLuaTable.Set<string, object>(key, value);
        }
    }

    protected virtual void Update()
    {
        if (mLuaUpdate != null)
        {
            mLuaUpdate(mLuaTable);
        }
    }

    protected virtual void LateUpdate()
    {
        if (mLuaLateUpdate != null)
        {
            mLuaLateUpdate(mLuaTable);
        }
    }

    protected virtual void OnDestroy()
    {
        // Lua OnDestroy runs while the table is still alive; disposing first would leave nothing
        // to call.
        CallFunc("OnDestroy");

        if (mLuaTable != null)
        {
            mLuaTable.Dispose();
            mLuaTable = null;
        }
    }

    protected virtual void OnEnable()
    {
        CallFunc("OnEnable");
    }

    protected virtual void OnDisable()
    {
        CallFunc("OnDisable");
    }

    protected virtual void OnClick()
    {
        CallFunc("OnClick");
    }

    /// <summary>
    /// Returns true whenever a function with that name exists, even if it throws; the exception is
    /// logged and not rethrown. Reading table here may build it, and dotted paths work because
    /// lookup uses GetInPath.
    /// </summary>
    public bool CallFunc(string funcName, params object[] args)
    {
        bool ret = false;

        if (table != null && !string.IsNullOrWhiteSpace(funcName))
        {
            LuaFunc func = table.GetInPath<LuaFunc>(funcName);
            if (func != null)
            {
                ret = true;
                try
                {
                    func(table, args);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        return ret;
    }

    public void OnClick(string name)
    {
    }

    public void OnButtonClick()
    {
        if (UIButton.current != null)
        {
            string funcName = UIButton.current.name;
            funcName = funcName.Replace("@", "");
            if (!CallFunc(funcName))
            {
                CallFunc("OnButtonClick");
            }
        }
    }

    /// <summary>
    /// Unlike button clicks, widget handlers have no fallback, so a missing function is silently
    /// ignored.
    /// </summary>
    public void OnSliderValueChanged()
    {
        UIProgressBar bar = UIProgressBar.current;
        if (bar != null)
        {
            string funcName = bar.name;
            funcName = funcName.Replace("@", "");
            CallFunc(funcName);
        }
    }

    public void OnPopupListChanged()
    {
        UIPopupList pop = UIPopupList.current;
        if (pop != null)
        {
            string funcName = pop.name;
            funcName = funcName.Replace("@", "");
            CallFunc(funcName);
        }
    }

    public void OnInputChanged()
    {
        UIInput input = UIInput.current;
        if (input != null)
        {
            string funcName = input.name;
            funcName = funcName.Replace("@", "");
            CallFunc(funcName);
        }
    }

    public void OnToggleChanged()
    {
        UIToggle toggle = UIToggle.current;
        if (toggle != null)
        {
            string funcName = toggle.name;
            funcName = funcName.Replace("@", "");
            CallFunc(funcName);
        }
    }

    public void OnTweenAlphaFinished()
    {
        CallFunc("OnTweenAlphaFinished");
    }
}
