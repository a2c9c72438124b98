/*
 * Singleton tracking the bosses in play and tying video recording to them. Adding a boss shows its
 * HP bar and, when the list goes to one entry, starts recording if the channel allows it; removing
 * the last boss or clearing the list stops it. The battle status window's record button is shown
 * or hidden alongside.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossMgr : SingletonObject<BossMgr>
{
    private List<Actor> mBossList = new List<Actor>();

    public void Clear()
    {
        mBossList.Clear();
        CheckStopRecord();
    }

    public bool HaveBoss()
    {
        return mBossList.Count > 0;
    }

    public void AddBoss(Actor boss)
    {
        boss.nodeUI.ShowBossHPBar();
        mBossList.Add(boss);
        CheckStartRecord();
    }

    public Actor FindAliveBoss()
    {
        foreach (var e in mBossList)
        {
            // Returns the first living boss in insertion order, skipping null and dead entries.
            if (e != null && !e.isDied)
            {
                return e;
            }
        }

        return null;
    }

    public void RemoveBoss(Actor actor)
    {
        mBossList.Remove(actor);
        CheckStopRecord();
    }

    protected void CheckStopRecord()
    {
        if (mBossList.Count == 0)
        {
            var channel = SingletonObject<ChannelBase>.Get();
            if (channel != null && channel.CanUseRecord())
            {
                channel.StopRecordVideo();
                
                ShowRecordIcon(false);
            }
        }
    }

    protected void CheckStartRecord()
    {
        // With more than one boss the start is skipped, so recording starts only when the list
        // holds a single boss.
        if (mBossList.Count > 1)
        {
            return;
        }
        var channel = SingletonObject<ChannelBase>.Get();
        if (channel != null && channel.CanUseRecord())
        {
            channel.StartRecordVideo();

            ShowRecordIcon(true);
        }
    }

    protected void ShowRecordIcon(bool show)
    {
        // Null-conditional calls skip silently when there is no UI or no such window.
        var window = SingletonObject<UI>.Get()?.FindWindow(EWindow.UIBattleStatusWindow);
        window?.CallFunc("OpenRecordBtn", show);
    }
}
