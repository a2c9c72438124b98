/*
 * Sends the hall's team commands (create, join, leave, ready, chat, captain change, map level and
 * kick) and applies the server's team replies and notices. The create and join payloads come from
 * the enter-map token data centre. The notice handlers pass their data to the team data centre,
 * which holds the team state. Failed create, join or pull replies close the long gate connection
 * with a reason string. Every handler here returns true whatever the outcome.
 */
using IngameDebugConsole;
using NetIOLayer;

public class NetHallTeam
{
	public static void SendCG_SwitchTeamCaptaion_Cmd(int userId)
	{
		CG_SwitchTeamCaptaion_Cmd msg = new CG_SwitchTeamCaptaion_Cmd();
		msg.data = userId;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_SwitchTeamMapLevelId_Cmd(int mapLevelId)
	{
		CG_SwitchTeamMapLevelId_Cmd msg = new CG_SwitchTeamMapLevelId_Cmd();
		msg.data.map_level_id = mapLevelId;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_SetTeamMemberSkill_Cmd()
	{
		// The user id is set twice: inside the data as the member whose skills change, and in the
		// message header with the auth token. The skill list is whatever the selected-skills data
		// centre currently carries.
		CG_SetTeamMemberSkill_Cmd msg = new CG_SetTeamMemberSkill_Cmd();
		msg.data.user_id = GateHelper.GetUserId();
		msg.data.skill_list = SingletonObject<DataCenterSelectedSkills>.Get().RetrieveCarrySkillList();
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_SendTeamChat_Cmd(string chatContent)
	{
		CG_SendTeamChat_Cmd msg = new CG_SendTeamChat_Cmd();
		msg.data.chat_channel = EChatChannel.Team;
		msg.data.chat_content = chatContent;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_SetTeamReady_Cmd(int readFlag)
	{
		CG_SetTeamReady_Cmd msg = new CG_SetTeamReady_Cmd();
		// The ready flag is sent unchanged; a refusal comes back through OnGC_SetTeamReady_Failed.
		msg.data = readFlag;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_CreateTeam_Cmd()
	{
		CG_CreateTeam_Cmd msg = new CG_CreateTeam_Cmd();
		// The create payload must already be prepared in the enter-map token data centre; if the
		// server refuses it, OnGC_CreateTeam_Rst clears it.
		msg.data = SingletonObject<DataCenterEnterMapToken>.Get().GetCreateTeamCmd();
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_JoinTeam_Cmd()
	{
        CG_JoinTeam_Cmd msg = new CG_JoinTeam_Cmd();
        msg.data = SingletonObject<DataCenterEnterMapToken>.Get().GetJoinTeamCmd();
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_LeaveTeam_Cmd()
	{
		CG_LeaveTeam_Cmd msg = new CG_LeaveTeam_Cmd();
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static void SendCG_PullTeamData_Cmd()
	{
		CG_PullTeamData_Cmd msg = new CG_PullTeamData_Cmd();
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	public static bool OnGC_PullTeamData_Rst(GC_PullTeamData_Rst msg)
	{
		// Only a failed pull acts, closing the gate connection with the tag "PullTeamFailed".
		if (msg.data != EResponseCode.Success)
		{
			Net.Get().CloseGateLongConnector("PullTeamFailed");
			return true;
		}
		return true;
	}

	public static bool OnGC_CreateTeam_Rst(GC_CreateTeam_Rst msg)
	{
		// On failure the error is reported first, then the gate connection is closed and the
		// stored create command is cleared.
		if (msg.data.response_code != EResponseCode.Success)
		{
			Net.Get().ProcessErrorResponse(msg.data.response_code);
			Net.Get().CloseGateLongConnector("CreateTeamFailed");
			SingletonObject<DataCenterEnterMapToken>.Get().ClearCreateTeamCmd();
			return true;
		}
		return true;
	}

	public static bool OnGC_JoinTeam_Rst(GC_JoinTeam_Rst msg)
	{
		// Same as the create case, but with the join command and its own reason tag.
		if (msg.data.response_code != EResponseCode.Success)
		{
			Net.Get().ProcessErrorResponse(msg.data.response_code);
			Net.Get().CloseGateLongConnector("JoinTeamFailed");
            SingletonObject<DataCenterEnterMapToken>.Get().ClearJoinTeamCmd();
			return true;
		}
		return true;
	}
    
    // 服务器下发
	public static bool OnGC_NoticeTeamBaseInfo_Msg(GC_NoticeTeamBaseInfo_Msg msg)
	{
		SingletonObject<DataCenterTeam>.Get().SetTeamBaseInfo(msg.data);
		return true;
	}

	public static bool OnGC_JoinTeam_Msg(GC_JoinTeam_Msg msg)
	{
		SingletonObject<DataCenterTeam>.Get().SetTeamMemberJoin(msg.data);
		return true;
	}

	public static bool OnGC_LeaveTeam_Msg(GC_LeaveTeam_Msg msg)
	{
		SingletonObject<DataCenterTeam>.Get().SetTeamMemberLeave(msg.data);
		return true;
	}

	public static bool OnGC_NoticeTeamMemberState_Msg(GC_NoticeTeamMemberState_Msg msg)
	{
		SingletonObject<DataCenterTeam>.Get().SetTeamMemerState(msg.data);
		return true;
	}

	public static bool OnGC_SetTeamReady_Failed(GC_SetTeamReady_Failed msg)
	{
		// After a refused ready request, the player's own state is set back to Standby. This goes
		// through the same setter a server state notice uses, with a message built here from the
		// local user id.
		Net.Get().ProcessErrorResponse(msg.data);
		TeamMemberStateMsg cmd = new TeamMemberStateMsg();
		cmd.user_id = GateHelper.GetUserId();
		cmd.state = ETeamMemberState.Standby;
		SingletonObject<DataCenterTeam>.Get().SetTeamMemerState(cmd);
		return true;
	}

	public static bool OnGC_NoticeTeamMemberSkill_Msg(GC_NoticeTeamMemberSkill_Msg msg)
	{
		SingletonObject<DataCenterTeam>.Get().SetTeamMemberSkill(msg.data);
		return true;
	}

	public static bool OnGC_NoticeTeamMemberSkin_Msg(GC_NoticeTeamMemberSkin_Msg msg)
	{
		SingletonObject<DataCenterTeam>.Get().SetTeamMemberSkin(msg.data);
		return true;
	}

	public static bool OnGC_TeamMemberBeKicked_Cmd(GC_TeamMemberBeKicked_Cmd msg)
	{
		// Only SetLeaveTeam is called; the kick message's content is not read.
		SingletonObject<DataCenterTeam>.Get().SetLeaveTeam();
		return true;
	}

	public static void SendCG_KickTeamMember_Cmd(int userId)
	{
		CG_KickTeamMember_Cmd msg = new CG_KickTeamMember_Cmd();
		msg.data = userId;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}
}
