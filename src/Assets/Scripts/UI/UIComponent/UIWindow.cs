/*
 * Base for UI windows, built on LuaBehaviour so a Lua script can hook or replace steps through
 * CallFunc. Show and Hide notify the UI manager, then stop early if the Lua override hook returns
 * true. Otherwise they activate or deactivate the window, re-sort depths, push or pop the
 * escape-close stack, and call the Lua OnShow or OnHide last. Show also applies mobile scale, a
 * pop-up tween, a sound and button hover colours. Awake loads the optional background and click
 * catcher, then caches node controls, Animation and particle sorting groups for the show/hide
 * effects and SetDepth. Widget sorting is requested by a flag and carried out in LateUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class UIWindow : LuaBehaviour 
{
    public enum EWindowLayer
    {
        Lowest = 0, //最低层
        Normal = 1,//普通窗口层
        Top = 2,//最顶层
        Topmost = 3,//最最顶层
        BlackScreen = 4,// 黑屏
        VersionUpdate = 5, // 版本更新界面

        /// <summary>
        /// Count is the number of layers, not a layer itself.
        /// </summary>
        Count
    }

    public UIPanel[] panels;
    public bool autoSortWidgets = false;
    public LevelStartor.EDomain domain = LevelStartor.EDomain.NULL;
    public bool showBG = false;
    public bool escClose = false;
    public bool clickClose = false;
    public bool enablePopupEffect = false;
    public EWindowLayer windowLayer = EWindowLayer.Normal;
    // 窗口播放的声音,为空时,播放通用ui_window
    public AudioClip showAudio;
    // 手机界面缩放倍数
    public float mobileScale = 1f;

    [HideInInspector]
    public EWindow windowType;
    [HideInInspector]
    public string windowName = "";
    [HideInInspector]
    public string resPath = "";

    //ctrl
    UINodeCtrl[] mNodeCtrls;
    Animation mAnim;
    UnityEngine.Rendering.SortingGroup[] mUIParticles;

    List<UIGuideAnchor> mGuideAnchorList = new List<UIGuideAnchor>();
    TweenScale mTweenScale;
    GameObject mBG;
    UIWindowClickHide mClickClose;
    /// <summary>
    /// Set by Show and cleared by the next Update, so OnFirstUpdate runs once per Show, one frame
    /// later.
    /// </summary>
    bool mFirstUpdate;
    /// <summary>
    /// Pending sort request. LateUpdate acts on it only while autoSortWidgets is true; until then
    /// it stays set.
    /// </summary>
    bool mSortWidgets;

    public bool IsVisible()
    {
        // activeSelf ignores parents, so a window under an inactive parent still reports visible.
        return gameObject.activeSelf;
    }

    public void SetWindowType(string windowName)
    {
        // On failure, TryParse leaves windowType at EWindow's default value.
        if (!Enum.TryParse<EWindow>(windowName, out windowType))
        {
            Debug.LogError("EWindow type set failed:" + windowName);
        }
    }


    public virtual void Show()
    {
        // The manager is notified before the override check, so overridden shows are reported too.
        SingletonObject<UI>.Get().OnWindowShow(this);
        // When CallFunc returns true, every remaining C# step is skipped, including activation,
        // depth sorting and the Lua OnShow call.
        if (CallFunc("OverrideShow"))
        {
            return;
        }

        mFirstUpdate = true;
        gameObject.SetActive(true);
        // Runs before MoveToTop and SortDepth, so subclasses see the window active but not yet
        // re-sorted.
        OnShowFinished();
        SingletonObject<UI>.Get().MoveToTop(this);
        SingletonObject<UI>.Get().SortDepth();
        SortWidgets();
        // Only escClose windows go onto the manager's stack. Others call OnBecomeTopWindow, which
        // does nothing here.
        if (escClose)
        {
            SingletonObject<UI>.Get().PushWindow(this);
        }
        else
        {
            OnBecomeTopWindow();
        }

        // Example: with mobileScale 0.8 on mobile, the pop-up tween goes from 0.72 to 0.8 over 0.3
        // s. Without the effect, the scale is set at once.
        float scale = Util.IsMobile() || Util.IsClientSettingMobile() ? mobileScale : 1f;
        if (enablePopupEffect)
        {
            TweenScale tweenScale = UITweener.Begin<TweenScale>(gameObject, 0.3f);
            tweenScale.from = Vector3.one * 0.9f * scale;
            tweenScale.to = Vector3.one * scale;
            tweenScale.method = UITweener.Method.BounceIn;
        }
        else
        {
            transform.localScale = Vector3.one * scale;
        }

        // 播放窗口声音
        if (showAudio != null)
        {
            SingletonObject<SoundMgr>.Get().PlaySound(showAudio.name);
        }
        else if (windowLayer == EWindowLayer.Normal)
        {
            SingletonObject<SoundMgr>.Get().PlaySound("ui_window");
        }

        // 统一修改按钮点击效果
        UIButton[] uiButtons = GetComponentsInChildren<UIButton>();
        if (uiButtons != null && SingletonObject<ColorMgr>.Get() != null)
        {
            foreach (var uiButton in uiButtons)
            {
                Color color = SingletonObject<ColorMgr>.Get().buttonHovered;
                // Keeps each button's own hover alpha and takes only the colour channels from
                // ColorMgr.buttonHovered.
                color.a = uiButton.hover.a;
                uiButton.hover = color;
            }
        }

        CallFunc("OnShow");
    }

    public virtual void Hide()
    {
        SingletonObject<UI>.Get().OnWindowHide(this);
        if (CallFunc("OverrideHide"))
        {
            return;
        }

        gameObject.SetActive(false);
        OnHideFinished();
        SingletonObject<UI>.Get().SortDepth();
        if (escClose)
        {
            // Pops only escClose windows, matching the push in Show.
            SingletonObject<UI>.Get().PopWindow(this);
        }
        UIWindow tipWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIIconTipsWindow);
        // Hiding any other window also hides an open icon tips window.
        if (this != tipWindow && tipWindow != null)
        {
            tipWindow.Hide();
        }
        CallFunc("OnHide");
    }

    public void CtrlShowPrepare()
    {
        // Relies on the controls cached in Awake.
        foreach (var ctrl in mNodeCtrls)
        {
            ctrl.ShowPrepare();
        }
    }

    public void CtrlHidePrepare()
    {
        foreach (var ctrl in mNodeCtrls)
        {
            ctrl.HidePrepare();
        }
    }

    public Coroutine CtrlShow()
    {
        return StartCoroutine(CoCtrlShow());
    }

    /// <summary>
    /// Plays the window's own clip and falls back to eff_ui_d_cx when Play finds none. Without an
    /// Animation component, each node control shows itself. The wait is a fixed 0.5 s whatever the
    /// clip length.
    /// </summary>
    public IEnumerator CoCtrlShow()
    {
        if (mAnim != null)
        {
            if (!mAnim.Play(string.Format("eff_{0}_cx", windowName)))
            {
                mAnim.Play("eff_ui_d_cx");
            }
        }
        else
        {
            foreach (var ctrl in mNodeCtrls)
            {
                ctrl.Show();
            }
        }
        yield return new WaitForSeconds(0.5f);
    }

    public Coroutine CtrlHide()
    {
        return StartCoroutine(CoCtrlHide());
    }

    /// <summary>
    /// Mirrors CoCtrlShow with the _xs clip and the eff_ui_xs fallback.
    /// </summary>
    public IEnumerator CoCtrlHide()
    {
        if (mAnim != null)
        {
            if (!mAnim.Play(string.Format("eff_{0}_xs", windowName)))
            {
                mAnim.Play("eff_ui_xs");
            }
        }
        else
        {
            foreach (var ctrl in mNodeCtrls)
            {
                ctrl.Hide();
            }
        }
        yield return new WaitForSeconds(0.5f);
    }

    //================
    protected override void Awake()
    {
        base.Awake();
        // Runs before the child searches, so the loaded background and click catcher are included
        // in them.
        LoadBG();
        mNodeCtrls = GetComponentsInChildren<UINodeCtrl>();
        mAnim = GetComponent<Animation>();
        mUIParticles = GetComponentsInChildren<UnityEngine.Rendering.SortingGroup>();
    }

    /// <summary>
    /// 设置完widgets之后调用
    /// </summary>
    private void LoadBG()
    {
        if (clickClose)
        {
            mClickClose = ResLoader.LoadFromAll<UIWindowClickHide>("UI", "UIWindowClickHide", transform);
            if (mClickClose != null)
            {
                mClickClose.win = this;
                // The background is loaded next and also made first sibling, so it ends up ahead
                // of the click catcher.
                mClickClose.transform.SetAsFirstSibling();
            }
        }

        if (showBG)
        {
            mBG = ResLoader.LoadFromAll("UI", "UIWindowBG", transform);
            if (mBG != null)
            {
                mBG.transform.SetAsFirstSibling();
                // Fades the background alpha from 0 to 160/255 (about 0.63) over 0.2 s.
                TweenAlpha tweenAlpha = TweenAlpha.Begin(mBG, 0.2f, 160f / 255f);
                tweenAlpha.from = 0f;
                tweenAlpha.method = UITweener.Method.EaseOut;
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        if (mFirstUpdate)
        {
            mFirstUpdate = false;
            OnFirstUpdate();
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        if (mSortWidgets && autoSortWidgets)
        {
            mSortWidgets = false;
            _SortWidgets();
        }
    }

    protected virtual void OnFirstUpdate()
    {
        CallFunc("OnFirstUpdate");
    }

    protected virtual void OnShowFinished()
    {
        CallFunc("OnShowFinished");
    }

    protected virtual void OnHideFinished()
    {
        CallFunc("OnHideFinished");
    }

    public void SetBGVisible(bool f)
    {
        if (mBG != null)
        {
            mBG.SetActive(f);
        }
    }

    public void SetVisible(bool f)
    {
        gameObject.SetActive(f);
    }

    protected void _SortWidgets()
    {
        Util.SortWidgets(gameObject);
    }

    public void SortWidgets()
    {
        mSortWidgets = true;
    }

    public int GetDepth()
    {
        // Depth of the first panel, or 0 when the window has no panels.
        if (panels.Length > 0)
        {
            return panels[0].depth;
        }
        return 0;
    }

    public virtual void SetDepth(ref int depth)
    {
        SetDepth(ref depth, panels);
    }

    /// <summary>
    /// Example: depth 20 with three panels gives depths 30, 31 and 32, and the caller's depth ends
    /// at 33. Null panels use no number.
    /// </summary>
    public void SetDepth(ref int depth, UIPanel[] panels)
    {
        //预留10个depth做characterlight的描边屏蔽
        depth = depth + 10;

        foreach (var panel in panels)
        {
            if (panel != null)
            {
                panel.depth = depth++;
                panel.useSortingOrder = true;
                panel.sortingOrder = panel.depth;
            }
        }

        //给粒子设置深度
        if (mUIParticles != null)
        {
            foreach (var particle in mUIParticles)
            {
                if (particle != null)
                {
                    var panel = particle.GetComponentInParent<UIPanel>();
                    if (panel != null)
                    {
                        // Particles draw one step above the panel that contains them.
                        particle.sortingOrder = panel.sortingOrder + 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first registered anchor that passes every check, or null.
    /// </summary>
    public UIGuideAnchor FindGuideAnchor(UIGuideAnchor.EAnchorType type, int index)
    {
        UIGuideAnchor anchor = null;
        foreach (var guideAnchor in mGuideAnchorList)
        {
            if (guideAnchor.anchorType == type
                && !guideAnchor.IsFinished()
                && guideAnchor.anchorIndex == index
                && guideAnchor.IsNameReady()
                && guideAnchor.IsWidgetVisible()
                )
            {
                return guideAnchor;
            }
        }
        return anchor;
    }

    public void PushAnchor(UIGuideAnchor anchor)
    {
        mGuideAnchorList.Add(anchor);
    }

    public void PopAnchor(UIGuideAnchor anchor)
    {
        mGuideAnchorList.Remove(anchor);
    }

    public void OnBecomeTopWindow()
    {
    }

    public void SetAlpha(float a)
    {
        foreach (var p in panels)
        {
            // Applies the same alpha to every panel in panels.
            p.alpha = a;
        }
    }
}
