/// <summary>
/// Holds the per-level numbers of a skill: cooldown, damage factor, target count, movement, buff
/// parameters and a level-up description. GetParam returns several of these by column name.
/// ReplaceLevelDescValue fills placeholders in the description with values scaled from a hero's
/// attack and HP. The pet overload builds a temporary DataHero from the pet's data and reuses the
/// hero version. The list class finds rows by a key packed from skill ID and level.
/// </summary>
public class ConfigSkillCharacterStat : ConfigRowAutoParse
{
    public int skillID;
    public string skillName;
    public int level;
    public int cdTime;
    public float damageParam;
    public int targetCount;
    public int moveDistance;
    public string moveDirection;
    public float SelfBuff1Para1;
    public float SelfBuff1Para2;
    public float SelfBuff2Para1;
    public float SelfBuff2Para2;
    public string levelUpDesc;
    public float atkPercent; //攻击折算比例
    public float hpPercent; //生命折算比例

    public int force; //技能威力

    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);

        csv.GetRowValue(line, "技能id", out skillID, 0);
        csv.GetRowValue(line, "名称", out skillName);
        csv.GetRowValue(line, "等级", out level, 0);
        csv.GetRowValue(line, "冷却时间", out cdTime, 0);
        csv.GetRowValue(line, "伤害系数", out damageParam);
        csv.GetRowValue(line, "目标数", out targetCount, 0);
        csv.GetRowValue(line, "位移距离", out moveDistance, 0);
        csv.GetRowValue(line, "位移方向", out moveDirection);
        csv.GetRowValue(line, "SelfBuff1Para1", out SelfBuff1Para1);
        csv.GetRowValue(line, "SelfBuff1Para2", out SelfBuff1Para2);
        csv.GetRowValue(line, "SelfBuff2Para1", out SelfBuff2Para1);
        csv.GetRowValue(line, "SelfBuff2Para2", out SelfBuff2Para2);
        csv.GetRowValue(line, "升级描述", out levelUpDesc);
        csv.GetRowValue(line, "攻击力折算", out atkPercent);
        csv.GetRowValue(line, "生命值折算", out hpPercent);
        csv.GetRowValue(line, "force", out force, 0);
    }

    /// <summary>
    /// Accepts the four SelfBuff names and four Chinese column names, widening int fields to float.
    /// Any other name returns 0, so a misspelled name looks the same as a real zero value.
    /// </summary>
    public float GetParam(string name)
    {
        if (name == "SelfBuff1Para1")
        {
            return SelfBuff1Para1;
        }
        else if (name == "SelfBuff1Para2")
        {
            return SelfBuff1Para2;
        }
        else if (name == "SelfBuff2Para1")
        {
            return SelfBuff2Para1;
        }
        else if (name == "SelfBuff2Para2")
        {
            return SelfBuff2Para2;
        }
        else if (name == "伤害系数")
        {
            return damageParam;
        }
        else if (name == "冷却时间")
        {
            return cdTime;
        }
        else if (name == "位移距离")
        {
            return moveDistance;
        }
        else if (name == "目标数")
        {
            return targetCount;
        }

        return 0;
    }

    //替换技能等级描述
    public string ReplaceLevelDescValue(DataHero dataHero)
    {
        // Each placeholder is replaced only if it is present. For example, with GetAtk() at 200
        // and atkPercent at 0.5, every (攻击力折算值) becomes Util.FloatToString(100).
        string ret = levelUpDesc;
        if (ret.Contains("(攻击力折算值)"))
        {
            float f = dataHero.GetAtk() * this.atkPercent;
            ret = ret.Replace("(攻击力折算值)", Util.FloatToString(f));
        }

        //生命值折算文本
        if (ret.Contains("(生命值折算值)"))
        {
            float f = dataHero.GetHP() * this.hpPercent;
            ret = ret.Replace("(生命值折算值)", Util.FloatToString(f));
        }

        return ret;
    }

    //替换技能等级描述
    public string ReplaceLevelDescValue(DataPet dataPet)
    {
        // Builds a throwaway pet actor from the monster stats row for pet_id and sets its level.
        // Skill slots 0 to 3 get the pet's one proactive and three passive skill levels, then the
        // text is formatted through the hero overload.
        DataHero dataMonster = new DataHero();
        dataMonster.actor_type = NetIOLayer.EActorType.Pet;
        dataMonster.Init(SingletonObject<Config>.Get().monster_stats.Find(dataPet.petData.pet_id));
        dataMonster.SetActorLevel(dataPet.petData.pet_level);
        dataMonster.SetSkillLevel(0, dataPet.petData.proactive_skill1);
        dataMonster.SetSkillLevel(1, dataPet.petData.passive_skill1);
        dataMonster.SetSkillLevel(2, dataPet.petData.passive_skill2);
        dataMonster.SetSkillLevel(3, dataPet.petData.passive_skill3);

        return ReplaceLevelDescValue(dataMonster);
    }
}

public class ConfigSkillCharacterStatList : TConfigList<ConfigSkillCharacterStat>
{
    public ConfigSkillCharacterStat Find(int skillID, int level)
    {
        // Packs the key as skillID * 1000 + level, so skill 12 at level 3 gives 12003. A level of
        // 1000 or more would collide with the next skill's keys.
        int id = skillID * 1000 + level;
        return this.Find(id);
    }
}
