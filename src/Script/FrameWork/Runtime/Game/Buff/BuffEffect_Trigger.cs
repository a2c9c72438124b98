/*
 * Enter and Leave do nothing here, so this effect behaves like the base class.
 */
using UnityEngine;

public class BuffEffect_Trigger : BuffEffect
{
    Coroutine mCo;
    public override void Enter()
    {
    }

    public override void Leave()
    {
    }
}
