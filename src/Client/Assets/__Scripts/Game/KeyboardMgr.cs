/*
 * Debug helpers for the GM command mode. Update reacts only while
 * Constant.clientSetting.gmCmdEnabled is true: F2 opens the GM command window, and holding Left
 * Alt with keypad 1 and 9 requests PVP debug info. The other methods fill windows with fixed test
 * data and show them. These cover the battle success and failure screens, the item-obtain list, an
 * NPC shop and buff selection; one adds a buff to the local actor.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyboardMgr : SingletonObject<KeyboardMgr>
{
    void Update ()
    {
        if(Constant.clientSetting.gmCmdEnabled)
        {
            // GetKeyUp is true only on the frame of release, so each press of F2 opens the window
            // once.
            if (Input.GetKeyUp(KeyCode.F2))
            {
                UIInterface.ShowWindow(EWindow.UIGMCmdWindow);
            }

            // GetKey stays true on every frame the key is held, so the request is sent once per
            // frame for as long as all three keys stay down.
            if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.Keypad1) && Input.GetKey(KeyCode.Keypad9))
            {
                Net.Get().SendCF_PVP_PullCopyMapDebugInfo_Cmd();
            }
        }
    }

    void OnShowLogWindow()
    {
        UI.Get().ShowWindowAsync<UILogWindow>();
    }

    /// <summary>
    /// Toggles the debug window: it is hidden if visible, otherwise shown. Nothing happens if the
    /// window cannot be obtained.
    /// </summary>
    async void OnShowDebugWindow()
    {
        UIDebugWindow tmpWindow = await UI.Get().GetWindowAsync<UIDebugWindow>();

        if (tmpWindow != null)
        {
            if (tmpWindow.IsVisible())
            {
                tmpWindow.Hide();
            }
            else
            {
                tmpWindow.Show();
            }
        }
    }

    async void OnShowFinalSuccessWindow()
    {
        // Removes any existing instance before fetching, so the test data is written into the
        // instance GetWindowAsync returns after the removal.
        UI.Get().RemoveWindow<UIBattleFinalSuccessWindow>();
        UIBattleFinalSuccessWindow tmpWindow = await UI.Get().GetWindowAsync<UIBattleFinalSuccessWindow>();

        if (tmpWindow != null)
        {
            tmpWindow.ClearContent();
            tmpWindow.SetMultiPlayer(true);
            UIBattleFinalContentTeam contentTeam = tmpWindow.contentTeam;
            if (contentTeam != null)
            {
                tmpWindow.contentTeam = contentTeam;
                // Each team row gets a random value from 50 to 499, since the int overload of
                // Random.Range excludes its upper bound.
                contentTeam.AddItem(0, "tester_a", Random.Range(50, 500), 100);
                contentTeam.AddItem(0, "tester_b", Random.Range(50, 500), 100);
                contentTeam.AddItem(0, "tester_c", Random.Range(50, 500), 100);
            }

            UIBattleFinalContentSuccess contentSuccess= tmpWindow.contentSuccess;
            if (contentSuccess != null)
            {
                contentSuccess.ClearBuff();
                contentSuccess.tableItem.Clear();
                contentSuccess.tableLevelItem.Clear();

                // Holds 28 entries made from three ids, a seven-entry pattern repeated four times.
                // This fills the buff list with many entries, each added with a count of 1.
                List<int> fakeBuff = new List<int>()
                {
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                };
                foreach(int buffId in fakeBuff)
                {
                    contentSuccess.AddBuff(buffId, 1);
                }

                contentSuccess.AddLevelItem(1101, 1);
                contentSuccess.AddLevelItem(1102, 2);
                contentSuccess.AddLevelItem(1103, 3);

                contentSuccess.AddItem(1101, 1);
                contentSuccess.AddItem(1102, 2);
                contentSuccess.AddItem(1103, 3);
            }
            tmpWindow.front.SetProperty(30);
            tmpWindow.Show();
        }
    }

    async void OnShowFinalFailedWindow()
    {
        var win = UI.Get();
        win.RemoveWindow<UIBattleFinalFailedWindow>();
        UIBattleFinalFailedWindow tmpWindow = await win.GetWindowAsync<UIBattleFinalFailedWindow>();

        if (tmpWindow != null)
        {
            UIBattleFinalContentFailed contentFailed = tmpWindow.content;
            if (contentFailed != null)
            {
                contentFailed.ClearBuff();
                contentFailed.tableItem.Clear();

                // Same 28-entry pattern as the success window, so both screens are filled the same
                // way.
                List<int> fakeBuff = new List<int>()
                {
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                    10001,
                    10002,
                    10003,
                    10001,
                    10002,
                    10003,
                    10001,
                };
                foreach (int buffId in fakeBuff)
                {
                    contentFailed.AddBuff(buffId, 1);
                }

                contentFailed.AddItem(1101, 1);
                contentFailed.AddItem(1102, 2);
                contentFailed.AddItem(1103, 3);
            }

            tmpWindow.front.SetProperty(100, 1, 0, new List<NetIOLayer.HurtSourceUnit>(), false);
            tmpWindow.Show();
        }
    }

    async void OnShowObtainItemList()
    {
        // The window's functions are called by name through CallFunc, so these strings must match
        // the function names that UIItemObtainWindow exposes.
        UIWindow tmpWindow = await UI.Get().GetWindowAsync(EWindow.UIItemObtainWindow);
        if(tmpWindow != null)
        {
            tmpWindow.CallFunc("Clear");
            tmpWindow.CallFunc("AddItem", 0, 10, NetIOLayer.EObtainItemType.Invalid);
            tmpWindow.CallFunc("AddItem", 1, 10, NetIOLayer.EObtainItemType.Invalid);
            tmpWindow.Show();
        }
    }

    void OnAddBuff(int id)
    {
        // selfActor is dereferenced directly, so this works only once a local actor exists.
        ActorMgr.Get().selfActor.nodeBuffList.AddBuff(null, id, 1, 999, EActorSkill.Skill0);
    }

    async void ShowNPCShopWindow()
    {
        // Builds two shop grids. The first offers item 1 x1 for 1000000000 of item 0, with
        // grid_state 1. The second offers item 1 x0 for 10 of item 0, with grid_state -1. Both are
        // passed to the shop window through CallFunc.
        NetIOLayer.ItemUnit itemGoods = new NetIOLayer.ItemUnit();
        itemGoods.item_id   = 1;
        itemGoods.item_num  = 1;

        NetIOLayer.ItemUnit priceGoods1 = new NetIOLayer.ItemUnit();
        priceGoods1.item_id = 0;
        priceGoods1.item_num = 1000000000;

        NetIOLayer.NPCSellItemGrid gridOne = new NetIOLayer.NPCSellItemGrid();
        gridOne.item_goods = itemGoods;
        gridOne.grid_state = 1;
        gridOne.item_price = priceGoods1;

        NetIOLayer.ItemUnit itemGoods1 = new NetIOLayer.ItemUnit();
        itemGoods1.item_id = 1;
        itemGoods1.item_num = 0;

        NetIOLayer.ItemUnit priceGoods2 = new NetIOLayer.ItemUnit();
        priceGoods2.item_id = 0;
        priceGoods2.item_num = 10;

        NetIOLayer.NPCSellItemGrid gridTwo = new NetIOLayer.NPCSellItemGrid();
        gridTwo.item_goods = itemGoods1;
        gridTwo.grid_state = -1;
        gridTwo.item_price = priceGoods2;

        NetIOLayer.NPCSellItemList sellList = new NetIOLayer.NPCSellItemList();
        sellList.npc_type = 0;
        sellList.item_list.Add(gridOne);
        sellList.item_list.Add(gridTwo);

        // The list is handed over only if ShowWindowAsync returns a window.
        UIWindow shopWin = await UI.Get().ShowWindowAsync(EWindow.UIBattleNPCShopWindow);
        if (shopWin != null)
        {
            shopWin.CallFunc("OnItemListChanged", sellList);
        }
    }

    void ShowSelectBuff()
    {
        UIInterface.ShowUIBattleSelectBuffWindow(new List<int>() { 10001, 10002, 10003 });
    }
}
