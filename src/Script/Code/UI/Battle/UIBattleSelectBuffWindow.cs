/*
 * Buff selection window. AddBuff builds one card per known buff id. On show, CoCountdown plays the
 * reveal sequence, counts down a configured number of seconds and hides the window.
 * SetSelectedBuff highlights a card, and a second click on the same card sends the choice through
 * OnSelectBuff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBattleSelectBuffWindow : UIWindow
{
    public UITableSlot tableSlot;
	public UIWidget container;

    List<UIBattleSelectBuffItem> mItems = new List<UIBattleSelectBuffItem>();
    UIBattleSelectBuffItem mSelectedBuff;
    public UILabel labelCountdown;
    /// <summary>
    /// Call this before AddBuff so old cards are dropped from both the slot and the list.
    /// </summary>
    public void Clear()
    {
        tableSlot.Clear();
        mItems.Clear();
    }

    public void AddBuff(int id,float runTime)
    {
        // Unknown buff ids add no card.
        ConfigBuff configRoleBuff = SingletonObject<Config>.Get().Buff.Find(id);
        if(configRoleBuff != null)
        {
            UIBattleSelectBuffItem item = tableSlot.LoadPrefab<UIBattleSelectBuffItem>();
            if(item != null)
            {
                item.SetProperty(this, configRoleBuff, runTime);
                mItems.Add(item);
            }
        }
    }

	public void SetSelectedBuff(UIBattleSelectBuffItem item)
	{
		// Clicking the card that is already selected confirms it, clicking another card moves the
		// highlight, and passing null clears the selection.
		if(mSelectedBuff != null)
		{
			if(mSelectedBuff == item)
			{
                OnSelectBuff();
			}
			else
			{
				mSelectedBuff.textureSelected.gameObject.SetActive(false);
			}
		}

		mSelectedBuff = item;
		if(mSelectedBuff != null)
		{
			mSelectedBuff.textureSelected.gameObject.SetActive(true);
		}
	}
	
	protected override void OnShowFinished()
	{
		base.OnShowFinished();
        mSelectedBuff = null;

        labelCountdown.text = "";
        StartCoroutine(CoCountdown());
	}

	public void OnSelectBuff()
	{
		if(mSelectedBuff != null)
        {
            mSelectedBuff.SendMsg();
            // Records the sent id as the previous buff choice.
            SingletonObject<DataCenterBattle>.Get().prevSelectedBuffID = mSelectedBuff.GetBuffInfo().id;
            if (SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
            {
                Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家选择buff);
            }
        }
    }

    IEnumerator CoCountdown()
    {
        SingletonObject<SoundMgr>.Get()?.PlaySound("buff选择滚动");
        // Each card but the last plays the roll sound when it reveals.
        for(int i = 0; i < mItems.Count; i++)
        {
            var item = mItems[i];
            StartCoroutine(item.CoRun(i < mItems.Count - 1));
        }
        yield return new WaitForSeconds(2.0f);
        foreach(var item in mItems)
        {
            StartCoroutine(item.CoRunToLeft());
        }
        yield return new WaitForSeconds(0.5f);
        // Property panels appear one after another, each waiting for the previous one to finish.
        foreach(var item in mItems)
        {
            yield return StartCoroutine(item.CoRunProperty());
        }
        // With SelectBuffWaitSeconds set to 3, the label shows 3, 2, 1 a second apart. Without the
        // parameter, the window hides right after the reveal. It hides whether or not a buff was
        // sent.
        ConfigWordParam param = SingletonObject<Config>.Get().world_param.FindParam("SelectBuffWaitSeconds");
        if (param != null)
        {
            int seconds = param.value.intValue;
            for (int i = 0; i < seconds; i++)
            {
                SetLabelCountdown(seconds - i);
                yield return new WaitForSeconds(1);
            }
        }

        Hide();
    }

    void SetLabelCountdown(int v)
    {
        labelCountdown.text = string.Format("{0}秒后自动关闭", v);
    }
}
