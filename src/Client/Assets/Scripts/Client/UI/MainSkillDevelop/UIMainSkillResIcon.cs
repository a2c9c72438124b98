/*
 * Resource icon that passes one DataItem's id and count to its requirement label and its item to
 * the icon.
 */
using UnityEngine;

public class UIMainSkillResIcon : UIIcon
{
    public UILabelRequirementItem countLabel;

    public void SetProperty(DataItem dataItem)
    {
        countLabel.SetItem(dataItem.id, dataItem.count);
        SetItem(dataItem.item);
    }
}
