/*
 * Sends a gift code string and hands the server's result to the gift code window through its
 * ProcessResult function.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallGiftCode
{
    static public void SendCG_UseGiftCode_Cmd(string codeValue)
    {
        CG_UseGiftCode_Cmd msgCG = new CG_UseGiftCode_Cmd();
        msgCG.data = codeValue;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }

    static public bool OnGC_UseGiftCode_Msg(GC_UseGiftCode_Msg msg)
    {
        UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainGiftCodeWindow);
        // If the gift code window is not open, the result is dropped and no message is shown.
        if (win != null)
        {
            win.CallFunc("ProcessResult", msg.data);
        }
        return true;
    }
};
