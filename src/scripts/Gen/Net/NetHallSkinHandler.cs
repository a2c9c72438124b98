/*
 * Handles the player's controlled skin. It sends switch requests and pulls the skin list, then
 * applies the server's skin and role updates to the hero data centre.
 */
using IngameDebugConsole;
using NetIOLayer;

public class NetHallSkin
{
	public static void SendCG_SetCtrlSkin_Cmd(int id)
	{
		CG_SetCtrlSkin_Cmd msg = new CG_SetCtrlSkin_Cmd();
		msg.data = id;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	// 协议回调
	public static bool OnGC_SetCtrlSkin_Msg(GC_SetCtrlSkin_Msg msg)
	{
		// On success the skin id is mapped to a hero id, which is stored as the server's choice
		// and selected locally. If the player is in a team, the team member skill command is then
		// sent again through Net.
		if (msg.data.response_code == EResponseCode.Success)
		{
			UIInterface.ShowMsgSuccess("角色切换成功");
			SingletonObject<DataCenterHero>.Get().selectedHeroIDFromNet = ConfigSkin.SkinIDToHeroID(msg.data.skin_id);
			SingletonObject<DataCenterHero>.Get().SelectHero(ConfigSkin.SkinIDToHeroID(msg.data.skin_id));
			if (SingletonObject<DataCenterTeam>.Get().isInTeam.value)
			{
				Net.Get().SendCG_SetTeamMemberSkill_Cmd();
			}
		}
		else
		{			
			Net.Get().ProcessErrorResponse(msg.data.response_code);
		}
		return false;
	}

    public static void SendCG_PullSkinList_Cmd()   //获取皮肤
    {
        CG_PullSkinList_Cmd msg = new CG_PullSkinList_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    // 服务器下发
    public static bool OnGC_NoticeSkinList_Msg(GC_NoticeSkinList_Msg msg)
    {
        // The hero list is rebuilt from scratch, so any hero missing from this message is dropped.
        // The selection comes from the stored hall data's ctrl_skin_id, not from the received
        // list.
        SingletonObject<DataCenterHero>.Get().heroList.Clear();
        foreach(var skin in msg.data.skin_list)
        {
            SingletonObject<DataCenterHero>.Get().SetHero(skin.role_info);
        }
        SingletonObject<DataCenterHero>.Get().selectedHeroIDFromNet = ConfigSkin.SkinIDToHeroID(SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.ctrl_skin_id);
        SingletonObject<DataCenterHero>.Get().SelectHero(ConfigSkin.SkinIDToHeroID(SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.ctrl_skin_id));
        return false;
    }

    // 服务器下发每个皮肤的具体信息
    public static bool OnGC_NoticeRoleInfo_Msg(GC_NoticeRoleInfo_Msg msg)
    {
        SingletonObject<DataCenterHero>.Get().SetHero(msg.data);
        // 角色等级或者资质改变后要重新计算战斗力
        SingletonObject<DataCenterHero>.Get().RefreshPower();
        return true;
    }
}
