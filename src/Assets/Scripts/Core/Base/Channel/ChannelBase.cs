/*
 * Base for channel-specific platform hooks, derived from SingletonObject. Most features are empty
 * virtuals or return false, so a channel that overrides nothing reports no record, share or ad
 * support and still asks for permission. The shared parts are DoLogin and a lazily created
 * BokeAdAgent. DoLogin passes the configured agent, user id and password to the gate helper, then
 * starts its login routine. The agent is used for the ad id lookup and the register report. Init
 * runs from Start, so subclasses do their setup there.
 */
using System;
using UnityEngine;

public class ChannelBase : SingletonObject<ChannelBase> {
    protected void DoLogin(string userID, string pwd)
    {
        Debug.Log("DoLogin userid="+ userID);

        string agent = Constant.clientSetting.agent;
        Debug.Log("DoLogin agent="+ agent);

        // The login parameters must be set before the routine that uses them is started.
        NetIOLayer.GateHelper.SetLoginParam(agent, userID, pwd);
        NetIOLayer.GateHelper.LoginRoutine();
    }

    private BokeAdAgent mBokeAdAgent;

    public virtual string GetADID()
    {
        var adAgent = GetBokeAdAgent();
        if(adAgent != null)
        {
            // The int id from the Android side is returned as a string; with no agent the result
            // is an empty string.
            return "" + adAgent.GetBokeAdsenseId();
        }
        return "";
    }

    void Start()
    {
        Init();
    }

    public virtual void Init()
    {
    }

    public virtual void OnRegisterSuccess(int userId) 
    {
        var adAgent = GetBokeAdAgent();
        if (adAgent != null)
        {
            adAgent.ReportAccountRegister(userId);
        }
    }

    public virtual void OnLogin(string user, string pwd)
    {
    }

    public virtual void ShowAD()
    {
    }

    public virtual void Pay()
    {
    }

    public virtual void ShareMsg()
    {
    }

    public virtual void StartRecordVideo()
    {
    }

    public virtual void StopRecordVideo()
    {
    }

    public virtual void ShareRecordedVideo()
    {
    }

    public virtual bool CanUseRecord()
    {
        return false;
    }

    public virtual bool CanUseShare()
    {
        return false;
    }

    public virtual bool CanUseAd()
    {
        return false;
    }

    // 观看广告
    public virtual void ShowVideoAd(Action onSuccess = null, Action<string> onError = null) {
    }

    public virtual void ShowLogMsg()
    {
    }

    public virtual void SendAdCallback()
    {
    }

    public virtual bool IsByteDance()
    {
        return false;
    }
    
    public virtual BokeAdAgent GetBokeAdAgent()
    {
        if(mBokeAdAgent == null)
        {
            mBokeAdAgent = new BokeAdAgent();
        }
        return mBokeAdAgent;
    }

    public virtual bool ShouldAskPermission()
    {
        return true;
    }
}
