/*
 * Animator state tied to an actor state value: on entry it becomes the model's current state, and
 * it forwards enter and update calls to the model event timelines registered for it, in
 * registration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorState : AnimatorBase
{
    public EActorState state;

    protected List<ModelEventTimeLine> mTimeLines = new List<ModelEventTimeLine>();

    /// <summary>
    /// Appends only timelines whose state matches; calling it twice registers each match twice.
    /// </summary>
    public void RegisterTimeLine(ModelEventTimeLine[] timeLines)
    {
        foreach (ModelEventTimeLine modelEventTimeLine in timeLines)
        {
            if (modelEventTimeLine.state == this.state)
            {
                this.mTimeLines.Add(modelEventTimeLine);
            }
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (this.actor != null)
        {
            // Tells the model which state is now playing.
            this.actor.nodeModel.curState = this;
        }
        for (int i = 0; i < this.mTimeLines.Count; i++)
        {
            this.mTimeLines[i].OnStateEnter(animator, stateInfo, layerIndex);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        for (int i = 0; i < this.mTimeLines.Count; i++)
        {
            this.mTimeLines[i].OnStateUpdate(animator, stateInfo, layerIndex);
        }
    }

    /// <summary>
    /// Timelines are not notified on exit.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
    }

    /// <summary>
    /// Every state currently reports itself as interruptable.
    /// </summary>
    public bool IsInterruptable()
    {
        return true;
    }
}
