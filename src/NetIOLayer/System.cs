/*
 * Defines the chat and system messages and their JSON encoding: a full chat record, the outgoing
 * send-chat command, a scheduled broadcast entry, a chat-list pull request, and a server's batch
 * of device login entries. Every class is used in the same order: construct or call ResetMsg, then
 * fill the fields. EncodeToString then trims lengths and writes the non-default fields under
 * one-letter keys. DecodeFromString goes the other way, parsing the text and overwriting only the
 * fields that are present and correctly typed. DeviceLoginLogArray nests DeviceEnterMsg objects
 * and runs their encode, decode, random fill and length checks itself.
 */
using System;
using System.Collections.Generic;
using LitJson;
namespace NetIOLayer
{
    /// <summary>
    /// A complete chat record with sender and receiver details. The nick names and the content are
    /// Base64-encoded through ProtocolHelper, while the ids, levels, serial number and speak_time
    /// travel as plain ints.
    /// </summary>
    public class ChatMsg
    {
        /// <summary>
        /// Char limits that VerifyFieldLength applies before encoding. chat_content here allows 256
        /// chars while SendChatCmd allows only 128, so a ChatMsg can carry longer text than one
        /// send command.
        /// </summary>
        public static int speaker_nick_name_max_len = 64;
        public static int receiver_nick_name_max_len = 64;
        public static int chat_content_max_len = 256;
        
        /// <summary>
        /// chat_msg_sn travels under key u. Keys are chosen per class, so u means the serial number
        /// here, the token in VerifyAuthParam and the content in SendChatCmd; decoding must use the
        /// class that matches the message.
        /// </summary>
        public int chat_msg_sn;//消息编号
        public EChatMsgType chat_msg_type;//消息子类型
        public int speaker_user_id;//发言者用户编号
        public int speaker_avatar_id;//发言者形象ID
        public string speaker_nick_name;//发言者昵称
        public int speaker_level;//发言者等级
        public int receiver_user_id;//接收者用户编号
        public int receiver_avatar_id;//接收者形象ID
        public string receiver_nick_name;//接收者昵称
        public int receiver_level;//接收者等级
        public EChatChannel chat_channel;//频道类型
        public string chat_content;//聊天内容
        public int speak_time;//发言时间

