/*
 * Applies an AI attach command by giving the actor a move controller.
 */
using NetIOLayer;

public class ActorNetMsg_FC_PVP_AIAttach_Cmd : ActorNetMsg
{
    public FC_PVP_AIAttach_Cmd msg;

    public override void Do(Actor actor)
    {
        actor.AddMoveController();
    }
}
