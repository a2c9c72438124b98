/*
 * Holds one combat actor's stats (its kind, level, equipment, skills and stacked buff modifiers)
 * and turns them into final attack, defence, hit chances and damage. Init(int) looks the actor up
 * in the monster table, derives its type, creates ten empty skills, then sets actor level 1,
 * skills 0 to 6 to level 1 and every equipment slot to level 1. The type and level decide which
 * config row feeds the base stats: the level table for heroes and robots, the actor row for
 * monsters, and the pet table for pets. Call SyncEquipProperty after equipment changes so the
 * summed equipment bonus read by every stat getter is current.
 */
using NetIOLayer;
using UnityEngine;

public class DataHero
{
    public ValueDelegate<int> level = new ValueDelegate<int>();				// 角色等级

    protected DataBaseProperty mEquipAccumProperty = new DataBaseProperty();	// 装备累积属性

    public EActorType actor_type;						// 角色类型
    public ConfigActor actorInfo;
    public int self_camp;								// 自己的阵营
    public string nick_name;							// 昵称
	public int globalID;
	public DataEquip[] equips = new DataEquip[6];		// 装备栏
	public ConfigCharacterStat levelInfo = null;		// 基本属性
	public ConfigPetStats petStats = null;				// 宠物属性
    /// <summary>
    /// Per-property percentage bonus, indexed by EActorProperty cast to int, so property values
    /// must stay below 12. It only accumulates through SetModifierScale, and nothing here resets
    /// it.
    /// </summary>
    private float[] mModifierScale = new float[12];
    private float[] mModifierValue = new float[12];
    public DataSkill[] skills = new DataSkill[10];		// 全部技能
	public	int		  penetrateTarget	= 0;			// 无视对方增加的防御
    public float speedScale = 1.0f;						// 移动速度系数

    public bool immunityHurt = false;					// 无敌
    public int reflectCount = 0;                        // 反弹几次技能
    public bool freeze = false;                         // 禁锢
    public bool absortHurt = false;                     // 吸收下一次伤害
    public void Init(ConfigActor _actorInfo)
    {
        actorInfo = _actorInfo;

        // The type is only derived when not already set, so a caller that presets a type such as
        // Robot keeps it.
        if (actor_type == EActorType.None)
        {
            if (actorInfo.monster_type == 1)									// 钟馗怪物类型
            {
                actor_type = EActorType.Hero;
            }
            else if (actorInfo.monster_type == 7)								// 宠物怪物类型
            {
                actor_type = EActorType.Pet;
            }
            else
            {
                actor_type = EActorType.Monster;								// 怪物类型
            }
        }

		// Every slot gets a fresh DataSkill carrying its index, which replaces any skill objects
		// held before.
		for (int i = 0; i < skills.Length; ++i)							// 添加角色技能
		{
			DataSkill skill = new DataSkill();
			skill.index = i;
			skills[i] = skill;
		}
    }

    // 初始化怪物id
    public bool Init(int id)
    {
        // An unknown id returns false before any state is touched.
        ConfigActor monster = SingletonObject<Config>.Get().monster_stats.Find(id);
        if (monster != null)
        {
            Init(monster);
            SetActorLevel(1);
        }
        else {
            return false;
        }


        // The bound i <= 6 covers slots 0 to 6, which is seven of the ten skill slots.
        for (int i = 0; i <= 6; i++)
        {
            SetSkillLevel(i, 1);
        }
        for (int i = 0; i < equips.Length; ++i)
        {
            SetEquipLevel(i, 1);
        }
        return true;
    }

    // 等级
    public void SetActorLevel(int _level)
    {
        level.value = _level;

        if (EActorType.Hero == actor_type ||
            EActorType.Robot == actor_type)
        {
            // Monsters load neither table, because their stats are read straight from actorInfo.
            levelInfo = SingletonObject<Config>.Get().character_stats.Find(level.value);
        }
        else if (EActorType.Pet == actor_type)
        {
            // 宠物初始化
            int pet_id = actorInfo.id * 1000 + _level;
            // For example, actor id 12 at level 5 gives the pet key 12005.
            petStats = SingletonObject<Config>.Get().pet_stats.Find(pet_id);
        }
    }
    public float GetLevelMaxExp()
    {
        if (EActorType.Pet == actor_type)
        {
            return petStats.exp;
        }
        // The pet branch reads petStats without a null check. A hero with no matching level row
        // gets 1.
        return levelInfo != null ? levelInfo.exp : 1;
    }

