/*
 * Drives the network layer every frame and manages the connection to the fight server. Update and
 * LateUpdate pump Net and the gate responses. ConnectToFight starts a coroutine that retries the
 * connection and reports success or failure back to Net. A reconnect countdown, checked in
 * LateUpdate outside the login and loading domains, reconnects when Net reports a failed
 * connection. It runs only while both the auto-connect flag and the reconnect flag are set.
 */
using IngameDebugConsole;
using NetIOLayer;
using System.Collections;
using UnityEngine;

public class NetObject : SingletonObject<NetObject>
{
    Coroutine mCoConnect;
    bool mEnableReConnect = false;
    bool mCheckConnection = false;
    float mLeftCheckNetConnectTime = 0f;
    /// <summary>
    /// Read from the world parameter table in Start, with 45 as the fallback; this class only hands
    /// it out through GetClientReportOnlineInterval.
    /// </summary>
    float mClientReportOnlineInterval = 45f;	//客户端在线上报间隔时长(秒)

    public float GetClientReportOnlineInterval()
	{
		return mClientReportOnlineInterval;
	}

    void Start()
    {
		// 读取Config表，获取在线上报时间间隔
		mClientReportOnlineInterval = (float)SingletonObject<Config>.Get().world_param.GetParamValue("ClientReportOnlineInterval", 45);
	}

	void OnDisable()
    {
        // Disabling drops the connection and forgets the coroutine handle, so a later
        // StopConnection has nothing to stop.
        Net.Get().Disconnect();
        mCoConnect = null;
    }

    void Update()
    {
        Net.Get().Update();
        GateHelper.UpdateGateResponse();
    }

    void LateUpdate()
    {
        Net.Get().LateUpdate();
        if (SingletonObject<LevelStartor>.Get() != null && 
            SingletonObject<LevelStartor>.Get().domain != LevelStartor.EDomain.Login &&
            SingletonObject<LevelStartor>.Get().domain != LevelStartor.EDomain.Loading)
	    {
            UpdateNetConnectState();
	    }
    }

    public void EnterGuideLevel()
    {        
        SingletonObject<DataCenterEnterMapToken>.Get().SetPlayerEnterMatchCmd(SingletonObject<Config>.Get().world_param.GetParamValue("NoviceMapId", 0), 0);
        ConnectToGate(NetIOLayer.EVerifyAuthType.EnterMatch);
    }

    public void ConnectToGate(EVerifyAuthType type)
    {
        Net.Get().OpenGateLongConnector(type);
    }

    public Coroutine ConnectToFight()
    {
        return _Connect(SingletonObject<DataCenterServer>.Get().curFightServer, 5);
    }

    Coroutine _Connect(DataServer serverInfo, int waitMaxTime)
    {
        // Any connection coroutine still running is stopped first, so only one retry loop is
        // active at a time.
        EnableReConnect();
        StopConnection();
        mCoConnect = StartCoroutine(CoConnect(serverInfo, waitMaxTime));
        return mCoConnect;
    }

    public void StopConnection()
    {
        if (mCoConnect != null)
        {
            StopCoroutine(mCoConnect);
            mCoConnect = null;
        }
    }

    IEnumerator CoConnect(DataServer serverInfo, int waitMaxTime)
    {
        WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();
        int i;
        // Phase 1, 循环发连接请求给服务端，尝试重连waitMaxTime次，屏蔽网络波动
        //   每次发起连接后，先等待0.1s屏蔽引擎连接close时socket关闭不及时问题
        for (i = 1; i <= waitMaxTime; ++i)
        {
            Net.Get().ConnectTo(serverInfo);
            yield return new WaitForSeconds(0.1f);

            const int checkCount = 25;
            float checkDeltaTime = 0.2f;
            for (int k = 1; k <= checkCount; ++k)
            {
                if (Net.Get().IsServerConnected())
                {
                    break;
                }
                yield return new WaitForSeconds(checkDeltaTime);
            }

            if (Net.Get().IsServerConnected())
            {
                break;
            }

            yield return endOfFrame;
        }

        if (Net.Get().IsServerConnected())
        {
            Net.Get().OnAsyncConnectSuccess();
        }
        else
        {
            Net.Get().OnAsyncConnectFailed();
        }
        // ui close animation
        yield return new WaitForSeconds(1f);
        SingletonObject<UI>.Get().HideWindow("UIConnectingWindow");
    }

    public void DisableReConnect()
    {
        mEnableReConnect = false;
        MyLogger.LogNotice("DisableReConnect");
    }

    public void EnableReConnect()
    {
        mEnableReConnect = true;
        MyLogger.LogNotice("EnableReConnect");
    }

    public void StartAutoConnect()
    {
        mCheckConnection = true;
        mLeftCheckNetConnectTime = Constant.RECONNECTION_DELAY_TIME_5s;
    }

    public void DelayAutoConnect()
    {
        mLeftCheckNetConnectTime = Constant.RECONNECTION_DELAY_TIME_10s;
    }

    public void StopAutoConnect()
    {
        mCheckConnection = false;
        DelayAutoConnect();
    }

    void UpdateNetConnectState()
    {
        if (!mCheckConnection)
        {
            return;
        }

        if (!mEnableReConnect)
        {
            return;
        }
		CheckNetConnectState();
    }

    void CheckNetConnectState()
    {
        // The countdown uses unscaled time, so pausing or slowing the game does not delay it. At
        // zero, a failed connection rearms it with RECONNECTION_DELAY_TIME_5s and retries the
        // fight server, which also sets the reconnect flag again through _Connect. A live
        // connection is rechecked after RECONNECTION_DELAY_TIME_1s.
        mLeftCheckNetConnectTime -= Time.unscaledDeltaTime;
        if (mLeftCheckNetConnectTime <= 0f)
        {
            if (Net.Get().IsServerConnectionFailed())
            {
                mLeftCheckNetConnectTime = Constant.RECONNECTION_DELAY_TIME_5s;
                if (SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken() != null)
                {
                    ConnectToFight();
                }
                else
                {
                    MyLogger.LogError("No enterCopyMapToken has been set");
                }
            }
            else
            {
                mLeftCheckNetConnectTime = Constant.RECONNECTION_DELAY_TIME_1s;
            }
        }
    }
}
