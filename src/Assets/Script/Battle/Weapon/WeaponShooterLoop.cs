/*
 * Fires continuously while attacking instead of in bursts, one bullet every bulletDeltaTime, and
 * pauses while the actor's base animator layer is in a transition.
 */
using UnityEngine;

public class WeaponShooterLoop : WeaponShooter
{
    bool mIsFiring = false;
    float mDeltaTime;

    EActorState mState;

    public void LateUpdate()
    {
        if (mIsFiring && !weapon.actor.nodeModel.animator.IsInTransition(0))
        {
            mDeltaTime -= Time.deltaTime;
            if (mDeltaTime <= 0)
            {
                mDeltaTime = bulletDeltaTime;
                LoadBullet(mState);
            }
        }
    }

    public override void Attack(EActorState state)
    {
        mState = state;
        mIsFiring = true;
        // Zero makes the first bullet fire on the next LateUpdate.
        mDeltaTime = 0;
    }

    public override void Stop()
    {
        mIsFiring = false;
    }

    public override void OnDisable()
    {
        mIsFiring = false;
    }
}
