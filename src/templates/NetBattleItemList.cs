/*
 * Mirrors the battle item inventory from the server. A full list clears all items and sets each
 * one with 0 passed as the expiry time, while a single-unit notice sets one item with its expiry.
 * Both then resync the battle window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using NetIOLayer;

public class NetBattleItemList
{
    public static bool OnFC_PVP_NoticeFullItemList_Msg(NetIOLayer.FC_PVP_NoticeFullItemList_Msg msg)
    {
        SingletonObject<DataCenterItem>.Get().Clear();
        foreach (var item in msg.data.data)
        {
            SingletonObject<DataCenterItem>.Get().SetItem(item.key, item.value, 0);
        }
        UIInterface.UIBattleWindow_Sync();
        return false;
    }

    public static bool OnFC_PVP_NoticeItemUnit_Msg(NetIOLayer.FC_PVP_NoticeItemUnit_Msg msg)
    {
        SingletonObject<DataCenterItem>.Get().SetItem(msg.data.item_id, msg.data.item_num, msg.data.expired_time);
        UIInterface.UIBattleWindow_Sync();
        return false;
    }
}
