/*
 * Batches summon requests for the PVP server. CallActor queues a skin id with an optional slot
 * transform. While actor.IsHitSender() returns true, LateUpdate turns the whole queue into one
 * SendCF_PVP_SummonMonster_Cmd and clears it; otherwise the requests wait in the queue.
 */
using System.Collections.Generic;
using NetIOLayer;
using UnityEngine;

public class ActorNodeReleaseMonster : ActorSubNode
{
    private List<ConfigCallActor> mCallActorList = new List<ConfigCallActor>();

    void LateUpdate()
    {
        if (actor.IsHitSender() && mCallActorList.Count > 0)
        {
            var list = new List<PVPSummonMonsterUnit>();
            foreach (var p in mCallActorList)
            {
                var info = new PVPSummonMonsterUnit();
                info.skin_id = p.skinID;
                // The position is read at send time: the slot's current world position, or the
                // actor's when no slot was given, converted by Util.LocalToNet.
                info.position = Util.LocalToNet((p.slot != null) ? p.slot.position : actor.GetPos());
                list.Add(info);
            }
            Net.Get().SendCF_PVP_SummonMonster_Cmd(actor.GetGlobalID(), list);

            mCallActorList.Clear();
        }
    }

    public void CallActor(int skinID, Transform slot)
    {
        var callActor = new ConfigCallActor();
        callActor.skinID = skinID;
        callActor.slot = slot;
        mCallActorList.Add(callActor);
    }
}
