/// <summary>
/// Describes one skill row, keyed by skillID, which Parse fills from CSV columns with Chinese
/// headers. Text columns are kept raw and decoded on demand. GetSkillType maps the skill type text
/// to ESkillType, GetSkillDirectorType maps the indicator type text to a direction or landing-point
/// indicator, and IsPassiveSkill builds on GetSkillType. Text that matches nothing falls back to
/// None or Null instead of failing.
/// </summary>
public class ConfigSkill : ConfigRowAutoParse
{
    public int skillID;
    public string skillName;
    public string icon;
    public string desc;
    public string skillType;
    public float range;
    public int repeatDamage;
    public int startRotation;
    public int moveRelease;
    public bool isReleaseDirect;
    public int skillLevelUpClass;

    public int usingCanMove;
    public int usingCanRotate;
    public int unlockLevel;
    public bool ignoreLockBody;

    //技能指示器
    public string directorType;
    public float  directorRadius;


    /// <summary>
    /// base.Parse runs first, so the explicit reads below write their fields last.
    /// </summary>
    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);

        csv.GetRowValue(line, "技能id", out skillID, 0);
        csv.GetRowValue(line, "名称", out skillName);
        csv.GetRowValue(line, "icon", out icon);
        csv.GetRowValue(line, "主描述", out desc);
        csv.GetRowValue(line, "技能类型", out skillType);
        csv.GetRowValue(line, "施法距离", out range);
        csv.GetRowValue(line, "重复伤害", out repeatDamage, 0);
        csv.GetRowValue(line, "前摇转向", out startRotation, 0);
        csv.GetRowValue(line, "移动释放", out moveRelease, 0);
        csv.GetRowValue(line, "是否瞬发", out isReleaseDirect);
        csv.GetRowValue(line, "技能升级分类", out skillLevelUpClass, 0);
        csv.GetRowValue(line, "释放过程可移动", out usingCanMove, 0);
        csv.GetRowValue(line, "释放过程可转向", out usingCanRotate, 0);
        csv.GetRowValue(line, "解锁等级", out unlockLevel, 0);

        string strFeature = "";
        csv.GetRowValue(line, "技能特色", out strFeature);
        // IndexOf returns -1 only when 无视定身 is absent, so the flag is set if that text appears
        // anywhere in the feature text, even among other tags.
        ignoreLockBody = (-1 != strFeature.IndexOf("无视定身"));

        csv.GetRowValue(line, "指示器类型", out directorType);
        csv.GetRowValue(line, "指示器半径", out directorRadius);
    }

    public override int GetKeyID()
    {
        return skillID;
    }
    /// <summary>
    /// Matches the whole type text exactly. Each of the five listed names gives its enum value;
    /// anything else, including null, gives None.
    /// </summary>
    public ESkillType GetSkillType()
    {
        switch (skillType)
        {
            case "普通攻击":
                return ESkillType.BasicAtk;
            case "主动攻击":
                return ESkillType.ProactiveAtk;
            case "主动增益":
                return ESkillType.ProactiveBuf;
            case "被动攻击":
                return ESkillType.PassiveAtk;
            case "被动增益":
                return ESkillType.PassiveBuf;
            default:
                return ESkillType.None;
        }
    }
    public ESkillDirectorType GetSkillDirectorType()
    {
        if (directorType == "方向")
        {
            return ESkillDirectorType.Dir;
        }
        else if (directorType == "落点")
        {
            return ESkillDirectorType.Point;
        }

        return ESkillDirectorType.Null;
    }
    /// <summary>
    /// True for both passive kinds, attack and buff.
    /// </summary>
    public bool IsPassiveSkill()
    {
        return GetSkillType() == ESkillType.PassiveAtk || GetSkillType() == ESkillType.PassiveBuf;
    }
}
