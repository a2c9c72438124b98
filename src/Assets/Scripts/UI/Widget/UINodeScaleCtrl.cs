/*
 * Animates a node's scale to hide or show it, tracks visibility, and runs optional callbacks when
 * each animation finishes. Hide tweens from the current scale to to over 0.3 s. Show tweens to
 * from over 0.5 s with a bounce. mCo also acts as a busy flag.
 */
using UnityEngine;
using System.Collections;

public class UINodeScaleCtrl : MonoBehaviour 
{
    public Vector3 from;
    public Vector3 to;

    Coroutine mCo;
    bool mIsVisible = true;

    public delegate void OnCB();
    public System.Action onHideFinished;
    public System.Action onShowFinished;
    
    public bool IsVisible()
    {
        return mIsVisible;
    }

    public void AddOnHideFinished(System.Action act)
    {
        onHideFinished += act;
    }

    public void Hide()
    {
        // A Hide or Show requested while another animation runs is dropped, not queued.
        if (mCo != null)
            return;

        mIsVisible = false;

        mCo = StartCoroutine(CoHide());
    }

    IEnumerator CoHide()
    {
        float duration = 0.3f;
        TweenScale tween = UITweener.Begin<TweenScale>(gameObject, duration);
        tween.from = transform.localScale;
        tween.to = to;
        tween.method = UITweener.Method.EaseIn;
        yield return new WaitForSeconds(duration);

        if (onHideFinished != null)
        {
            onHideFinished();
        }
        mCo = null;
    }

    public void AddOnShowFinished(System.Action act)
    {
        onShowFinished += act;
    }

    public void Show()
    {
        if (mCo != null)
            return;

        mIsVisible = true;

        mCo = StartCoroutine(CoShow());
    }

    IEnumerator CoShow()
    {
        float duration = 0.5f;
        TweenScale tween = UITweener.Begin<TweenScale>(gameObject, duration);
        tween.from = transform.localScale;
        tween.to = from;
        tween.method = UITweener.Method.BounceIn;

        // Repositioning every frame keeps child tables laid out while the scale is still changing.
        var tables = GetComponentsInChildren<UITable>();
        float t = duration;
        while (t > 0f)
        {
            t -= Time.deltaTime;
            foreach (var table in tables)
            {
                table.repositionNow = true;
            }
            yield return new WaitForEndOfFrame();
        }
        if (onShowFinished != null)
        {
            onShowFinished();
        }
        mCo = null;
    }

    /// <summary>
    /// When the object is deactivated, its coroutines stop before reaching mCo = null. Clearing it
    /// here keeps later Hide or Show calls from being ignored.
    /// </summary>
    void OnDisable()
    {
        mCo = null;
    }
}