        public ChatMsg()
        {
            chat_msg_sn = 0;
            chat_msg_type = EChatMsgType.Invalid;
            speaker_user_id = 0;
            speaker_avatar_id = 0;
            speaker_nick_name = "";
            speaker_level = 0;
            receiver_user_id = 0;
            receiver_avatar_id = 0;
            receiver_nick_name = "";
            receiver_level = 0;
            chat_channel = EChatChannel.Invalid;
            chat_content = "";
            speak_time = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Trimming runs first, so the Base64 conversions below see at most 64-char names and
            // 256-char content. For example, a 300-char chat_content is shortened both in this
            // object and on the wire.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Each field is written only when it differs from its constructor default, so an
            // all-default ChatMsg encodes as {}.
            if (this.chat_msg_sn != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(this.chat_msg_sn);
            }
            if (this.chat_msg_type != EChatMsgType.Invalid)
            {
                writer.WritePropertyName("p");
                writer.Write((int)this.chat_msg_type);
            }
            // The sender and receiver blocks mirror each other: the speaker uses keys s, a, n and
            // l, and the receiver uses r, v, i and q.
            if (this.speaker_user_id != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(this.speaker_user_id);
            }
            if (this.speaker_avatar_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.speaker_avatar_id);
            }
            if (this.speaker_nick_name != null && this.speaker_nick_name.Length != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.speaker_nick_name));
            }
            if (this.speaker_level != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(this.speaker_level);
            }
            if (this.receiver_user_id != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(this.receiver_user_id);
            }
            if (this.receiver_avatar_id != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(this.receiver_avatar_id);
            }
            if (this.receiver_nick_name != null && this.receiver_nick_name.Length != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.receiver_nick_name));
            }
            if (this.receiver_level != 0)
            {
                writer.WritePropertyName("q");
                writer.Write(this.receiver_level);
            }
            // chat_channel and chat_msg_type are written as ints and skipped while they are
            // Invalid.
            if (this.chat_channel != EChatChannel.Invalid)
            {
                writer.WritePropertyName("c");
                writer.Write((int)this.chat_channel);
            }
            if (this.chat_content != null && this.chat_content.Length != 0)
            {
                writer.WritePropertyName("o");
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.chat_content));
            }
            if (this.speak_time != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(this.speak_time);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            // Each key is looked up on its own, so key order in the incoming object does not
            // matter and unknown keys are ignored. A missing key leaves the current field value.
            if (jsonData.ContainsKey("u"))
            {
                JsonData jsonData1 = jsonData["u"];
                if (jsonData1.IsInt)
                    this.chat_msg_sn = (int)jsonData1;
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData jsonData1 = jsonData["p"];
                // The int is cast straight to EChatMsgType, so values outside the enum are kept as
                // they are.
                if (jsonData1.IsInt)
                    this.chat_msg_type = (EChatMsgType) (int) jsonData1;
            }
            if (jsonData.ContainsKey("s"))
            {
                JsonData jsonData1 = jsonData["s"];
                if (jsonData1.IsInt)
                    this.speaker_user_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData jsonData1 = jsonData["a"];
                if (jsonData1.IsInt)
                    this.speaker_avatar_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("n"))
            {
                JsonData jsonData1 = jsonData["n"];
                if (jsonData1.IsString)
                    this.speaker_nick_name = ProtocolHelper.DecodeBase64ToString((string)jsonData1);
            }
            if (jsonData.ContainsKey("l"))
            {
                JsonData jsonData1 = jsonData["l"];
                if (jsonData1.IsInt)
                    this.speaker_level = (int)jsonData1;
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData jsonData1 = jsonData["r"];
                if (jsonData1.IsInt)
                    this.receiver_user_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("v"))
            {
                JsonData jsonData1 = jsonData["v"];
                if (jsonData1.IsInt)
                    this.receiver_avatar_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData jsonData1 = jsonData["i"];
                if (jsonData1.IsString)
                    this.receiver_nick_name = ProtocolHelper.DecodeBase64ToString((string)jsonData1);
            }
            if (jsonData.ContainsKey("q"))
            {
                JsonData jsonData1 = jsonData["q"];
                if (jsonData1.IsInt)
                    this.receiver_level = (int)jsonData1;
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData jsonData1 = jsonData["c"];
                if (jsonData1.IsInt)
                    this.chat_channel = (EChatChannel) (int) jsonData1;
            }
            if (jsonData.ContainsKey("o"))
            {
                JsonData jsonData1 = jsonData["o"];
                if (jsonData1.IsString)
                    this.chat_content = ProtocolHelper.DecodeBase64ToString((string)jsonData1);
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData jsonData1 = jsonData["t"];
                if (jsonData1.IsInt)
                    this.speak_time = (int)jsonData1;
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Returns false for unparsable text or for a root that is not an object, such as an array.
        /// A true result only means the root was an object, not that any field was set.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills every non-enum field with random values, asking for strings at the limit lengths
        /// (64, 64 and 256 chars). chat_msg_type and chat_channel are left as they were, so they
        /// stay out of the JSON while still Invalid.
        /// </summary>
        public void RandFillSelf()
        {
            this.chat_msg_sn = ProtocolHelper.GetRandNumber();
            this.speaker_user_id = ProtocolHelper.GetRandNumber();
            this.speaker_avatar_id = ProtocolHelper.GetRandNumber();
            this.speaker_nick_name = ProtocolHelper.GenerateRandStr(64);
            this.speaker_level = ProtocolHelper.GetRandNumber();
            this.receiver_user_id = ProtocolHelper.GetRandNumber();
            this.receiver_avatar_id = ProtocolHelper.GetRandNumber();
            this.receiver_nick_name = ProtocolHelper.GenerateRandStr(64);
            this.receiver_level = ProtocolHelper.GetRandNumber();
            this.chat_content = ProtocolHelper.GenerateRandStr(256);
            this.speak_time = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Restores every field to its constructor value. Do this before decoding into a reused
        /// ChatMsg, because absent keys do not clear old data.
        /// </summary>
        public void ResetMsg()
        {
            this.chat_msg_sn = 0;
            this.chat_msg_type = EChatMsgType.Invalid;
            this.speaker_user_id = 0;
            this.speaker_avatar_id = 0;
            this.speaker_nick_name = "";
            this.speaker_level = 0;
            this.receiver_user_id = 0;
            this.receiver_avatar_id = 0;
            this.receiver_nick_name = "";
            this.receiver_level = 0;
            this.chat_channel = EChatChannel.Invalid;
            this.chat_content = "";
            this.speak_time = 0;
        }
		public void VerifyFieldLength()
        {
            // Each check skips null, so a null name passes through trimming and is then skipped by
            // EncodeToJson as well. The log prefix is the full type name from the default
            // ToString, such as NetIOLayer.ChatMsg.
            if(this.speaker_nick_name != null && this.speaker_nick_name.Length > ChatMsg.speaker_nick_name_max_len)
            {
                MyLogger.LogError(this.ToString() + ".speaker_nick_name LengthOverFlow");
                this.speaker_nick_name = this.speaker_nick_name.Substring(0, ChatMsg.speaker_nick_name_max_len);
            }
            if(this.receiver_nick_name != null && this.receiver_nick_name.Length > ChatMsg.receiver_nick_name_max_len)
            {
                MyLogger.LogError(this.ToString() + ".receiver_nick_name LengthOverFlow");
                this.receiver_nick_name = this.receiver_nick_name.Substring(0, ChatMsg.receiver_nick_name_max_len);
            }
            if(this.chat_content != null && this.chat_content.Length > ChatMsg.chat_content_max_len)
            {
                MyLogger.LogError(this.ToString() + ".chat_content LengthOverFlow");
                this.chat_content = this.chat_content.Substring(0, ChatMsg.chat_content_max_len);
            }
        }
    }
    
    // 发送聊天信息
    public class SendChatCmd
    {
        /// <summary>
        /// chat_content is capped at 128 chars, half of ChatMsg's limit, and is the only string
        /// this class checks.
        /// </summary>
        public static int chat_content_max_len = 128;
        
        public EChatChannel chat_channel;//频道类型
        public EChatMsgType chat_msg_type;//消息子类型
        public int receiver_user_id;//接收方用户id
        public string chat_content;//聊天内容

        public SendChatCmd()
        {
            chat_channel = EChatChannel.Invalid;
            chat_msg_type = EChatMsgType.Invalid;
            receiver_user_id = 0;
            chat_content = "";
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.chat_channel != EChatChannel.Invalid)
            {
                writer.WritePropertyName("c");
                writer.Write((int)this.chat_channel);
            }
            if (this.chat_msg_type != EChatMsgType.Invalid)
            {
                writer.WritePropertyName("p");
                writer.Write((int)this.chat_msg_type);
            }
            if (this.receiver_user_id != 0)
            {
                // receiver_user_id uses key m here, whereas ChatMsg stores the receiver under r,
                // so a SendChatCmd payload does not decode into the same fields of a ChatMsg.
                writer.WritePropertyName("m");
                writer.Write(this.receiver_user_id);
            }
            // Content goes out Base64-encoded under u, and the decode below passes it back through
            // DecodeBase64ToString.
            if (this.chat_content != null && this.chat_content.Length != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.chat_content));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData jsonData1 = jsonData["c"];
                if (jsonData1.IsInt)
                    this.chat_channel = (EChatChannel) (int) jsonData1;
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData jsonData1 = jsonData["p"];
                if (jsonData1.IsInt)
                    this.chat_msg_type = (EChatMsgType) (int) jsonData1;
            }
            if (jsonData.ContainsKey("m"))
            {
                JsonData jsonData1 = jsonData["m"];
                if (jsonData1.IsInt)
                    this.receiver_user_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("u"))
            {
                JsonData jsonData1 = jsonData["u"];
                if (jsonData1.IsString)
                    this.chat_content = ProtocolHelper.DecodeBase64ToString((string)jsonData1);
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Only the receiver and the content, requested at 128 chars, are randomized; the channel
        /// and message type stay unchanged.
        /// </summary>
        public void RandFillSelf()
        {
            this.receiver_user_id = ProtocolHelper.GetRandNumber();
            this.chat_content = ProtocolHelper.GenerateRandStr(128);
        }

        public void ResetMsg()
        {
            this.chat_channel = EChatChannel.Invalid;
            this.chat_msg_type = EChatMsgType.Invalid;
            this.receiver_user_id = 0;
            this.chat_content = "";
        }
		public void VerifyFieldLength()
        {
            // A 200-char message is cut to its first 128 chars, and
            // NetIOLayer.SendChatCmd.chat_content LengthOverFlow is logged, before the text is
            // Base64-encoded.
            if(this.chat_content != null && this.chat_content.Length > SendChatCmd.chat_content_max_len)
            {
                MyLogger.LogError(this.ToString() + ".chat_content LengthOverFlow");
                this.chat_content = this.chat_content.Substring(0, SendChatCmd.chat_content_max_len);
            }
        }
    }
    
    /// <summary>
    /// Holds a broadcast entry with both a time string and an int time, plus an interval and a
    /// repeat count. The class only stores and transmits these values; it does no scheduling.
    /// </summary>
    public class SystemBroadcastRecord
    {
        public static int begin_time_str_max_len = 64;
        public static int chat_content_max_len = 256;
        
        public int broadcast_id;//广播ID
        public string begin_time_str;//开始时间字符串
        public int begin_time;//开始时间
        public int interval_seconds;//间隔时间
        public int repeat_count;//重复次数
        public string chat_content;//聊天内容

        public SystemBroadcastRecord()
        {
            broadcast_id = 0;
            begin_time_str = "";
            begin_time = 0;
            interval_seconds = 0;
            repeat_count = 0;
            chat_content = "";
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.broadcast_id != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(this.broadcast_id);
            }
            // begin_time_str is written as a plain JSON string, while chat_content below goes
            // through Base64. Both were trimmed, to 64 and 256 chars, before this point.
            if (this.begin_time_str != null && this.begin_time_str.Length != 0)
            {
                writer.WritePropertyName("b");
                writer.Write(this.begin_time_str);
            }
            // begin_time and begin_time_str are independent fields. Nothing here keeps them
            // consistent, and either one may be sent without the other.
            if (this.begin_time != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(this.begin_time);
            }
            if (this.interval_seconds != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(this.interval_seconds);
            }
            // A repeat_count or interval_seconds of 0 is not written, so the receiver cannot tell
            // zero from absent and keeps its previous value.
            if (this.repeat_count != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(this.repeat_count);
            }
            if (this.chat_content != null && this.chat_content.Length != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.chat_content));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData jsonData1 = jsonData["c"];
                if (jsonData1.IsInt)
                    this.broadcast_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("b"))
            {
                JsonData jsonData1 = jsonData["b"];
                // begin_time_str is read as it is, with no Base64 step and no length check;
                // trimming to 64 happens only on the next encode.
                if (jsonData1.IsString)
                    this.begin_time_str = (string)jsonData1;
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData jsonData1 = jsonData["t"];
                if (jsonData1.IsInt)
                    this.begin_time = (int)jsonData1;
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData jsonData1 = jsonData["i"];
                if (jsonData1.IsInt)
                    this.interval_seconds = (int)jsonData1;
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData jsonData1 = jsonData["d"];
                if (jsonData1.IsInt)
                    this.repeat_count = (int)jsonData1;
            }
            if (jsonData.ContainsKey("u"))
            {
                JsonData jsonData1 = jsonData["u"];
                if (jsonData1.IsString)
                    this.chat_content = ProtocolHelper.DecodeBase64ToString((string)jsonData1);
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            this.broadcast_id = ProtocolHelper.GetRandNumber();
            // begin_time_str is filled with random text of the requested 64-char length, not with
            // a formatted time.
            this.begin_time_str = ProtocolHelper.GenerateRandStr(64);
            this.begin_time = ProtocolHelper.GetRandNumber();
            this.interval_seconds = ProtocolHelper.GetRandNumber();
            this.repeat_count = ProtocolHelper.GetRandNumber();
            this.chat_content = ProtocolHelper.GenerateRandStr(256);
        }

        public void ResetMsg()
        {
            this.broadcast_id = 0;
            this.begin_time_str = "";
            this.begin_time = 0;
            this.interval_seconds = 0;
            this.repeat_count = 0;
            this.chat_content = "";
        }
		/// <summary>
		/// Trims begin_time_str to 64 chars and chat_content to 256 chars in place. For example, a
		/// 70-char time string keeps its first 64 chars.
		/// </summary>
		public void VerifyFieldLength()
        {
            if(this.begin_time_str != null && this.begin_time_str.Length > SystemBroadcastRecord.begin_time_str_max_len)
            {
                MyLogger.LogError(this.ToString() + ".begin_time_str LengthOverFlow");
                this.begin_time_str = this.begin_time_str.Substring(0, SystemBroadcastRecord.begin_time_str_max_len);
            }
            if(this.chat_content != null && this.chat_content.Length > SystemBroadcastRecord.chat_content_max_len)
            {
                MyLogger.LogError(this.ToString() + ".chat_content LengthOverFlow");
                this.chat_content = this.chat_content.Substring(0, SystemBroadcastRecord.chat_content_max_len);
            }
        }
    }
    
    /// <summary>
    /// A request carrying a channel, a minimum serial number and two user ids, all sent as ints. It
    /// has no strings, so its VerifyFieldLength does nothing.
    /// </summary>
    public class PullChatListCmd
    {
        public EChatChannel chat_channel;//频道类型
        public int min_chat_msg_sn;//消息编号
        public int remote_user_id;//对方用户编号
        public int this_user_id;//本方用户编号

        public PullChatListCmd()
        {
            chat_channel = EChatChannel.Invalid;
            min_chat_msg_sn = 0;
            remote_user_id = 0;
            this_user_id = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.chat_channel != EChatChannel.Invalid)
            {
                writer.WritePropertyName("c");
                writer.Write((int)this.chat_channel);
            }
            // A min_chat_msg_sn of 0 is omitted, so in that case the receiver sees no b key at
            // all.
            if (this.min_chat_msg_sn != 0)
            {
                writer.WritePropertyName("b");
                writer.Write(this.min_chat_msg_sn);
            }
            if (this.remote_user_id != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(this.remote_user_id);
            }
            if (this.this_user_id != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(this.this_user_id);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Every field is an int and is read only when IsInt holds. For example, a numeric string
        /// under r is ignored, not parsed.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData jsonData1 = jsonData["c"];
                if (jsonData1.IsInt)
                    this.chat_channel = (EChatChannel) (int) jsonData1;
            }
            if (jsonData.ContainsKey("b"))
            {
                JsonData jsonData1 = jsonData["b"];
                if (jsonData1.IsInt)
                    this.min_chat_msg_sn = (int)jsonData1;
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData jsonData1 = jsonData["r"];
                if (jsonData1.IsInt)
                    this.remote_user_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData jsonData1 = jsonData["t"];
                if (jsonData1.IsInt)
                    this.this_user_id = (int)jsonData1;
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Randomizes only the three ints. chat_channel keeps its value, so a freshly constructed
        /// object still encodes without a c key.
        /// </summary>
        public void RandFillSelf()
        {
            this.min_chat_msg_sn = ProtocolHelper.GetRandNumber();
            this.remote_user_id = ProtocolHelper.GetRandNumber();
            this.this_user_id = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            this.chat_channel = EChatChannel.Invalid;
            this.min_chat_msg_sn = 0;
            this.remote_user_id = 0;
            this.this_user_id = 0;
        }
		public void VerifyFieldLength()
        {
        }
    }
    
    /// <summary>
    /// A batch of DeviceEnterMsg entries tagged with a server_id. Encoding, decoding, random fill
    /// and length checks are passed to DeviceEnterMsg one element at a time.
    /// </summary>
    public class DeviceLoginLogArray
    {
        /// <summary>
        /// At most 100 entries are encoded; VerifyFieldLength removes any surplus from this list.
        /// </summary>
        public static int data_array_max_len = 100;
        
        public int server_id;//服务器ID
        /// <summary>
        /// Created non-null in the constructor, and ResetMsg clears it rather than replacing it, so
        /// the loops in EncodeToJson and VerifyFieldLength can use it directly. Assigning null here
        /// would make those loops throw.
        /// </summary>
        public List<DeviceEnterMsg> data_array;//数据数组

        public DeviceLoginLogArray()
        {
            server_id = 0;
            data_array = new List<DeviceEnterMsg>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Trimming and the nested checks run before any output, so the array written below
            // holds at most 100 elements.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.server_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(this.server_id);
            }
            // An empty list writes no d key, so the receiver cannot tell an empty batch from a
            // missing one.
            if (this.data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (DeviceEnterMsg val in this.data_array)
                {
                    // Each element writes its own JSON object inside the array; VerifyFieldLength
                    // above has already checked every element.
                    val.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            // server_id travels under n. A server_id of 0 is never encoded, so decoding such
            // output leaves server_id at its previous value.
            if (jsonData.ContainsKey("n"))
            {
                JsonData jsonData1 = jsonData["n"];
                if (jsonData1.IsInt)
                    this.server_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData jsonData1 = jsonData["d"];
                // A d value that is not an array is ignored, and the list stays unchanged.
                if (jsonData1.IsArray)
                {
                    // Decoded entries are appended to whatever data_array already holds, so call
                    // ResetMsg before reusing the object. Decoding applies no 100-entry cap: a
                    // 150-element array yields 150 entries until the next encode trims them.
                    for (int i = 0; i < jsonData1.Count; i++)
                    {
                        DeviceEnterMsg val = new DeviceEnterMsg();
                        // The entry is added whatever DecodeFromJson returns, so an element it
                        // could not read still adds a DeviceEnterMsg.
                        val.DecodeFromJson(jsonData1[i]);
                        this.data_array.Add(val);
                    }
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            this.server_id = ProtocolHelper.GetRandNumber();
            // Appends 100 random entries, exactly the maximum, without clearing the list first. On
            // a non-empty list this pushes the count past 100, and the next VerifyFieldLength
            // trims it back.
            for (int i = 0; i < 100; i++)
            {
                DeviceEnterMsg val1 = new DeviceEnterMsg();
                val1.RandFillSelf();
                this.data_array.Add(val1);
            }
        }

        public void ResetMsg()
        {
            this.server_id = 0;
            // Clear keeps the same List instance, so any outside reference to data_array sees it
            // emptied.
            this.data_array.Clear();
        }
		public void VerifyFieldLength()
        {
            // For example, with 130 entries, RemoveRange(100, 30) keeps indices 0 to 99 and drops
            // the last 30.
            if (this.data_array.Count > DeviceLoginLogArray.data_array_max_len)
            {
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                this.data_array.RemoveRange(100, (this.data_array.Count - 100));
            }
            // Every remaining element is then checked by DeviceEnterMsg's own VerifyFieldLength.
            // This runs after the trim, so dropped entries are never checked.
            foreach (DeviceEnterMsg val in this.data_array)
            {
                val.VerifyFieldLength();
            }
        }
    }
    
}
