/*
 * Turns the actor's side shooter weapon mode on at Enter and off at Leave, doing nothing without
 * an actor.
 */
using UnityEngine;

public class BuffEffect_侧向箭矢 : BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            actor.SetWeaponSideShooter(true);
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.SetWeaponSideShooter(false);
        }
    }
}
