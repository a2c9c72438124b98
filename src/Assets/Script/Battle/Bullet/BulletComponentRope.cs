/*
 * Animates a rope bullet in three timed phases run from LateUpdate: it extends toward a target
 * point at a fixed speed, holds for waitTime, then retracts. Each frame the bones are spread along
 * the line from the bullet to the rope's current end. BulletReady starts the cycle and registers
 * the rope with the owner, and OnDisable undoes that registration and releases any actor that
 * SetTarget attached.
 */
using UnityEngine;

public class BulletComponentRope : BulletComponent
{
    public float speed = 10;
    public float waitTime = 1;
    public Transform[] bones;
    public GameObject endEffect;

    float mCurTime = 0;
    float mMaxTime = 0;
    Actor mHittedActor = null;
    Vector3 mTargetPos;
    Actor mTargetActor;
    EState mState = EState.Go;

    void LateUpdate()
    {        
        if (mState == EState.Go)
        {
            if (mCurTime <= mMaxTime)
            {
                mCurTime += Time.deltaTime;
                float w = mCurTime / mMaxTime;
                UpdateRopeNodesWithTargetPos(w);

                if (mCurTime >= mMaxTime)
                {
                    EnterWaitState();
                }
            }
        }
        else if (mState == EState.Wait)
        {
            if (mCurTime <= mMaxTime)
            {
                mCurTime += Time.deltaTime;
                if (mCurTime >= mMaxTime)
                {
                    mState = EState.Back;
                    mCurTime = 0;
                    // Retraction time uses the distance to mTargetPos, which SetTarget may have
                    // replaced with an actor's position.
                    mMaxTime = GetMaxTime(mTargetPos);                    
                }
                else if(mHittedActor != null)
                {
                    // While waiting, the rope end follows the actor it hit.
                    UpdateRopeNodes(mHittedActor.GetPos());
                }
            }
        }
        else
        {
            if (mCurTime <= mMaxTime)
            {
                mCurTime += Time.deltaTime;
                // w falls from 1 to 0, so the end slides back from mTargetPos to the bullet; at
                // half the time it sits at the midpoint.
                float w = 1 - mCurTime / mMaxTime;
                Vector3 pos = Vector3.Lerp(transform.position, mTargetPos, w);                
                UpdateRopeNodes(pos);

                if(mTargetActor != null)
                {
                    // Only x and z follow the rope end, so the dragged actor keeps its own height.
                    mTargetActor.SetPos(new Vector3(pos.x, mTargetActor.GetPos().y, pos.z));
                }

                if(mCurTime >= mMaxTime)
                {                    
                    mBullet.DestroyEffect();
                }
            }
        }
    }

    public override void BulletReady(Bullet _bullet)
    {
        base.BulletReady(_bullet);
        mTargetPos = mBullet.curSkillParameter.autoPos;
        mState = EState.Go;
        mCurTime = 0;
        mMaxTime = GetMaxTime(mTargetPos);

        mBullet.owner.SetUsingRope(this);
    }

    void OnDisable()
    {
        if(mBullet != null && mBullet.owner != null)
        {
            mBullet.owner.SetUsingRope(null);
        }

        if(mTargetActor != null)
        {
            mTargetActor.SetControlledByRope(null);
        }
    }

    public override void OnHitTarget(Actor target)
    {        
        base.OnHitTarget(target);

        // An actor already held by a rope is not tracked, but the hit still ends the extension.
        if (!target.IsControlledByRope())
        {
            mHittedActor = target;
        }            

        EnterWaitState();
    }

    public void SetTarget(Actor target)
    {
        // OnDisable uses this mark to release the actor when the rope goes away.
        target.SetControlledByRope(this);
        mTargetActor = target;
        mTargetPos = target.GetPos();
    }

    float GetMaxTime(Vector3 targetPos)
    {        
        return Util.VecDis(transform.position, targetPos) / speed;
    }

    void UpdateRopeNodesWithTargetPos(float w)
    {
        Vector3 v = Vector3.Lerp(transform.position, mTargetPos, w);
        UpdateRopeNodes(v);
    }

    void UpdateRopeNodes(Vector3 endPos)
    {                
        for (int i = 0; i < bones.Length; i++)
        {
            // With 4 bones the weights are 0, 0.25, 0.5 and 0.75, so the last bone stops short of
            // endPos.
            float w = (float)i / bones.Length;
            Vector3 v = Vector3.Lerp(transform.position, endPos, w);
            bones[i].transform.position = v;            
        }        
    }

    void EnterWaitState()
    {
        mState = EState.Wait;
        mCurTime = 0;
        // The same timer fields are reused for the wait phase.
        mMaxTime = waitTime;

        if (endEffect != null)
        {
            endEffect.SetActive(true);
        }
    }

    enum EState
    {
        Go,
        Wait,
        Back,
    }    
}
