/*
 * A weapon mounted on an actor's weapon slot that forwards attack and stop to its shooter
 * children. Bind subscribes to the actor's weapon manager states, so toggling double-center or
 * side shooting changes which shooters are active. Attack reaches only active shooters. Unbind
 * removes those subscriptions before the object is destroyed.
 */
using UnityEngine;

public class Weapon : ActorSubNode
{
    public WeaponShooter centerShooter;

    public WeaponShooter[] doubleCenterShooters;

    public WeaponShooter[] sideShooters;

    WeaponShooter[] mShooters;

    int mPriority;
    public int priority
    {
        get { return mPriority; }
    }

    void Awake()
    {
        // Includes inactive children so that hidden double-center and side shooters are
        // initialized too.
        mShooters = gameObject.GetComponentsInChildren<WeaponShooter>(true);        
        for(int i = 0; i < mShooters.Length; i++)
        {
            mShooters[i].Init(this);
        }
    }

    public void Bind(Actor owner, string _name, int priority)
    {        
        mActor = owner;
        mPriority = priority;

        name = _name;
        transform.parent = actor.nodeModel.GetSlot(EActorSlot.Weapon);
        // Resets the local transform so the weapon sits exactly on the slot.
        MonoExtension.Reset(transform);

        mActor.nodeWeaponMgr.weaponStateDoubleCenter.AddCB(OnWeaponStateChangedDoubleCenter);
        mActor.nodeWeaponMgr.weaponStateSideShooter.AddCB(OnWeaponStateChangedSideShooter);
    }

    public void Unbind()
    {        
        mActor.nodeWeaponMgr.weaponStateDoubleCenter.RemoveCB(OnWeaponStateChangedDoubleCenter);
        mActor.nodeWeaponMgr.weaponStateSideShooter.RemoveCB(OnWeaponStateChangedSideShooter);

        ResLoader.DestroyObject(gameObject);
    }

    void OnWeaponStateChangedDoubleCenter(bool prev, bool cur)
    {
        SetDoubleCenterShooterVisible(cur);
    }

    void OnWeaponStateChangedSideShooter(bool prev, bool cur)
    {
        SetSideShooterVisible(cur);
    }

    public void Attack(EActorState state)
    {
        foreach (WeaponShooter shooter in mShooters)
        {
            // Hidden shooters stay silent, which is how the visibility state controls firing.
            if (shooter.gameObject.activeSelf)
            {
                shooter.Attack(state);
            }
        }
    }

    public void Stop()
    {
        foreach (WeaponShooter shooter in mShooters)
        {
            shooter.Stop();
        }
    }

    public void SetSideShooterVisible(bool f)
    {
        foreach(WeaponShooter shooter in sideShooters)
        {
            shooter.gameObject.SetActive(f);
        }
    }

    public void SetDoubleCenterShooterVisible(bool f)
    {        
        // The single center shooter and the double-center set are mutually exclusive.
        centerShooter.gameObject.SetActive(!f);

        foreach (WeaponShooter shooter in doubleCenterShooters)
        {
            shooter.gameObject.SetActive(f);
        }
    }

    public bool IsTargetAttackable(Actor target)
    {
        Vector3 mPos = centerShooter.transform.position;
        // The target is moved to the shooter's height, so the wall test is a horizontal line.
        Vector3 tPos = new Vector3(target.GetPos().x, mPos.y, target.GetPos().z);

        return !UtilPhy.IsCollideWall(mPos, tPos);
    }
}
