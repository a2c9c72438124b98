// Stand-in for NGUI's UIInput: an editable text value; the selected input is UIInput.selection, and a change runs onChange with UIInput.current set
// (not while an onChange runs: a handler may set other inputs, as the short-key window swaps a key taken twice).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public string defaultText = "";
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value)
                selection = this;
            else if (selection == this)
                selection = null;
        }
    }

    // Sets the text; with notify, runs onChange when it differs.
    public void Set(string value, bool notify)
    {
        value = value ?? "";
        if (mValue == value)
            return;
        mValue = value;
        if (notify && current == null)
        {
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    void OnSelect(bool isSelected)
    {
        this.isSelected = isSelected;
    }

    void OnDisable()
    {
        isSelected = false;
    }
}
