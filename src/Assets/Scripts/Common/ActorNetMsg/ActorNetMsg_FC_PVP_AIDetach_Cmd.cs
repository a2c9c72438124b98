/*
 * Applies an AI detach command by removing the actor's move controller.
 */
using NetIOLayer;
using UnityEngine;

public class ActorNetMsg_FC_PVP_AIDetach_Cmd : ActorNetMsg
{
    public FC_PVP_AIDetach_Cmd msg;

    public override void Do(Actor actor)
    {
        actor.RemoveMoveController();
    }
}
