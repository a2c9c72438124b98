/*
 * Draws the guide overlay around the focused anchor's widget, repositions it every frame and
 * routes clicks. Clicks near the widget are passed to the anchor; clicks elsewhere speed up the
 * hint tween and, after enough of them, close the guide. UIGuideStartor calls SetFocusAnchor
 * before Show, and Update, OnClick and OnBtnClose read the anchor stored there. The window hides
 * itself whenever the anchor's window is hidden or covered by another window.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIGuideMaskWindow : UIWindow
{
    // public

    public GameObject guideMaskRoot;

    public UIWidget guideMask;

    public BoxCollider boxCollider;

    public UIWidget textWidget;

    public UILabel[] textList;

    public TweenScale tweenScale;

    public UILabel textBig;

    public GameObject textBigNode;

    public UIGuideMaskCtrl maskCtrl;

    // private

    private UIGuideAnchor mFocusAnchor;

    private UIWidget mFocusWidget;

    /// <summary>
    /// Screen-space center of the focus widget and its click radius, refreshed by SetFocusWidget;
    /// OnClick tests the mouse position against them.
    /// </summary>
    Vector2 mCenter;

    float mRadius;

    /// <summary>
    /// Outside clicks counted since the last hide; the fifth one closes the guide.
    /// </summary>
    int mClickCount;

    /// <summary>
    /// Seconds left of the 5x tween speed-up; Update counts it down and restores normal speed at
    /// zero.
    /// </summary>
    float mFastTime;

    public void SetFocusAnchor(UIGuideAnchor anchor)
    {
        mFocusAnchor = anchor;
        guideMaskRoot.SetActive(anchor.showScreenMask);
        mFastTime = 0;
        if (tweenScale != null)
        {
            tweenScale.timeScale = 1.0f;
        }

        this.SetFocusWidget(mFocusAnchor.widget);
        this.SyncText(anchor);
    }

    void SetFocusWidget(UIWidget widget)
    {
        mFocusWidget = widget;
        if (mFocusWidget != null)
        {
            var screenPos = UICamera.mainCamera.WorldToScreenPoint(widget.transform.position);
            // Example: a 100x60 widget gives wh = 120, so the mask and text frame are 155 square
            // and the click radius is 60.
            int wh = (int)(Mathf.Max(widget.width, widget.height) * 1.2f);
            var deltaWH = 35;
            textWidget.width = wh + deltaWH;
            textWidget.height = wh + deltaWH;
            textWidget.transform.position = mFocusWidget.transform.position;

            guideMask.width = wh + deltaWH;
            guideMask.height = wh + deltaWH;
            guideMask.transform.position = mFocusWidget.transform.position;

            mCenter = screenPos;
            mRadius = wh * 0.5f;

            maskCtrl.SetSize(textWidget.width, textWidget.height);
            maskCtrl.SetTexturePos(screenPos);
        }
    }

    protected override void Update()
    {
        base.Update();

        if (mFocusAnchor != null)
        {
            // Hiding keeps the mask from floating over a closed or covered window; UIGuideStartor
            // shows it again once nothing covers the anchor's window.
            if (!mFocusAnchor.window.IsVisible())
            {
                this.Hide();
                return;
            }

            if (SingletonObject<UI>.Get().IsAnyWindowAboveForGuide(mFocusAnchor.window, this))
            {
                this.Hide();
                return;
            }
        }

        // Runs every frame so the mask follows a widget that moves or animates.
        if (mFocusWidget != null)
        {
            this.SetFocusWidget(mFocusWidget);
        }

        if (mFastTime > 0)
        {
            mFastTime -= Time.deltaTime;
            if (mFastTime <= 0)
            {
                mFastTime = 0;

				if (tweenScale != null)
				{
                	tweenScale.timeScale = 1;
				}
            }
        }
    }

    protected override void OnHideFinished()
    {
        base.OnHideFinished();

        mClickCount = 0;
    }

    void SyncText(UIGuideAnchor anchor)
    {
        var guideText = SingletonObject<Config>.Get().guide_text.FindGuideText(anchor.anchorType, anchor.anchorIndex);
        if (guideText != null)
        {
            textWidget.gameObject.SetActive(true);

            textBigNode.SetActive(guideText.side == EAnchorSide.Big);

            // Label i is shown only when i, read as an EAnchorSide, equals guideText.side, so
            // textList order has to match that enum.
            for (int i = 0; i < textList.Length; ++i)
            {
                var label = textList[i];
                var side = (EAnchorSide)i;
                label.gameObject.SetActive(side == guideText.side);

                label.text = guideText.content.variables[0].strValue;
            }

        }
        else
        {
            textWidget.gameObject.SetActive(false);
        }
    }

    protected override void OnClick()
    {
        var mousePos = Vector2.zero;
        mousePos.x = Input.mousePosition.x;
        mousePos.y = Input.mousePosition.y;

        // A click counts as missed only while the screen mask is shown; without the mask, every
        // click is forwarded to the anchor.
        if ((mousePos - mCenter).magnitude > mRadius && mFocusAnchor.showScreenMask)
        {
            if (tweenScale != null)
            {
                tweenScale.timeScale = 5.0f;
                mFastTime = 1;
            }

            mClickCount++;
            if (mClickCount >= 5)
            {
                this.OnBtnClose();
            }
        }
        else
        {
            if (mFocusAnchor != null)
            {
                // NGUI delivers this through SendMessage, which reaches UIGuideAnchor.OnClick on
                // that object.
                UICamera.Notify(mFocusAnchor.gameObject, "OnClick", null);
            }
        }
    }

    public void OnBtnClose()
    {
        // Runs the current step's click path and then completes the whole guide.
        if (mFocusAnchor != null
            && mFocusAnchor.guideStartor != null)
        {
            mFocusAnchor.OnClick();
            mFocusAnchor.guideStartor.OnCompleted();
        }
    }
}
