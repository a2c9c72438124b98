/*
 * Builds and parses the gate-to-client notice that carries an achievement list together with a
 * token and a user id. It uses the same wire layout as the pull request: JSON keys "t", "a" and
 * "d", wrapped in "#2402-", the hex sequence and sign values, "=" and a trailing newline. The
 * nested AchievementList is created in the constructor, and the other methods act on that one
 * object in place. Encoding, decoding, reset, random fill and the length checks all hand the
 * list's share of the work to that object.
 */
using System;
using LitJson;
using System.Text;

namespace NetIOLayer
{

    //消息id:9218
    //消息头:#2402-
    //消息说明:下发 1.1个完成的成就任务组; 2.玩家所有的成就任务组;
    //消息功能点描述:下发成就任务列表
    //消息发送方:服务端
    //消息接收方:客户端
    public class GC_NoticeAchievementList_Msg : Message
    {
        public const int MSG_ID = 9218;
        public const string CONST_MSG_HEADER = "#2402-";
        public string auth_token;
        public int user_id;
        /// <summary>
        /// Created in the constructor and then reused; DecodeFromJson, ResetMsg and RandFillSelf
        /// change it in place rather than assigning a new list.
        /// </summary>
        public AchievementList data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }

        public static int auth_token_max_len = 16;

        public static GC_NoticeAchievementList_Msg AllocateMessage()
        {
            return new GC_NoticeAchievementList_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
            return;
        }

        public GC_NoticeAchievementList_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0x00;
            msg_sign = 0x00;
            auth_token = "";
            user_id = 0;
            data = new AchievementList();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Trims the token and then runs the nested list's own length checks before anything is
            // written.
            VerifyFieldLength();

            writer.WriteObjectStart();
            if((null != auth_token) && (auth_token.Length > 0)) {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }

            if(user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

            //对象
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);

            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject) {
                return false;
            }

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

            // The nested list decodes into the existing object; whatever that decode returns, this
            // method still returns true once the root is an object.
            if(jsonData.ContainsKey("d")) {
                JsonData field3 = jsonData["d"];
                data.DecodeFromJson(field3);
            }

            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
           
            StringBuilder msgBuilder = new StringBuilder(CONST_MSG_HEADER, 2048);
            // Example: msg_sn 1 and msg_sign 16 produce "#2402-1-10=", followed by the JSON and a
            // newline.
            msgBuilder.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            msgBuilder.Append(writer.ToString()).Append("\n");
            return msgBuilder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try {
                // A message with another header is rejected before any parsing; exceptions,
                // including one from a null string, are logged and the method returns false.
                if(!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }   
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
            // Randomizes the nested list in place instead of replacing it.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0x00;
            msg_sign = 0x00;
            auth_token = "";
            user_id = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            return true;
        }

        public void VerifyFieldLength()
        {
            if((auth_token != null) && (auth_token.Length > auth_token_max_len)) {
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }

            //字段 对象
            data.VerifyFieldLength();
        }
    }
}//namespace NetIOLayer
