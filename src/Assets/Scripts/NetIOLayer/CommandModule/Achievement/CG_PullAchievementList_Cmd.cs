/*
 * Builds and parses the client-to-gate request for the achievement list, which carries a token, a
 * user id and one int under the short JSON keys "t", "a" and "d". EncodeToString calls
 * EncodeToJson, which first trims the token through VerifyFieldLength, and then wraps the JSON in
 * the header, the hex sequence and sign values, "=" and a trailing newline. DecodeFromString
 * checks the header, lets the base ParseMsgHeader find where the JSON starts, and passes the rest
 * to DecodeFromJson. Empty or zero fields are not written, and keys that are absent are not read,
 * so both sides rely on the constructor's defaults. ResetMsg restores those defaults, and
 * RandFillSelf fills every field with random values.
 */
using System;
using LitJson;
using System.Text;

namespace NetIOLayer
{

    //消息id:9217
    //消息头:#2401-
    //消息说明:请求拉取 成就任务列表;领取奖励后的成就任务组 / 玩家所有的成就任务组;
    //消息功能点描述:拉取成就任务列表
    //消息发送方:客户端
    //消息接收方:服务端
    public class CG_PullAchievementList_Cmd : Message
    {
        public const int MSG_ID = 9217;
        public const string CONST_MSG_HEADER = "#2401-";
        /// <summary>
        /// Sent under key "t"; before each encode, VerifyFieldLength cuts it to auth_token_max_len
        /// characters.
        /// </summary>
        public string auth_token;
        public int user_id;
        public int data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }

        /// <summary>
        /// Static and writable, so a change applies to every instance; the 16-character token from
        /// RandFillSelf fits exactly.
        /// </summary>
        public static int auth_token_max_len = 16;

        public static CG_PullAchievementList_Cmd AllocateMessage()
        {
            return new CG_PullAchievementList_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
            return;
        }

        public CG_PullAchievementList_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0x00;
            msg_sign = 0x00;
            auth_token = "";
            user_id = 0;
            data = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Runs before anything is written, so an oversized token is trimmed in the field
            // itself and not only in the output.
            VerifyFieldLength();

            writer.WriteObjectStart();
            // A null or empty token and zero ints are skipped, so the receiver must treat an
            // absent key as the default value.
            if((null != auth_token) && (auth_token.Length > 0)) {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }

            if(user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

            if(data != 0) {
                writer.WritePropertyName("d");
                writer.Write(data);
            }

            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject) {
                return false;
            }

            // A key with the wrong JSON type is ignored and the field keeps its previous value;
            // only a non-object root makes this method return false.
            if(jsonData.ContainsKey("t")) {
                JsonData field1 = jsonData["t"];
                if(field1.IsString) {
                    auth_token = (string)field1;
                }
            }

            if(jsonData.ContainsKey("a")) {
                JsonData field2 = jsonData["a"];
                if(field2.IsInt) {
                    user_id = (int)field2;
                }
            }

            if(jsonData.ContainsKey("d")) {
                JsonData field3 = jsonData["d"];
                if(field3.IsInt) {
                    data = (int)field3;
                }
            }

            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
           
            // Example: msg_sn 26 and msg_sign 255 give "#2401-1a-ff={...}" followed by a newline.
            StringBuilder msgBuilder = new StringBuilder(CONST_MSG_HEADER, 2048);
            msgBuilder.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            msgBuilder.Append(writer.ToString()).Append("\n");
            return msgBuilder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }   
                // The base ParseMsgHeader returns the offset where the JSON body begins, and
                // msg_id is then set to this type's id.
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;

                JsonData jd = JsonMapper.ToObject(msg.Substring(index));
                return DecodeFromJson(jd);
            } catch(Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            data = ProtocolHelper.GetRandNumber();
        }

        public override void ResetMsg()
        {
            msg_sn = 0x00;
            msg_sign = 0x00;
            auth_token = "";
            user_id = 0;
            data = 0;
        }

        public override bool GetShortFlag()
        {
            return true;
        }

        public void VerifyFieldLength()
        {
            // An over-long token is logged and cut to its first 16 characters, so a 20-character
            // token loses its last 4.
            if((auth_token != null) && (auth_token.Length > auth_token_max_len)) {
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
        }
    }
}//namespace NetIOLayer
