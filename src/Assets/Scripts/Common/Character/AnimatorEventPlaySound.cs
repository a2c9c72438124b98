/*
 * Plays the clip through the actor when the event fires, if an actor is assigned.
 */
using UnityEngine;

public class AnimatorEventPlaySound : AnimatorEvent
{
    public AudioClip clip;

    public override void OnEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (this.actor != null)
        {
            this.actor.PlayAudioClip(this.clip);
        }
    }
}
