/*
 * Fires every BulletEvent under this object when the condition chosen by eventType is met: a fixed
 * delay, a fraction of the bullet's life, a repeating timer, or the bullet dropping to a height.
 * BulletReady resets the state and schedules the first time, and the one-shot types then fire
 * once.
 */
using UnityEngine;

public class BulletEventTimeLine : BulletComponent
{
    public enum EEventType
    {        
        TimeLinear,
        TimeNormalized,
        Timer,
        BulletCreate,
        BulletDestroy,
        BulletLand,
        BulletCollideWall,
        BulletNearGround,
    }

    public EEventType eventType;
    public float timeValue;

    /// <summary>
    /// Zero means no time is scheduled.
    /// </summary>
    float mTriggerTime = 0;
    BulletEvent[] mEvents;
    bool mTriggered;

    
    void Awake()
    {
        // Collected once, so events added later are never triggered.
        mEvents = GetComponentsInChildren<BulletEvent>();        
    }

    public override void BulletReady(Bullet _bullet)
    {
        base.BulletReady(_bullet);
        mTriggered = false;
        ResetTime();
    }

    void Update()
    {
        if (mTriggered)
            return;

        if(eventType == EEventType.TimeLinear || eventType == EEventType.TimeNormalized || eventType == EEventType.Timer)
        {   
            if(mTriggerTime > 0 && Time.time >= mTriggerTime)
            {
                TriggerEvents();
                if (eventType == EEventType.Timer)
                {
                    // Timer re-arms itself for another period instead of staying triggered.
                    mTriggered = false;
                    ResetTime();
                }
                else
                {
                    mTriggerTime = 0;
                }                
            }
        }        
        else if(eventType == EEventType.BulletNearGround)
        {
            // Here timeValue holds a height; the first check at or below it fires, and mTriggered
            // then stops any repeat.
            if(mBullet.transform.position.y <= timeValue)
            {
                TriggerEvents();
            }
        }
    }

    void ResetTime()
    {        
        if (eventType == EEventType.TimeLinear)
        {
            mTriggerTime = Time.time + timeValue;
        }
        else if (eventType == EEventType.TimeNormalized)
        {
            // Example: timeValue 0.5 with life 4 fires 2 seconds after ready.
            mTriggerTime = Time.time + timeValue * mBullet.life;
        }
        else if (eventType == EEventType.Timer)
        {
            mTriggerTime = Time.time + timeValue;
        }
    }

    public void TriggerEvents()
    {
        mTriggered = true;
        foreach (BulletEvent ev in mEvents)
        {
            ev.OnTrigger();
        }
    }
}
