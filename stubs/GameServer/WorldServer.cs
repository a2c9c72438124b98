// Stand-in for the game's world server: the chat connection (verify-auth, then chat delivered on its channel).
using System;
using System.Collections.Generic;
using NetIOLayer;

namespace GameServer
{
    public static class WorldServer
    {
        const int KeptMessages = 50;

        static readonly List<Session> sSessions = new List<Session>();
        static readonly List<ChatMsg> sWorldChat = new List<ChatMsg>();
        static int sNextChatSN = 1;

        public static void Start(int port)
        {
            new LineServer("world", port, Handle, Closed).Start();
        }

        static void Closed(Session session)
        {
            sSessions.Remove(session);
            PlayerData player = GateServer.Find(session.UserId);
            if (player != null && player.WorldLong == session)
            {
                player.WorldLong = null;
            }
        }

        static void Handle(Session session, Message msg)
        {
            CS_VerifyAuth_Cmd verify = msg as CS_VerifyAuth_Cmd;
            if (verify != null)
            {
                PlayerData player = GateServer.Find(verify.user_id);
                SC_VerifyAuth_Rst rst = new SC_VerifyAuth_Rst();
                rst.data.type = verify.data;
                rst.data.response_code = player != null && player.Token == verify.auth_token && verify.data == EVerifyAuthType.ChatSystem
                    ? EResponseCode.Success : EResponseCode.WorldAuthPlayerFailed;
                if (rst.data.response_code == EResponseCode.Success)
                {
                    session.UserId = player.UserId;
                    sSessions.Add(session);
                    player.WorldLong = session;
                }
                session.Send(rst);
                return;
            }
            PlayerData p = GateServer.Find(session.UserId);
            if (p == null)
            {
                Console.WriteLine("[world] message without verify-auth: " + msg.GetType().Name);
                return;
            }
            switch (msg)
            {
                case CW_SendChat_Cmd m:
                    if (p.ChatLockEnd > GateServer.Now())
                    {
                        WC_NoticeResponseCode_Msg locked = new WC_NoticeResponseCode_Msg();
                        locked.data = EResponseCode.ChatBeLocked;
                        locked.param = p.ChatLockEnd;
                        session.Send(locked);
                        return;
                    }
                    ChatMsg chat = Chat(p, m.data);
                    if (chat.chat_channel == EChatChannel.Private)
                    {
                        PlayerData receiver = GateServer.Find(m.data.receiver_user_id);
                        if (receiver == null)
                        {
                            WC_NoticeResponseCode_Msg missing = new WC_NoticeResponseCode_Msg();
                            missing.data = EResponseCode.WorldPlayerNotExists;
                            session.Send(missing);
                            return;
                        }
                        chat.receiver_user_id = receiver.UserId;
                        chat.receiver_nick_name = receiver.Nick;
                        chat.receiver_avatar_id = receiver.AvatarId;
                        chat.receiver_level = receiver.Level;
                        Deliver(chat, s => s == session || s.UserId == receiver.UserId);
                    }
                    else
                    {
                        sWorldChat.Add(chat);
                        if (sWorldChat.Count > KeptMessages)
                        {
                            sWorldChat.RemoveAt(0);
                        }
                        Deliver(chat, s => true);
                    }
                    break;
                case CW_PullChatList_Cmd m:
                    foreach (ChatMsg kept in sWorldChat)
                    {
                        if (kept.chat_msg_sn > m.data.min_chat_msg_sn)
                        {
                            WC_NoticeChat_Msg notice = new WC_NoticeChat_Msg();
                            notice.data = kept;
                            session.Send(notice);
                        }
                    }
                    break;
                default:
                    Console.WriteLine("[world] no answer for " + msg.GetType().Name);
                    break;
            }
        }

        static void Deliver(ChatMsg chat, Func<Session, bool> to)
        {
            foreach (Session s in sSessions)
            {
                if (to(s))
                {
                    WC_NoticeChat_Msg notice = new WC_NoticeChat_Msg();
                    notice.data = chat;
                    s.Send(notice);
                }
            }
        }

        // A chat message as every chat server hands it out (also the gate's team chat and the fight chat).
        public static ChatMsg Chat(PlayerData speaker, SendChatCmd cmd)
        {
            ChatMsg chat = new ChatMsg();
            chat.chat_msg_sn = sNextChatSN++;
            chat.chat_msg_type = cmd.chat_msg_type;
            chat.chat_channel = cmd.chat_channel;
            chat.chat_content = cmd.chat_content;
            chat.speaker_user_id = speaker.UserId;
            chat.speaker_nick_name = speaker.Nick;
            chat.speaker_avatar_id = speaker.AvatarId;
            chat.speaker_level = speaker.Level;
            chat.speak_time = GateServer.Now();
            return chat;
        }
    }
}
