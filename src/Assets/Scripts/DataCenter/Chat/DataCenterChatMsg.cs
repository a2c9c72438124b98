/*
 * Caches chat history per channel and passes incoming messages to the UI. ChatChannelMsgList keeps
 * one channel's messages keyed by serial number and tracks the contiguous run of serials around
 * the last added message. DataCenterChatMsg owns one such list each for team, system, fight and
 * world chat, plus one per private conversation partner. OnRecvChatMsg routes each server message
 * to a per-channel handler, which decides whether the message sits above loaded history, stores
 * it, refreshes the latest-chat preview and forwards it to the social window. The getters turn
 * stored messages into ChatSystem.MsgBody lists in serial order, and the cooldown methods time
 * sends against the server clock.
 */
using UnityEngine;
using System;
using NetIOLayer;
using ChatSystem;
using System.Collections.Generic;

/// <summary>
/// 每个频道聊天记录
/// </summary>
public class ChatChannelMsgList
{
    public NetIOLayer.EChatChannel channel;
    /// <summary>
    /// Min and max bound the contiguous run of serials that contains the most recently added
    /// message, not the whole dictionary.
    /// </summary>
    public int minChatMsgSN;//最小聊天ID
    public int maxChatMsgSN;//最大聊天ID
    public Dictionary<int, ChatMsg> dictChatList; //该频道聊天记录

    public ChatChannelMsgList()
    {
        channel = NetIOLayer.EChatChannel.Invalid;
        minChatMsgSN = 0;
        dictChatList = new Dictionary<int, ChatMsg>();
    }

    /// <summary>
    /// 插入聊天消息
    /// </summary>
    /// <param name="msg"></param>
    /// <returns>插入是否成功</returns>
    public bool AddChatMsg(ChatMsg msg)
    {
        // Duplicates are rejected, so a resent message is not stored twice; the receive handlers
        // return on false and skip every UI update.
        if (dictChatList.ContainsKey(msg.chat_msg_sn))
            return false;
        dictChatList.Add(msg.chat_msg_sn, msg);

        // Walks down and then up from the new serial while serials exist. For example, with 5, 6
        // and 8 stored, adding 7 gives min 5 and max 8; with 1 and 2 stored, adding 10 gives min
        // 10 and max 10.
        int curChatMsgSN = msg.chat_msg_sn;
        while(dictChatList.ContainsKey(curChatMsgSN))
        {
            minChatMsgSN = curChatMsgSN;
            curChatMsgSN--;
        }

        curChatMsgSN = msg.chat_msg_sn;
        while (dictChatList.ContainsKey(curChatMsgSN))
        {
            maxChatMsgSN = curChatMsgSN;
            curChatMsgSN++;
        }
        return true;
    }

}

public class DataCenterChatMsg : SingletonObject<DataCenterChatMsg>
{
    public RefValueDelegate<ChatChannelMsgList> teamChatList = new RefValueDelegate<ChatChannelMsgList>();
    public RefValueDelegate<ChatChannelMsgList> systemChatList = new RefValueDelegate<ChatChannelMsgList>();
    public RefValueDelegate<ChatChannelMsgList> fightChatList = new RefValueDelegate<ChatChannelMsgList>();
    public RefValueDelegate<ChatChannelMsgList> worldChatList = new RefValueDelegate<ChatChannelMsgList>();
    /// <summary>
    /// Keyed by the other party's user ID, as chosen in OnRecvPrivateChat.
    /// </summary>
    public RefValueDelegate<Dictionary<int,ChatChannelMsgList>> privateChatList = new RefValueDelegate<Dictionary<int, ChatChannelMsgList>>(); 	// 私聊消息list
    /// <summary>
    /// IsChatLocked compares this value with GateHelper.GetServerUTCTime, so it must be on that
    /// clock.
    /// </summary>
    public RefValueDelegate<int> chatLockEndTime = new RefValueDelegate<int>();    // 聊天锁定结束时间，记录的是时间戳

    // 聊天频道CD(单位：秒)
    private int mWorldChannelCD;    
    private int mPrivateChannelCD;
    private int mFightChannelCD;
    private int mTeamChannelCD;

    // CD结束的时间戳
    private int mWorldChannelLastUTC;
    private int mPrivateChannelLastUTC;
    private int mFightChannelLastUTC;
    private int mTeamChannelLastUTC;
    private bool mIsChatCDInit;

