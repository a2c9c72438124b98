/*
 * Adds the buff with its layer, its converted remaining time and its source skill; the raiser is
 * looked up by id in ActorMgr.
 */
using NetIOLayer;

public class ActorNetMsg_FC_PVP_AddBuffInst_Msg : ActorNetMsg
{
    public FC_PVP_AddBuffInst_Msg msg;

    public override void Do(Actor actor)
    {
        Actor actor2 = SingletonObject<ActorMgr>.Get().FindActor(msg.data.raiser_actor_id);
        actor.nodeBuffList.AddBuff(actor2, msg.data.buff_id, msg.data.layer, Util.NetToLocal(msg.data.left_ms), (EActorSkill)msg.data.source_skill_index);
        // Reloads the buff icon when the buff added to the self actor is the one previously
        // selected.
        if (actor.isSelf && actor.nodeBuffList.prevSelectedBuffID == msg.data.buff_id)
        {
            actor.nodeUI.LoadBuffIcon(actor.nodeBuffList.prevSelectedBuffID);
        }
    }
}
