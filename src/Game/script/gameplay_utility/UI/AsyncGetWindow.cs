/*
 * Lets a coroutine wait for a UI window to finish loading by yielding on this object and then
 * reading win.
 */
using UnityEngine;
public class AsyncGetWindow : CustomYieldInstruction
{
    public UIWindow win;
    private bool mLoadFinished;

    public AsyncGetWindow(EWindow name)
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

    private async void Load(EWindow name)
    {
        // win is assigned before mLoadFinished flips, so it is ready once the wait ends.
        win = await SingletonObject<UI>.Get().GetWindowAsync(name);
        mLoadFinished = true;
    }
}