    void Start()
    {
        // The shared-channel getters and handlers read these values, so Start must run before any
        // message arrives.
        teamChatList.value = new ChatChannelMsgList();
        fightChatList.value = new ChatChannelMsgList();
        worldChatList.value = new ChatChannelMsgList();
        privateChatList.value = new Dictionary<int, ChatChannelMsgList>();
        systemChatList.value = new ChatChannelMsgList();

        // Default cooldowns in seconds, used until InitChatCD overrides them from config. A
        // last-send stamp of 0 leaves every channel free at once.
        mWorldChannelCD = 10;
        mPrivateChannelCD = 5;
        mFightChannelCD = 1;
        mTeamChannelCD = 1;
        mWorldChannelLastUTC = 0;
        mPrivateChannelLastUTC = 0;
        mFightChannelLastUTC = 0;
        mTeamChannelLastUTC = 0;
        mIsChatCDInit = false;
    }

    /// <summary>
    /// Returns seconds left as cooldown minus time since the last send. For example, a world
    /// cooldown of 10 with a last send at 1000 and server time 1004 gives 6. Zero or negative means
    /// the channel is free, and channels other than the four listed give 0.
    /// </summary>
    public int GetCDRemain(NetIOLayer.EChatChannel channel)
    {
        // Config cooldowns are read here, not in Start, whenever the init flag is false.
        if(!mIsChatCDInit)
        {
            InitChatCD();
        }
        switch (channel)
        {
            case NetIOLayer.EChatChannel.World:
                return mWorldChannelCD - (GateHelper.GetServerUTCTime() - mWorldChannelLastUTC);
            case NetIOLayer.EChatChannel.Private:
                return mPrivateChannelCD - (GateHelper.GetServerUTCTime() - mPrivateChannelLastUTC);
            case NetIOLayer.EChatChannel.Fight:
                return mFightChannelCD - (GateHelper.GetServerUTCTime() - mFightChannelLastUTC);
            case NetIOLayer.EChatChannel.Team:
                return mTeamChannelCD - (GateHelper.GetServerUTCTime() - mTeamChannelLastUTC);
            default:
                return 0;
        }
    }

    /// <summary>
    /// Stamps the current server time as the channel's last send; System and any other channel are
    /// ignored.
    /// </summary>
    public void SetCDRemain(NetIOLayer.EChatChannel channel)
    {
        switch (channel)
        {
            case NetIOLayer.EChatChannel.World:
                mWorldChannelLastUTC = GateHelper.GetServerUTCTime();
                break;
            case NetIOLayer.EChatChannel.Private:
                mPrivateChannelLastUTC = GateHelper.GetServerUTCTime();
                break;
            case NetIOLayer.EChatChannel.Fight:
                mFightChannelLastUTC = GateHelper.GetServerUTCTime();
                break;
            case NetIOLayer.EChatChannel.Team:
                mTeamChannelLastUTC = GateHelper.GetServerUTCTime();
                break;
        }
    }

    /// <summary>
    /// Returns -1 when the channel has no case here, its list is missing, or no private
    /// conversation exists for id; id matters only for Private.
    /// </summary>
    public int GetChannelChatHistoryCount(NetIOLayer.EChatChannel channel, int id)
    {
        int nChatHistoryCount = -1;
        switch (channel)
        {
            case NetIOLayer.EChatChannel.World:
                if (worldChatList != null && worldChatList.value != null)
                {
                    nChatHistoryCount = worldChatList.value.dictChatList.Count;
                }
                break;
            case NetIOLayer.EChatChannel.Private:
                if(privateChatList!= null && privateChatList.value != null 
                    &&(privateChatList.value.ContainsKey(id)))
                {
                    nChatHistoryCount = privateChatList.value[id].dictChatList.Count;
                }
                break;
            case NetIOLayer.EChatChannel.Fight:
                if (fightChatList != null && fightChatList.value != null)
                {
                    nChatHistoryCount = fightChatList.value.dictChatList.Count;
                }
                break;
            case NetIOLayer.EChatChannel.Team:
                if(teamChatList != null && teamChatList.value != null)
                {
                    nChatHistoryCount = teamChatList.value.dictChatList.Count;
                }
                break;
            case NetIOLayer.EChatChannel.System:
                if(systemChatList != null && systemChatList.value != null)
                {
                    nChatHistoryCount = systemChatList.value.dictChatList.Count;
                }
                break;
        }
        return nChatHistoryCount;
    }