    // 装备
    public void SetEquipLevel(int i, int level)
    {
        if (i >= 0 && i < equips.Length)
        {
            DataEquip equip = GetEquip(i);
            if (equip != null)
            {
                bool change = false;
                // The change test runs before the lookup replaces equipInfo, so onChanged fires
                // when the slot had no info yet or its old level differs.
                if (equip.equipInfo == null || equip.equipInfo.equipment_level != level)
                {
                    change = true;
                }
                // Slot numbers in the equipment table start at 1, so slot 0 is looked up as part
                // 1.
                int index = (i + 1);
                equip.equipInfo = SingletonObject<Config>.Get().equipment_stats.FindEquip(actorInfo.id, index, level);
                if (change)
                {
                    equip.onChanged.Do();
                }
            }
        }
    }
    /// <summary>
    /// Creates the slot's DataEquip on first access. Unlike GetSkill(int), it has no bounds check.
    /// </summary>
    public DataEquip GetEquip(int i)
    {
        if (equips[i] == null)
            equips[i] = new DataEquip();
        return equips[i];
    }

    // 属性
    public void SyncEquipProperty()     // 同步装备属性
    {
        // Clearing first lets repeated calls re-sum the totals without counting any slot twice.
        mEquipAccumProperty.Clear();
        foreach (DataEquip equip in equips)
        {
            if (equip != null)
            {
                mEquipAccumProperty.atk			+= equip.equipInfo.atk;
                mEquipAccumProperty.critical	+= equip.equipInfo.critical;
                mEquipAccumProperty.def			+= equip.equipInfo.def;
                mEquipAccumProperty.dodge		+= equip.equipInfo.dodge;
                mEquipAccumProperty.hp			+= equip.equipInfo.hp;
            }
        }
    }
    /// <summary>
    /// Adds v times layer. For example, 0.1 with 3 layers adds 0.3, which is +30% in baseFormular.
    /// Passing a negative v takes a bonus back off.
    /// </summary>
    public void SetModifierScale(EActorProperty index, float v, int layer)// 属性值添加(按百分比)
    {
        mModifierScale[(int)index] += v * layer;
    }
    public float GetModifierScale(EActorProperty index)                 // 属性值获取
    {
        return mModifierScale[(int)index];
	}

    public void SetModifierValue(EActorProperty index, float v, int layer)// 属性值添加
    {
        mModifierValue[(int)index] += v * layer;
    }
    public float GetModifierValue(EActorProperty index)                 // 属性值获取
    {
        return mModifierValue[(int)index];
	}
		
    
	// 技能
	public void SetSkillLevel(int index, int skillLevel)
	{
		if (index >= 0 && index < skills.Length)
		{
            DataSkill skill = GetSkill(index);
            if (skill != null)
            {
                bool change = false;
                // The level is compared before skill.Init overwrites it, so onChanged fires only
                // on a real level change.
                if (skill.level != skillLevel) {
                    change = true;
                }
                skill.Init(index, skillLevel, actorInfo);
                if (change) {
                    skill.onChanged.Do();
                }
            }	
		}
	}
    public DataSkill GetSkill(int index)
    {
        if (index >= 0 && index < skills.Length)
        {
            if (skills[index] == null)
                skills[index] = new DataSkill();
            return skills[index];
        }
        return null;
    }
    /// <summary>
    /// Casts the enum straight to an index with no range check.
    /// </summary>
    public DataSkill GetSkill(EActorSkill skillIndex)
    {
        return skills[(int)skillIndex];
    }
	public float GetSkillDamageParam(int index)
	{
		DataSkill skill = GetSkill(index);
		if (skill == null) {
			return 1;
		}
		return skill.GetDamageParam();
	}
	public float GetSkillCD(EActorSkill index)
	{
		DataSkill skill = GetSkill((int)index);
		if (skill == null) {
			return 0;
		}

		// The CD change percent scales the base time. For example, a 10 s cooldown with -0.2
		// becomes 8 s.
		return skill.GetCdTime() * (1 + GetCDTimeChangePercent());
	}
    public float GetSkillMoveDistance(EActorSkill index)
    {
        DataSkill skill = GetSkill((int)index);
        if (skill == null)
        {
            return 0;
        }

        // The direction value multiplies the distance, so its sign can reverse the move.
        return skill.GetMoveDistance() * skill.GetMoveDirection();
    }
    public bool IsSkillBackToTargetPos(EActorSkill index)
    {
        DataSkill skill = GetSkill((int)index);
        if (skill == null)
        {
            return false;
        }
        return skill.IsBackDirection();
    }
    public float GetSkillParam(EActorSkill index, string name) {
        DataSkill skill = GetSkill((int)index);
        if (skill == null) {
            return 0;
        }
        return skill.GetParam(name);
    }

