/*
 * Defines ten team messages of NetIOLayer: five client-to-gate commands and five gate-to-client
 * notices. Each class turns one message into a single text line and back. The line is the type's
 * header, then hex msg_sn, "-", hex msg_sign, "=", a JSON object and a newline. EncodeToString
 * calls EncodeToJson, which first runs VerifyFieldLength to trim the auth token and then hands "d"
 * to the payload's own encoder. DecodeFromString checks the header, skips it using
 * ParseMsgHeader's length and parses the rest with JsonMapper. DecodeFromJson then fills fields
 * key by key and keeps old values for missing keys, so a reused instance needs ResetMsg first.
 */
using System;
using System.Text;
using LitJson;
using Random = UnityEngine.Random;



//requrie msgdata NoticeTeamMemberState
//通知队伍成员状态
//C->S->AG
namespace NetIOLayer
{
    /// <summary>
    /// Gate-to-client notice whose whole payload is one TeamMemberStateMsg under JSON key "d". It
    /// carries no auth token or user id, unlike the client-to-gate commands in this file.
    /// </summary>
    public class GC_NoticeTeamMemberState_Msg : Message
    {
        public const int MSG_ID = 0x290c;
        /// <summary>
        /// The header text spells MSG_ID in hex followed by a dash, so the two must change
        /// together. DecodeFromString rejects any string that does not begin with it, and
        /// EncodeToString starts every output with it.
        /// </summary>
        public const string CONST_MSG_HEADER = "#290c-";
        /// <summary>
        /// Created in the constructor and decoded into in place. EncodeToJson, ResetMsg and
        /// VerifyFieldLength dereference it without a null check, so it must not be set to null
        /// from outside.
        /// </summary>
        public TeamMemberStateMsg data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }
        /// <summary>
        /// Returns a fresh instance on every call, with zero sequence and sign and a newly
        /// constructed payload.
        /// </summary>
        public static GC_NoticeTeamMemberState_Msg AllocateMessage()
        {
            return new GC_NoticeTeamMemberState_Msg();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public GC_NoticeTeamMemberState_Msg()
        {
            // Fixes the id at construction; DecodeFromString sets it again after parsing a header.
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new TeamMemberStateMsg();
        }

        /// <summary>
        /// Trims lengths first, then writes an object with the single key "d" holding the payload's
        /// JSON. There is no emptiness test, so "d" is written even for a freshly reset payload.
        /// </summary>
        public void EncodeToJson( JsonWriter writer )
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson( writer );
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the parsed value is not a JSON object. A missing "d" still
        /// returns true and leaves the previous payload contents untouched.
        /// </summary>
        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                data.DecodeFromJson( valueData );
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            // Builds header, hex sequence, "-", hex sign, "=", JSON and a newline. For example,
            // msg_sn 26 and msg_sign 255 give the prefix "#290c-1a-ff=" before the JSON.
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            // 2048 is only the starting capacity; the builder grows if the JSON is longer.
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            // The trailing newline ends the message line, so each encoded message occupies exactly
            // one line.
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                // A wrong header returns false without throwing. A null msg throws here instead
                // and falls into the catch block, which also yields false.
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                // The returned length is used as the index where the JSON body starts, so
                // everything up to and including "=" must be covered by it.
                int headerLength = ParseMsgHeader( msg );
                // Pins msg_id to this class's id after header parsing, whatever the parse left in
                // it.
                msg_id = MSG_ID;
                // A LitJson parse error, or an offset beyond the end of msg, throws and is caught
                // below.
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				// Errors are logged and turned into a false result rather than rethrown, so
				// callers only ever see the bool.
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            // Sequence and sign get random numbers, and the payload fills itself through its own
            // RandFillSelf.
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }


        public override void ResetMsg()
        {
            // Restores the constructor's zeros and clears the payload in place rather than
            // allocating a new one. This is what stops values from a previous decode leaking into
            // the next one.
            msg_sn = 0;
            msg_sign = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            // This type always reports false.
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            // The notice has no string field of its own to trim; length checks are left entirely
            // to the payload.
            data.VerifyFieldLength();
        }

