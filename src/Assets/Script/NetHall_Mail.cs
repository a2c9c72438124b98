/*
 * Pulls mail summaries and single mails, picks up attachments and deletes mail, and stores the
 * server's replies in DataCenterMail. OnRefreshMailRedPoint records the red point flag and passes
 * it to the main window when that window is open.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallMail
{
    static public bool OnRefreshMailRedPoint(int flag)
    {
        SingletonObject<DataCenterMail>.Get().mailRedPoint.value = flag;
        UIWindow winUIMainWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainWindow);
        // The window is tested through Unity's bool conversion, so a missing main window only
        // skips the UI update. The flag has already been stored either way.
        if (winUIMainWindow)
        {
            winUIMainWindow.CallFunc("SetMailRedPointActive", flag);
        }
        return true;
    }
    static public bool OnGC_NoticeMailSummaryList_Msg(GC_NoticeMailSummaryList_Msg msg)
    {
        SingletonObject<DataCenterMail>.Get().SetMailSummaryCollection(msg.data.data_array);
        return true;
    }

    static public bool OnGC_NoticeMailData_Msg(GC_NoticeMailData_Msg msg)
    {
        SingletonObject<DataCenterMail>.Get().SetMailData(msg.data);
        return true;
    }

    static public void SendCG_PullMailSummaryList_Cmd()
    {
        CG_PullMailSummaryList_Cmd msgCG = new CG_PullMailSummaryList_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public void SendCG_PullMailData_Cmd(int mailUid)
    {
        CG_PullMailData_Cmd msgCG = new CG_PullMailData_Cmd();
        // The mail is named only by its uid; the reply comes back through OnGC_NoticeMailData_Msg.
        msgCG.data = mailUid;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public void SendCG_PickUpMailAttach_Cmd(int mailUid)
    {
        CG_PickUpMailAttach_Cmd msgCG = new CG_PickUpMailAttach_Cmd();
        msgCG.data = mailUid;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public void SendCG_DeleteMail_Cmd()
    {
        // This command carries no mail uid; only the auth fields are filled.
        CG_DeleteMail_Cmd msgCG = new CG_DeleteMail_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
}
