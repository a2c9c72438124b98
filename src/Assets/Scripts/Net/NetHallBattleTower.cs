/*
 * Sends the battle tower daily prize request and the skip-level request. Neither carries any data
 * beyond the login user id and auth token from GateHelper, and no replies to them are handled
 * here.
 */
using System.Xml.Serialization;
using UnityEngine;

using NetIOLayer;
using Google.Protobuf;

public class NetHallBattleTower
{
    // 领取每日免费奖励
    public static void SendCG_PickTowerDailyPrize_Cmd()
    {
        CG_PickTowerDailyPrize_Cmd msg = new CG_PickTowerDailyPrize_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    // 挑战失败后，再次挑战
    public static void SendCG_SkipTowerLevel_Cmd()
    {
        CG_SkipTowerLevel_Cmd msg = new CG_SkipTowerLevel_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }
}
