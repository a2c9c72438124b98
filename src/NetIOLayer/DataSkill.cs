/*
 * Holds one skill slot's level together with the config rows for that level. Init resolves the
 * skill from the owning actor's config by slot index, then fetches the per-level stats and
 * level-up rows by skill id and level. The getters read the stats row and return neutral defaults
 * when it is missing. CheckLevelUpRequirement tests, in order, whether the skill exists, whether
 * it can still level, whether the level requirement is met and whether materials are ready.
 */
using NetIOLayer;
using UnityEngine;

public class DataSkill
{
	public int						index			= default(int);
	public int						level			= default(int);
	public ConfigActor				actorInfo;
	public ConfigSkill				configSkill		= null;					// 当前技能等级数据
	public ConfigSkillCharacterStat configSkillLevelInfo = null;				// 当前技能等级数据
    public ConfigSkillLevelUp     configSkillLevelUpInfo = null;

    /// <summary>
    /// DataHero fires this when a slot's level changes.
    /// </summary>
    public ActionWraper             onChanged   = new ActionWraper();

	public float	GetDamageParam()
	{
		// A missing level row gives a neutral damage multiplier of 1; cooldown, distance and
		// params fall back to 0.
		if (configSkillLevelInfo == null) {
			return 1;
		}
		return configSkillLevelInfo.damageParam;
	}
    
	public float	GetCdTime()
	{
		return configSkillLevelInfo != null ? configSkillLevelInfo.cdTime : 0;
	}

    public float GetMoveDistance()
    {
        return configSkillLevelInfo != null ? configSkillLevelInfo.moveDistance : 0;
    }
    public float GetMoveDirection()
    {
        if (IsBackDirection())
        {
            return -1.0f;
        }
        return 1.0f;
    }
    public bool IsBackDirection()
    {
        // Backward requires an exact, case-sensitive match on Backward; anything else, including a
        // missing row, moves forward.
        return null != configSkillLevelInfo && configSkillLevelInfo.moveDirection == "Backward";
    }
    public float GetParam(string name) {
        if (configSkillLevelInfo != null) {
            return configSkillLevelInfo.GetParam(name);
        }
        return 0;
    }

	public void Init(int _index, int _level, ConfigActor _actorInfo)
	{
		// A null actor leaves every field as it was, including index and level.
		if (_actorInfo == null) {
			return;
		}

		index = _index;
		level = _level;
		actorInfo = _actorInfo;
		
		configSkill = actorInfo.GetSkillInfo(index);
		if (configSkill != null)
		{	
			// Rows are looked up only when the actor has a skill at this index; otherwise the rows
			// set earlier are kept.
			configSkillLevelInfo	= SingletonObject<Config>.Get().skill_character_stats.Find(configSkill.skillID, _level);
            configSkillLevelUpInfo  = SingletonObject<Config>.Get().skill_levelup.FindLevelUp(configSkill.skillID, level);
		}
	}

    public EReturnCode CheckLevelUpRequirement(int objLevel)
    {
        // A slot with no skill reports PlayerLevelShortage.
        if (null == configSkill)
        {
            return EReturnCode.PlayerLevelShortage;
        }
        // The level-up row is looked up fresh here, and no row for the current level means the
        // skill is at its maximum. The later checks use the row cached by Init.
        if (null == SingletonObject<Config>.Get().skill_levelup.FindLevelUp(configSkill.skillID, level))
        {
            return EReturnCode.SkillLevelFull;
        }
        if (objLevel < configSkillLevelUpInfo.require_character_level)
        {
            return EReturnCode.PlayerLevelShortage;
        }
        if (!configSkillLevelUpInfo.material.IsMaterialReady())
        {
            return EReturnCode.MtrlShortage;
        }
        return EReturnCode.Success;
    }
}