    /// <summary>
    /// Each base-stat selector picks its source by actor type. Any other type yields 0, except HP,
    /// which yields 1.
    /// </summary>
    private float Atk()
    {
        switch (actor_type)
        {
            case EActorType.Hero:
            case EActorType.Robot:
                return levelInfo.atk;
            case EActorType.Monster:
                return actorInfo.atk;
            case EActorType.Pet:
                return petStats.atk;
        }
        return 0;
    }
    private float Critical()
    {
        switch (actor_type)
        {
            case EActorType.Hero:
            case EActorType.Robot:
                return levelInfo.critical;
            case EActorType.Monster:
                return actorInfo.critical;
            case EActorType.Pet:
                return petStats.critical;
        }
        return 0;
    }
    private float HP()
    {
        switch (actor_type)
        {
            case EActorType.Hero:
            case EActorType.Robot:
                return levelInfo.hp;
            case EActorType.Monster:
                return actorInfo.hp;
            case EActorType.Pet:
                return petStats.hp;
        }
        return 1;
    }
    private float Dodge()
    {
        switch (actor_type)
        {
            case EActorType.Hero:
            case EActorType.Robot:
                return levelInfo.dodge;
            case EActorType.Monster:
                return actorInfo.dodge;
            case EActorType.Pet:
                return petStats.dodge;
        }
        return 0;
    }
    private float Def()
    {
        switch (actor_type)
        {
            case EActorType.Hero:
            case EActorType.Robot:
                return levelInfo.def;
            case EActorType.Monster:
                return actorInfo.def;
            case EActorType.Pet:
                return petStats.def;
        }
        return 0;
    }
    /// <summary>
    /// Final stat = (base + equipment) × (1 + percent) + flat. For example, base 100, equipment 50,
    /// scale 0.2 and flat 10 give 150 × 1.2 + 10 = 190.
    /// </summary>
    private float baseFormular(float actorValue, float equipValue, EActorProperty t)
    {
        return (actorValue + equipValue) * (1 + GetModifierScale(t)) + GetModifierValue(t);
    }
    public float GetAtk()
    {
        return baseFormular(Atk(), mEquipAccumProperty.atk, EActorProperty.Atk);
    }
    public float GetHP()
    {
        return baseFormular(HP(), mEquipAccumProperty.hp, EActorProperty.HP);
    }
    public float GetCritical()
    {
        return baseFormular(Critical(), mEquipAccumProperty.critical, EActorProperty.Critical);
    }
    public float GetDodge()
    {
        return baseFormular(Dodge(), mEquipAccumProperty.dodge, EActorProperty.Dodge);
    }
    public float GetDefence()
    {
        return baseFormular(Def(), mEquipAccumProperty.def, EActorProperty.Defence);
    }


	// 攻击速度，0表示正常攻击速度
	public float GetAttackSpeed()
	{
        // Attack speed starts from the actor's skill speed. Equipment adds nothing to it; only the
        // modifiers apply.
        return baseFormular(actorInfo.GetSkillSpeed0(), 0, EActorProperty.AtkSpeed);
	}


