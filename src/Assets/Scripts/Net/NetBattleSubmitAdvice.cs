/*
 * Builds one feedback record from the type, content and contact text, then sends it with the login
 * user id and auth token from GateHelper. The strings are sent as given, with no checks here.
 */
using System.Xml.Serialization;
using UnityEngine;
using DG.Tweening;

using NetIOLayer;
using Google.Protobuf;

public class NetBattleSubmitAdvice
{
    public static void SendCG_PlayerFeedback_Cmd(int type, string content, string contact)
    {
        CG_PlayerFeedback_Cmd msg = new CG_PlayerFeedback_Cmd();

        FeedbackInfo info = new FeedbackInfo();
        info.feedback_type = type;
        info.feedback_content = content;
        info.contact_info = contact;
        msg.data = info;

        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);

        Net.Get().Send(msg);
    }
}
