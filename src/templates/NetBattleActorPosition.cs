/*
 * Sends local movement to the server and applies movement notices from it, converting positions
 * and durations between local and network units with Util on each side. Move notices re-target a
 * remote actor's motion, and enforced position notices place any known actor directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using NetIOLayer;

public class NetBattleActorPosition
{
    public static void SendCF_PVP_SyncActorMove_Cmd(int globalID, Vector3 from, Vector3 to, float duration)
    {
        NetIOLayer.CF_PVP_SyncActorMove_Cmd cmd = NetIOLayer.CF_PVP_SyncActorMove_Cmd.AllocateMessage();
        cmd.data.actor_id = globalID;
        cmd.data.begin_pos = Util.LocalToNet(from);
        cmd.data.end_pos = Util.LocalToNet(to);
        cmd.data.time_cost = Util.LocalToNet(duration);
        Net.Get().Send(cmd);
    }

    public static bool OnFC_PVP_SyncActorMove_Msg(NetIOLayer.FC_PVP_SyncActorMove_Msg msg)
    {
        int id = msg.data.actor_id;
        Vector3 from = Util.NetToLocal(msg.data.begin_pos);
        Vector3 to = Util.NetToLocal(msg.data.end_pos);
        float duration = Util.NetToLocal(msg.data.time_cost);
        if (SingletonObject<ActorMgr>.Get() != null)
        {
            Actor actor = SingletonObject<ActorMgr>.Get().FindActor(id);
            // The local actor and dead actors ignore move notices. For the others, the current
            // move is stopped before a move toward end_pos over the given duration is pushed; the
            // begin position is not applied.
            if (actor != null && actor.isSelf != true && !actor.isDied)
            {
                actor.motion.StopMove();
                actor.PushMoveCmd(to, duration);
            }
        }
        return false;
    }

    public static bool OnFC_PVP_EnforceSetActorPosition_Msg(NetIOLayer.FC_PVP_EnforceSetActorPosition_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
        if (actor != null)
        {
            actor.motion.SetPos(Util.NetToLocal(msg.data.position));
        }
        return false;
    }
}
