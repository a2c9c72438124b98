/*
 * Shows the defeat panel after a battle death, with a countdown, a paid revive, a revive for
 * watching a video ad, an exit button and up to three damage sources. SetProperty must run first:
 * it stores the remaining seconds, the revive config row and the free-revive count, and those
 * fields then decide what the button handlers do. The base class drives the countdown through
 * OnCountDownUpdate, and when it reaches zero that method exits the same way the cancel button
 * does. The damage-source list is read and emptied by SetDeathSourceInfo.
 */
using System.Collections.Generic;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using NetIOLayer;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleFinalFrontFailed : UIBattleFinalFront
{
    public List<UIIcon> deathSourceIcons = new List<UIIcon>();
    public List<UILabel> deathSourceLabels = new List<UILabel>();
    /// <summary>
    /// Holds the same list object that SetProperty receives, so the entries removed and cleared in
    /// SetDeathSourceInfo also disappear from the caller's list.
    /// </summary>
    private List<HurtSourceUnit> deathSourceUnits = new List<HurtSourceUnit>();
    public UIWidget nodeRelive;	
    public UIButton btnRelive;
    public UIButton btnCancel;
    public UIButton btnConfirm;
    public UIButton btnShowAd;	//觀看廣告按鈕
    public UILabel labelReliveDiamond;
    public UILabel labelReliveAmount;
    public UILabel labelRunOutOfTime;
    public UIGraySpriteList grayListReliveBtn;	//可以動態置灰的按鈕
    public UILabel labelCountDownWhite;
    public UILabel labelCountDownRed;
    public GameObject deathSourceInfoObjects;
    private ConfigLevelRelive mReliveInfo;
    /// <summary>
    /// A copy of the starting seconds that the handlers check; zero means the battle is over. Only
    /// the ad path changes it, adding the same delay it adds to mLeftSeconds.
    /// </summary>
    private int mNetLeftSeconds;
    private int mReliveLeftCount;
    /// <summary>
    /// Free revives already used today, compared against FREE_REAVLIE_TIMES to decide whether the
    /// ad button is shown and whether the ad path may run.
    /// </summary>
    private int mFreeReAliveTimes;
    private const int FREE_REAVLIE_TIMES = 1;

    public void SetProperty(int leftSeconds, int reliveIndex, int freeTimes, List<HurtSourceUnit> netDeathSourceUnits, bool isRunOutOfTime)
    {
        mLeftSeconds = leftSeconds;
        mNetLeftSeconds = leftSeconds;
        mUpdateCountdown = leftSeconds > 0;

        // 增加免費復活剩餘次數參數
        mFreeReAliveTimes = freeTimes;

        if (labelCountDownWhite != null) labelCountDownWhite.text = "";
        if (labelCountDownRed != null) labelCountDownRed.text = "";

        // A null result means no revive row exists for this index, which sends the setup into the
        // exhausted branch below.
        mReliveInfo = SingletonObject<Config>.Get().level_relive.Find(reliveIndex);
        if (isRunOutOfTime)
        {
            btnRelive.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);
            labelCountDownWhite.gameObject.SetActive(false);
            labelCountDownRed.gameObject.SetActive(false);
            btnConfirm.gameObject.SetActive(true);

            labelRunOutOfTime.gameObject.SetActive(true);

            btnShowAd.gameObject.SetActive(false);
        }
        else if (mReliveInfo != null)
        {
            // Counts the remaining revives including the current one: with 3 rows and reliveIndex
            // 1 it shows 3, and with reliveIndex 3 it shows 1.
            mReliveLeftCount = SingletonObject<Config>.Get().level_relive.count - reliveIndex + 1;
            labelReliveAmount.text = "(剩余" + mReliveLeftCount + "次）";
            labelReliveDiamond.gameObject.SetActive(true);
            labelReliveDiamond.text = mReliveInfo.itemCost.ToString();
        }
        else
        {
            btnRelive.enabled = false;
            grayListReliveBtn.SetGray(true);

            labelReliveAmount.text = "(复活用尽)";
            labelReliveDiamond.gameObject.SetActive(false);
            btnShowAd.gameObject.SetActive(false);
        }
        // 免费复活完剩余次数
        if (mFreeReAliveTimes >= FREE_REAVLIE_TIMES)
        {
            btnShowAd.gameObject.SetActive(false);
        }

        // 渠道限制
        if (!SingletonObject<ChannelBase>.Get().CanUseAd())
        {
            btnShowAd.gameObject.SetActive(false);
        }

        labelLeftSeconds.gameObject.SetActive(leftSeconds > 0);

        deathSourceUnits = netDeathSourceUnits;
        SetDeathSourceInfo();
    }

    public async void OnBtnRelive()
    {
        if (mNetLeftSeconds == 0)
        {
            UIInterface.ShowMsg("对不起，本场战斗已经结束了！", 1f);
            Net.Get().SendCF_PVP_ExitCopyMap_Cmd();
        }
        else
        {
            // If there is no revive row, no request is sent and the window simply hides.
            if (mReliveInfo != null)
            {
                if (SingletonObject<DataCenterItem>.Get().GetItemCount(mReliveInfo.reliveItemID) >= mReliveInfo.itemCost)
                {
                    Net.Get().SendCF_PVP_RunBuyRelive_Cmd(mReliveInfo.reliveItemID);
                }
                else
                {
                    Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.StoreOpenFromFailedRelive);
                    // The player lacks enough revive items, so the shop opens and the method
                    // returns without hiding this panel, leaving the player free to try again.
                    await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIShopWindow);
                    return;
                }
            }
            GetWindow().Hide();
        }
    }
    // 觀看廣告復活
    protected void ReAliveAfterAd()
    {
        if (mNetLeftSeconds == 0)
        {
            UIInterface.ShowMsg("对不起，本场战斗已经结束了！", 1f);
            Net.Get().SendCF_PVP_ExitCopyMap_Cmd();
        }
        else if (mFreeReAliveTimes >= FREE_REAVLIE_TIMES)
        {
            UIInterface.ShowMsg("今日免费复活次数已经用尽！", 2f);
        }
        else
        {
            var channel = SingletonObject<ChannelBase>.Get();
            if (channel != null)
            {
                Net.Get().SendCF_PVP_StartWatchADWhenDead_Msg();
                // The world parameter defaults to 0; it is added to both counters so the countdown
                // runs longer while the ad plays.
                int delayTime = SingletonObject<Config>.Get().world_param.GetParamValue("WatchADDelayDeadWaitFinishCopy", 0);
                mLeftSeconds += delayTime;
                mNetLeftSeconds += delayTime;

                System.Action ready = delegate ()
                {
                    // An item id of -1 asks for the revive without spending items; it is sent only
                    // after the ad finishes successfully.
                    Net.Get().SendCF_PVP_RunBuyRelive_Cmd(-1);
                    GetWindow().Hide();
                };
                System.Action<string> failed = delegate (string msg)
                {
                    UIInterface.ShowMsg(msg, 2f);
                };
                channel.ShowVideoAd(ready, failed);
            }
        }
    }

    public void OnShowAdClick()
    {
        // 添加看廣告復活機制
        ReAliveAfterAd();
    }

    /// <summary>
    /// Exits the copy map, flags that the level-select window should show, and returns to the
    /// previous scene; the countdown also calls this when it runs out.
    /// </summary>
    public void OnBtnCancel()
    {
        Net.Get().SendCF_PVP_ExitCopyMap_Cmd();
        SingletonObject<DataCenterBattle>.Get().showSelectLevelWindow = true;
        ResLoader.LoadReturn();
    }
    /// <summary>倒计时不超过5秒时以红色显示，归零后自动退出</summary>
    protected override void OnCountDownUpdate(int n)
    {
        base.OnCountDownUpdate(n);
        if (labelCountDownWhite != null && labelCountDownRed != null)
        {
            // A negative n blanks the text. Both labels get the same value and only one is visible
            // at a time: 6 shows white, 5 shows red.
            var str = n >= 0 ? n.ToString() : "";
			
			labelCountDownWhite.text = str;
            labelCountDownRed.text = str;
            labelCountDownWhite.gameObject.SetActive(n > 5);
            labelCountDownRed.gameObject.SetActive(n <= 5);            
        }
        if (n <= 0)
        {
            // Stops further countdown updates so the exit runs only once.
            mUpdateCountdown = false;
            OnBtnCancel();
        }
    }

    private void SetDeathSourceInfo()
    {
        deathSourceInfoObjects.gameObject.SetActive(false);

        if (deathSourceUnits == null)
        {
            return;
        }
        // Needs at least one unit and three icon and label slots, because up to three slots are
        // indexed below.
        if (deathSourceUnits.Count < 1 || deathSourceIcons.Count < 3 || deathSourceLabels.Count < 3)
        {
            return;
        }
        deathSourceInfoObjects.gameObject.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            deathSourceIcons[i].gameObject.SetActive(false);
            deathSourceLabels[i].gameObject.SetActive(false);
        }
        int iconIndex = 0;
        // Defaults to 0, so if no unit has killer_flag 1, the first slot stays hidden and unit 0
        // is still removed.
        int flag = 0;
        for (int i = 0; i < deathSourceUnits.Count; i++)
        {
            if (deathSourceUnits[i].killer_flag == 1)
            {
                flag = i;
                deathSourceIcons[iconIndex].gameObject.SetActive(true);
                deathSourceIcons[iconIndex].SetActor(deathSourceUnits[i].monster_id);
                deathSourceLabels[iconIndex].gameObject.SetActive(true);
                deathSourceLabels[iconIndex].text = deathSourceUnits[i].hurt_percent.ToString() + "%";
                break;
            }
        }

        // With the killer removed, the larger of the next two hurt percentages goes in slot two;
        // for example, 30 against 50 picks index 1.
        deathSourceUnits.RemoveAt(flag);
        if (deathSourceUnits.Count > 1)
        {
            iconIndex++;
            int index = 0;
            if (deathSourceUnits[0].hurt_percent > deathSourceUnits[1].hurt_percent)
            {
                index = 0;
            }
            else
            {
                index = 1;
            }
            deathSourceIcons[iconIndex].gameObject.SetActive(true);
            deathSourceIcons[iconIndex].SetActor(deathSourceUnits[index].monster_id);
            deathSourceLabels[iconIndex].gameObject.SetActive(true);
            deathSourceLabels[iconIndex].text = deathSourceUnits[index].hurt_percent.ToString() + "%";
            deathSourceUnits.RemoveAt(index);
        }
        // Whatever unit is first after that removal fills slot three; any other units are not
        // shown.
        if (deathSourceUnits.Count > 0)
        {
            iconIndex++;
            deathSourceIcons[iconIndex].gameObject.SetActive(true);
            deathSourceIcons[iconIndex].SetActor(deathSourceUnits[0].monster_id);
            deathSourceLabels[iconIndex].gameObject.SetActive(true);
            deathSourceLabels[iconIndex].text = deathSourceUnits[0].hurt_percent.ToString() + "%";
        }
        deathSourceUnits.Clear();
    }
}
