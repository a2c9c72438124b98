/*
 * Sends a nickname change request and applies the server's result to the UI and player info.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallNickName
{
    static public void SendCG_SetNickName_Cmd(string name)
    {
        CG_SetNickName_Cmd msgCG = new CG_SetNickName_Cmd();
        msgCG.data = name;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_SetNickName_Msg(GC_SetNickName_Msg msg)
    {
        // On success, the change window is closed and the nickname and diamond balance from the
        // reply are stored. A success message is shown, and the initial nickname window is told if
        // it is open. Otherwise the response code goes to error handling.
        if(EResponseCode.Success == msg.data.response_code)
        {
            SingletonObject<UI>.Get().HideWindow(EWindow.UIMainNicknameChangeWindow);
            SingletonObject<DataCenterPlayerInfo>.Get().nickName.value = msg.data.nick_name;
            SingletonObject<DataCenterPlayerInfo>.Get().magicDiamond.value = msg.data.magic_diamond;
            UIInterface.ShowMsgSuccess("变更昵称成功");
            UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainInitialNicknameWindow);
            if(win != null)
            {
                win.CallFunc("OnNickNameInitialize");
            }
        }
        else
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
        }
        return false;
    }
}
