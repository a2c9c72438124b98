
/// <summary>
/// Behaviour-tree action that casts the skill chosen in slot skillIndex, succeeding only when the
/// slot exists and the skill passes its readiness check.
/// </summary>
public class BTActionUseSkill : BTNodeCD
{
    public int skillIndex;

    public override EResult Do()
    {
        // An out-of-range slot fails here, and IsCooling reports the same case as still cooling.
        if (skillIndex >= SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills.Length)
        {
            return EResult.Failed;
        }
        var skillType = SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills[skillIndex].value;
        if (IsSkillReady(skillType))
        {
            // Skill5 turns toward the dash point before the cast and attacks the selected actor
            // after it.
            if (skillType == EActorSkill.Skill5)
            {
                actor.TurnToTargetPos(actor.navBorderDetector.FindDashPoint());
            }
            actor.SelfUseSkill(skillType);

            if (skillType == EActorSkill.Skill5)
            {
                actor.AttackTarget(SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor());
            }

            return EResult.Success;
        }

        return EResult.Failed;
    }

    public override bool IsCooling()
    {
        if (skillIndex >= SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills.Length)
        {
            return true;
        }
        var skillType = SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills[skillIndex].value;
        return actor.IsSkillCooling((int) skillType);
    }
    
    private bool IsSkillReady(EActorSkill skillType)
    {
        if (skillType == EActorSkill.Skill4)
        {
            int actorHP = actor.curHP.value;
            int actorMaxHP = actor.maxHP.value;
            // Skill4 is ready only at or below 90% HP, e.g. 90/100 passes and 91/100 does not; the
            // float multiply stops integer division truncating the ratio.
            return (actorHP*1.0f / actorMaxHP) <= 0.9f;
        }
        return true;
    }
}
