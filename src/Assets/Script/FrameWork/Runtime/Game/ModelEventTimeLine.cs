/*
 * Fires every ModelEvent on the same GameObject, once per animation loop, when the state's
 * playback passes the fraction set by time. Awake registers this timeline with those events.
 * OnStateEnter resets the tracking, and each OnStateUpdate compares the previous and current
 * normalized time with the trigger point.
 */
using System;
using UnityEngine;

public class ModelEventTimeLine : ActorSubNode
{
    public EActorState state;
    public float time;
    public bool once;//一次性

    private float mPrevNormalizedTime;
    private int mRandID;
    private bool mTriggered;
    private ModelEvent[] mEvents;

    void Awake()
    {
        mEvents = GetComponents<ModelEvent>();
        //添加时间点，遍历动画组件
        foreach(var v in mEvents)
        {
            v.AddTimeLine(this);
        }
    }
    /// <summary>
    /// 当动画进入当前状态
    /// </summary>
    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)//进入状态
    {
        mPrevNormalizedTime = 0f;
        mRandID = UnityEngine.Random.Range(0, 100);
        mTriggered = false;
    }

    /// <summary>
    /// 动画状态更新
    /// </summary>
    public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)//状态更新
    {
        // The integer part of normalizedTime counts completed loops, so the trigger sits at the
        // same fraction in every loop. With time 0.5 at normalizedTime 1.6, the trigger is 1.5,
        // and it fires if the previous frame was at or below 1.5.
        int curNormalTime = Mathf.FloorToInt(stateInfo.normalizedTime);
        float remainder = Mathf.Clamp01(stateInfo.normalizedTime - curNormalTime);

        float currentNormalizedTime = curNormalTime + remainder;//当前时间
        float triggerTime = curNormalTime + time;//触发时间

        if (currentNormalizedTime > triggerTime && mPrevNormalizedTime <= triggerTime)
        {
            if (IsEventEnabled())
            {
                OnEvent(animator, stateInfo, layerIndex);
            }
            mTriggered = true;
        }
        mPrevNormalizedTime = currentNormalizedTime;
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    private void OnEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        for (int i = 0; i < mEvents.Length; i++)
        {
            mEvents[i].OnTrigger(state);
        }
    }

    /// <summary>
    /// 时间片段
    /// </summary>
    protected virtual bool IsEventEnabled()
    {
        return !once || !mTriggered;
    }
}
