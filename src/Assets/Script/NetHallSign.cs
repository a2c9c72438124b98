/*
 * Sends the daily sign-in command at most once per server day. It compares the current server time
 * with the stored daily_sign_time, which the front data reply fills in.
 */
using NetIOLayer;

public class NetHallSign
{
    static public void SendCG_DailySign_Cmd(int data = 0)
    {
        uint curServerUnixTime = (uint)GateHelper.GetServerUTCTime();
        uint dailySignUnixTime = (uint)SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.daily_sign_time;
        if (ProtocolHelper.UTCTimeInTheSameDay(curServerUnixTime, dailySignUnixTime))
        {
            return;
        }

        // The stored sign time is written before the command is sent, so a second call on the same
        // day returns early even if no reply has arrived.
        SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.daily_sign_time = (int)curServerUnixTime;
        CG_DailySign_Cmd msgCG = new CG_DailySign_Cmd();
        msgCG.data = data;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
}