    public float GetDecDamagePercent()
    {
        // Reduction grows with defence but falls with level. For example, defence 400 at level 10
        // gives 400 / (400 + 1600 + 100) ≈ 0.19 before modifiers. Only the upper end is capped at
        // 1.
        float v = (GetDefence() / (GetDefence() + 1600 + level.value * 10)) * (1 + GetModifierScale(EActorProperty.DecDamagePercent)) + GetModifierValue(EActorProperty.DecDamagePercent);
        if (v > 1) {
            v = 1;
        }
        return v;
    }
    public float GetCriticalPercent()
    {
        // Zero or negative critical returns 0 before the logarithm is taken.
        if (GetCritical() <= 0)
        {
            return 0;
        }
        else
        {
			// Mathf.Log with one argument is the natural log. Critical 100 gives 0.1 + 0.05 × ln
			// 10 ≈ 0.215, and critical below 10 makes the log term negative.
			return (0.1f + 0.05f * Mathf.Log(GetCritical() * 0.1f)) * (1 + GetModifierScale(EActorProperty.CriticalPercent)) + GetModifierValue(EActorProperty.CriticalPercent);
        }
    }
    public float GetDodgePercent()
    {
        if (GetDodge() <= 0)
        {
            return 0;
        }
		// Dodge 100 gives 0.05 + 0.1 × ln 10 − 0.05 × ln 20 ≈ 0.05 + 0.230 − 0.150 ≈ 0.130 before
		// modifiers.
		return (0.05f + 0.1f * Mathf.Log(0.1f * GetDodge()) - 0.05f * Mathf.Log(0.2f * GetDodge())) * (1 + GetModifierScale(EActorProperty.DodgePercent)) + GetModifierValue(EActorProperty.DodgePercent);
    }
    public float GetCriticalEffect()
    {
        // The critical multiplier is kept within 0 to 3 after modifiers.
        float v = (actorInfo.criticalEffect) * (1 + GetModifierScale(EActorProperty.CriticalEffect)) + GetModifierValue(EActorProperty.CriticalEffect);
        if (v < 0) {
            v = 0;
        } else if (v > 3) {
            v = 3;
        }
        return v;
    }

    public float GetCriticalDamage(Actor other)
    {
        // A critical hit multiplies the normal hit damage by this actor's critical effect.
        return GetHitDamage(other) * GetCriticalEffect();
    }
    public float GetHitDamage(Actor other)
    {
        // The attacker's final attack is reduced by the target's own damage-reduction percent.
        return GetAtk() * (1 - other.property.GetDecDamagePercent());
    }

    // 获取目标cd时间
    public float GetCDTimeChangePercent() {
        // Only the percentage modifier counts here. Flat values stored for this property are
        // ignored.
        return GetModifierScale(EActorProperty.CDTimeChangePercent);
    }

    // 获取速率
    public float GetSpeed() {
        // Movement speed is the config move speed with the speed modifiers applied.
        return actorInfo.move_speed * (1 + GetModifierScale(EActorProperty.Speed)) + GetModifierValue(EActorProperty.Speed);
    }

    // 获取战斗力
    public int GetFightPower(bool bIncludePet) {
        // Sums the force of the level row, every equipped slot and every skill with level info.
        // Pet force is added only when requested.
        int power = 0;
        if (levelInfo != null) {
            power += levelInfo.force;
        }
        foreach (DataEquip equip in equips)
        {
            if (equip != null)
            {
                // Reads equipInfo without a null check, so this relies on slots having been filled
                // by SetEquipLevel.
                power += equip.equipInfo.force;
            }
        }
        foreach (DataSkill skill in skills)
        {
			// Skills without level info are skipped, so empty skill slots add nothing.
			if (skill != null && skill.configSkillLevelInfo != null)
			{
				power += skill.configSkillLevelInfo.force;
			}
        }
        if(bIncludePet)
        {
            // The pet's share comes from the pet data centre singleton rather than from this
            // actor's own state.
            power += SingletonObject<DataCenterPet>.Get().GetCurCtrlPetFightPower();
        }
        return power;
    }
}
