/*
 * Encodes and decodes the fight-to-client message that carries one integer for an actor to
 * destroy. The text form is the header, the hex sequence and sign, and a JSON object.
 * EncodeToString wraps the output of EncodeToJson. DecodeFromString validates the header, parses
 * the JSON after it and hands the object to DecodeFromJson. ResetMsg brings the instance back to
 * the all-zero state the constructor creates.
 */
using System;
using System.Text;
using LitJson;

namespace NetIOLayer
{
    //销毁角色 barcast
    public class FC_PVP_DestroyActor_Msg : Message
    {
        public const int MSG_ID = 8199;
        /// <summary>
        /// 8199 written in hex is 0x2007, hence "#2007-".
        /// </summary>
        public const string CONST_MSG_HEADER = "#2007-";
        /// <summary>
        /// Zero is treated as absent on the wire: it is not encoded, and a missing key leaves the
        /// field untouched.
        /// </summary>
        public int data;   //数据

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_DestroyActor_Msg AllocateMessage()
        {
            return new FC_PVP_DestroyActor_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_DestroyActor_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // For data = 0 the output is {}, so a receiver cannot tell zero apart from an omitted
            // value.
            if (data!=0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
                return false;

            // Only an integer "d" is taken. Anything else is ignored, and the method still returns
            // true because the outer object was valid.
            if (jsonData.ContainsKey("d"))
            {
                JsonData element = jsonData["d"];
                if (element.IsInt)
                    data = (int)element;
            }
            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
            // Example: msg_sn 4095, msg_sign 1 and data 7 give "#2007-fff-1={"d":7}" followed by a
            // newline.
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append(writer.ToString()).Append("\n");
            return sb.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                    return false;

                int startIndex;
                // ParseMsgHeader returns the offset of the JSON text. msg_id is reset to the
                // constant.
                startIndex = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(startIndex));
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                // Errors such as malformed JSON or a null line are logged, and the method returns
                // false.
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data = ProtocolHelper.GetRandNumber();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
        }
    }
}
