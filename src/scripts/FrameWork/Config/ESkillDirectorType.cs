// 技能指示器类型（ConfigSkill.GetSkillDirectorType）
public enum ESkillDirectorType
{
    Null,           // 无指示器
    Point,          // 落点
    Dir,            // 方向
}
