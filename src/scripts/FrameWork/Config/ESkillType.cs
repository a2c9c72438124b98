// 技能类型（ConfigSkill.GetSkillType）
public enum ESkillType
{
    None,
    BasicAtk,       // 普通攻击
    ProactiveAtk,   // 主动攻击
    ProactiveBuf,   // 主动增益
    PassiveAtk,     // 被动攻击
    PassiveBuf,     // 被动增益
}
