// Stand-in for NGUI's UIButton: a clickable control; a click runs its onClick handlers with UIButton.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public List<EventDelegate> onClick = new List<EventDelegate>();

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
        }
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
