/*
 * Removes the buff with the given id from the target actor's buff list.
 */
using NetIOLayer;

public class ActorNetMsg_FC_PVP_RemoveBuffInst_Msg : ActorNetMsg
{
    public FC_PVP_RemoveBuffInst_Msg msg;

    public override void Do(Actor actor)
    {
        actor.nodeBuffList.RemoveBuff(msg.data.buff_id);
    }
}
