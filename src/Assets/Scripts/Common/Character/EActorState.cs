// 角色动画状态：SkillN == EActorSkill.SkillN + 4（见 Util.ActorSkillToState）
public enum EActorState
{
    Null = 0,
    Idle,
    Attack,
    Death,
    /// <summary>
    /// Skill0 is pinned to 4, so Skill0 through Skill6 take the values 4 through 10.
    /// </summary>
    Skill0 = 4,
    Skill1,
    Skill2,
    Skill3,
    Skill4,
    Skill5,
    Skill6,
}
