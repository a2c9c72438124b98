/*
 * Builds and parses one client-to-fight message that carries an EnterCopyMapToken under the JSON
 * key "d". EncodeToString calls EncodeToJson, which first runs VerifyFieldLength, and then puts
 * the header, msg_sn and msg_sign in lowercase hex before the JSON. DecodeFromString checks the
 * header, lets ParseMsgHeader find where the JSON begins and hands the parsed object to
 * DecodeFromJson. The token object is created once in the constructor and is reused by reset,
 * random fill and decoding.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using LitJson;


namespace NetIOLayer
{
    public class CF_PVP_EnterCopyMap_Cmd : Message
    {
        public const int MSG_ID = 8192;
        /// <summary>
        /// The header is MSG_ID in hex (8192 is 0x2000) followed by a dash, and DecodeFromString
        /// rejects any text that does not start with it.
        /// </summary>
        public const string CONST_MSG_HEADER = "#2000-";

        public EnterCopyMapToken data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToFight;
        }

        public static CF_PVP_EnterCopyMap_Cmd AllocateMessage()
        {
            return new CF_PVP_EnterCopyMap_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CF_PVP_EnterCopyMap_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new EnterCopyMapToken();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            // A missing "d" key still counts as success and leaves the current token untouched, so
            // decoding into a reused instance keeps old values unless ResetMsg ran first.
            if (jsonData.ContainsKey("d"))
            {
                var cur = jsonData["d"];
                data.DecodeFromJson(cur);
            }

            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new();
            EncodeToJson(writer);
            StringBuilder sb = new(CONST_MSG_HEADER, 2048);
            // For example, msg_sn 26 and msg_sign 255 give "#2000-1a-ff=", which is followed by
            // the JSON body and a newline.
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
            msg_sn = 0;
            msg_sign = 0;
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }
    }
}