    #region message-fields

    #endregion

    }
}









//requrie msgdata SendChatCmd ChatMsg
//延迟10s
//C->S->AG->TEAM_CTRL->TEAM_CTRL-CHAT_CTRL->CHAT_CTRL->CHAT_CTRL
//发送聊天
//C->G->AG
namespace NetIOLayer
{
    /// <summary>
    /// Client-to-gate chat command. Its JSON object holds an optional "t" auth token, an optional
    /// "a" user id and a SendChatCmd payload under "d".
    /// </summary>
    public class CG_SendTeamChat_Cmd : Message
    {
        public const int MSG_ID = 0x290d;
        public const string CONST_MSG_HEADER = "#290d-";
        /// <summary>
        /// Cut to auth_token_max_len characters before every encode. When it is empty or null, the
        /// "t" key is left out entirely.
        /// </summary>
        public string auth_token;
        /// <summary>
        /// Zero means absent on the wire. It is not written, and a decode without "a" keeps
        /// whatever value the instance already held.
        /// </summary>
        public int user_id;
        public SendChatCmd data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }
        public static CG_SendTeamChat_Cmd AllocateMessage()
        {
            return new CG_SendTeamChat_Cmd();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public CG_SendTeamChat_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = new SendChatCmd();
        }

        public void EncodeToJson( JsonWriter writer )
        {
            // Runs before writing, so an overlong token is shortened both in the output and in
            // this object. For example, a 20-character token is encoded and kept as its first 16
            // characters.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Empty and null tokens are both skipped, so the receiver cannot tell them apart.
            if( auth_token != null && auth_token.Length>0 )
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            // A user id of 0 is skipped, so 0 round-trips as a missing key.
            if( user_id != 0 )
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // "d" is written unconditionally, unlike "t" and "a".
            writer.WritePropertyName("d");
            data.EncodeToJson( writer );
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            // Each key is read only when present and of the expected JSON type. A "t" holding a
            // number or null is silently ignored, and auth_token keeps its old value.
            if( jsonData.ContainsKey("t") )
            {
                JsonData valueData = jsonData["t"];
                if(valueData.IsString)
                {
                    auth_token = (string)valueData;
                }
            }
            if( jsonData.ContainsKey("a") )
            {
                JsonData valueData = jsonData["a"];
                // LitJson marks numbers outside int range as long, so such an "a" fails IsInt and
                // is ignored rather than truncated.
                if(valueData.IsInt)
                {
                    user_id = (int)valueData;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                data.DecodeFromJson( valueData );
            }
            // Returns true even when none of the three keys is present.
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            // With sequence 0 and sign 0 this produces "#290d-0-0=" ahead of the JSON.
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                // Everything before the JSON body, including the hex sequence and sign, is handled
                // by ParseMsgHeader, not by this method.
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                // The token, user id and payload all come from one JSON object, so a single parse
                // failure rejects the whole message.
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // Requests 16 characters, equal to the current auth_token_max_len, so
            // VerifyFieldLength has nothing to cut unless that limit is lowered.
            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Resets to an empty string rather than null, matching the constructor; either way
            // EncodeToJson omits "t".
            auth_token = "";
            user_id = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            // A null token is left null here and simply not encoded.
            if( auth_token!=null )
            {
                // auth_token_max_len is a public static per class, so changing it alters this
                // check for every instance of this class only. With the limit at 16, a
                // 17-character token logs an error naming this message and keeps characters 0 to
                // 15.
                if( auth_token.Length > auth_token_max_len )
                {
					MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                    auth_token = auth_token.Substring(0,auth_token_max_len);
                }
            }
            // The payload is checked after the token, and it applies its own limits.
            data.VerifyFieldLength();
        }

    #region message-fields
        //玩家授权码
        public static int auth_token_max_len = 16;
    #endregion

    }
}









