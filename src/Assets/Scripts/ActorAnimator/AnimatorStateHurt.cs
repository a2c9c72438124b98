/*
 * Hurt-state animator behaviour whose enter, update and exit overrides only forward to the
 * AnimatorState base, so this state gets the shared base handling and nothing more.
 */
using UnityEngine;
using DG.Tweening;

public class AnimatorStateHurt : AnimatorState
{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }



    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

    }



    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
    }

}
