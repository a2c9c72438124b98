/*
 * Marks a widget as one step of a guide sequence: while enabled it registers with the nearest
 * parent UIWindow, a UIGuideStartor walks the steps by anchorIndex, and a click marks the step
 * finished and, on the last step, completes the guide.
 */
using UnityEngine;

public class UIGuideAnchor : MonoBehaviour
{
    public enum EAnchorType
    {
        NULL = 0,
        Equip = 100,
        Skill = 200,
        Role = 300,
        SelectLevel = 400,
        ChangeSkill = 500,
        Battle = 600,
        SelectBuff = 700,
        UseSkill = 800,
        MultiBattle = 900,
        ClimbTower = 1000,
        HunterTicket = 1100,
    }

    public EAnchorType anchorType;

	/// <summary>
	/// Step order within one anchorType; UIGuideStartor asks for index 0 first and then for the
	/// current index plus one.
	/// </summary>
	public int anchorIndex;

    /// <summary>
    /// Set on the last step, so that its click calls the startor's OnCompleted.
    /// </summary>
    public bool end;

	public string nameID = "";
	 
    public UIWidget widget;

    [HideInInspector]
    public UIWindow window;

    [HideInInspector]
    public UIGuideStartor guideStartor;

    // guide mask

    public bool showScreenMask = true;

    private bool mIsFinished;

    void OnEnable()
    {
        this.window = this.GetComponentInParent<UIWindow>();
        if (this.window != null)
        {
            this.window.PushAnchor(this);
        }
    }

    void OnDisable()
    {
        if (this.window != null)
        {
            this.window.PopAnchor(this);
        }
    }

    public void OnClick()
    {
        mIsFinished = true;

        if (guideStartor && end)
        {
            guideStartor.OnCompleted();
        }

        SingletonObject<UI>.Get().HideWindow<UIGuideMaskWindow>();
    }

    public bool IsFinished()
    {
        return mIsFinished;
    }

    public bool IsNameReady()
    {
        // True when no nameID is set, or when it equals this GameObject's name.
        return string.IsNullOrEmpty(nameID) || nameID == name;
    }

    public bool IsWidgetVisible()
    {
        return widget != null && widget.isVisible && Util.IsWidgetVisible(widget);
    }
}
