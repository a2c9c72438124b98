// Stand-in for NGUI's UITweener: moves a value from 'from' to 'to' over 'duration' seconds in Update (after 'delay', with an easing method), then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, BounceIn }

    public enum Style { Once }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public float timeScale = 1f;

    float mFactor;
    float mDirection = 1f;
    float mDelayLeft;
    bool mStarted;

    void Update()
    {
        float delta = Time.unscaledDeltaTime * timeScale;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f)
                return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        float step = duration > 0f ? delta / duration : 1f;
        mFactor += step * mDirection;
        bool finished = mFactor >= 1f || mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);

        Sample(mFactor, finished);

        if (finished)
            enabled = false;
    }

    // Applies the eased factor to the tweened value.
    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Ease(method, Mathf.Clamp01(factor)), isFinished);
    }

    static float Ease(Method m, float f)
    {
        switch (m)
        {
            case Method.EaseIn: return 1f - (float)System.Math.Sin(0.5 * System.Math.PI * (1f - f));
            case Method.EaseOut: return (float)System.Math.Sin(0.5 * System.Math.PI * f);
            case Method.BounceIn: return 1f - Bounce(1f - f);
            default: return f;
        }
    }

    // The classic bounce curve: reaches 1 at f = 1 after three shrinking bounces.
    static float Bounce(float f)
    {
        if (f < 1f / 2.75f)
            return 7.5625f * f * f;
        if (f < 2f / 2.75f)
        {
            f -= 1.5f / 2.75f;
            return 7.5625f * f * f + 0.75f;
        }
        if (f < 2.5f / 2.75f)
        {
            f -= 2.25f / 2.75f;
            return 7.5625f * f * f + 0.9375f;
        }
        f -= 2.625f / 2.75f;
        return 7.5625f * f * f + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    // Back to the start of the current direction (delay included), showing the start value.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    // Starts (adding if needed) a tween of type T on the object, forward from its start, over duration seconds.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
