/*
 * GM tool window. Its buttons and inputs build text commands and send them with SendCG_GMCmd_Msg
 * or, for commands that need an active copy map, with SendCF_GMCmd_Msg when an enter-copy-map
 * token exists. It also switches a stored login mode, opens log windows, and records and shares
 * video through ChannelBase.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIGMCmdWindow : UIWindow
{
    public UIInput levelInput;
    public UIInput battleInput;
    public UILabel agentLabel;
    public UIInput idCardInput;
    public UIInput mGMCmdInput;

    protected override void OnShowFinished()
    {
        base.OnShowFinished();

        levelInput.value = SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value.ToString();
        this.SyncAgent();
    }

    public void OnLevelInc()
    {
        // Text that does not parse counts as 0, so the first increment gives 1; nothing is sent
        // until a confirm button is pressed.
        var level = 0;
        int.TryParse(levelInput.value, out level);
        level++;

        this.levelInput.value = level.ToString();
    }

    public void OnSetAsAdult()
    {
        // Fills in a fixed ID-card number and submits it at once through OnIdCardOK; OnSetAsMinor
        // does the same with a different fixed number.
        this.idCardInput.value = "123456200001011234";
        this.OnIdCardOK();
    }

    public void OnSetAsMinor()
    {
        this.idCardInput.value = "123456202001011234";
        this.OnIdCardOK();
    }

    public void OnLevelDec()
    {
        var level = 0;
        int.TryParse(levelInput.value, out level);
        level--;

        // The clamp keeps the level at 0 or above.
        if (level < 0)
        {
            level = 0;
        }

        levelInput.value = level.ToString();
    }

    public void OnPlayerLevelOK()
    {
        // SavePrevData runs before the command is sent; OnPetLevelOK does the same.
        SingletonObject<DataCenterBattle>.Get().SavePrevData();

        // The raw input text is sent as typed.
        string cmdMsg = String.Format("SetLevel {0}", levelInput.value);
        Net.Get().SendCG_GMCmd_Msg(cmdMsg);
    }

    public void OnAddBuffOK()
    {
        // Without an enter-copy-map token, this shows a one-second message and sends nothing;
        // OnAddRobotOK does the same.
        if (SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken() != null)
        {
            string cmdMsg = String.Format("AddBuff {0}", battleInput.value);
            Net.Get().SendCF_GMCmd_Msg(cmdMsg);
        }
        else
        {
            UIInterface.ShowMsg("当前没有在副本中", 1.0f);
        }
    }

    public void OnAddRobotOK()
    {
        if (SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken() != null)
        {
            string cmdMsg = String.Format("CreateRobot {0}", battleInput.value);
            Net.Get().SendCF_GMCmd_Msg(cmdMsg);
        }
        else
        {
            UIInterface.ShowMsg("当前没有在副本中", 1.0f);
        }
    }

    public void OnPetLevelOK()
    {
        SingletonObject<DataCenterBattle>.Get().SavePrevData();

        string cmdMsg = String.Format("SetPetLevel {0}", levelInput.value);
        Net.Get().SendCG_GMCmd_Msg(cmdMsg);
    }

    public void OnIdCardOK()
    {
        string cmdMsg = String.Format("SetIdCard {0}", idCardInput.value);
        Net.Get().SendCG_GMCmd_Msg(cmdMsg);
    }

    public void OnPassAllMap()
    {
        Net.Get().SendCG_GMCmd_Msg("PassAllMap");
    }

    public void OnRoot()
    {
        Net.Get().SendCG_GMCmd_Msg("Root");
    }

    public void OnSwitchAgent()
    {
        // AgentValue alternates between 0 and 1, and a missing key reads as 0; SyncAgent shows
        // which login mode is selected.
        int flag = PlayerPrefs.GetInt("AgentValue");
        flag = (flag + 1) % 2;
        PlayerPrefs.SetInt("AgentValue", flag);

        this.SyncAgent();
    }

    public void AddCoin()
    {
        Net.Get().SendCG_GMCmd_Msg("AddItem 0 1000000");
    }

    public void AddCrystal()
    {
        Net.Get().SendCG_GMCmd_Msg("AddItem 1 1000000");
    }

    public void NotifyPayResult()
    {
        // Notifies the order returned by GetTopOrder; with no order, a one-second message is shown
        // instead.
        var token = SingletonObject<DataCenterPayment>.Get().GetTopOrder();
        if (token != null)
        {
            Net.Get().SendCG_GMCmd_Msg("NotifyPayResult " + token.order);
        }
        else
        {
            UIInterface.ShowMsg("当前没有订单了", 1.0f);
        }
    }

    public void ResetLastPayTime()
    {
        Net.Get().SendCG_GMCmd_Msg("ResetLastPayTime");
    }

    public void ResetPubGiftCodeUsing()
    {
        Net.Get().SendCG_GMCmd_Msg("ResetPubGiftCodeUsing");
    }

    public void ResetBattleTower()
    {
        Net.Get().SendCG_GMCmd_Msg("ResetTower");
    }

    public void OnSendGMCmd()
    {
        // The free-form command is sent with SendCF inside a copy map and with SendCG otherwise.
        if (SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken() != null)
        {
            Net.Get().SendCF_GMCmd_Msg(mGMCmdInput.value);
        }
        else
        {
            Net.Get().SendCG_GMCmd_Msg(mGMCmdInput.value);
        }
    }

    public async void OnDebugLog()
    {
        // Waits for the log window to finish showing before hiding this one.
        await SingletonObject<UI>.Get().ShowWindowAsync<UILogWindow>();
        this.Hide();
    }

    public void OnDebugLogPage()
    {
        SingletonObject<UI>.Get().ShowWindow<UILogPageWindow>();
    }

    /// <summary>
    /// Switched by ToggleDisplayState; while it is set, OnGUI draws the recording state from
    /// DataCenterChannel.
    /// </summary>
    private bool m_displayRecState;

    private void SyncAgent()
    {
        int flag = PlayerPrefs.GetInt("AgentValue");
        agentLabel.text = flag == 0 ? "正式登录" : "测试登录";
    }

    public void OnStartRecodForSeconds()
    {
        StartCoroutine(RecordForSeconds(5));
    }

    public void OnStartRecord()
    {
        var channel = SingletonObject<ChannelBase>.Get();
        if (channel != null)
        {
            channel.StartRecordVideo();
        }
    }

    /// <summary>
    /// Starts recording, waits sec seconds, then stops and shares the recording.
    /// </summary>
    private IEnumerator RecordForSeconds(int sec)
    {
        SingletonObject<ChannelBase>.Get().StartRecordVideo();
        yield return new WaitForSeconds(sec);
        SingletonObject<ChannelBase>.Get().StopRecordVideo();
        SingletonObject<ChannelBase>.Get().ShareRecordedVideo();
    }

    public void ToggleDisplayState()
    {
        this.m_displayRecState = !this.m_displayRecState;
    }

    void OnGUI()
    {
        if (this.m_displayRecState)
        {
            var line = 5;
            var h = Screen.height / 15;
            var w = Screen.width / 10;
            DataCenterChannel datacenter = SingletonObject<DataCenterChannel>.Get();
            GUI.Label(new Rect(10, h * line++, w * 2, h), "state:" + datacenter.recState.ToString());
            GUI.Label(new Rect(10, h * line++, w * 2, h), "error:" + datacenter.recErrorMsg);
            GUI.Label(new Rect(10, h * line++, w * 2, h), "endTime" + datacenter.recLastEndTime);
            GUI.Label(new Rect(10, h * line++, w * 2, h), "savedPath" + datacenter.recLastSavedPath);
            GUI.Label(new Rect(10, h * line++, w * 2, h), "startTime:" + datacenter.recLastStartTime);
            GUI.Label(new Rect(10, h * line++, w * 2, h), "shareState:" + datacenter.shareVideoState);
        }
    }


}
