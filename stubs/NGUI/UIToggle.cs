// Stand-in for NGUI's UIToggle: an on/off control; a change runs onChange with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mStarted;

    // Before Start the value is the starting state; after, setting it switches the toggle.
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
                startsActive = value;
            else
                Set(value);
        }
    }

    void Start()
    {
        if (mStarted)
            return;
        mStarted = true;
        mIsActive = startsActive;
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }

    void Set(bool state)
    {
        if (mIsActive == state)
            return;
        mIsActive = state;
        UIToggle prev = current;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = prev; }
    }
}
