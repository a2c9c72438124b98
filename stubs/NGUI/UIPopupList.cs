// Stand-in for NGUI's UIPopupList: a choice among items; a change runs onChange with UIPopupList.current set.
using System.Collections.Generic;

public class UIPopupList : UnityEngine.MonoBehaviour
{
    public static UIPopupList current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue;

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
                return;
            mValue = value;
            UIPopupList prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = prev; }
        }
    }
}
