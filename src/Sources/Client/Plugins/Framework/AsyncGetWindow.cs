/*
 * Wraps the UI singleton's async window calls in CustomYieldInstruction objects, so a Unity
 * coroutine can yield on one and resume once the window is ready. Each constructor starts its
 * async Load at once. Load stores the window in win and only then sets mLoadFinished, which
 * keepWaiting reads each frame.
 */
using UnityEngine;

public class AsyncGetWindow<T> : CustomYieldInstruction where T : UIWindow
{
    public UIWindow win;
    bool mLoadFinished = false;
        
    public AsyncGetWindow()
    {
        Load(typeof(T).Name);
    }
    
    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    async void Load(string name)
    { 
        // The result is cast with as T, so a window of another type leaves win null while the wait
        // still ends.
        T objWin = await UI.Get().GetWindowAsync<T>() as T;
        win = objWin;
        mLoadFinished = true;         
    }    
}

public class AsyncShowWindow : CustomYieldInstruction
{
    public UIWindow win;
    bool mLoadFinished = false;
    
    public AsyncShowWindow(EWindow name)
    {
        Load(name);
    }
    
    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }
    
    async void Load(EWindow name)
    {
        win = await UI.Get().ShowWindowAsync(name);
        mLoadFinished = true;        
    }    
}

public class AsyncShowWindow<T> : CustomYieldInstruction where T : UIWindow
{
    public UIWindow win;
    bool mLoadFinished = false;
        
    public AsyncShowWindow()
    {
        Load(typeof(T).Name);
    }
    
    public override bool keepWaiting
    {
        get
        {
            return !mLoadFinished;
        }
    }

    async void Load(string name)
    {
        T objWin = await UI.Get().ShowWindowAsync<T>() as T;
        win = objWin;      
        mLoadFinished = true;         
    }    
}
