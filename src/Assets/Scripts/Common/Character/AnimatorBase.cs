/*
 * Base state behaviour for actor animator states, with an actor field hidden from the Inspector;
 * OnAnimationEnd fires each time the state's playback finishes a loop.
 */
using UnityEngine;

public class AnimatorBase : StateMachineBehaviour
{
    [HideInInspector]
    public Actor actor;

    private int mTimeIndex;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        this.mTimeIndex = Mathf.FloorToInt(stateInfo.normalizedTime);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The integer part of normalizedTime counts finished loops; going from 0.95 to 1.02 raises
        // it from 0 to 1 and fires the end hook once, even if several loops pass in one frame.
        int num = Mathf.FloorToInt(stateInfo.normalizedTime);
        if (num > this.mTimeIndex)
        {
            this.OnAnimationEnd(animator, stateInfo, layerIndex);
        }
        this.mTimeIndex = num;
    }

    protected virtual void OnAnimationEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
