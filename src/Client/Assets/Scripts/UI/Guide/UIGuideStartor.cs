/*
 * Base class for one guide flow. While enabled it registers with the UI, exposes readiness and
 * completion checks that subclasses override, and steps through the UIGuideAnchors of its
 * anchorType, handing each one to the UIGuideMaskWindow.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGuideStartor : MonoBehaviour
{
    public UIGuideAnchor.EAnchorType anchorType;

	public virtual bool IsReady()
	{
		return true;
	}

	public virtual bool IsCompleted()
	{
		return false;
	}

    // 开始调用
    public virtual void OnBegin()
    {

    }

    // 完成了，引导结束调用
    public virtual void OnCompleted()
    {

    }

    private Coroutine mCurUpdateCo;

    private UIGuideAnchor mCurAnchor;

    public UIGuideAnchor GetCurAnchor()
    {
        return mCurAnchor;
    }

    public void UpdateAnchorList()
    {
        // A step advances only after its anchor's click has set IsFinished. If no next anchor is
        // found, the finished one stays current, so later calls retry the same next index.
        if (mCurAnchor == null || mCurAnchor.IsFinished()) // 新锚点
        {
            UIGuideAnchor nextAnchor = null;

            if (mCurAnchor == null)
            {
                nextAnchor = SingletonObject<UI>.Get().FindGuideAnchor(anchorType, 0);
            }
            else
            {
                nextAnchor = SingletonObject<UI>.Get().FindGuideAnchor(anchorType, mCurAnchor.anchorIndex + 1);
            }

            if (nextAnchor != null && nextAnchor != mCurAnchor)
            {
                mCurAnchor = nextAnchor;
                // This back-link lets the anchor's click call OnCompleted when it is the end step.
                mCurAnchor.guideStartor = this;

                var maskWindow = SingletonObject<UI>.Get().GetWindow<UIGuideMaskWindow>();
                if (maskWindow != null)
                {
                    maskWindow.SetFocusAnchor(mCurAnchor);
                    maskWindow.Show();
                }
            }
        }
        else if (mCurAnchor != null && !mCurAnchor.IsFinished())  // 更新锚点
        {
            var maskWindow = SingletonObject<UI>.Get().GetWindow<UIGuideMaskWindow>();
            // The mask is shown again for an unfinished step only when no other window covers the
            // anchor's window.
            if (maskWindow != null && !SingletonObject<UI>.Get().IsAnyWindowAboveForGuide(mCurAnchor.window, maskWindow))
            {
                maskWindow.SetFocusAnchor(mCurAnchor);
                maskWindow.Show();
            }
        }
    }

    void OnEnable()
    {
        SingletonObject<UI>.Get().guideStartorList.Add(this);
    }

    void OnDisable()
    {
        SingletonObject<UI>.Get().guideStartorList.Remove(this);
    }
}
