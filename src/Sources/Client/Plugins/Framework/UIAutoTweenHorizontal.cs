/*
 * Scrolls a widget horizontally across a clipping panel when the widget is wider than the panel's
 * clip region. Awake keeps the TweenPosition off until StartTween computes the start and end x
 * from the clip width and the widget width. ResetWidgetPosition stops the tween and puts the
 * widget back at the left start position.
 */
using UnityEngine;

public class UIAutoTweenHorizontal : MonoBehaviour
{
    public TweenPosition tweenPosition = null;
    public UIPanel clipPanel = null;
    public UIWidget widgetToTween = null;

    private float mOriginalPosX = 0;
    private float mTweenMinX = 0;
    private float mTweenMaxX = 0;

    void Awake()
    {
        mOriginalPosX = widgetToTween.transform.localPosition.x;
        tweenPosition.enabled = false;
    }

    void Start()
    {
    }

    public void StartTween(UITweener.Style style, float speed)
    {
        if (clipPanel != null && widgetToTween != null)
        {
            // Start x is half the clip width and end x is minus the widget width minus half the
            // clip width, so the widget travels its own width plus the full clip width.
            mTweenMaxX = clipPanel.finalClipRegion.z / 2;
            mTweenMinX = - widgetToTween.width - clipPanel.finalClipRegion.z / 2;
        }

        if(tweenPosition != null && widgetToTween.width > clipPanel.finalClipRegion.z && mTweenMaxX > mTweenMinX )
        {
            tweenPosition.enabled = true;

            tweenPosition.from = new Vector3(mTweenMaxX, widgetToTween.transform.localPosition.y, widgetToTween.transform.localPosition.z);
            tweenPosition.to = new Vector3(mTweenMinX, widgetToTween.transform.localPosition.y, widgetToTween.transform.localPosition.z);

            if(tweenPosition.style != style)
            {
                tweenPosition.style = style;
            }
            
            // Duration is distance over speed: clip width 400 and widget width 600 give a run from
            // 200 to -800, so speed 100 takes 10 seconds.
            tweenPosition.duration = (mTweenMaxX - mTweenMinX) / speed;
            tweenPosition.enabled = true;           
        }
        else
        {
            widgetToTween.transform.localPosition = new Vector3(-clipPanel.finalClipRegion.z / 2, widgetToTween.transform.localPosition.y, widgetToTween.transform.localPosition.z);
        }
    }

    public void ResetWidgetPosition()
    {
        if(widgetToTween != null)
        {
            tweenPosition.enabled = false;
            widgetToTween.transform.localPosition = new Vector3(-clipPanel.finalClipRegion.z / 2, widgetToTween.transform.localPosition.y, widgetToTween.transform.localPosition.z);
        }
    }
}
