/*
 * Requests a player data card by id and stores the reply in player info.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallDataCard
{
    static public void SendCG_PullPlayerDataCard_Cmd()
    {
        // The parameterless overload sends id 0.
        SendCG_PullPlayerDataCard_Cmd(0);
    }
    static public void SendCG_PullPlayerDataCard_Cmd(int id)
    {
        CG_PullPlayerDataCard_Cmd msgCG = new CG_PullPlayerDataCard_Cmd();
        msgCG.data = id;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_NoticePlayerDataCard_Msg(GC_NoticePlayerDataCard_Msg msg)
    {
        // The whole reply replaces the stored data card.
        SingletonObject<DataCenterPlayerInfo>.Get().dataCard.value = msg.data;
        return true;
    }
}
