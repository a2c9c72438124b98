/*
 * Encodes and decodes a fight-to-client message that carries an EResponseCode as its integer
 * value, in the shared text form: header, hex sequence and sign, and JSON. EncodeToString wraps
 * the output of EncodeToJson, and DecodeFromString parses the text after the header into
 * DecodeFromJson. The constructor and ResetMsg use EResponseCode.Invalid as the empty value.
 * RandFillSelf randomizes only the sequence and the sign.
 */
using System;
using System.Text;
using LitJson;

namespace NetIOLayer
{
    //离开副本 send
    public class FC_PVP_ExitCopyMap_Msg : Message
    {
        public const int MSG_ID = 8195;
        /// <summary>
        /// 8195 in hex is 0x2003, which gives this header.
        /// </summary>
        public const string CONST_MSG_HEADER = "#2003-";
        /// <summary>
        /// Invalid is the sentinel. It is never written, and a message without "d" decodes to
        /// whatever value the field already holds.
        /// </summary>
        public EResponseCode data;   //数据

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_ExitCopyMap_Msg AllocateMessage()
        {
            return new FC_PVP_ExitCopyMap_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_ExitCopyMap_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = EResponseCode.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // The enum goes on the wire as its integer value. Invalid produces {}.
            if (data != EResponseCode.Invalid)
            {
                writer.WritePropertyName("d");
                writer.Write((int)data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
                return false;

            if (jsonData.ContainsKey("d"))
            {
                JsonData element = jsonData["d"];
                // Any integer is cast to EResponseCode, including values the enum does not define.
                // C# allows such casts without error.
                if (element.IsInt)
                    data = (EResponseCode)((int)element);
            }
            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
            // Example: msg_sn 5, msg_sign 12 and a code whose integer value is 1 give
            // "#2003-5-c={"d":1}" followed by a newline.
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
                startIndex = ParseMsgHeader(msg);
                // The JSON begins at the index ParseMsgHeader returns. msg_id is restored from the
                // constant.
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(startIndex));
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                // Malformed text or a null line is logged, and the method returns false.
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            // data keeps its current value here. Only the sequence and the sign are randomized.
            msg_sign = ProtocolHelper.GetRandNumber();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            data = EResponseCode.Invalid;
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
