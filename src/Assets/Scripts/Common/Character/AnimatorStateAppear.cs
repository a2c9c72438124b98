/*
 * Boss appearance state: entering pauses the game, turns on camera blur and the boss camera, moves
 * the model to the GameBoss layer and resets its rotation; leaving lets a boss's ActorNodeBoss end
 * the show.
 */
using UnityEngine;

public class AnimatorStateAppear : AnimatorState
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        Util.SetPause(true);
        // Blur and the boss camera are skipped when no CameraCtrl exists; the boss camera is also
        // skipped when unassigned.
        if (SingletonObject<CameraCtrl>.Get() != null)
        {
            SingletonObject<CameraCtrl>.Get().nodePostEffect.SetBlurEnabled(true, false);
            if (SingletonObject<CameraCtrl>.Get().cameraBoss != null)
            {
                SingletonObject<CameraCtrl>.Get().cameraBoss.gameObject.SetActive(true);
            }
        }
        this.actor.nodeModel.SetLayer("GameBoss");
        this.actor.ResetToInitialRotation();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        // Non-boss actors, and models without an ActorNodeBoss, get no exit handling.
        if (this.actor.IsBoss())
        {
            ActorNodeBoss component = this.actor.nodeModel.GetComponent<ActorNodeBoss>();
            if (component != null)
            {
                component.ExitShow();
            }
        }
    }
}
