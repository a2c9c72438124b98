/*
 * Handles hall account messages: generic response codes, fetching a user token to open a web page,
 * binding a phone number and requesting an SMS code. Each request carries the login user id and
 * auth token from GateHelper. Replies with a non-Success code go to Net.ProcessErrorResponse,
 * while Success replies update DataCenterPlayerInfo and any open windows.
 */
using System.Xml.Serialization;
using UnityEngine;
using NetIOLayer;
using Google.Protobuf;

public class NetHallAccount
{
    public static bool OnGC_NoticeResponseCode_Msg(GC_NoticeResponseCode_Msg msg)
    {
        Net.Get().ProcessErrorResponse(msg.data);
        // The connecting window is hidden after the error is processed, so a failed request does
        // not leave it showing.
        SingletonObject<UI>.Get().HideWindow(EWindow.UINetConnectingWindow);
        return true;
    }

    public static void SendCG_GetUserToken_Cmd()
    {
        CG_GetUserToken_Cmd msg = new CG_GetUserToken_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    public static bool OnGC_GetUserToken_Msg(GC_GetUserToken_Msg msg)
    {
        if (msg.data.response_code != EResponseCode.Success)
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
            // On failure, no web page is opened.
            return true;
        }

        string url = SingletonObject<DataCenterServer>.Get().GetURL("YXLRSaftyURL");
        // The user id and the token from the reply are appended as query parameters to the URL
        // stored under YXLRSaftyURL.
        url += "?userId=" + GateHelper.GetUserId() + "&userToken=" + msg.data.user_token;
        SingletonObject<UI>.Get().ShowWebBrowser("", url);

        return true;
    }

    public static void SendCG_BindPhoneNumber_Cmd(string phoneNumber, string verifyCode, string realName, string idCardNumber)
    {
        CG_BindPhoneNumber_Cmd msg = new CG_BindPhoneNumber_Cmd();
        msg.data.bind_phone_number = phoneNumber;
        msg.data.verify_code = verifyCode;
        msg.data.real_name = realName;
        msg.data.id_card_number = idCardNumber;
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    public static bool OnGC_BindPhoneNumber_Msg(GC_BindPhoneNumber_Msg msg)
    {
        if (msg.data.response_code == EResponseCode.Success)
        {
            UIInterface.ShowMsgSuccess("绑定成功");

            // Player info is filled from the reply's fields, not from the values the request sent.
            SingletonObject<DataCenterPlayerInfo>.Get().bindPhoneNumber.value = msg.data.bind_phone_number;
            SingletonObject<DataCenterPlayerInfo>.Get().idCardNumber.value = msg.data.id_card_number;
            SingletonObject<DataCenterPlayerInfo>.Get().realName.value = msg.data.real_name;

            // Both window lookups allow for the window not being open.
            UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainWindow);
            if (win != null)
            {
                win.CallFunc("HideBindPhoneBtn");
            }
            
            UIWindow win2 = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainBindPhoneWindow);
            if (win2 != null)
            {
                win2.Hide();
            }
        }
        else
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
        }

        return true;
    }

    public static void SendCG_SendSMS_Cmd(string phoneNumber, ESMSType type)
    {
        CG_SendSMS_Cmd msg = new CG_SendSMS_Cmd();
        msg.data.phone_number = phoneNumber;
        msg.data.sms_type = type;
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    public static bool OnGC_SendSMS_Msg(GC_SendSMS_Msg msg)
    {
        // Here msg.data is the response code itself.
        if (msg.data == EResponseCode.Success)
        {
            UIInterface.ShowMsgSuccess("下发短信成功，请查收");
        }
        else
        {
            UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainBindPhoneWindow);
            if (win != null)
            {
                // On failure, the bind window's verification countdown is stopped before the error
                // is shown.
                win.CallFunc("StopVerifyCountDown");
            }
            Net.Get().ProcessErrorResponse(msg.data);
        }

        return true;
    }
}
