/*
 * Creates payment orders and polls their state. A created order is added to DataCenterPayment and
 * shown in the pay order window. A poll reply removes the order once the server reports anything
 * other than waiting.
 */
using NetIOLayer;
using System;
using UnityEngine;

public class NetHallPayOrder
{
    static public void SendCG_Pay_PollOrder_Cmd(string orderID)
    {
        CG_Pay_PollOrder_Cmd msgCG = new CG_Pay_PollOrder_Cmd();
        msgCG.data.game_order_id = orderID;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
        Debug.Log("SendCG_Pay_PollOrder_Cmd");
    }
    static public bool OnGC_Pay_PollOrder_Msg(GC_Pay_PollOrder_Msg msg)
    {
        // Any code other than PayOrderWaiting ends the order: it is removed locally if still
        // known, and the window is told through OnRollOrder. A waiting reply changes nothing.
        if (EResponseCode.PayOrderWaiting != msg.data.response_code)
        {
            DataPayOrder order = SingletonObject<DataCenterPayment>.Get().FindOrder(msg.data.game_order_id);
            if (order != null)
            {
                SingletonObject<DataCenterPayment>.Get().RemoveOrder(order);
            }
            UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIPayOrderWindow);
            if(win != null)
            {
                win.CallFunc("OnRollOrder", msg.data.game_order_id);
            }
        }
        return false;
    }

    static public void SendCG_Pay_CreateOrder_Cmd(int goods_id, EPayType type)
    {
        CG_Pay_CreateOrder_Cmd msgCG = new CG_Pay_CreateOrder_Cmd();
        msgCG.data.goods_id = goods_id;
        msgCG.data.pay_type = type;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    /// <summary>
    /// This handler is async void, so nothing awaits it. The order is stored before the window is
    /// awaited, so it is kept even if no window is returned.
    /// </summary>
    static public async void OnGC_Pay_CreateOrder_Msg(GC_Pay_CreateOrder_Msg msg)
    {
        if(EResponseCode.Success == msg.data.response_code)
        {
            DataPayOrder order = SingletonObject<DataCenterPayment>.Get().AddOrder(msg.data.goods_id, msg.data.game_order_id, msg.data.pay_type, msg.data.paycenter_return_data);
            UIWindow win = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIPayOrderWindow);
            if(win != null)
            {
                win.CallFunc("SetProperty", order);
                win.Show();
            }
        }
        else
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
        }
    }
}
