/*
 * Keeps the client item store in step with the server. A pulled list arrives in pages, a
 * single-item update overwrites one entry, and an obtain popup fills and shows the item obtain
 * window.
 */
using NetIOLayer;
using System;
using UnityEngine;

public class NetHallItemList
{
    static public void SendCG_PullItemList_Cmd()
    {
        CG_PullItemList_Cmd msgCG = new CG_PullItemList_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }

    static public bool OnGC_NoticeItemList_Msg(GC_NoticeItemList_Msg msg)
    {
        // Page 0 clears the store, so a full list starts fresh and later pages only add to it. A
        // page other than 0 never clears the store.
        if (0 == msg.data.page_index)
        {
            SingletonObject<DataCenterItem>.Get().Clear();
        }
        foreach (ItemUnit item in msg.data.data_array)
        {
            SingletonObject<DataCenterItem>.Get().SetItem(item.item_id, item.item_num, item.expired_time);
        }
        return false;
    }

    public static bool OnGC_NoticeItemUnit_Msg(GC_NoticeItemUnit_Msg msg)
    {
	    SingletonObject<DataCenterItem>.Get().SetItem(msg.data.item_id, msg.data.item_num, msg.data.expired_time);
        return false;
    }
    //=====================================================
    static public async void OnGC_PopupObtainItemList_Msg(GC_PopupObtainItemList_Msg msg)
    {
        // The handler is async void, so callers get no task to wait on, and the window is filled
        // only after the await completes.
        UIWindow win = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIItemObtainWindow);
        if (win != null)
        {
            // Entries from an earlier popup are cleared before this message's grids are added.
            win.CallFunc("Clear");
            foreach (NetIOLayer.ObtainItemGrid grid in msg.data.data_array)
            {
                win.CallFunc("AddItem", grid.item_id, grid.item_num, grid.obtain_item_type);
            }
            win.Show();
        }
    }

}
