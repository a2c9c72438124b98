/*
 * Remembers the last match, create-team and join-team requests, together with the enter-map token
 * the server returns. Each Set method builds a new command and fills its skill list from
 * DataCenterSelectedSkills, and the Clear methods drop them. SetPlayerEnterMatchCmd discards any
 * earlier token, so HasEnterCopyMapToken reads false until SetEnterCopyMapToken stores the new
 * one. SetEnterCopyMapToken also publishes the fight server address to DataCenterServer.
 */
using UnityEngine;
using NetIOLayer;

public class DataCenterEnterMapToken : SingletonObject<DataCenterEnterMapToken>
{
    // 上一次的reqest
    private PlayerEnterMatchCmd playerEnterMatchCmd = null;
    private EnterCopyMapToken enterCopyMapToken = null;
    private CreateTeamCmd createTeamCmd = null;
    private JoinTeamCmd joinTeamCmd = null;
    public JoinTeamCmd GetJoinTeamCmd()
    {
        return joinTeamCmd;
    }
    public CreateTeamCmd GetCreateTeamCmd()
    {
        return createTeamCmd;
    }

    // 有没有token下来
    public bool HasEnterCopyMapToken()
    {
        return enterCopyMapToken != null;
    }

    public PlayerEnterMatchCmd GetPlayerEnterMatchCmd()
    {
        return playerEnterMatchCmd;
    }

    public EnterCopyMapToken GetEnterCopyMapToken()
    {
        return enterCopyMapToken;
    }

    public void SetJoinTeamCmd(int teamId)
    {
        joinTeamCmd = new JoinTeamCmd();
        joinTeamCmd.team_id = teamId;
        joinTeamCmd.member.skill_list = SingletonObject<DataCenterSelectedSkills>.Get().RetrieveCarrySkillList();
    }

    public void SetCreateTeamCmd(int mapLevelId)
    {
        createTeamCmd = new CreateTeamCmd();
        createTeamCmd.map_level_id = mapLevelId;
        createTeamCmd.master.skill_list = SingletonObject<DataCenterSelectedSkills>.Get().RetrieveCarrySkillList();
    }

    public void ClearCreateTeamCmd()
    {
        createTeamCmd = null;
    }

    public void ClearJoinTeamCmd()
    {
        joinTeamCmd = null;
    }

	public void SetPlayerEnterMatchCmd(int nMapId, int nUseMapArchiveFlag)
    {
        // Clearing first means a token from an earlier match is not reported by
        // HasEnterCopyMapToken for this request.
        enterCopyMapToken = null;
        playerEnterMatchCmd = new PlayerEnterMatchCmd();
		playerEnterMatchCmd.map_level_id = nMapId;
        playerEnterMatchCmd.user_id = GateHelper.GetUserId();
		playerEnterMatchCmd.use_map_archive_flag = nUseMapArchiveFlag;
        playerEnterMatchCmd.skill_list = SingletonObject<DataCenterSelectedSkills>.Get().RetrieveCarrySkillList();
    }

    public void ClearPlayerEnterMatchCmd()
    {
        playerEnterMatchCmd = null;
    }

    public void ClearEnterCopyMapToken()
    {
        enterCopyMapToken = null;
    }


    public void SetEnterCopyMapToken(NetIOLayer.EnterCopyMapToken token)
    {
        enterCopyMapToken = token;
        // Publishes the fight server the token describes; a null token sets curFightServer to
        // null.
        SingletonObject<DataCenterServer>.Get().curFightServer = GetFightServerInfo();
    }

    /// <summary>
    /// Maps the token's fight ID, public and private IP, and port into a DataServer of type
    /// FightServer.
    /// </summary>
    private DataServer GetFightServerInfo()
    {
        if (enterCopyMapToken == null)
        {
            return null;
        }
        return new DataServer()
        {
            mServerType = "FightServer",
            mServerId = enterCopyMapToken.fight_id,
            mHostName = enterCopyMapToken.fight_public_ip,
            mPrivateIP = enterCopyMapToken.fight_private_ip,
            mPort = enterCopyMapToken.fight_port,
        };
    }
}