    /// <summary>
    /// Always returns a list, which is empty when the channel or private partner has no stored
    /// history.
    /// </summary>
    public List<ChatSystem.MsgBody> GetChannelChatHistory(NetIOLayer.EChatChannel channel, int id)
    {
        List<ChatSystem.MsgBody> chatMsgBodyList = new List<MsgBody>();
        switch(channel)
        {
            case NetIOLayer.EChatChannel.World:
                if(worldChatList != null && worldChatList.value != null)
                {
                    chatMsgBodyList = GetMsgBodiesFromList(worldChatList.value);
                }
                break;
            case NetIOLayer.EChatChannel.Private:
                if(privateChatList != null && (privateChatList.value != null) 
                    && privateChatList.value.ContainsKey(id))
                {
                    chatMsgBodyList = GetMsgBodiesFromList(privateChatList.value[id]);
                }
                break;
            case NetIOLayer.EChatChannel.Fight:
                if (fightChatList != null && fightChatList.value != null)
                {
                    chatMsgBodyList = GetMsgBodiesFromList(fightChatList.value);
                }
                break;
            case NetIOLayer.EChatChannel.Team:
                if (teamChatList != null && teamChatList.value != null)
                {
                    chatMsgBodyList = GetMsgBodiesFromList(teamChatList.value);
                }
                break;
            case NetIOLayer.EChatChannel.System:
                if(systemChatList != null && systemChatList.value != null)
                {
                    chatMsgBodyList = GetMsgBodiesFromList(systemChatList.value);
                }
                break;
        }
        return chatMsgBodyList;
    }

    private List<ChatSystem.MsgBody> GetMsgBodiesFromList(ChatChannelMsgList list)
    {
        int minChatId = 0;
        int maxChatId = 0;
        List<ChatSystem.MsgBody> chatMsgBodyList = new List<MsgBody>();
        // Copying into a SortedDictionary yields messages in ascending serial order, whatever
        // order they arrived in, so each body lands after the previous one as a new maximum.
        foreach (ChatMsg chatMsg in new SortedDictionary<int, ChatMsg>(list.dictChatList).Values)
        {
            MsgBody chatMsgBody = ChatMsgToMsgBody(chatMsg);
            if (chatMsgBodyList.Count == 0)
            {
                chatMsgBodyList.Add(chatMsgBody);
                minChatId = chatMsg.chat_msg_sn;
                maxChatId = chatMsg.chat_msg_sn;
            }
            else if(chatMsg.chat_msg_sn < minChatId)
            {
                chatMsgBodyList.Insert(0, chatMsgBody);
                minChatId = chatMsg.chat_msg_sn;
            }
            else if(chatMsg.chat_msg_sn > maxChatId)
            {
                chatMsgBodyList.Add(chatMsgBody);
                maxChatId = chatMsg.chat_msg_sn;
            }
        }
        return chatMsgBodyList;
    }

    /// <summary>
    /// Replaces the list rather than clearing it, so code still holding the old ChatChannelMsgList
    /// keeps its messages.
    /// </summary>
    public void ClearFightChatHistory()
    {
        fightChatList.value = new ChatChannelMsgList();
    }

    public void ClearTeamChatHistory()
    {
        teamChatList.value = new ChatChannelMsgList();
    }

    public void SetChatLockEndTime(int nTime)
    {
        chatLockEndTime.value = nTime;
    }

    /// <summary>
    /// Locked while the stored end timestamp is still ahead of server time; equal times count as
    /// unlocked.
    /// </summary>
    public bool IsChatLocked()
    {
        return chatLockEndTime.value > GateHelper.GetServerUTCTime();
    }

