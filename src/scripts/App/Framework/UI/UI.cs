/*
 * Loads, caches, shows and orders the game's UI windows. Windows are resolved by a name that is
 * either a type name or an EWindow name: an already loaded window is taken from mWindows,
 * otherwise one is loaded from "UI/<name>" with a platform suffix, either synchronously or through
 * one shared Task per name. A loaded window is discarded when its domain doesn't match the current
 * level domain. A separate push/pop stack decides which window gets top-window callbacks,
 * background hiding and Escape handling. Visible occluding windows are counted to switch the music
 * snapshot, and helpers open message, confirm, shop and browser windows asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using System;
using System.Threading.Tasks;
using System.Linq;

public class UI : SingletonObject<UI>
{
    /// <summary>
    /// Every loaded window instance in load order, searched linearly by name; MoveToTop moves an
    /// entry to the end, which also changes its place in SortDepth.
    /// </summary>
    List<UIWindow> mWindows = new List<UIWindow>();
    /// <summary>
    /// Windows registered through PushWindow; the last entry is the top window for Escape, guide
    /// anchors and OnBecomeTopWindow.
    /// </summary>
    List<UIWindow> mWindowStack = new List<UIWindow>();
    /// <summary>
    /// Window types that IsAnyWindowAboveForGuide ignores when checking whether something covers a
    /// guided window; filled in Awake.
    /// </summary>
    HashSet<EWindow> mGuideExcludeWindowList = new HashSet<EWindow>();
    /// <summary>
    /// One load Task per window name, so concurrent async requests for the same window await a
    /// single instantiation instead of loading it twice.
    /// </summary>
    Dictionary<string, Task<UIWindow>> mWindowTaskList = new Dictionary<string, Task<UIWindow>>();
    /// <summary>
    /// Candidates scanned by FindTopGuideStartor.
    /// </summary>
    public List<UIGuideStartor> guideStartorList = new List<UIGuideStartor>();
    
    public Camera uiCamera;

    protected override void Awake()
    {
        // The singleton setup in the base Awake runs before the extra components and sets are
        // added.
        base.Awake();
        gameObject.AddComponent<AudioSourceVolumeCtrl>();
        mGuideExcludeWindowList.Add(EWindow.UITouchEffectWindow);
        mGuideExcludeWindowList.Add(EWindow.UIMainAchievementCompleteWindow);
        mGuideExcludeWindowList.Add(EWindow.UIBattleGuideWindow);
        InitOccludeWindows();
        // ?. skips the snapshot call when no SoundMgr instance exists; "Normal" is the state that
        // CheckRemoveOccludeWindow also restores.
        SingletonObject<SoundMgr>.Get()?.SetMusicSnapShot("Normal");
    }

    public void HideWindow<T>() where T : UIWindow
    {
        // The generic overloads key on the class name, so a window class must share its name with
        // its prefab and EWindow entry for all three lookups to agree.
        HideWindow(typeof(T).Name);
    }

    public void HideWindow(EWindow win)
    {
        HideWindow(win.ToString());
    }

    public void HideWindow(string windowName)
    {
        // Finds only windows that are already loaded, whether visible or not; nothing is loaded
        // here, so hiding an unloaded window does nothing.
        UIWindow window = FindWindow(windowName);
        if (window != null)
        {
            window.Hide();
        }
    }

    public T FindWindow<T>() where T : UIWindow
    {
        return FindWindow(typeof(T).Name) as T;
    }

    public UIWindow FindWindow(EWindow win)
    {
        return FindWindow(win.ToString());
    }

    public UIWindow FindWindow(string windowName)
    {
        // First name match wins; returns null when the window has not been loaded or was removed.
        foreach (UIWindow win in mWindows)
        {
            if (win.windowName == windowName)
            {
                return win;
            }
        }

        return null;
    }

    public bool IsWindowVisible(EWindow windowType)
    {
        UIWindow win = FindWindow(windowType);
        return win != null && win.IsVisible();
    }

    //Get现有窗口或处于停用状态的窗口
    public T ShowWindow<T>() where T : UIWindow
    {
        // The as-cast yields null both when loading fails and when the loaded component is not a
        // T.
        return ShowWindow(typeof(T).Name) as T;
    }

    //Get现有窗口或处于停用状态的窗口
    public UIWindow ShowWindow(EWindow win)
    {
        return ShowWindow(win.ToString());
    }

    //Get现有窗口或处于停用状态的窗口
    UIWindow ShowWindow(string windowName)
    {
        // May load synchronously on first use; Show is called only when a window was obtained.
        UIWindow win = GetWindow(windowName);
        if (win != null)
        {
            win.Show();
        }
        return win;
    }

    //Get现有窗口或处于停用状态的窗口,不存在则加载
    public T GetWindow<T>() where T : UIWindow
    {
        return GetWindow(typeof(T).Name) as T;
    }

    //Get现有窗口或处于停用状态的窗口,不存在则加载
    public UIWindow GetWindow(EWindow window)
    {
        return GetWindow(window.ToString());
    }

    //Get现有窗口或处于停用状态的窗口,不存在则加载
    public UIWindow GetWindow(string windowName)
    {
        // Reuses the loaded instance, so repeated calls return the same object rather than a new
        // copy.
        UIWindow win = FindWindow(windowName);
        if (win == null)
        {
            win = LoadWindow(windowName);
        }
        return win;
    }

    //同步加载窗口
    UIWindow LoadWindow(string windowName)
    {
        // Resource folder and prefab name both derive from the window name, e.g. "UIShopWindow" →
        // folder "UI/UIShopWindow", prefab "UIShopWindowPC" in a PC build.
        string resPath = "UI/" + windowName;
        string resName = windowName;
        // The editor tests the configured device first, so an editor set to Android loads the
        // Mobile prefab; any other editor setup falls into the PC branch.
        if (Util.IsEditor() && Constant.clientSetting.device == EPlatform.android)
        {
            resName += "Mobile";
        }
        else if (Util.IsPC() || Util.IsEditor())
        {
            resName += "PC";
        }
        else if (Util.IsMobile())
        {
            resName += "Mobile";
        }
        UIWindow win = ResLoader.LoadFromAll<UIWindow>(resPath, resName, transform);
        // Falls back to the unsuffixed prefab name, e.g. "UIShopWindow" when "UIShopWindowPC"
        // could not be loaded.
        if (win == null)
        {
            resName = windowName;
            win = ResLoader.LoadFromAll<UIWindow>(resPath, resName, transform);
        }
        if (win != null)
        {
            // Name and path are stamped on the instance after loading, because FindWindow and
            // RemoveWindow match on windowName.
            win.SetWindowType(windowName);
            win.windowName = windowName;
            win.resPath = resPath;

            // A window is kept if it belongs to no domain or to the current level's domain;
            // otherwise the instance is destroyed and null returned, so callers see the same null
            // as for a missing asset.
            if (win.domain == LevelStartor.EDomain.NULL || win.domain == SingletonObject<LevelStartor>.Get().domain)
            {
                mWindows.Add(win);
            }
            else
            {
                ResLoader.DestroyObject(win.gameObject);
                Debug.Log("destroy domain window:" + win.windowName);
                return null;
            }
        }

        return win;
    }

    //异步实例化窗口
    public async Task<T> ShowWindowAsync<T>() where T : UIWindow
    {
        return (await ShowWindowAsync(typeof(T).Name)) as T;
    }

    //异步实例化窗口
    public async Task<UIWindow> ShowWindowAsync(EWindow win)
    {
        return await ShowWindowAsync(win.ToString()) as UIWindow;
    }

    //异步实例化窗口
    async Task<UIWindow> ShowWindowAsync(string windowName)
    {
        // Same flow as the synchronous ShowWindow, but a missing window is loaded through the
        // shared load Task.
        UIWindow win = await GetWindowAsync(windowName);
        if (win != null)
        {
            win.Show();
        }
        return win;
    }

    //异步实例化窗口
    public void ShowWindowAsync(EWindow win, Action<UIWindow> cb)
    {
        ShowWindowAsync(win.ToString(), cb);
    }

    //异步实例化窗口
    async void ShowWindowAsync(string windowName, Action<UIWindow> cb)
    {
        // async void: the caller cannot await it, and cb runs only when the window exists, after
        // Show.
        UIWindow win = await GetWindowAsync(windowName);
        if (win != null)
        {
            win.Show();
            cb?.Invoke(win);  //显示后回调，不用独立写个done函数
        }
    }

    //异步Get现有窗口或处于停用状态的窗口,不存在则加载
    public async Task<T> GetWindowAsync<T>() where T : UIWindow
    {
        return (await GetWindowAsync(typeof(T).Name)) as T;
    }

    //异步Get现有窗口或处于停用状态的窗口,不存在则加载
    public async Task<UIWindow> GetWindowAsync(EWindow window)
    {
        return await GetWindowAsync(window.ToString()) as UIWindow;
    }

    //异步Get现有窗口或处于停用状态的窗口,不存在则加载
    async private Task<UIWindow> GetWindowAsync(string windowName)
    {
        // Checking mWindows first means the cached Task is consulted only for windows that are not
        // currently loaded.
        UIWindow win = FindWindow(windowName);
        if (win == null)
        {
            win = await GetWindowTask(windowName);
        }
        return win;
    }

    //异步Get现有窗口或处于停用状态的窗口,不存在则加载
    public void GetWindowAsync(EWindow window, Action<UIWindow> cb)
    {
        GetWindowAsync(window.ToString(), cb);
    }

    //异步Get现有窗口或处于停用状态的窗口,不存在则加载
    async public void GetWindowAsync(string windowName, Action<UIWindow> cb)
    {
        // The callback is skipped entirely on failure, so the caller gets no notice for a missing
        // or domain-rejected window.
        UIWindow win = await GetWindowAsync(windowName);
        if (win != null)
        {
            cb?.Invoke(win);
        }
    }

    public AsyncShowWindow ShowWindowCo(EWindow name)
    {
        // These return wrapper objects for coroutine-style waiting; they only capture the window
        // name or type here.
        return new AsyncShowWindow(name);
    }

    public AsyncShowWindow<T> ShowWindowCo<T>() where T : UIWindow
    {
        return new AsyncShowWindow<T>();
    }

    public AsyncGetWindow GetWindowCo(EWindow name)
    {
        return new AsyncGetWindow(name);
    }

    public AsyncGetWindow<T> GetWindowCo<T>() where T : UIWindow
    {
        return new AsyncGetWindow<T>();
    }

    //Get窗口加载Task
    Task<UIWindow> GetWindowTask(string windowName)
    {
        // A second request for the same name gets the first request's Task, finished or not,
        // instead of starting another load.
        if (mWindowTaskList.ContainsKey(windowName))
        {
            return mWindowTaskList[windowName];
        }

        // The Task is stored right after LoadWindowAsync returns it, before it has to finish,
        // which is what lets concurrent callers share it.
        Task<UIWindow> task = LoadWindowAsync(windowName);
        mWindowTaskList[windowName] = task;
        return task;
    }

    //异步加载窗口
    async Task<UIWindow> LoadWindowAsync(string windowName)
    {
        string resPath = "UI/" + windowName;
        string resName = windowName;
        if (Util.IsEditor() && Constant.clientSetting.device == EPlatform.android)
        {
            resName += "Mobile";
        }
        else if (Util.IsPC() || Util.IsEditor())
        {
            resName += "PC";
        }
        else if (Util.IsMobile())
        {
            resName += "Mobile";
        }
        UIWindow win = null;
        // Unlike the synchronous path, existence of the platform-suffixed asset is checked first,
        // and loading it is only attempted when it exists.
        if (await ResLoader.IsAssetExistsAsync(resPath, resName))
        {
            win = await ResLoader.LoadFromAllAsync<UIWindow>(resPath, resName, transform);
        }
        if (win == null)
        {
            resName = windowName;
            win = await ResLoader.LoadFromAllAsync<UIWindow>(resPath, resName, transform);
        }
        if (win != null)
        {
            win.SetWindowType(windowName);
            win.windowName = windowName;
            win.resPath = resPath;
            // Same domain rule as LoadWindow: a window from another domain is destroyed and null
            // returned.
            if (win.domain == LevelStartor.EDomain.NULL || win.domain == SingletonObject<LevelStartor>.Get().domain)
            {
                mWindows.Add(win);
            }
            else
            {
                ResLoader.DestroyObject(win.gameObject);
                return null;
            }
        }

        return win;
    }

    //删除某个窗口
    public void RemoveWindow<T>() where T : UIWindow
    {
        T win = this.FindWindow<T>();
        if (win != null)
        {
            // Dropping the cached Task together with the instance makes the next async request
            // load a fresh window instead of returning the destroyed one.
            if (mWindowTaskList.ContainsKey(win.windowName))
            {
                mWindowTaskList.Remove(win.windowName);
            }
            mWindows.Remove(win);
            ResLoader.DestroyObject(win.gameObject);
        }
    }

    public void MoveToTop(UIWindow win)
    {
        // Removing then re-adding moves the window to the end of mWindows, so within its layer
        // SortDepth gives it depth last.
        mWindows.Remove(win);
        mWindows.Add(win);
    }

    public void SortDepth()
    {
        // One counter runs through all layers: layers 0 to 5 are visited in order, so every window
        // of a lower layer is handled before any window of a higher layer.
        int depth = 0;
        for (int layer = 0; layer < 6; ++layer)
        {
            SortDepth((UIWindow.EWindowLayer)layer, ref depth);
        }
    }

    void SortDepth(UIWindow.EWindowLayer layer, ref int parentDepth)
    {
        // Only visible windows of this layer get a depth, in mWindows order; parentDepth is passed
        // by ref, so whatever value SetDepth leaves becomes the start for the next window.
        foreach (UIWindow win in mWindows)
        {
            if (null != win)
            {
                if (win.IsVisible() && win.windowLayer == layer)
                {
                    win.SetDepth(ref parentDepth);
                }
            }
        }
    }

    public void SetBattleWindowsVisible(bool f)
    {
        //battle场景除了戳戳乐其他都是alpha 0 1，不要直接setactive了
        foreach (UIWindow win in mWindows)
        {
            // These two windows keep their alpha whatever f is.
            if (win.windowName != "UIBattleBlackScreen" && win.windowName != "UIBattleBossInfoWindow")
            {
                win.SetAlpha((f ? 1 : 0));
            }
        }
    }

    public void SetWindowsLayerVisible(bool f, UIWindow.EWindowLayer layer)
    {
        foreach (UIWindow win in mWindows)
        {
            if (win.windowLayer == layer)
            {
                // Affects every loaded window of the layer, shown or hidden, through the window's
                // own SetVisible.
                win.SetVisible(f);
            }
        }
    }

    public void SetWindowsLayerAlpha(float alpha, UIWindow.EWindowLayer layer)
    {
        foreach (UIWindow win in mWindows)
        {
            if (win.windowLayer == layer)
            {
                win.SetAlpha(alpha);
            }
        }
    }

    public void PushWindow(UIWindow win)
    {
        // Duplicate pushes are ignored, so a window appears at most once and gets no second
        // top-window callback.
        if (!mWindowStack.Contains(win))
        {
            if (win.showBG)
            {
                // Runs before Add, so it hides the background of the nearest earlier showBG
                // window, not the new one's; e.g. stack [A(bg), B] plus C(bg) hides A's
                // background.
                SetPrevBGVisible(false);
            }
            mWindowStack.Add(win);
            CallTopWindow();
        }
    }

    public void PopWindow(UIWindow win)
    {
        if (mWindowStack.Contains(win))
        {
            // Removal comes first so SetPrevBGVisible re-shows the background of the highest
            // remaining showBG window; popping C from [A(bg), B, C(bg)] shows A's again.
            mWindowStack.Remove(win);
            if (win.showBG)
            {
                SetPrevBGVisible(true);
            }
            CallTopWindow();
        }
    }

    private void CallTopWindow()
    {
        // Each push or pop tells the window now on top that it has become top, including a window
        // that was uncovered by a pop.
        UIWindow topWindow = GetStackTopWindow();
        if (topWindow != null)
        {
            topWindow.OnBecomeTopWindow();
        }
    }

    void SetPrevBGVisible(bool v)
    {
        if (mWindowStack.Count > 0)
        {
            // Walks down from the top and touches only the first window with showBG, so at most
            // one background changes per call.
            for (int i = (mWindowStack.Count - 1); i >= 0; --i)
            {
                UIWindow win = mWindowStack[i];
                if (win.showBG)
                {
                    win.SetBGVisible(v);
                    break;
                }
            }
        }
    }

    public bool IsAnyWindowAboveForGuide(UIWindow window, UIWindow exclude)
    {
        // Uses the guide exclusion set from Awake, so touch effects, achievement popups and the
        // battle guide window never count as covering a guided window.
        return IsAnyWindowAbove(window, exclude, mGuideExcludeWindowList);
    }

    public bool IsAnyWindowAbove(UIWindow window, UIWindow exclude, HashSet<EWindow> excludeWindowList)
    {
        foreach (UIWindow win in mWindows)
        {
            // A window counts as above when it is visible, not the window itself or exclude, and
            // has a strictly greater depth; equal depth does not count.
            if (win != window && win != exclude && win.IsVisible() && win.GetDepth() > window.GetDepth())
            {
                // A null exclusion set excludes no types.
                if (excludeWindowList == null || !excludeWindowList.Contains(win.windowType))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public UIWindow GetAnyWindowAbove(UIWindow window, UIWindow excludeWindow, HashSet<EWindow> excludeWindowList)
    {
        foreach (UIWindow win in mWindows)
        {
            // Same test as IsAnyWindowAbove, but it returns the first such window found in
            // mWindows order, which is not necessarily the highest one.
            if (win != window && win != excludeWindow && win.IsVisible() && win.GetDepth() > window.GetDepth())
            {
                if (excludeWindowList == null || !excludeWindowList.Contains(win.windowType))
                {
                    return win;
                }
            }
        }
        return null;
    }

    void Update()
    {
        // Escape is polled once per frame on key release.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            UIGuideMaskWindow guideMask = this.FindWindow<UIGuideMaskWindow>();
            // A visible guide mask swallows Escape so the player cannot close windows during a
            // guide step.
            if (guideMask != null && guideMask.IsVisible())
            {
                return;
            }

            if (mWindowStack.Count > 0)
            {
                // Escape only hides the top stacked window; whether it leaves the stack depends on
                // what Hide does.
                UIWindow win = mWindowStack[mWindowStack.Count - 1];
                if (win != null)
                {
                    win.Hide();
                }
            }
            else
            {
                // With nothing stacked, Escape opens the battle settings window, loading it
                // synchronously if needed.
                this.ShowWindow<UIBattleSettingWindow>();
            }
        }
    }

    public UIWindow GetStackTopWindow()
    {
        if (mWindowStack.Count > 0)
        {
            UIWindow win = mWindowStack[mWindowStack.Count - 1];
            // Stack entries can be destroyed Unity objects, which compare equal to null, so this
            // check returns null for them.
            if (win != null)
            {
                return win;
            }
        }
        return null;
    }

    //获取专注窗口
    public UIWindow GetFocusWindow()
    {
        UIWindow focus = null;
        foreach (UIWindow win in mWindows)
        {
            if (win != null && win.IsVisible())
            {
                // The strict > keeps the earlier window in mWindows when two visible windows share
                // the highest depth.
                if (focus == null || win.GetDepth() > focus.GetDepth())
                {
                    focus = win;
                }
            }
        }
        return focus;
    }

    public async void ShowMsg(string msg, float duration, Color c)
    {
        // async void: fire and forget, so the message shows once the message window has loaded,
        // and callers cannot wait for it.
        UIWindow win = await this.ShowWindowAsync(EWindow.UIMsgWindow);
        if (win != null)
        {
            // CallFunc invokes "SetProperty" on the window by name with text, duration and colour.
            win.CallFunc("SetProperty", msg, duration, c);
        }
    }

    public void ShowMsg(string msg, float duration)
    {
        this.ShowMsg(msg, duration, Color.white);
    }

    public void ShowMsgError(string msg)
    {
        // The preset helpers all use a 3-second duration and differ only in colour: red for
        // errors, green for success, white for normal messages.
        this.ShowMsg(msg, 3f, Color.red);
    }

    public void ShowMsgSuccess(string msg)
    {
        this.ShowMsg(msg, 3f, Color.green);
    }

    public void ShowMsgNormal(string msg)
    {
        this.ShowMsg(msg, 3f, Color.white);
    }

    public void ShowMsgCode(EReturnCode code)
    {
        this.ShowMsgError(EReturnCodeFunc.EnumToStr(code));
    }

    public async void GoToLevel(ConfigLevel levelInfo)
    {
        //看看多人匹配窗口在不在visible状态，如果是需要先关闭多人匹配窗口（主动关闭），弹框通知玩家
        UIWindow waitingWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIMultiPlayerWaitingWindow);
        // An open multiplayer matching window blocks level selection; the player is told, and
        // nothing else changes.
        if (waitingWindow != null && waitingWindow.IsVisible())
        {
            UIInterface.ShowMsgNormal("重新选择关卡需停止当前多人匹配");
            return;
        }

        // A null levelInfo passes both checks and then does nothing, since only the branch below
        // acts on it.
        if (levelInfo != null && levelInfo.IsLocked())
        {
            UIInterface.ShowMsg("关卡尚未解锁", 1);
            return;
        }

        if (levelInfo != null)
        {
            SingletonObject<DataCenterLevel>.Get().selectedLevelID.value = levelInfo.id;
            // The selected level is stored in the data center and also in PlayerPrefs under
            // "LevelID", so it survives a restart.
            PlayerPrefs.SetInt("LevelID", levelInfo.id);
            UIBattleLevelWindow win = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleLevelWindow>();
            if (win != null)
            {
                win.SetProperty(levelInfo);
                win.Show();
            }
        }
    }

    public async void ShowMtrlShortWindow(ConfigMaterialList mtrlList)
    {
        // Only the first unready material is handled.
        ConfigMaterial mtrl = mtrlList.FindMaterialUnReady();
        if (mtrl != null)
        {
            // itemID 0 stands for magic crystals: the shop gets the amount still missing, e.g. 100
            // needed with 30 owned passes 70.
            if (mtrl.itemID == 0)
            {
                UIWindow mshop = await GetWindowAsync(EWindow.UIMagicCrystalShopWindow);
                if (mshop != null)
                {
                    mshop.CallFunc("SetPropertyShortage", mtrl.itemCount - SingletonObject<DataCenterPlayerInfo>.Get().magicCrystal.value);
                    mshop.Show();
                }
            }
            else
            {
                // For any other item, the source window is given the item id so it can show where
                // to obtain it.
                UIWindow path = await GetWindowAsync(EWindow.UIItemMtrlSourceWindow);
                if (path != null)
                {
                    path.CallFunc("SetProperty", mtrl.itemID);
                }
            }
        }
    }

    public async void ShowConfirmWindow(string msg, Action onOK)
    {
        // The two-argument form passes a null cancel callback, so cancelling runs nothing.
        UIConfirmWindow win = await GetWindowAsync<UIConfirmWindow>();
        if (win != null)
        {
            win.SetProperty(msg, onOK, null);
            win.Show();
        }
    }

    public async void ShowConfirmWindow(string msg, Action onOK, Action onCancel)
    {
        UIConfirmWindow win = await GetWindowAsync<UIConfirmWindow>();
        if (win != null)
        {
            win.SetProperty(msg, onOK, onCancel);
            win.Show();
        }
    }

    public async void ShowMsgDialogWindow(string msg)
    {
        UIWindow win = await GetWindowAsync(EWindow.UIMsgDialogWindow);
        if (win != null)
        {
            win.CallFunc("SetProperty", msg);
            win.Show();
        }
    }

    public async void ShowWebBrowser(string title, string url)
    {
        // Outside mobile builds the URL goes to Application.OpenURL and the title is unused; on
        // mobile it opens in the in-game browser window.
        if (!Util.IsMobile())
        {
            Application.OpenURL(url);
        }
        else
        {
            UICommonWebBrowserWindow win = await GetWindowAsync<UICommonWebBrowserWindow>();
            if (win != null)
            {
                win.SetProperty(title, url);
                win.Show();
            }
        }
    }

    public UIGuideAnchor FindGuideAnchor(UIGuideAnchor.EAnchorType type, int index)
    {
        UIWindow topWindow = GetStackTopWindow();
        // When the stack has a top window, only that window is searched, and its result is
        // returned even when it is null.
        if (topWindow != null)
        {
            return topWindow.FindGuideAnchor(type, index);
        }
        else
        {
            // With an empty stack, visible windows are searched in mWindows order and the first
            // anchor found is returned.
            foreach (UIWindow win in mWindows)
            {
                if (win.IsVisible())
                {
                    UIGuideAnchor anchor = win.FindGuideAnchor(type, index);
                    if (anchor != null)
                    {
                        return anchor;
                    }
                }
            }
        }

        return null;
    }

    public UIGuideStartor FindTopGuideStartor()
    {
        UIGuideStartor startor = null;
        foreach (UIGuideStartor g in guideStartorList)
        {
            // Only incomplete, ready startors compete; the lowest anchorType wins and ties keep
            // the earlier list entry.
            if (!g.IsCompleted() && g.IsReady())
            {
                // The first eligible startor seeds the choice, and comparing it with itself below
                // is a no-op.
                if (startor == null)
                {
                    startor = g;
                }

                if (g.anchorType < startor.anchorType)
                {
                    startor = g;
                }
            }
        }

        return startor;
    }

    public void PlayUIParticle(GameObject prefab, Transform slot)
    {
        if (prefab != null)
        {
            // Nothing is spawned unless the slot sits under a UIPanel, because the panel's sorting
            // order is needed.
            UIPanel panel = slot.GetComponentInParent<UIPanel>();
            if (panel != null)
            {
                var go = ResLoader.LoadInstance<SortingGroup>(prefab, slot);
                if (go != null)
                {
                    // One above the panel's order draws the particle over that panel, e.g. 10 →
                    // 11.
                    go.sortingOrder = panel.sortingOrder + 1;
                }
            }
        }
    }

    void ChangeCameraRect()
    {
        float u_radio = 16f / 9f;
        float i_radio = (float)Screen.width / Screen.height;
        Rect rect = new Rect();

        //处理ipad分辨率的问题
        if (i_radio > u_radio)
        {

            rect.width = ((float)Screen.height / Screen.width) * u_radio;
            rect.height = 1f;
            rect.x = (1f - rect.width) * 0.5f;
            rect.y = 0;

            //UI
            uiCamera.rect = rect;
            //Game
            var list = GameObject.FindObjectsOfType<Camera>();
            foreach (var c in list)
            {
                c.rect = rect;
            }
            //BG
            Camera bgCamera = new GameObject("BGCamera").AddComponent<Camera>();
            bgCamera.backgroundColor = Color.black;
            bgCamera.clearFlags = CameraClearFlags.SolidColor;
            bgCamera.cullingMask = 0;
            bgCamera.depth = -100;
        }
    }

    public Coroutine WaitWindowHide(EWindow win)
    {
        return StartCoroutine(CoWaitWindowHide(win.ToString()));
    }

    public Coroutine WaitWindowHide<T>() where T : UIWindow
    {
        return StartCoroutine(CoWaitWindowHide(typeof(T).Name));
    }

    IEnumerator CoWaitWindowHide(string windowName)
    {
        WaitForEndOfFrame eof = new WaitForEndOfFrame();
        // The window is looked up once; a window that is not loaded or is already hidden ends the
        // wait at once.
        UIWindow win = FindWindow(windowName);
        while (win != null && win.IsVisible())
        {
            // Checks once per frame at end of frame until the window stops being visible.
            yield return eof;
        }
    }

    /// <summary>
    /// 记录打开的遮挡窗口，在这些窗口打开时，暂停 Music
    /// </summary>
    List<UIWindow> mOccludeWindows = new List<UIWindow>();
    /// <summary>
    /// Built lazily, since the Check methods call InitOccludeWindows if they run before Awake.
    /// </summary>
    HashSet<EWindow> mOccludeWindowTypes;

    void InitOccludeWindows()
    {
        this.mOccludeWindowTypes = new HashSet<EWindow>()
        {
            EWindow.UIBattleSettingWindow,
            EWindow.UIMainPlayerInfoCardWindow,
            EWindow.UIMainDailySignWindow,
            EWindow.UIShopWindow,
            EWindow.UIMainSocialWindow,
            EWindow.UIMainMailWindow,
            EWindow.UIPostWindow,
            EWindow.UIMainSkillWindow,
            EWindow.UIMainInventoryWindow,
            EWindow.UIMainAdventureDiaryWindow,
            EWindow.UIBattleLevelSelectWindow,
            EWindow.UIBattleChapterListWindow,
            EWindow.UIMainEquipWindow,
        };
    }

    void CheckAddOccludeWindow(UIWindow win)
    {
        if (this.mOccludeWindowTypes == null)
        {
            InitOccludeWindows();
        }

        if (this.mOccludeWindowTypes.Contains(win.windowType))
        {
            // The snapshot switches only when the first occluding window opens (count becomes 1),
            // not again for later ones.
            this.mOccludeWindows.Add(win);
            if (this.mOccludeWindows.Count == 1)
            {
                SingletonObject<SoundMgr>.Get()?.SetMusicSnapShot("UI Music Cut off");
            }
        }
    }

    void CheckRemoveOccludeWindow(UIWindow win)
    {
        if (this.mOccludeWindowTypes == null)
        {
            InitOccludeWindows();
        }

        if (this.mOccludeWindowTypes.Contains(win.windowType))
        {
            this.mOccludeWindows.Remove(win);
            // Music returns to "Normal" only when the last tracked occluding window hides and the
            // count reaches 0.
            if (this.mOccludeWindows.Count == 0)
            {
                SingletonObject<SoundMgr>.Get()?.SetMusicSnapShot("Normal");
            }
        }
    }

    public void OnWindowHide(UIWindow window)
    {
        // Hide and show notifications only drive the occlusion music tracking.
        CheckRemoveOccludeWindow(window);
    }

    public void OnWindowShow(UIWindow window)
    {
        CheckAddOccludeWindow(window);
    }
}
