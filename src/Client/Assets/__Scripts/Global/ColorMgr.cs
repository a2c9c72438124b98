/*
 * Holds UI colours set in the Inspector. GetButtonBorderColor uses the enum's integer value as an
 * array index, so buttonBorderColor needs an entry for each value that is used; a missing entry
 * throws IndexOutOfRangeException.
 */
using UnityEngine;

public class ColorMgr : SingletonObject<ColorMgr>
{
    public Color[] equipColors;

    public Color changedLabelColorInc;
    public Color changedLabelColorDec;

    public Color requirementSuccess;
    public Color requirementFailed;

    public Color buttonHovered;
    public Color[] buttonColor;
    public Color[] buttonBorderColor;

    public Color[] achievementListItemColor;
    public Color[] achievementSecondListItemColor;
    public Color[] itemTimeIconColor;

    public Color[] friendInfoColor;


    public Color GetButtonBorderColor(EButtonColorIndex index)
    {
        return buttonBorderColor[(int)index];
    }
}
