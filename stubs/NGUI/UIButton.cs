// Stand-in for NGUI's UIButton: a clickable control; a click runs its onClick handlers with UIButton.current set; its widget takes the hover colour while hovered and a gray while disabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public List<EventDelegate> onClick = new List<EventDelegate>();

    static readonly Color sDisabled = new Color(0.5f, 0.5f, 0.5f, 1f);

    Color mDefaultColor;
    bool mDefaultKept;

    // The widget on the button's object (the one it colours), if any.
    UIWidget widget { get { return GetComponent<UIWidget>(); } }

    // A button is enabled while the behaviour and its collider (if any) are.
    public bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            if (isEnabled == value)
                return;
            Collider c = GetComponent<Collider>();
            if (c != null)
                c.enabled = value;
            else
                enabled = value;
            SetColor(value ? DefaultColor() : sDisabled);
        }
    }

    Color DefaultColor()
    {
        UIWidget w = widget;
        if (!mDefaultKept && w != null)
        {
            mDefaultColor = w.color;
            mDefaultKept = true;
        }
        return mDefaultColor;
    }

    /// <summary>
    /// The colour is set at once here, while NGUI's button colour tweens it over a duration.
    /// </summary>
    void SetColor(Color c)
    {
        UIWidget w = widget;
        if (w != null)
        {
            DefaultColor();
            w.color = c;
        }
    }

    void OnHover(bool isOver)
    {
        if (isEnabled)
            SetColor(isOver ? hover : DefaultColor());
    }

    protected virtual void OnClick()
    {
        if (!isEnabled)
            return;
        UIButton prev = current;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = prev; }
    }
}