//requrie msgdata ChatMsg
//聊天通知
//C->S->AG
namespace NetIOLayer
{
    /// <summary>
    /// Gate-to-client chat notice carrying one ChatMsg under "d". It shares the layout of
    /// GC_NoticeTeamMemberState_Msg and differs only in id, header and payload type.
    /// </summary>
    public class GC_NoticeTeamChat_Msg : Message
    {
        public const int MSG_ID = 0x290e;
        public const string CONST_MSG_HEADER = "#290e-";
        public ChatMsg data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }
        public static GC_NoticeTeamChat_Msg AllocateMessage()
        {
            return new GC_NoticeTeamChat_Msg();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public GC_NoticeTeamChat_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Allocated up front so DecodeFromJson can fill it in place without a null check.
            data = new ChatMsg();
        }

        public void EncodeToJson( JsonWriter writer )
        {
            // Trimming happens on the payload before it is written, so the encoded chat reflects
            // the payload's length limits.
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson( writer );
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            // When "d" is absent, the previously decoded chat payload stays as it was.
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                data.DecodeFromJson( valueData );
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            // With sequence 0 and sign 0 the line starts "#290e-0-0=".
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                // The header check ensures a line meant for another message id is rejected before
                // any JSON parsing.
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // The payload object is reused and cleared rather than replaced, so references to it
            // held elsewhere still see the reset.
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }

    #region message-fields

    #endregion

    }
}









//requrie msgdata TeamMemberSkillMsg
//延迟10s
//C->S->AG->TEAM_CTRL->TEAM_CTRL-TEAM_CTRL->DB->TEAM_CTRL
//修改队伍成员的技能配置
//C->G->AG
namespace NetIOLayer
{
    /// <summary>
    /// Client-to-gate command with a token, a user id and a TeamMemberSkillMsg payload. The same
    /// payload type is also carried by GC_NoticeTeamMemberSkill_Msg below.
    /// </summary>
    public class CG_SetTeamMemberSkill_Cmd : Message
    {
        public const int MSG_ID = 0x2915;
        /// <summary>
        /// Must match MSG_ID in hex; both are used by the framing, the constant on the wire and the
        /// id in msg_id.
        /// </summary>
        public const string CONST_MSG_HEADER = "#2915-";
        public string auth_token;
        public int user_id;
        public TeamMemberSkillMsg data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }
        public static CG_SetTeamMemberSkill_Cmd AllocateMessage()
        {
            return new CG_SetTeamMemberSkill_Cmd();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public CG_SetTeamMemberSkill_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = new TeamMemberSkillMsg();
        }

        public void EncodeToJson( JsonWriter writer )
        {
            // Trims the token and then the payload before anything is written.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // The token is omitted when empty, so an unauthenticated instance encodes without "t".
            if( auth_token != null && auth_token.Length>0 )
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            if( user_id != 0 )
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // The payload is always written, even when its fields are at their reset values.
            writer.WritePropertyName("d");
            data.EncodeToJson( writer );
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            if( jsonData.ContainsKey("t") )
            {
                JsonData valueData = jsonData["t"];
                if(valueData.IsString)
                {
                    auth_token = (string)valueData;
                }
            }
            if( jsonData.ContainsKey("a") )
            {
                JsonData valueData = jsonData["a"];
                // Only an int-typed "a" is accepted; a string such as "5" leaves user_id
                // unchanged.
                if(valueData.IsInt)
                {
                    user_id = (int)valueData;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                // The payload decodes itself; whatever it does with bad input is not reflected in
                // this method's return value.
                data.DecodeFromJson( valueData );
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                // The text after the header is handed to LitJson as-is, so a trailing newline from
                // EncodeToString is included in what it parses.
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // A 16-character random token, matching the limit, so the trim step leaves it intact.
            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Resetting the token and id means a reused instance encodes without "t" and "a" until
            // they are set again.
            auth_token = "";
            user_id = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            if( auth_token!=null )
            {
                if( auth_token.Length > auth_token_max_len )
                {
					// Logs the overflow and then truncates instead of rejecting, so encoding
					// proceeds with the shortened token.
					MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                    auth_token = auth_token.Substring(0,auth_token_max_len);
                }
            }
            data.VerifyFieldLength();
        }

    #region message-fields
        //请求的令牌
        public static int auth_token_max_len = 16;
    #endregion

    }
}









//requrie msgdata TeamMemberSkillMsg
//修改战斗技能配置通知
//C->S->AG
namespace NetIOLayer
{
    /// <summary>
    /// Gate-to-client notice carrying a TeamMemberSkillMsg under "d", the same payload type the
    /// SetTeamMemberSkill command sends.
    /// </summary>
    public class GC_NoticeTeamMemberSkill_Msg : Message
    {
        public const int MSG_ID = 0x290f;
        public const string CONST_MSG_HEADER = "#290f-";
        public TeamMemberSkillMsg data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }
        public static GC_NoticeTeamMemberSkill_Msg AllocateMessage()
        {
            return new GC_NoticeTeamMemberSkill_Msg();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public GC_NoticeTeamMemberSkill_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Fresh payload per instance; AllocateMessage therefore never shares payloads between
            // messages.
            data = new TeamMemberSkillMsg();
        }

