/*
 * Animator behaviour for skill states that ties the actor's current skill to the animation. On
 * entry it reads the clip length, may turn toward the target, either stops movement or keeps it,
 * applies the skill config's movement and rotation locks, and reports the skill use. Each update
 * keeps the actor facing its target according to the skill's startRotation rule and, once
 * interrupt has been opened, cross-fades to a newly chosen skill or to Idle. Exit clears the
 * current skill if it is still this one, and OnExit lifts the locks.
 */
using UnityEngine;

public class AnimatorStateSkill : AnimatorState
{
    // need init length to a value firstly.
    private float mLength = 1f;
    private float mEnterTime;

    /// <summary>
    /// Cleared on entry for skills that go back to the target position, which turns off the
    /// per-frame turning in OnStateUpdate.
    /// </summary>
    protected bool mUpdateRotate = true;

    protected SkillRuntimeInfo mSkillRuntimeInfo;

    /// <summary>
    /// Set once the cross-fade away has been issued, so it fires at most once per state entry.
    /// </summary>
    protected bool mIsInterrupted;
    protected bool mIsInterruptable;

    /// <summary>
    /// Lets a later skill choice cut this animation short, and lifts the speed and rotation locks
    /// at once instead of waiting for exit.
    /// </summary>
    public void OpenInterrupt()
    {
        mIsInterruptable = true;
        OnExit();
    }

    private Actor attackTarget
    {
        get { return actor.GetAttackTarget(state); }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        mEnterTime = Time.time;
        mLength = stateInfo.length;

        mIsInterrupted = false;
        mIsInterruptable = false;

        if (actor != null)
        {
            if (actor.nodeModel.useSkillRotate)
            {
                actor.TurnToTarget(state);
            }

            // The idleExitStop value set here is read by the idle state's exit handler, deciding
            // whether leaving idle also stops movement.
            if (actor.IsNeedStop())
            {
                actor.StopMoveController();
                actor.idleExitStop = true;
            }
            else
            {
                actor.idleExitStop = false;
            }


            mSkillRuntimeInfo = actor.GetSkillRuntimeInfo(state);
            var skillInfo = actor.actorInfo.GetSkillInfo(mSkillRuntimeInfo.skillIndex);

            if (skillInfo != null)
            {
                if (skillInfo.usingCanMove == 0)
                {
                    // A zero speed modifier keyed by this behaviour pins the actor for skills
                    // flagged unable to move; OnExit removes it by the same key.
                    actor.AddSpeedModifier(this, 0);
                }

                if (skillInfo.usingCanRotate == 0)
                {
                    actor.motion.SetRotationEnable(false);
                }
            }

            if (actor.property.IsSkillBackToTargetPos(mSkillRuntimeInfo.skillIndex))
            {
                mUpdateRotate = false;
            }
        }

        actor.OnSelfUseSkill(mSkillRuntimeInfo);

        // For monsters the current skill is cleared as soon as the skill starts, instead of on
        // exit.
        if (actor.IsMonster())
        {
            actor.SetCurSkillType(EActorSkill.Null);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        if (SingletonObject<LevelStartor>.Get().isPaused.value)
            return;

        if (mSkillRuntimeInfo == null)
            return;

        if (actor == null)
            return;

        // Fractional part of normalizedTime, the progress within the current loop: 2.25 gives
        // 0.25.
        var normalizedTime = stateInfo.normalizedTime - Mathf.FloorToInt(stateInfo.normalizedTime);

        if (mUpdateRotate)
        {
            var skillInfo = actor.actorInfo.GetSkillInfo((int) mSkillRuntimeInfo.skillIndex);
            if (!actor.IsRotateLocked() && actor != null && !actor.isDied && skillInfo != null &&
                skillInfo.startRotation >= 1)
            {
                // startRotation 1 turns only during the first 30% of each loop, 2 turns
                // throughout, and values below 1 never turn.
                if (normalizedTime < 0.3f || skillInfo.startRotation == 2)
                {
                    actor.TurnToTarget(state);
                }
            }
        }

        // For the player's Skill0 with no queued skill, keep facing the target and drop the skill
        // once the target is missing, dead or hidden.
        if (actor != null && actor.IsPlayer() && state == EActorState.Skill0 &&
            actor.curSkillType == EActorSkill.Null)
        {
            if (!actor.isDied)
            {
                actor.TurnToTarget(state);
            }

            if (attackTarget == null || attackTarget.isDied || attackTarget.IsVisible() == false)
            {
                actor.SetCurSkillType(EActorSkill.Null);
            }
        }

        if (mIsInterruptable)
        {
            // A curSkillType different from this state's skill means a new choice was made; the
            // target state is looked up by the enum member's name.
            if (!mIsInterrupted && actor.curSkillType != mSkillRuntimeInfo.skillIndex)
            {
                mIsInterrupted = true;

                if (actor.curSkillType != EActorSkill.Null)
                {
                    actor.nodeModel.animator.CrossFadeInFixedTime(actor.curSkillType.ToString(), 0.1f);
                }
                else
                {
                    actor.nodeModel.animator.CrossFadeInFixedTime("Idle", 0.1f);
                }
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

        if (actor != null)
        {
            // Clearing only when the skill is still this one keeps a skill chosen during the
            // animation alive past the exit.
            if (mSkillRuntimeInfo != null && actor.curSkillType == mSkillRuntimeInfo.skillIndex)
            {
                actor.SetCurSkillType(EActorSkill.Null);
            }

            OnExit();
        }
    }

    private void OnExit()
    {
        actor.RemoveSpeedModifier(this);
        actor.motion.SetRotationEnable(true);
    }
}
