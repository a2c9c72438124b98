/*
 * Shows a hero's stats before and after a level-up and, on hiding, lists the rewards of every
 * level gained. ShowPlayerProperties must be called first to record both levels. OnHideFinished
 * then sums the rewards per item across those levels and fills the item obtain window.
 */
using System.Collections.Generic;
using UnityEngine;
using Cysharp.Threading.Tasks;
using System;

public class UIBattlePlayerLevelUpWindow : UIWindow
{
    public UILabel prevHPLabel;
    public UILabel prevAtkLabel;
    public UILabel prevDefLabel;
    public UILabel prevCritLabel;
    public UILabel prevDodgeLabel;

    public UILabel curLevelLabel;
    public UILabel curHPLabel;
    public UILabel curAtkLabel;
    public UILabel curDefLabel;
    public UILabel curCritLabel;
    public UILabel curDodgeLabel;

    Dictionary<int, int> mLevelUpItemList = new Dictionary<int, int>();
    /// <summary>
    /// -1 means ShowPlayerProperties has not set the value yet. The reward step runs only when both
    /// levels are set and the level rose.
    /// </summary>
    int mCurLevel = -1;
    int mPrevLevel = -1;

    protected override async void OnHideFinished()
    {
        base.OnHideFinished();
        if (mCurLevel != -1 && mPrevLevel != -1 && mCurLevel > mPrevLevel)
        {
            mLevelUpItemList.Clear();
            UIWindow win = await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIItemObtainWindow);
            if (win != null)
            {
                ConfigCharacterStatList statList = SingletonObject<Config>.Get().character_stats;
                if (statList != null)
                {
                    // Sums rewards over each level above the previous one, up to the current one.
                    // For example, going from 3 to 5 counts levels 4 and 5, and an item given 2
                    // and then 3 shows as 5.
                    for (int i = mPrevLevel + 1; i <= mCurLevel; i++)
                    {
                        ConfigCharacterStat stat = statList.Find(i);
                        if (stat != null)
                        {
                            foreach (var v in stat.rewards.values)
                            {
                                // Reward keys are item ids stored as strings.
                                int itemId = int.Parse(v.Key);
                                int itemCount = v.Value.intValue;
                                if (mLevelUpItemList.ContainsKey(itemId))
                                {
                                    mLevelUpItemList[itemId] += itemCount;
                                }
                                else
                                {
                                    mLevelUpItemList.Add(itemId, itemCount);
                                }
                            }
                        }
                    }
                }
                // The obtain window is cleared before the summed items are added, with one AddItem
                // call per item id.
                win.CallFunc("Clear");
                foreach(var v in mLevelUpItemList)
                {
                    win.CallFunc("AddItem", v.Key, v.Value, NetIOLayer.EObtainItemType.Invalid);
                }
            }
        }
    }

    /// <summary>
    /// Each label is optional and skipped when null. Previous crit and dodge arrive as whole
    /// percents, while the current ones are fractions scaled by 100 and truncated, so 0.155 shows
    /// as 15%.
    /// </summary>
    public void ShowPlayerProperties(DataHero curData, int prevLevel,
        int prevHP, int prevAtk, int prevDef, int prevCrit, int prevDodge)
    {
        // Records the two levels that OnHideFinished compares.
        mCurLevel = curData.level.value;
        mPrevLevel = prevLevel;
        if (curLevelLabel != null)
        {
            curLevelLabel.text = curData.level.value.ToString();
        }
        if (prevHPLabel != null)
        {
            prevHPLabel.text = prevHP.ToString();
        }
        if (prevAtkLabel != null)
        {
            prevAtkLabel.text = prevAtk.ToString();
        }
        if (prevDefLabel != null)
        {
            prevDefLabel.text = prevDef.ToString();
        }
        if (prevCritLabel != null)
        {
            prevCritLabel.text = prevCrit.ToString() + "%";
        }
        if (prevDodgeLabel != null)
        {
            prevDodgeLabel.text = prevDodge.ToString() + "%";
        }
        if (curHPLabel != null)
        {
            curHPLabel.text = ((int)curData.GetHP()).ToString();
        }
        if (curAtkLabel != null)
        {
            curAtkLabel.text = ((int)curData.GetAtk()).ToString();
        }
        if (curDefLabel != null)
        {
            curDefLabel.text = ((int)curData.GetDefence()).ToString();
        }
        if (curCritLabel != null)
        {
            curCritLabel.text = ((int)(curData.GetCriticalPercent() * 100)).ToString() + "%";
        }
        if (curDodgeLabel != null)
        {
            curDodgeLabel.text = ((int)(curData.GetDodgePercent() * 100)).ToString() + "%";
        }
    }
}
