/// <summary>
/// Lists the character level and the materials needed to raise one skill to one level.
/// </summary>
public class ConfigSkillLevelUp : ConfigRowAutoParse
{
    // 技能库技能升级所需物品

    // 技能id + 技能级别 = ID
    public int skillid;
    public int skill_level;
    public int require_character_level; // 需要该级别

    public ConfigMaterialList material = new ConfigMaterialList(); // 升级需要材料
}

public class ConfigSkillLevelUpList : TConfigList<ConfigSkillLevelUp>
{
    public ConfigSkillLevelUp FindLevelUp(int skillID, int level)
    {
        // The key is skillID * 1000 + level, so skill 5 at level 2 gives 5002.
        int id = skillID * 1000 + level;
        return this.Find(id);
    }
}
