/// <summary>
/// 定身
/// 停止行动，无法施放技能
/// </summary>
public class BuffEffect_定身 : BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            actor.property.freeze = true;
            // The zero speed modifier is keyed by this effect, so RemoveSpeedModifier(this) in
            // Leave removes exactly it.
            actor.AddSpeedModifier(this, 0f);
            actor.motion.StopMove();
            // Clears the current skill and, when the battle skill bar window is open, resyncs it
            // with the freeze state.
            actor.SetCurSkillType(EActorSkill.Null);

            UIBattleSkillBarWindow barWindow = SingletonObject<UI>.Get().FindWindow<UIBattleSkillBarWindow>();
            if(barWindow!=null)
            {
                barWindow.SyncFreezeSkillState();
            }
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.property.freeze = false;
            actor.RemoveSpeedModifier(this);

            // Leave also checks that the UI singleton exists before it looks up the window.
            if (SingletonObject<UI>.Get() != null)
            {
                UIBattleSkillBarWindow barWindow = SingletonObject<UI>.Get().FindWindow<UIBattleSkillBarWindow>();
                if (barWindow != null)
                {
                    barWindow.SyncFreezeSkillState();
                }
            }
        }
    }
}
