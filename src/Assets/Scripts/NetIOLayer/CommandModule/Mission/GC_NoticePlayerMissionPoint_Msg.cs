/*
 * Builds and parses the gate-to-client notice of a change in mission points, whose only payload is
 * a nested PlayerMissionPointMsg under key "d". EncodeToString writes "#2305-", the hex sequence
 * and sign values, "=", the JSON and a newline. DecodeFromString checks that header, skips past it
 * with ParseMsgHeader and fills the nested object in place. There is no token or user id, so
 * ResetMsg and RandFillSelf set only the two header numbers themselves and pass the rest to the
 * nested object, and VerifyFieldLength delegates entirely.
 */
using System;
using LitJson;
using System.Text;

namespace NetIOLayer
{

    //消息id:8965
    //消息头:#2305-
    //消息说明:任务活跃度变化通知
    //消息功能点描述:任务活跃度变化通知
    //消息发送方:服务端
    //消息接收方:客户端
    public class GC_NoticePlayerMissionPoint_Msg : Message
    {
        public const int MSG_ID = 8965;
        public const string CONST_MSG_HEADER = "#2305-";
        /// <summary>
        /// Created once in the constructor; decode, reset and random fill all work on this same
        /// instance.
        /// </summary>
        public PlayerMissionPointMsg data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }

        public static GC_NoticePlayerMissionPoint_Msg AllocateMessage()
        {
            return new GC_NoticePlayerMissionPoint_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
            return;
        }

        public GC_NoticePlayerMissionPoint_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0x00;
            msg_sign = 0x00;
            data = new PlayerMissionPointMsg();
        }

        public void EncodeToJson(JsonWriter writer)
        {
        VerifyFieldLength();

            writer.WriteObjectStart();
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

            // A missing "d" leaves the previous payload untouched, and the result of the nested
            // decode does not change the true returned here.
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
            // Example: msg_sn 255 and msg_sign 0 give "#2305-ff-0=" before the JSON.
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
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;

                JsonData jd = JsonMapper.ToObject(msg.Substring(index));
                return DecodeFromJson(jd);
            } catch(Exception e) {
                // Exceptions, including those from a null msg or malformed JSON, are logged, and
                // the method returns false.
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0x00;
            msg_sign = 0x00;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            return true;
        }

        public void VerifyFieldLength()
        {
            //字段 对象
            data.VerifyFieldLength();
        }
    }
}//namespace NetIOLayer