    /// <summary>
    /// Reads minChatMsgSN from the matching channel list. A private partner with no history gives
    /// 0, and so does any other channel.
    /// </summary>
    public int GetMinChatMsgSN(NetIOLayer.EChatChannel channel, int remoteUserId)
    {
        if (NetIOLayer.EChatChannel.World == channel
            || NetIOLayer.EChatChannel.System == channel
            || NetIOLayer.EChatChannel.Fight == channel 
            || NetIOLayer.EChatChannel.Team == channel)
        {
            return (NetIOLayer.EChatChannel.System == channel ? systemChatList
                : NetIOLayer.EChatChannel.Fight == channel ? fightChatList
                : NetIOLayer.EChatChannel.Team == channel ? teamChatList
                : worldChatList).value.minChatMsgSN;
        }
        else if(NetIOLayer.EChatChannel.Private == channel)
        {
            // ContainsKey is checked first so the TryGetValue below always finds a list.
            if(!privateChatList.value.ContainsKey(remoteUserId))
            {
                return 0;
            }
            ChatChannelMsgList targetList = null;
            privateChatList.value.TryGetValue(remoteUserId, out targetList);
            return targetList.minChatMsgSN;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Messages on channels without a case here are dropped.
    /// </summary>
    public void OnRecvChatMsg(ChatMsg chatMsg)
    {
        switch (chatMsg.chat_channel)
        {
            case NetIOLayer.EChatChannel.World:
                OnRecvWorldChat(chatMsg);
                break;
            case NetIOLayer.EChatChannel.Fight:
                OnRecvFightChat(chatMsg);
                break;
            case NetIOLayer.EChatChannel.Team:
                OnRecvTeamChat(chatMsg);
                break;
            case NetIOLayer.EChatChannel.Private:
                OnRecvPrivateChat(chatMsg);
                break;
            case NetIOLayer.EChatChannel.System:
                OnRecvSystemChat(chatMsg);
                break;
        }
    }

    /// <summary>
    /// World and private cooldowns are taken only when both the parameter and its value exist,
    /// while fight and team check only the parameter. A missing parameter keeps the default set in
    /// Start.
    /// </summary>
    private void InitChatCD()
    {
        ConfigWordParam worldChannelCDCfg = SingletonObject<Config>.Get().public_param.FindParam("ChatWorldChannelCD");
        if (worldChannelCDCfg != null && worldChannelCDCfg.value != null)
        {
            mWorldChannelCD = worldChannelCDCfg.value.intValue;
        }
        ConfigWordParam privateChannelCDCfg = SingletonObject<Config>.Get().public_param.FindParam("ChatPrivateChannelCD");
        if (privateChannelCDCfg != null && privateChannelCDCfg.value != null)
        {
            mPrivateChannelCD = privateChannelCDCfg.value.intValue;
        }
        ConfigWordParam fightChannelCDCfg = SingletonObject<Config>.Get().public_param.FindParam("ChatFightChannelCD");
        if (fightChannelCDCfg!=null)
        {
            mFightChannelCD = fightChannelCDCfg.value.intValue;
        }
        ConfigWordParam teamChannelCDCfg = SingletonObject<Config>.Get().public_param.FindParam("ChatTeamChannelCD");
        if(teamChannelCDCfg != null)
        {
            mTeamChannelCD = teamChannelCDCfg.value.intValue;
        }
    }

    /// <summary>
    /// 更新最近聊天记录的展示
    /// </summary>
    /// <param name="chatMsg"></param>
    private void UpdateLatestChatDisplay(ChatMsg chatMsg)
    {
        int teamID = -1;
        // Works on a copy so the display text swap below leaves the stored message's chat_content
        // untouched.
        ChatMsg tmpChatMsg = new NetIOLayer.ChatMsg();
        CopyChatMsg(chatMsg, tmpChatMsg);
        TryExtractTeamInfo(chatMsg, out teamID, out tmpChatMsg.chat_content);
        // The domain decides which windows get the preview: battle chat in battle, the main and
        // main team windows in the lobby, and none elsewhere.
        if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle)
        {
            UIWindow window = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleChatWindow);
            if (window != null)
            {
                // The window receives the copy carrying display text, not the stored message.
                window.CallFunc("UpdateLatestChat", tmpChatMsg);
            }
        }
        else if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Lobby)
        {
            UIWindow window = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainWindow);
            if (window != null)
            {
                window.CallFunc("UpdateLatestChat", tmpChatMsg);
            }
            UIWindow teamWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainTeamWindow);
            if (teamWindow != null)
            {
                teamWindow.CallFunc("UpdateLatestChat", tmpChatMsg);
            }
        }
    }

    private void CopyChatMsg(ChatMsg from, ChatMsg to)
    {
        to.chat_msg_sn = from.chat_msg_sn;
        to.chat_msg_type = from.chat_msg_type;
        to.speaker_user_id = from.speaker_user_id;
        to.speaker_avatar_id = from.speaker_avatar_id;
        to.speaker_nick_name = from.speaker_nick_name;
        to.speaker_level = from.speaker_level;
        to.receiver_user_id = from.receiver_user_id;
        to.receiver_avatar_id = from.receiver_avatar_id;
        to.receiver_nick_name = from.receiver_nick_name;
        to.receiver_level = from.receiver_level;
        to.chat_channel = from.chat_channel;
        to.chat_content = from.chat_content;
        to.speak_time = from.speak_time;
    }

    /// <summary>
    /// True only when curSN is below the list's minimum, meaning the message is older than loaded
    /// history and goes on top; a null list gives false. With a fresh list whose minimum is 0, any
    /// positive serial gives false.
    /// </summary>
    private bool CheckIsAddTop(int curSN, ChatChannelMsgList chatList)
    {
        if (chatList==null)
        {
            return false;
        }
        bool res = false;
        if (curSN < chatList.minChatMsgSN)
        {
            res = true;
        }
        else if(curSN > chatList.maxChatMsgSN)
        {
            res = false;
        }
        return res;
    }
    private void OnRecvWorldChat(ChatMsg chatMsg)
    {
        // The check runs before AddChatMsg because adding the message moves the minimum and would
        // hide that it was older.
        bool isAddTop = CheckIsAddTop(chatMsg.chat_msg_sn, worldChatList.value);
        if(!worldChatList.value.AddChatMsg(chatMsg))
        {
            return;
        }

        // Older history does not replace the latest-chat preview.
        if (!isAddTop)
        {
            UpdateLatestChatDisplay(chatMsg);
        }
        UIWindow worldChatWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainSocialWindow);
        if (worldChatWindow != null)
        {
            worldChatWindow.CallFunc("AddWorldChatMsg", chatMsg, isAddTop);
        }
    }

    /// <summary>
    /// Unlike the other handlers, fight chat has no top check and always refreshes the latest-chat
    /// preview.
    /// </summary>
    private void OnRecvFightChat(ChatMsg chatMsg)
    {
        if(!fightChatList.value.AddChatMsg(chatMsg))
        {
            return;
        }
        UpdateLatestChatDisplay(chatMsg);

        UIWindow winodw = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainSocialWindow);
        if (winodw != null)
        {
            // Fight messages go to the social window's team view and are always passed as new,
            // never as older history.
            winodw.CallFunc("AddTeamChatMsg", chatMsg, false);
        }
    }

    private void OnRecvTeamChat(ChatMsg chatMsg)
    {
        bool isAddTop = CheckIsAddTop(chatMsg.chat_msg_sn, teamChatList.value);
        if (!teamChatList.value.AddChatMsg(chatMsg))
        {
            return;
        }
        if (!isAddTop)
        {
            UpdateLatestChatDisplay(chatMsg);
        }

        UIWindow winodw = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainSocialWindow);
        if (winodw != null)
		{
			winodw.CallFunc("AddTeamChatMsg", chatMsg, isAddTop);
		}
    }

    private void OnRecvPrivateChat(ChatMsg chatMsg)
    {
        bool isAddTop = false;
        // The conversation key is the other party: the receiver, or the speaker when the local
        // user is the receiver.
        int remoteUserId = chatMsg.receiver_user_id;
        if (remoteUserId == GateHelper.GetUserId())
        {
            remoteUserId = chatMsg.speaker_user_id;
        }
        if (privateChatList.value.ContainsKey(remoteUserId))
        {
            ChatChannelMsgList chatList = null;
            privateChatList.value.TryGetValue(remoteUserId, out chatList); 
            isAddTop = CheckIsAddTop(chatMsg.chat_msg_sn, chatList);
            // A duplicate serial in an existing conversation stops here, before any UI update.
            if (!chatList.AddChatMsg(chatMsg))
            {
                return;
            }
        }
        else
        {
            // A first message opens a new conversation; isAddTop stays false, so it shows as the
            // latest chat.
            ChatChannelMsgList newChatList = new ChatChannelMsgList();
            newChatList.AddChatMsg(chatMsg);
            privateChatList.value.Add(remoteUserId, newChatList);
        }
        if (!isAddTop)
        {
            UpdateLatestChatDisplay(chatMsg);
        }

        UIWindow winodw = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainSocialWindow);
        if (winodw != null)
        {
            winodw.CallFunc("AddPrivateChatMsg", chatMsg, isAddTop);
        }
    }

    /// <summary>
    /// Declared async void so it can await the broadcast window. The steps before the await run
    /// synchronously inside OnRecvChatMsg, and the rest run once the window task completes.
    /// </summary>
    private async void OnRecvSystemChat(ChatMsg chatMsg)
    {
        // The speaker name is overwritten with a fixed system label before storage, so history and
        // UI show that label rather than the server's name.
        chatMsg.speaker_nick_name = "系统";
        bool isAddTop = CheckIsAddTop(chatMsg.chat_msg_sn, systemChatList.value);
        if(!systemChatList.value.AddChatMsg(chatMsg))
        {
            return;
        }
        if (!isAddTop)
        {
            UpdateLatestChatDisplay(chatMsg);
        }
        UIWindow sysChatWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainSocialWindow);
        if (sysChatWindow != null)
        {
            sysChatWindow.CallFunc("AddSystemChatMsg", chatMsg, isAddTop);
        }
        // The broadcast window comes from GetWindowAsync rather than FindWindow, and it is shown
        // before its properties are set.
        UIWindow sysBroadcastWindow = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UISystemBroadcastWindow);
        if(sysBroadcastWindow != null)
        {
            sysBroadcastWindow.Show();
            // Passes the message and 15.0f to the broadcast window's SetProperty.
            sysBroadcastWindow.CallFunc("SetProperty", chatMsg, 15.0f);
        }
    }

    public ChatSystem.MsgBody ChatMsgToMsgBody(NetIOLayer.ChatMsg msg)
    {
        // Returns null for a null message.
        if (msg == null)
        {
            return null;
        }
        
        // speak_time is seconds since the Unix epoch in UTC, converted to local time. For example,
        // 60 becomes 00:01:00 UTC on the epoch day, then shifted to the device zone.
        double timeStamp = Convert.ToDouble(msg.speak_time);
        System.DateTime dtStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        dtStart = dtStart.AddSeconds(timeStamp);
        System.DateTime msgTime = dtStart.ToLocalTime();
        ChatSystem.MsgProperty feature = ChatSystem.MsgProperty.Default;
        feature |= ChatSystem.MsgProperty.DisplayTimeStamp;
        // Own messages are anchored right and highlighted; system messages hide the speaker level.
        if (msg.speaker_user_id == GateHelper.GetUserId())
        {
            feature |= ChatSystem.MsgProperty.AnchorRight;
            feature |= ChatSystem.MsgProperty.HightLight;
        }
        if (msg.chat_channel == NetIOLayer.EChatChannel.System)
        {
            feature |= ChatSystem.MsgProperty.HideLevel;
        }
        int teamID = -1;
        string content = msg.chat_content;
        TryExtractTeamInfo(msg, out teamID, out content);
        MsgBody chatMsgBody = new MsgBody(msg.speaker_user_id.ToString(),msg.speaker_nick_name,content,msg.speaker_level,msg.speaker_avatar_id,msgTime,feature);
        // CustomData carries the team ID from a team invite, or -1 for any other message.
        chatMsgBody.CustomData = teamID;


        return chatMsgBody;
    }

    private void TryExtractTeamInfo(ChatMsg msg, out int teamID, out string displayContent)
    {
        // Content stays unchanged and the team ID stays -1 for any message type other than
        // TeamInvite.
        displayContent = msg.chat_content;
        teamID = -1;
        var subContents = msg.chat_content.Split('|');
        if (msg.chat_msg_type == NetIOLayer.EChatMsgType.TeamInvite)
        {
            //{队伍ID}|{关卡ID}|{队伍服务器IP}
            int levelID = -1;
            // Needs at least two parts; for example, content 12|3005|host yields team 12 and level
            // 3005. A part that fails to parse becomes 0 through TryParse, and fewer than two
            // parts keep both IDs at -1.
            if (subContents.Length >= 2)
            {
                int.TryParse(subContents[0], out teamID);
                int.TryParse(subContents[1], out levelID);
            }

            var level = SingletonObject<Config>.Get().level.Find(levelID);
            // The display text is replaced only when the level exists in config; otherwise the raw
            // content is shown.
            if (level != null)
            {
                displayContent = "邀请你加入“" + level.level_name + "”的队伍  [c][5a7eea][u]点击加入队伍>>[/u][-][/c]";
            }
        }
    }
}
