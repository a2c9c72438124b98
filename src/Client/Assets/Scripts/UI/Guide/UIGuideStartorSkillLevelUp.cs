/*
 * Skill upgrade guide: it is ready when the skill function is open and the selected hero has a
 * skill that can be raised at the current player level. It is done when the LevelUpSkill bit is
 * set, and it sends action points on begin and on completion.
 */
using UnityEngine;

public class UIGuideStartorSkillLevelUp : UIGuideStartor
{
	public override bool IsReady()
	{
		return SingletonObject<DataCenterPlayerInfo>.Get().IsSkillFuncOpened()
			&& this.SelectedHeroEnableLevelUpSkill();
	}

	public override bool IsCompleted()
	{
		return Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.LevelUpSkill);
	}

	public override void OnBegin()
	{
		Net.Get().SendCG_ActionPoint_Msg(EClientPoint.触发技能引导);
	}

    public override void OnCompleted()
    {
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.完成技能引导);
        Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.LevelUpSkill);
    }

	/// <summary>
	/// Returns false when there is no selected hero or no skill array, and returns true at the
	/// first skill whose level-up check succeeds for the player's level.
	/// </summary>
	private bool SelectedHeroEnableLevelUpSkill()
	{
		var hero = SingletonObject<DataCenterHero>.Get().selectedHero;
        if (hero == null)
        {
            return false;
        }

		var playerLevel = SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value;

        var skillList = hero.skills;
        if (skillList == null)
        {
            return false;
        }

		var result = false;
		for (int i = 0; i < hero.skills.Length; ++i) {
			var skill = hero.skills[i];
			if (skill.CheckLevelUpRequirement(playerLevel) == EReturnCode.Success) {
				result = true;
				break;
			}
		}

		return result;
	}
}
