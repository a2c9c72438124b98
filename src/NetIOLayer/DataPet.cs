/*
 * Models a pet from server data and previews what feeding it would do. DataPet resolves the pet's
 * stats row by pet id times 1000 plus level and builds four skills from the server's skill levels.
 * It answers name, experience, level, fight power and skill upgrade checks. GetDataPetOnFeed hands
 * the current level, experience and stats to a DataPetOnAction, whose SimulateFeed walks the level
 * rows to predict the level and leftover experience after adding experience, without changing the
 * pet itself.
 */
using NetIOLayer;
using UnityEngine;

public class DataPetOnAction
{
    private int                 extraLevel      = default(int);
    private int                 expIncrease     = default(int);
    private int                 curLevel        = default(int);
    private int                 curExp          = default(int);
    private ConfigPetStats      curPetStats     = default(ConfigPetStats);

    public void SimulateFeed(int _expIncrease, int _curLevel, int _curExp, ConfigPetStats _curPetStats)
    {
        extraLevel          = 0;
        expIncrease         = _expIncrease;

        curLevel            = _curLevel;
        curExp              = _curExp;
        curPetStats         = _curPetStats;
        
        // Each pass spends the current level's exp cost and moves to the next level row. Level 3
        // with 50 exp, cost 100, plus 180 becomes level 4 with 130 left; if level 4 costs 120, it
        // becomes level 5 with 10 left. The loop stops once the remainder is below the cost or the
        // next row is missing.
        while (null != curPetStats && curExp + expIncrease >= curPetStats.exp)
        {
            int newExp = expIncrease + curExp - curPetStats.exp;
            if (newExp >= 0)
            {
                expIncrease     = newExp;
                ++extraLevel;
                ++curLevel;
                curExp          = 0;

                curPetStats     = SingletonObject<Config>.Get().pet_stats.Find(curPetStats.pet_id * 1000 + curLevel);
            }
        }

        // The remaining exp lands on the final level, and extraLevel counts how many levels were
        // gained.
        curExp              += expIncrease;
    }

    public int GetCurExp()
    {
        return curExp;
    }
    public int GetExtraLevel()
    {
        return extraLevel;
    }
    public int GetCurLevel()
    {
        return curLevel;
    }
    /// <summary>
    /// Exp cost of the level reached by the simulation, not of the starting level.
    /// </summary>
    public int GetCurLevelMaxExp()
    {
        return curPetStats.exp;
    }
}

public class DataPet
{
    public NetIOLayer.PetData   petData;
    /// <summary>
    /// Init fills only slots 0 to 3; slots 4 to 9 stay null.
    /// </summary>
    public DataSkill[]          skills          = new DataSkill[10];
    public ConfigPetStats       petStats        = null;

    public void Init(NetIOLayer.PetData data)
    {
        petData                 = data;
        // Same key scheme as DataHero: pet id 5 at level 2 gives 5002.
        petStats                = SingletonObject<Config>.Get().pet_stats.Find(petData.pet_id * 1000 + petData.pet_level);
        
        ConfigActor             cfgPetInfo      = SingletonObject<Config>.Get().monster_stats.Find(petData.pet_id);
        
        {
            // Slot 0 is the active skill and slots 1 to 3 are the passives; each server value is
            // passed as the skill level.
            DataSkill           cfgSkill        = new DataSkill();
            cfgSkill.Init(0, data.proactive_skill1, cfgPetInfo);
            skills[0]           = cfgSkill;
        }
        {
            DataSkill cfgSkill = new DataSkill();
            cfgSkill.Init(1, data.passive_skill1, cfgPetInfo);
            skills[1]           = cfgSkill;
        }
        {
            DataSkill cfgSkill = new DataSkill();
            cfgSkill.Init(2, data.passive_skill2, cfgPetInfo);
            skills[2]           = cfgSkill;
        }
        {
            DataSkill cfgSkill = new DataSkill();
            cfgSkill.Init(3, data.passive_skill3, cfgPetInfo);
            skills[3]           = cfgSkill;
        }
    }

    public int GetPetID()
	{
		return petStats.pet_id;
	}
	public string GetPetName()
    {
        // A non-empty nickname wins over the config name; the result is an empty string when
        // neither exists.
        if (petData != null && petData.pet_nick != null && 0 < petData.pet_nick.Length) {
            return petData.pet_nick;
        }

        if (petStats != null) {
            return petStats.GetPetName();
        }

        return string.Empty;
	}
	public float GetPetCritPercent()
	{
        if (petStats != null)
        {
            return petStats.GetPetCritPercent();
        }

        return 0;
	}
    public int GetPetCurExp()
    {
        return petData.pet_exp;
    }
    public int GetPetCurLevelMaxExp()
    {
        return petStats.exp;
    }
    public DataPetOnAction GetDataPetOnFeed(int expIncrease)
    {
        DataPetOnAction     action      = new DataPetOnAction();
        action.SimulateFeed(expIncrease, GetPetLevel(), GetPetCurExp(), petStats);
        return action;
    }
    public int GetPetLevel()
    {
        return petData.pet_level;
    }
    public bool EnableLevelUp()
    {
        // Pet level must stay strictly below the player's level to level up.
        return (petData.pet_level < SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value);
    }
    public ConfigActor GetPetActor()
    {
        return petStats.GetActor();
    }
    public int GetPetSkillLevel(int index)
    {
        // Same slot order as Init; any other index returns 0.
        switch (index)
        {
            case 0:
                return petData.proactive_skill1;
            case 1:
                return petData.passive_skill1;
            case 2:
                return petData.passive_skill2;
            case 3:
                return petData.passive_skill3;
        }
        return 0;
    }
    public int GetFightPower()
    {
        // Force of the stats row plus the force of each skill's level row.
        int power = petStats.force;
        foreach (DataSkill item in skills)
        {
            if (item != null && item.configSkillLevelInfo != null)
            {
				power += item.configSkillLevelInfo.force;
            }
        }
        return power;
    }
    public EResponseCode EnableLevelUpSkill(int skillIndex)
    {
        if (skillIndex < 0 || skillIndex >= skills.Length)
        {
            return EResponseCode.SystemError;
        }
        DataSkill skill     = skills[skillIndex];		// 需要升级的技能
        if (skill == null)
        {
            return EResponseCode.SystemError;
        }
        // The pet level is the level the skill requirement is checked against. Requirement
        // failures are mapped to response codes, and any other code, including Success, gives
        // Success.
        EReturnCode code    = skill.CheckLevelUpRequirement(petData.pet_level);
        switch (code)
        {
        case EReturnCode.SkillLevelFull:
            return EResponseCode.SkillReachMaxLevel;
        case EReturnCode.PlayerLevelShortage:
            return EResponseCode.PetLevelTooLow;
        case EReturnCode.MtrlShortage:
            return EResponseCode.LackOfMaterial;
        default:
            break;
        }
        return EResponseCode.Success;
    }
}