        public void EncodeToJson( JsonWriter writer )
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson( writer );
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            // A missing "d" leaves the skill payload untouched while still reporting success.
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                data.DecodeFromJson( valueData );
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            // With sequence 0 and sign 0 the line starts "#290f-0-0=".
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }


        public override void ResetMsg()
        {
            // Only sequence, sign and payload exist to reset here, since notices carry no token or
            // user id.
            msg_sn = 0;
            msg_sign = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }

    #region message-fields

    #endregion

    }
}









//requrie msgdata TeamMemberSkinMsg
//修改战斗皮肤配置通知
//C->S->AG
namespace NetIOLayer
{
    /// <summary>
    /// Gate-to-client notice carrying a TeamMemberSkinMsg under "d", with the same framing as the
    /// other notices in this file.
    /// </summary>
    public class GC_NoticeTeamMemberSkin_Msg : Message
    {
        public const int MSG_ID = 0x2910;
        public const string CONST_MSG_HEADER = "#2910-";
        public TeamMemberSkinMsg data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }
        public static GC_NoticeTeamMemberSkin_Msg AllocateMessage()
        {
            return new GC_NoticeTeamMemberSkin_Msg();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public GC_NoticeTeamMemberSkin_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Allocated here so DecodeFromJson and EncodeToJson can use the payload directly.
            data = new TeamMemberSkinMsg();
        }

        public void EncodeToJson( JsonWriter writer )
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson( writer );
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            // An absent "d" leaves the skin payload as it was before the call.
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                data.DecodeFromJson( valueData );
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            // With sequence 0 and sign 0 the line starts "#2910-0-0=".
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            // Random sequence and sign, plus a payload filled by its own RandFillSelf.
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }

    #region message-fields

    #endregion

    }
}








//请求队长权限交接
//C->S->AG
namespace NetIOLayer
{
    /// <summary>
    /// Client-to-gate command whose payload is a bare int under "d" rather than an object. Besides
    /// that int it carries the usual token and user id.
    /// </summary>
    public class CG_SwitchTeamCaptaion_Cmd : Message
    {
        public const int MSG_ID = 0x2911;
        public const string CONST_MSG_HEADER = "#2911-";
        public string auth_token;
        public int user_id;
        /// <summary>
        /// Written only when non-zero, and read only when the JSON value is an int.
        /// </summary>
        public int data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }
        public static CG_SwitchTeamCaptaion_Cmd AllocateMessage()
        {
            return new CG_SwitchTeamCaptaion_Cmd();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public CG_SwitchTeamCaptaion_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = 0;
        }

