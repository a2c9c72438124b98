// Stand-in for NGUI's UIInput: an editable text value; the selected input is UIInput.selection.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public string defaultText = "";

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

    // Sets the text (no change listeners to notify here).
    public void Set(string value, bool notify)
    {
        mValue = value ?? "";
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
