/// <summary>
/// Table of ConfigSkill rows that adds nothing to the generic list.
/// </summary>
public class ConfigSkillList : TConfigList<ConfigSkill>
{
}