        public void EncodeToJson( JsonWriter writer )
        {
            // Only the token can be trimmed here; an int payload has no length to check.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( auth_token != null && auth_token.Length>0 )
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            if( user_id != 0 )
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // Unlike object payloads, an int payload of 0 is left out. A receiver therefore sees
            // no "d" and keeps its own default.
            if( data != 0 )
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            if( jsonData.ContainsKey("t") )
            {
                JsonData valueData = jsonData["t"];
                if(valueData.IsString)
                {
                    auth_token = (string)valueData;
                }
            }
            if( jsonData.ContainsKey("a") )
            {
                JsonData valueData = jsonData["a"];
                if(valueData.IsInt)
                {
                    user_id = (int)valueData;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                // A "d" that is not an int, for example a float or a string, is ignored and data
                // keeps its previous value.
                if(valueData.IsInt)
                {
                    data = (int)valueData;
                }
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            // With sequence 0 and sign 0 the line starts "#2911-0-0=".
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            // Unlike the object-payload classes, the random fill sets the int payload directly.
            data = ProtocolHelper.GetRandNumber();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            // Zeroing data makes the next encode omit "d".
            data = 0;
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            // There is no payload check after the token, because data is a plain int.
            if( auth_token!=null )
            {
                if( auth_token.Length > auth_token_max_len )
                {
					MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                    auth_token = auth_token.Substring(0,auth_token_max_len);
                }
            }
        }

    #region message-fields
        //请求的令牌
        public static int auth_token_max_len = 16;
    #endregion

    }
}









//requrie msgdata SwitchTeamMapLevelIdCmd
//切换组队的地图类型
//C->S->AG
namespace NetIOLayer
{
    /// <summary>
    /// Client-to-gate command with a token, a user id and a SwitchTeamMapLevelIdCmd object under
    /// "d".
    /// </summary>
    public class CG_SwitchTeamMapLevelId_Cmd : Message
    {
        public const int MSG_ID = 0x2912;
        public const string CONST_MSG_HEADER = "#2912-";
        public string auth_token;
        public int user_id;
        public SwitchTeamMapLevelIdCmd data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }
        public static CG_SwitchTeamMapLevelId_Cmd AllocateMessage()
        {
            return new CG_SwitchTeamMapLevelId_Cmd();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public CG_SwitchTeamMapLevelId_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            // Constructed here; the encode, reset and verify steps all call into this object
            // without a null check.
            data = new SwitchTeamMapLevelIdCmd();
        }

        public void EncodeToJson( JsonWriter writer )
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( auth_token != null && auth_token.Length>0 )
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            if( user_id != 0 )
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // "d" is always written, so even a reset payload produces a "d" key.
            writer.WritePropertyName("d");
            data.EncodeToJson( writer );
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            if( jsonData.ContainsKey("t") )
            {
                JsonData valueData = jsonData["t"];
                if(valueData.IsString)
                {
                    auth_token = (string)valueData;
                }
            }
            if( jsonData.ContainsKey("a") )
            {
                JsonData valueData = jsonData["a"];
                if(valueData.IsInt)
                {
                    user_id = (int)valueData;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                // The payload parses its own fields from the nested value.
                data.DecodeFromJson( valueData );
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            // With sequence 0 and sign 0 the line starts "#2912-0-0=".
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            if( auth_token!=null )
            {
                if( auth_token.Length > auth_token_max_len )
                {
					MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                    // Truncation replaces the field with a new shorter string before encoding
                    // continues.
                    auth_token = auth_token.Substring(0,auth_token_max_len);
                }
            }
            // The payload's own limits are applied after the token trim.
            data.VerifyFieldLength();
        }

    #region message-fields
        //请求的令牌
        public static int auth_token_max_len = 16;
    #endregion

    }
}









//踢出玩家请求
//C->S->AG
namespace NetIOLayer
{
    /// <summary>
    /// Client-to-gate command with a token, a user id and a bare int under "d", framed exactly like
    /// CG_SwitchTeamCaptaion_Cmd but with its own id.
    /// </summary>
    public class CG_KickTeamMember_Cmd : Message
    {
        public const int MSG_ID = 0x2913;
        public const string CONST_MSG_HEADER = "#2913-";
        public string auth_token;
        public int user_id;
        /// <summary>
        /// Omitted from the JSON when 0, and decoded only from an int value.
        /// </summary>
        public int data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }
        public static CG_KickTeamMember_Cmd AllocateMessage()
        {
            return new CG_KickTeamMember_Cmd();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public CG_KickTeamMember_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = 0;
        }

