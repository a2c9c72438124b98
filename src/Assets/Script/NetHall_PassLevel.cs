/*
 * Rebuilds the list of passed maps from server bitsets, then refreshes the hall UI and may open
 * the level select window. The handler decodes the bitsets right away and starts a coroutine on
 * the NetObject singleton. That coroutine waits for the main window and for other popups to close
 * before opening level select.
 */
using NetIOLayer;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetHallPassMapList
{
    static public void SendCG_PullPassMapList_Cmd()
    {
        CG_PullPassMapList_Cmd msgCG = new CG_PullPassMapList_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }

    static public bool OnGC_NoticeMapArchiveList_Msg(GC_NoticeMapArchiveList_Msg msg)
    {
        SingletonObject<DataCenterLevel>.Get().SetMapArchiveList(msg.data);
        return true;
    }

    static public bool OnGC_NoticePassMapList_Msg(GC_NoticePassMapList_Msg msg)
    {
        // The list is replaced, not merged, so maps missing from this message are dropped.
        SingletonObject<DataCenterLevel>.Get().passLevelList = new List<int>();
        foreach (IntKeyValuePair kvp in msg.data.data)
        {
            // Each entry covers 32 maps: key is the block index, and bit i of value marks map
            // key*32+i. For example, key 2 with bit 5 set gives map 69.
            int startPos = kvp.key;
            for (int i = 0; i < 32; ++i)
            {
                if (ProtocolHelper.Int32TestBit(kvp.value, i))
                {
                    int mapID = startPos * 32 + i;
                    SingletonObject<DataCenterLevel>.Get().passLevelList.Add(mapID);
                }
            }
        }
        SingletonObject<NetObject>.Get().StartCoroutine(CoOnGC_NoticePassMapList_Msg());
        return false;
    }
    static IEnumerator CoOnGC_NoticePassMapList_Msg()
    {
        AsyncGetWindow mainWindow = SingletonObject<UI>.Get().GetWindowCo(EWindow.UIMainWindow);
        // Yielding the AsyncGetWindow waits until the window request finishes, but win may still
        // be null.
        yield return mainWindow;
        if (null != mainWindow.win)
        {
            mainWindow.win.CallFunc("UpdateCurLevelName");
        }
        yield return new WaitForSeconds(1.0f);
        if (SingletonObject<DataCenterBattle>.Get().showSelectLevelWindow)//自己点主界面战斗图标，进战斗选关界面
        {
            // This check passes when no GuideMgr exists or when it is not guiding.
            if (!SingletonObject<GuideMgr>.Get() || !SingletonObject<GuideMgr>.Get().IsGuiding())//引导中由引导自身接口逻辑控制开启战斗选关界面
            {
                // The level-up, daily sign and item obtain windows are waited out in turn, with
                // short pauses between them, so level select opens after all of them.
                yield return SingletonObject<UI>.Get().WaitWindowHide<UIBattlePlayerLevelUpWindow>();
                yield return new WaitForSeconds(0.1f);
                yield return SingletonObject<UI>.Get().WaitWindowHide(EWindow.UIMainDailySignWindow);
                yield return new WaitForSeconds(0.1f);
                yield return SingletonObject<UI>.Get().WaitWindowHide(EWindow.UIItemObtainWindow);

                bool isAvoidLevelPopUp = SingletonObject<DataCenterPlayerInfo>.Get().GetIsAvoidLevelWindowPopUp();
                UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleLevelSelectWindow);
                // Level select is shown only when the avoid-popup flag is off and the window is
                // not already visible.
                if (!isAvoidLevelPopUp)
                {
                    if (!(win != null && win.IsVisible()))
                        UIInterface.ShowWindow(EWindow.UIBattleLevelSelectWindow);
                }
            }
        }
    }
}
