/*
 * Sends touches on transfer ports and builds transport doors from server broadcasts. The port
 * broadcast stops the player's own AI, spawns one door prefab per listed port, collects drop items
 * and starts the battle window's transport clock. The save-and-exit broadcast spawns a single
 * progress-saving door at the given point.
 */
using System.Xml.Serialization;
using UnityEngine;
using DG.Tweening;

using NetIOLayer;
using Google.Protobuf;


public class NetBattleTransferPort
{
    // 触碰传送门
    public static void SendCF_PVP_ActorTouchTransferPort_Msg(int id)
    {
        CF_PVP_ActorTouchTransferPort_Msg msg = new CF_PVP_ActorTouchTransferPort_Msg();
        msg.data = id;
        Net.Get().Send(msg);
    }

    // 广播传送门数据
    public static async void OnFC_PVP_NoticeTransferPortInfo_Msg(FC_PVP_NoticeTransferPortInfo_Msg msg)
    {
        SingletonObject<ActorMgr>.Get().StopSelfAI();

        foreach (PVPTransferPort data in msg.data.transfer_port_list)
        {
            // Doors are loaded one after another, each awaited before the next, and a failed load
            // skips only that port. Since the method is async void, the drop collection and clock
            // run after the caller has already returned.
            SceneTriggerTransportDoor trans = await ResLoader.LoadFromAllAsync<SceneTriggerTransportDoor>("Prefabs", "TransportDoor", ResLoader.DefaultSlot());
            if (trans != null)
                trans.SetProperty(data.port_id, data.target_part_id, Util.NetToLocal(data.pos));
        }
        if (null != SingletonObject<SceneObjectMgr>.Get())
            SingletonObject<SceneObjectMgr>.Get().CollectDropItems();

        // The clock starts only after every door load has finished.
        UIBattleWindow win = SingletonObject<UI>.Get().FindWindow<UIBattleWindow>();
        if (win != null)
            win.ShowTransportClock(msg.data.left_seconds);
    }

    // 广播存档传送门数据
    public static async void OnFC_PVP_NoticeSaveAndExitPoint_Msg(FC_PVP_NoticeSaveAndExitPoint_Msg msg)
    {
        SceneTriggerTransportDoorSaveProgress trans = await ResLoader.LoadFromAllAsync<SceneTriggerTransportDoorSaveProgress>("Prefabs", "TransportDoorSaveProgress", ResLoader.DefaultSlot());
        if (trans != null)
        {
            // The message carries bare x and y values, so they are copied into a Position in order
            // to reuse Util.NetToLocal.
            Position po = new Position();
            po.x = msg.data.x;
            po.y = msg.data.y;
            trans.SetProperty(Util.NetToLocal(po));
        }
    }
}
