// Stand-in for NGUI's TweenAlpha, TweenColor, TweenPosition, TweenRotation and TweenScale: each moves one value of its object from 'from' to 'to' as UITweener drives it.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    // The object's widget or panel (its own, else the first below it).
    UIRect target
    {
        get
        {
            UIRect r = GetComponent<UIRect>();
            return r != null ? r : GetComponentInChildren<UIRect>(true);
        }
    }

    public float value
    {
        // Without a UIRect the alpha reads as 1 and writes are dropped in this stub, while NGUI's
        // TweenAlpha also fades a SpriteRenderer or a renderer's material.
        get { UIRect r = target; return r != null ? r.alpha : 1f; }
        set { UIRect r = target; if (r != null) r.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha) { return Begin(go, duration, alpha, 0f); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.delay = delay;
        if (duration <= 0f && delay <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        // Only a UIWidget on this object is tinted in this stub, and without one the color reads
        // as white, while NGUI's TweenColor also tints a renderer's material, a Light or a
        // SpriteRenderer.
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = new Color(
            Mathf.Lerp(from.r, to.r, factor),
            Mathf.Lerp(from.g, to.g, factor),
            Mathf.Lerp(from.b, to.b, factor),
            Mathf.Lerp(from.a, to.a, factor)); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace)
                transform.position = value;
            else
                transform.localPosition = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor)));
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}
