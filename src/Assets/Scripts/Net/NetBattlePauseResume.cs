/*
 * Sends pause and resume requests and applies the server's pause state to LevelStartor.isPaused.
 * The pause message also shows the remaining pause time in an open settings window. The resume
 * message restores the battle time left and closes that window with a notice.
 */
using System.Xml.Serialization;
using UnityEngine;
using DG.Tweening;

using NetIOLayer;
using Google.Protobuf;
using UnityEngine.UI;

public class NetBattlePauseResume
{
    public static void SendCF_PVP_PauseFight_Cmd()
    {
        CF_PVP_PauseFight_Cmd msg = new CF_PVP_PauseFight_Cmd();
        Net.Get().Send(msg);
    }

    // 通知暂停对战
    public static bool OnFC_PVP_PauseFight_Msg(FC_PVP_PauseFight_Msg msg)
    {
        LevelStartor startor = SingletonObject<LevelStartor>.Get();
        startor.isPaused.value = true;

        UIBattleSettingWindow win = SingletonObject<UI>.Get().FindWindow<UIBattleSettingWindow>();
        // The time is only shown when the settings window is open; the pause flag is set either
        // way.
        if(win != null && win.IsVisible())
            win.ShowPauseLeftTime(msg.data);

        return false;
    }

    public static void SendCF_PVP_ResumeFight_Cmd()
    {
        CF_PVP_ResumeFight_Cmd msg = new CF_PVP_ResumeFight_Cmd();
        Net.Get().Send(msg);
    }

    // 通知继续对战
    public static bool OnFC_PVP_ResumeFight_Msg(FC_PVP_ResumeFight_Msg msg)
    {
        LevelStartor startor = SingletonObject<LevelStartor>.Get();
        // A resume is ignored unless a pause is recorded, so a repeated resume changes nothing.
        if (startor.isPaused.value == false)
            return false;
        startor.isPaused.value = false;

        // The battle time left is only updated in the Battle domain.
        if(startor.domain == LevelStartor.EDomain.Battle)
            SingletonObject<DataCenterBattle>.Get().battleLeftTime = msg.data;

        UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleSettingWindow);
        // The window hide and the notice only happen when the settings window is still open.
        if (win != null && win.IsVisible())
        {
            win.Hide();
            SingletonObject<UI>.Get().ShowMsgNormal("暂停时间用尽");
        }

        return false;
    }
}
