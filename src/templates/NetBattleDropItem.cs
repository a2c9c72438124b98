/*
 * Handles dropped items on the ground. A summary notice makes the dropping actor spawn its items
 * and hit effects for the owner, a fly notice schedules collection, and a clear notice removes all
 * drops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using NetIOLayer;

public class NetBattleDropItem
{
    public static bool OnFC_PVP_NoticeGroundItemSummary_Msg(NetIOLayer.FC_PVP_NoticeGroundItemSummary_Msg msg)
    {
        Actor dropActor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.drop_actor_id);
        Actor owner = SingletonObject<ActorMgr>.Get().FindActor(msg.data.owner_actor_id);
        // Both actors must be known locally; if either is missing, the summary is ignored.
        if (dropActor != null && owner != null)
        {
            dropActor.DropItems(owner, msg.data.drop_summary);
            dropActor.DropHitEffectList(owner);
        }
        return false;
    }

    public static bool OnFC_PVP_GroundItemFlyToActor_Cmd(NetIOLayer.FC_PVP_GroundItemFlyToActor_Cmd msg)
    {
        if (SingletonObject<SceneObjectMgr>.Get() != null)
        {
            // Collection starts after a 2.5 second delay.
            SingletonObject<SceneObjectMgr>.Get().DelayCollectDropItems(2.5f);
        }
        return false;
    }

    public static bool OnFC_PVP_ClearGroundItemList_Msg(NetIOLayer.FC_PVP_ClearGroundItemList_Msg msg)
    {
        if (SingletonObject<SceneObjectMgr>.Get() != null)
        {
            SingletonObject<SceneObjectMgr>.Get().ClearAllDropItem();
        }
        return false;
    }
}
