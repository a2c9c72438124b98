/*
 * Sets the player's avatar and fetches the list of unlocked avatars, storing the results in
 * DataCenterPlayerInfo. Both requests carry the login user id and auth token from GateHelper.
 */
using System.Xml.Serialization;
using UnityEngine;

using NetIOLayer;
using Google.Protobuf;

public class NetHallAvatar
{
    public static void SendCG_SetAvatar_Cmd(int id)
    {
        CG_SetAvatar_Cmd msg = new CG_SetAvatar_Cmd();
        msg.data = id;
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    public static bool OnGC_SetAvatar_Msg(GC_SetAvatar_Msg msg)
    {
        // The response code is passed to ProcessErrorResponse before the Success check, even when
        // it is Success. The stored avatar is taken from the reply's avatar_id.
        Net.Get().ProcessErrorResponse(msg.data.response_code);
        if (msg.data.response_code == NetIOLayer.EResponseCode.Success)
        {
            SingletonObject<DataCenterPlayerInfo>.Get().avatarID.value = msg.data.avatar_id;
        }
        
        return true;
    }

    // 请求玩家已解锁头像
    public static void SendCG_PullAvatarList_Cmd()
    {
        CG_PullAvatarList_Cmd msg = new CG_PullAvatarList_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    // 广播玩家已解锁头像
    public static bool OnGC_NoticeAvatarList_Msg(GC_NoticeAvatarList_Msg msg)
    {
        // The whole unlocked list is replaced by the broadcast value.
        SingletonObject<DataCenterPlayerInfo>.Get().unlockedAvatar.value = msg.data;
        return true;
    }
}
