/*
 * Shows a placeholder tip label while an input is empty and unfocused. A click marks the input as
 * selected and hides the tip. Update shows the tip again once the input loses focus if it is still
 * empty, and hides it whenever unselected text is present, such as text set from code.
 */
using UnityEngine;

public class UIInputTip : MonoBehaviour
{
    public UIInput input;
    public UILabel tip;

    private bool mIsSelected;

    void OnClick()
    {
        mIsSelected = true;
        HideTip();
    }

    void Update()
    {
        if (input != null)
        {
            if (mIsSelected)
            {
                if (!input.isSelected)
                {
                    ShowTip();
                    mIsSelected = false;
                }
            }
            else if (!string.IsNullOrEmpty(input.value))
            {
                HideTip();
            }
        }
    }

    public void ShowTip()
    {
        if(input != null && tip != null && string.IsNullOrEmpty(input.value))
        {
            tip.gameObject.SetActive(true);
        }
    }

    public void HideTip()
    {
        if (input != null && tip != null)
        {
            tip.gameObject.SetActive(false);
        }
    }
}
