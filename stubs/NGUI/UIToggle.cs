// Stand-in for NGUI's UIToggle: an on/off control; toggles of the same group switch each other off, and a change runs onChange with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mStarted;

    // Before Start the value is the starting state; after, setting it switches the toggle
    // (a toggle of a group cannot be switched off directly: another one must be switched on).
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
                startsActive = value;
            else if (group == 0 || value)
                Set(value, true);
        }
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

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

    void Set(bool state, bool notify)
    {
        if (mIsActive == state)
            return;
        if (state && group != 0)
        {
            foreach (UIToggle t in list.ToArray())
            {
                if (t != this && t.group == group && t.mStarted && t.mIsActive)
                    t.Set(false, notify);
            }
        }
        mIsActive = state;
        if (notify)
        {
            UIToggle prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = prev; }
        }
    }
}
