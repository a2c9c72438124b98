/*
 * Builds and parses the gate-to-client reply that reports a single EResponseCode under the JSON
 * key "d". EncodeToString writes the JSON object after the "#1f14-" header and the hex msg_sn and
 * msg_sign. DecodeFromString checks the header, lets ParseMsgHeader measure it and reads the code
 * back from the remaining text. EResponseCode.Invalid serves both as the default value and as the
 * marker for an absent code, in both directions.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using LitJson;


namespace NetIOLayer
{
    public class GC_PlayerExitMatch_Msg : Message
    {
        /// <summary>
        /// 7956 is 0x1f14, which matches the hex digits in CONST_MSG_HEADER.
        /// </summary>
        public const int MSG_ID = 7956;
        public const string CONST_MSG_HEADER = "#1f14-";

        public EResponseCode data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }

        public static GC_PlayerExitMatch_Msg AllocateMessage()
        {
            return new GC_PlayerExitMatch_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public GC_PlayerExitMatch_Msg()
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
            // Invalid is never written, so a message holding it encodes as the empty object {},
            // and decoding {} leaves data as it was, which is Invalid after construction or
            // ResetMsg.
            if (data != EResponseCode.Invalid)
            {
                writer.WritePropertyName("d");
                writer.Write((int) data);
            }

            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("d"))
            {
                var cur = jsonData["d"];
                // The integer is cast straight to the enum, so a number with no named member is
                // kept as that raw value, and a non-integer "d" is ignored.
                if (cur.IsInt) data = (EResponseCode) ((int) cur);
            }

            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new();
            EncodeToJson(writer);
            StringBuilder sb = new(CONST_MSG_HEADER, 2048);
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append(writer.ToString()).Append("\n");
            return sb.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                int header_len = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(header_len));
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                // Parse failures from JsonMapper and any other exceptions are logged and reported
                // as false rather than rethrown.
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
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
