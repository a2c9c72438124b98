/*
 * Final-show animator behaviour: on entering the state, it closes control over the actor and stops
 * its movement controller.
 */
using UnityEngine;
using DG.Tweening;

public class AnimatorStateFinalShow : AnimatorState
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        
        if (actor != null) {
            actor.isControlClosed = true;
            actor.StopMoveController();
        }
    }
}
