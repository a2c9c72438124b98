/*
 * Reports tutorial guide points and client action points to the server, and spreads the server's
 * red-point bitset across the data centres that show those badges.
 */
using IngameDebugConsole;
using NetIOLayer;
using System.Collections.Generic;

public class NetHallPoint
{
    // 上报埋点
    public static void SendCG_PassGuidePoint_Msg(EGuidePointBit nGuidePoint)
    {
		// The guide point is set in the local player bitset before the message goes out, using the
		// enum's integer value as the bit index, so local checks see it without waiting for the
		// server.
		int point = SingletonObject<DataCenterPlayerInfo>.Get().bitset.value;
		SingletonObject<DataCenterPlayerInfo>.Get().bitset.value = ProtocolHelper.Int32SetBit(point, (int)nGuidePoint);

		CG_PassGuidePoint_Msg msg = new CG_PassGuidePoint_Msg();
		msg.data = (int)nGuidePoint;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
    }

    public static void SendCG_ActionPoint_Msg(EClientRecordPoint actionId, int userId)
    {
		CG_ActionPoint_Msg msg = new CG_ActionPoint_Msg();
		msg.data.action_id = (int)actionId;
		msg.data.device_id = Util.DeviceUID();
		msg.data.user_id = userId;
		// A userId of 0 is replaced with the id kept by GateHelper. Action points carry no auth
		// token, only the action, device, user and agent ids.
		if (userId == 0)
		{
			msg.data.user_id = GateHelper.GetUserId();
		}
		msg.data.agent_id = Util.GetAgentId();
		Net.Get().Send(msg);
    }

	public static void SendCG_ActionPoint_Msg(EClientPoint actionId, int userId)
	{
		CG_ActionPoint_Msg msg = new CG_ActionPoint_Msg();
		msg.data.action_id = (int)actionId;
		msg.data.device_id = Util.DeviceUID();
		msg.data.user_id = userId;
		if (userId == 0)
		{
			msg.data.user_id = GateHelper.GetUserId();
		}
		msg.data.agent_id = Util.GetAgentId();
		Net.Get().Send(msg);
		UnityEngine.Debug.Log("SendCG_ActionPoint_Msg:" + actionId);
	}

	
    // 服务器下发
	public static void OnGC_NoticeRedPointGroup_Msg(GC_NoticeRedPointGroup_Msg msg)
	{
		//邮件
		NetHallMail.OnRefreshMailRedPoint((ProtocolHelper.Int32TestBit(msg.data.bitset0031, 1))? 1: 0);

		//成就
		List<int> lstType = msg.data.achievement_sub_type_list.data;
		// lstType is the message's own list, so appending -1 when bit 3 is set changes the message
		// data as well. Bit 1 drives mail, bit 2 missions and bit 4 friend applications, and each
		// is turned into a count of 0 or 1.
		if (ProtocolHelper.Int32TestBit(msg.data.bitset0031, 3))
		{
			lstType.Add(-1);
		}
        SingletonObject<DataCenterAdventureDiary>.Get().SetAchievementRedPoint(lstType);

		//任务
		int missionNum = (ProtocolHelper.Int32TestBit(msg.data.bitset0031, 2)) ? 1 : 0;
        SingletonObject<DataCenterAdventureDiary>.Get().SetMissionRedPoint(missionNum);

        int clanNum = (ProtocolHelper.Int32TestBit(msg.data.bitset0031, 4)) ? 1 : 0;
        SingletonObject<DataCenterSocial>.Get().SetFriendApplyRedPoint(clanNum);
	}
}
