/*
 * Idle-state animator behaviour. For the actor flagged isSelf, it auto-attacks the target chosen
 * by the actor manager when no skill is queued and the actor isn't moving, and it times how long
 * the actor has stood still. When an idle clip ends after more than MaxIdleTime of stillness, a
 * random idle variant is picked; otherwise variant 0 is used. On exit it stops movement unless a
 * skill state cleared idleExitStop, then sets that flag back to true.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class AnimatorStateIdle : AnimatorState
{
    /// <summary>
    /// Seconds of unbroken stillness before a random idle variant may be picked.
    /// </summary>
    private const float MaxIdleTime = 5f;

    /// <summary>
    /// Number of idle variants; Random.Range with int arguments excludes the upper bound, so a
    /// count of 3 yields index 0, 1 or 2.
    /// </summary>
    public int idleCount;

    private float mIdleTime;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        actor.nodeModel.SetAnimatorIdleIndex(0);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        // Only the isSelf actor is driven here, and nothing runs while the level is paused.
        if (actor.isSelf && !SingletonObject<LevelStartor>.Get().isPaused.value)
        {

            if (actor.property.freeze)
            {
                return;
            }
            
            if (actor != null && actor.curSkillType == EActorSkill.Null && !actor.motion.IsRunning())
            {
                var target = SingletonObject<ActorMgr>.Get().SelfAfterMoveSelectTarget();
                if (target != null)
                {
                    SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(target);
                    actor.AttackTarget(target);
                }
            }

            // Any movement resets the timer, so only continuous stillness counts toward
            // MaxIdleTime.
            if (actor.motion.IsRunning())
            {
                mIdleTime = 0f;
                return;
            }

            mIdleTime += Time.deltaTime;
        }
    }
    
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

        if (actor != null)
        {
            if (actor.idleExitStop && actor.IsNeedStop() && actor.motion != null)
            {
                actor.motion.StopMove();
            }

            // Restores the default so the next exit stops movement unless a skill state's entry
            // clears the flag again.
            actor.idleExitStop = true;
        }
    }

    protected override void OnAnimationEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnAnimationEnd(animator, stateInfo, layerIndex);
        
        // With idleCount 0 the random pick is skipped and variant 0 is kept; the timer is reset
        // only when a variant is picked.
        if (mIdleTime > MaxIdleTime && idleCount > 0)
        {
            var index = UnityEngine.Random.Range(0, idleCount);
            actor.nodeModel.SetAnimatorIdleIndex(index);
            mIdleTime = 0;
        }
        else
        {
            actor.nodeModel.SetAnimatorIdleIndex(0);
        }
    }
}