        public void EncodeToJson( JsonWriter writer )
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( auth_token != null && auth_token.Length>0 )
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            if( user_id != 0 )
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // A data value of 0 is not sent, so 0 cannot be told apart from a missing key.
            if( data != 0 )
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            if( jsonData.ContainsKey("t") )
            {
                JsonData valueData = jsonData["t"];
                if(valueData.IsString)
                {
                    auth_token = (string)valueData;
                }
            }
            if( jsonData.ContainsKey("a") )
            {
                JsonData valueData = jsonData["a"];
                if(valueData.IsInt)
                {
                    user_id = (int)valueData;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                if(valueData.IsInt)
                {
                    // The cast succeeds because IsInt was checked first; other numeric kinds are
                    // skipped.
                    data = (int)valueData;
                }
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            // With sequence 0 and sign 0 the line starts "#2913-0-0=".
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            // Random value for the int payload, set directly rather than through a nested
            // RandFillSelf.
            data = ProtocolHelper.GetRandNumber();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = 0;
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        public void VerifyFieldLength()
        {
            if( auth_token!=null )
            {
                if( auth_token.Length > auth_token_max_len )
                {
					MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                    auth_token = auth_token.Substring(0,auth_token_max_len);
                }
            }
        }

    #region message-fields
        //请求的令牌
        public static int auth_token_max_len = 16;
    #endregion

    }
}









//队伍踢出通知
//C->S->AG->TEAM_CTRL->TEAM_CTRL-TEAM_CTRL->DB->TEAM_CTRL
//C->G->AG
namespace NetIOLayer
{
    /// <summary>
    /// Gate-to-client message whose only content is an int under "d"; it has no token, user id or
    /// payload object.
    /// </summary>
    public class GC_TeamMemberBeKicked_Cmd : Message
    {
        public const int MSG_ID = 0x2914;
        public const string CONST_MSG_HEADER = "#2914-";
        /// <summary>
        /// Encoded only when non-zero and decoded only from an int.
        /// </summary>
        public int data;
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }
        public static GC_TeamMemberBeKicked_Cmd AllocateMessage()
        {
            return new GC_TeamMemberBeKicked_Cmd();
        }
        public static void RecycleMessage( Message msg )
        {
        }
        // constructor
        public GC_TeamMemberBeKicked_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        public void EncodeToJson( JsonWriter writer )
        {
            // Nothing here is ever trimmed, because this class has no string fields.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // With data 0 the JSON is just "{}", so sequence 0 and sign 0 give the full line
            // "#2914-0-0={}\n".
            if( data != 0 )
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson( JsonData jsonData )
        {
            if( jsonData.IsObject == false )
            {
                return false;
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData valueData = jsonData["d"];
                // A non-int "d" is skipped, and data keeps its value from before the call.
                if(valueData.IsInt)
                {
                    data = (int)valueData;
                }
            }
            return true;
        }

        // 用json风格编码消息
        public override string EncodeToString()
        {
            JsonWriter jWriter = new JsonWriter();
            EncodeToJson( jWriter );
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER,2048);
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append( jWriter.ToString() ).Append("\n");
            return sb.ToString();
        }
        // 用json风格解码消息
        public override bool DecodeFromString( string msg )
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int headerLength = ParseMsgHeader( msg );
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject( msg.Substring(headerLength) );
                // Returns false when the body is not a JSON object; an empty object is accepted
                // and changes nothing.
                return DecodeFromJson( jsonData );
            } catch(Exception ex) {
				MyLogger.LogError(ex.ToString());
			}
            return false;
        }

        //占位函数，应该由外部逻辑调用，修改自身字段的值
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // Random value for the single int field.
            data = ProtocolHelper.GetRandNumber();
        }


        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Zeroing data makes the next encode produce an empty JSON object.
            data = 0;
        }

        public override bool GetShortFlag()
        {
            bool flag = false;
            return flag;
        }

        /// <summary>
        /// There are no string fields, so nothing needs trimming.
        /// </summary>
        public void VerifyFieldLength()
        {
        }

    #region message-fields

    #endregion

    }
}
