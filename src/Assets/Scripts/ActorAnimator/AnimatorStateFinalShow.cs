using UnityEngine;
using DG.Tweening;
using com.u3d.bases.debug;
using cfg.common;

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
