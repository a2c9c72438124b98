/*
 * Sets the actor's max HP and clamps current HP down to it, e.g. current 120 with a new max of 100
 * becomes 100.
 */
using NetIOLayer;

public class ActorNetMsg_FC_PVP_ActorMaxHP_Msg : ActorNetMsg
{
    public FC_PVP_ActorMaxHP_Msg msg;

    public override void Do(Actor actor)
    {
        if (actor != null)
        {
            actor.maxHP.value = msg.data.max_hp;
            if (actor.curHP.value > msg.data.max_hp)
            {
                actor.curHP.value = msg.data.max_hp;
            }
        }
    }
}
