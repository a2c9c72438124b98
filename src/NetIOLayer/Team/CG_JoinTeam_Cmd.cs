/*
 * Defines the client-to-gate join request: an auth token, a user id and a nested JoinTeamCmd body,
 * converted to and from one text line. EncodeToString writes the header, the serial and signature
 * in hex, "=", the JSON from EncodeToJson and a newline. EncodeToJson first runs
 * VerifyFieldLength, which can shorten the token on the object itself. DecodeFromString checks the
 * header, skips past it with ParseMsgHeader and passes the JSON to DecodeFromJson. Decoding only
 * overwrites keys that are present, so a reused instance should be cleared with ResetMsg first.
 */
namespace NetIOLayer
{
    using System;
    using System.Text;

    /*该文件是CG_JoinTeam_Cmd消息类*/
    /*发送一个加入到某队伍的的请求*/
    /*外部网关->服务器网关*/
    /*JsonText: #2902-AAAA-BBBB={"t":"","a":0,"d":{"targetUserId":0,}}*/

    public class CG_JoinTeam_Cmd: Message
    {
        /// <summary>
        /// message identity id
        /// </summary>
        public const int MSG_ID = 10498;

        /// <summary>
        /// message header string
        /// </summary>
        public const string CONST_MSG_HEADER = "#2902-";

        /// <summary>
        /// Static and writable, so this limit is shared by every instance and changing it affects
        /// all of them.
        /// </summary>
        public static int auth_token_max_len = 16;
        public string auth_token; //用户令牌
        public int user_id; //用户Id
        /// <summary>
        /// Created in the constructor and cleared in place by ResetMsg, so the encode and decode
        /// paths never need a null check on it.
        /// </summary>
        public JoinTeamCmd data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }

        public static CG_JoinTeam_Cmd AllocateMessage()
        {
            return new CG_JoinTeam_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        /// <summary>
        /// CG_JoinTeam_Cmd constructor
        /// </summary>
        public CG_JoinTeam_Cmd()
        {
            this.msg_id = MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;

            auth_token = "";
            user_id = 0;
            data = new JoinTeamCmd();
        }

        /// <summary>
        /// encode class to struct strim
        /// </summary>

        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            // Runs before anything is written, so an over-long token is truncated in this object
            // as well as in the output.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (auth_token != null && auth_token.Length > 0)
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }

            // A user_id of 0 is left out, so on a freshly reset instance a 0 and a missing "a" key
            // read back the same.
            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

            // Unlike "t" and "a", "d" is always written, as whatever JoinTeamCmd emits.
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// decode json data to message class
        /// </summary>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            // Only a non-object root fails; missing keys or values of the wrong type are skipped
            // and true is still returned.
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData fieldData = jsonData["t"];
                if (fieldData.IsString)
                {
                    auth_token = (string)fieldData;
                }
            }

            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData fieldData = jsonData["a"];
                if (fieldData.IsInt)
                {
                    user_id = (int)fieldData;
                }
            }

            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData fieldData = jsonData["d"];
                // Decodes into the existing body object; the nested call's outcome does not change
                // this method's result.
                data.DecodeFromJson(fieldData);
            }

            return true;
        }

        /// <summary>
        /// encode to string
        /// </summary>
        /// <returns></returns>
        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);

            StringBuilder strBuilder = new StringBuilder(CONST_MSG_HEADER, 2048); //"#2902-"
            // Hex is lower case and unpadded: msg_sn 255 and msg_sign 16 give "#2902-ff-10=", and
            // a negative value such as -1 prints as ffffffff.
            strBuilder.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");

            strBuilder.Append(writer.ToString()).Append("\n");
		    return strBuilder.ToString();
        }

        /// <summary>
        /// only for DEBUG!!!
	    /// decode from unencrpted string
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool DecodeFromString(string msg)
        {
            try
                {
                    // A null msg throws here, is caught below, and the method returns false.
                    if (!msg.StartsWith(CONST_MSG_HEADER))
                    {
                        return false;
                    }

                    int headLen = ParseMsgHeader(msg);
                    this.msg_id = MSG_ID;

                    LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(headLen));
                    return DecodeFromJson(jsonData);
                }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }

            return false;
        }
        /// <summary>
        /// fill struct with random data
        /// </summary>
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();

            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }

        /// <summary>
        /// the struct might be reused
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;

            auth_token = "";
            user_id = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            return false;
        }

        /// <summary>
        /// VerifyFieldLength
        /// </summary>
        public void VerifyFieldLength()
        {
            // Truncates rather than rejects: a 20-character token keeps its first 16 characters
            // and an error is logged.
            if (auth_token != null && auth_token.Length > auth_token_max_len)
            {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
            data.VerifyFieldLength();
        }
    }
}
