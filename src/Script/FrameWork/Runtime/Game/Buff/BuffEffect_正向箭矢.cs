/*
 * Turns the actor's double center shooter mode on at Enter and off at Leave, doing nothing without
 * an actor.
 */
using UnityEngine;

public class BuffEffect_正向箭矢 : BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            actor.SetWeaponDoubleCenterShooter(true);
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.SetWeaponDoubleCenterShooter(false);
        }
    }
}
