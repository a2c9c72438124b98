/*
 * Fires OnEvent when playback crosses the fraction given by time within the current loop,
 * optionally only once per state entry.
 */
using UnityEngine;

public class AnimatorEvent : AnimatorBase
{
    public float time;

    public bool once;

    private float mPrevNormalizedTime;

    private int mRandID;

    private bool mTriggered;

    /// <summary>
    /// Reset on every entry, so once limits firing within a single entry only.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        this.mPrevNormalizedTime = 0f;
        this.mRandID = Random.Range(0, 100);
        this.mTriggered = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Event point for this loop: with time 0.3 and normalizedTime 1.34 it is 1.3, and it fires
        // if the previous frame was at or before 1.3.
        float num = (float)((int)stateInfo.normalizedTime) + this.time;
        if (stateInfo.normalizedTime > num && this.mPrevNormalizedTime <= num)
        {
            if (this.IsEventEnabled())
            {
                this.OnEvent(animator, stateInfo, layerIndex);
            }
            // Set even when the event is disabled, so once-only events stay blocked for the rest
            // of the state.
            this.mTriggered = true;
        }
        this.mPrevNormalizedTime = stateInfo.normalizedTime;
    }

    public virtual void OnEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    private bool IsEventEnabled()
    {
        return !this.once || !this.mTriggered;
    }
}
