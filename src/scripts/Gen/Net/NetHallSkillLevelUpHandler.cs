/*
 * Asks the server to level up one skill, chosen by role id and skill index, for the logged-in
 * user.
 */
using IngameDebugConsole;
using NetIOLayer;

public class NetHallSkillLevelUp
{
	public static void SendCG_LevelUpSkill_Cmd(int roleID, int skillIndex)
	{
		CG_LevelUpSkill_Cmd msg = new CG_LevelUpSkill_Cmd();
		msg.data.role_id = roleID;
		msg.data.skill_index = skillIndex;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}
}
