/*
 * Attack event: makes the actor's current weapon attack with the Skill0 state, and does nothing
 * when there is no weapon.
 */
using UnityEngine;

public class AnimatorEventAttack : AnimatorEvent
{
    public override void OnEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (this.actor.nodeWeaponMgr.curWeapon != null)
        {
            this.actor.nodeWeaponMgr.curWeapon.Attack(EActorState.Skill0);
        }
    }
}
