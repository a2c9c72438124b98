/*
 * Shows how many of an item the backpack holds against a required count, with no prefix, using the
 * base have/need text.
 */
using UnityEngine;

public class UILabelRequirementItem : UILabelRequirement 
{
    public void SetItem(int id, int count)
    {
        var backpackItems = SingletonObject<DataCenterItem>.Get();
        int curCount = backpackItems.GetItemCount(id);
        int needCount = count;
        SetValue(curCount, needCount, "");
    }
}
