/*
 * Tracks the player's team: whether they are in one, the team's base info, member data keyed by
 * user id, and the friends they invited. Handlers for server messages update this state. When the
 * team window exists, they tell it by method name through CallFunc what to show. Leaving a team
 * clears the existing containers in place, while ResetTeamStatus swaps in new ones.
 */
using UnityEngine;
using System;
using NetIOLayer;
using System.Collections.Generic;

public class DataCenterTeam : SingletonObject<DataCenterTeam>
{
    public ValueDelegate<bool> isInTeam = new ValueDelegate<bool>();

    public RefValueDelegate<TeamBaseInfo> teamBaseInfo = new RefValueDelegate<TeamBaseInfo>();

    /// <summary>
    /// Keyed by user id; SetTeamMemberJoin overwrites any existing entry for the same user.
    /// </summary>
    public RefValueDelegate<Dictionary<int, NetIOLayer.TeamMemberData>> teamMemberDataDic = new RefValueDelegate<Dictionary<int, NetIOLayer.TeamMemberData>>();

    public List<int> invitedFriendID = new List<int>();

    /// <summary>
    /// Sets the not-in-team state with an empty member dictionary, which the member handlers below
    /// index into.
    /// </summary>
    void Start()
    {
        isInTeam.value = false;
        teamBaseInfo.value = null;
        teamMemberDataDic.value = new Dictionary<int, NetIOLayer.TeamMemberData>();
    }

    /// <summary>
    /// Returns a new list copied from the dictionary's values, so changing the list does not change
    /// the team. Returns null when no dictionary is held.
    /// </summary>
    public List<NetIOLayer.TeamMemberData> GetTeamMemberDataList()
    {
        List<NetIOLayer.TeamMemberData> teamMemberDataList = null;
        if (teamMemberDataDic.value != null)
        {
            teamMemberDataList = new List<NetIOLayer.TeamMemberData>(teamMemberDataDic.value.Values);
        }
        return teamMemberDataList;
    }

    public void SetCreateTeamRst(CreateTeamRst rst)
    {
    }

    public void SetJoinTeamRst(JoinTeamRst rst)
    {
    }


    /// <summary>
    /// The window is told to remove the user before adding them, so a member who joins again is
    /// shown only once. The dictionary is then assigned to itself so the change passes through the
    /// value setter, as in SetTeamMemberLeave.
    /// </summary>
    public void SetTeamMemberJoin(TeamMemberData memberData)
    {
        UIWindow winTeam = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
        if (winTeam != null)
        {
            winTeam.CallFunc("RemoveTeamMember", memberData.user_id);
        }

        teamMemberDataDic.value[memberData.user_id] = memberData;
        teamMemberDataDic.value = teamMemberDataDic.value;

        if (winTeam != null)
        {
            winTeam.CallFunc("AddTeamMember", memberData);
        }
    }

    /// <summary>
    /// The team state is set before the first await, so it holds even if the window never loads. As
    /// async void, this method cannot be awaited by callers. A visible window receives the base
    /// info directly; a hidden one is only shown.
    /// </summary>
    public async void SetTeamBaseInfo(NetIOLayer.TeamBaseInfo baseInfo)
    {
        isInTeam.value = true;
        teamBaseInfo.value = baseInfo;
        UIWindow winTeam = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIMainTeamWindow);
        if (winTeam == null)
            return;
        if (winTeam.IsVisible())
        {
            winTeam.CallFunc("SetTeamBaseInfo", baseInfo);
        }
        else
        {
            winTeam.Show();
        }

    }

    /// <summary>
    /// Clears the held list and dictionary in place, so code that keeps references to them sees
    /// them empty. The window's content is cleared, and the window is hidden if visible.
    /// </summary>
    public void SetLeaveTeam()
    {
        isInTeam.value = false;

        invitedFriendID.Clear();
        teamBaseInfo.value = null;
        teamMemberDataDic.value.Clear();
        
        UIWindow winTeam = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
        if (winTeam == null)
        {
            return;
        }
        winTeam.CallFunc("ClearContent");
        if (winTeam.IsVisible())
        {
            winTeam.Hide();
        }
    }

    /// <summary>
    /// Replaces every delegate and the invited list with new instances instead of clearing them, so
    /// callbacks added to the old delegates are not on the new ones. The window is hidden but its
    /// content is not cleared.
    /// </summary>
    public void ResetTeamStatus()
    {
        isInTeam = new ValueDelegate<bool>();
        isInTeam.value = false;

        invitedFriendID = new List<int>();

        teamBaseInfo = new RefValueDelegate<TeamBaseInfo>();
        teamBaseInfo.value = null;

        teamMemberDataDic = new RefValueDelegate<Dictionary<int, NetIOLayer.TeamMemberData>>();
        teamMemberDataDic.value = new Dictionary<int, NetIOLayer.TeamMemberData>();

        UIWindow winTeam = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
        if (winTeam == null)
        {
            return;
        }

        if (winTeam.IsVisible())
        {
            winTeam.Hide();
        }
    }

    /// <summary>
    /// Messages for users not in the dictionary are ignored. The stored member object is changed
    /// directly, which compiles only because TeamMemberData is a class.
    /// </summary>
    public void SetTeamMemerState(TeamMemberStateMsg memberStateMsg)
    {
        if(teamMemberDataDic.value.ContainsKey(memberStateMsg.user_id))
        {
            teamMemberDataDic.value[memberStateMsg.user_id].team_member_state = memberStateMsg.state;

            UIWindow winTeam = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
            if(winTeam != null)
            {
                winTeam.CallFunc("UpdateTeamMemberState", memberStateMsg);
            }
        }
    }

    /// <summary>
    /// Same pattern as SetTeamMemerState, applied to the skill list.
    /// </summary>
    public void SetTeamMemberSkill(TeamMemberSkillMsg memberSkillMsg)
    {
        if(teamMemberDataDic.value.ContainsKey(memberSkillMsg.user_id))
        {
            teamMemberDataDic.value[memberSkillMsg.user_id].skill_list = memberSkillMsg.skill_list;

            UIWindow winTeam = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
            if(winTeam != null)
            {
                winTeam.CallFunc("UpdateTeamMemberSkill", memberSkillMsg);
            }
        }
    }

    /// <summary>
    /// Same pattern as SetTeamMemerState, applied to the skin id.
    /// </summary>
    public void SetTeamMemberSkin(TeamMemberSkinMsg memberSkinMsg)
    {
        if(teamMemberDataDic.value.ContainsKey(memberSkinMsg.user_id))
        {
            teamMemberDataDic.value[memberSkinMsg.user_id].skin_id = memberSkinMsg.skin_id;

            UIWindow winTeam = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
            if(winTeam != null)
            {
                winTeam.CallFunc("UpdateTeamMemberSkin", memberSkinMsg);
            }
        }
    }

    /// <summary>
    /// The window is told first in either case; removing a user who is not in the dictionary leaves
    /// it unchanged.
    /// </summary>
    public void SetTeamMemberLeave(int userID)
    {
        UIWindow winTeam = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
        if (winTeam != null)
        {
            winTeam.CallFunc("RemoveTeamMember", userID);
        }

        teamMemberDataDic.value.Remove(userID);
        teamMemberDataDic.value = teamMemberDataDic.value;
    }
    
}
