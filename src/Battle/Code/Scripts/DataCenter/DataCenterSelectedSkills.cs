/*
 * Holds the up to three skills carried into a match, each wrapped in a ValueDelegate. SelectSkills
 * fills them from PlayerPrefs, and LoadSkillsFromNet fills them from a server list.
 * SaveSelectedSkills writes them back and tells the team when the player is in one. One of the two
 * loaders has to run first, because the other methods read the array directly.
 */
using UnityEngine;
using System.Collections.Generic;
using NetIOLayer;

/// <summary>
/// 管理本局游戏选中的要携带的技能数据。
/// </summary>
public class DataCenterSelectedSkills : SingletonObject<DataCenterSelectedSkills>
{
    public ValueDelegate<EActorSkill>[] selectedSkills;        // 选中要携带的技能

    /// <summary>
    /// 保存玩家的选择到文件里。
    /// </summary>
    public void SaveSelectedSkills()
    {
        for (int i = 0; i < selectedSkills.Length; i++)
        {
            ValueDelegate<EActorSkill> skill = selectedSkills[i];
            // The key joins account name, the current selected hero ID and the slot, so account
            // "a", hero 5, slot 0 gives "a-5-SelectedSkill0". It must match the key built in
            // SelectSkills.
            PlayerPrefs.SetInt(SingletonObject<AccountDBMgr>.Get().curAccountDB.login.accountName + "-" +
                                SingletonObject<DataCenterHero>.Get().selectedHeroID + "-" + "SelectedSkill" + i,
                                (int)skill.value);
        }
        // The team is told only while the player is in a team.
        if (SingletonObject<DataCenterTeam>.Get().isInTeam.value)
        {
            // 告诉团队成员我选中的技能
            Net.Get().SendCG_SetTeamMemberSkill_Cmd();
        }
    }

    public bool IsSkillSelected(EActorSkill index)
    {
        foreach (var s in selectedSkills)
        {
            // Compares the wrapped value and stops at the first match.
            if (s.value == index)
            {
                return true;
            }
        }
        return false;
    }

    public List<int> RetrieveCarrySkillList()
    {
        List<int> skillList = new List<int>();

        foreach (var s in SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills)
        {
            skillList.Add((int)s.value);
        }

        // 为了兼容某些账号没有技能"bug"，如果没有技能，添加三个技能
        if (skillList.Count == 0)
        {
            // Only reached when the array is empty, as after LoadSkillsFromNet with an empty
            // server list.
            skillList.Add(1);
            skillList.Add(2);
            skillList.Add(3);
        }

        return skillList;

    }

    /// <summary>
    /// 读取本地玩家为英雄选择的技能。
    /// </summary>
    /// <param name="selectedHeroID"></param>
    public void SelectSkills(int selectedHeroID)
    {
        selectedSkills = new ValueDelegate<EActorSkill>[3];
        for (int i = 0; i < selectedSkills.Length; i++)
        {
            selectedSkills[i] = new ValueDelegate<EActorSkill>();
            string key = SingletonObject<AccountDBMgr>.Get().curAccountDB.login.accountName + "-" +
                         selectedHeroID + "-" + "SelectedSkill" + i;
            if (PlayerPrefs.HasKey(key))
            {
                selectedSkills[i].value = (EActorSkill)PlayerPrefs.GetInt(key);
            }
            else
            {
                // A slot with no saved key falls back to skill 1 + i, so slots 0, 1 and 2 get 1, 2
                // and 3.
                selectedSkills[i].value = (EActorSkill)(1 + i);
            }
        }
    }

    /// <summary>
    /// 从服务器下发的技能列表装载要携带的技能数据。
    /// </summary>
    /// <param name="skillList"></param>
    public void LoadSkillsFromNet(List<SkillInfo> skillList)
    {
        // The length is capped at three. A server list of 5 gives 3 slots, a list of 2 gives 2
        // slots, and an empty list gives 0 slots.
        selectedSkills = new ValueDelegate<EActorSkill>[Mathf.Min(3, skillList.Count)];
        for (int i = 0; i < selectedSkills.Length && i < skillList.Count; i++)
        {
            selectedSkills[i] = new ValueDelegate<EActorSkill>();
            selectedSkills[i].value = (EActorSkill)skillList[i].skill_index;
        }
    }

}
