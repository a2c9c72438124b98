/*
 * Builds and parses the client-to-gate command that carries an auth token, a user id and a
 * PlayerEnterMatchCmd payload under the JSON keys "t", "a" and "d". Encoding first truncates the
 * token through VerifyFieldLength, then writes the JSON and wraps it in the "#1f00-" header with
 * msg_sn and msg_sign in lowercase hex. Decoding checks that header, skips the part ParseMsgHeader
 * measures and fills the fields from the JSON object. Empty or zero scalar fields are left out
 * when writing, and they keep their current values when absent on reading.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using LitJson;


namespace NetIOLayer
{
    public class CG_PlayerEnterMatch_Cmd : Message
    {
        public const int MSG_ID = 7936;
        public const string CONST_MSG_HEADER = "#1f00-";

        /// <summary>
        /// This field is static and not readonly, so changing it alters the truncation limit for
        /// every message of this type.
        /// </summary>
        public static int auth_token_max_len = 16;
        public string auth_token;
        public int user_id;

        public PlayerEnterMatchCmd data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }

        public static CG_PlayerEnterMatch_Cmd AllocateMessage()
        {
            return new CG_PlayerEnterMatch_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CG_PlayerEnterMatch_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = new PlayerEnterMatchCmd();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // A null or empty token and a zero user id are omitted, so the receiver cannot tell
            // them apart from a missing field, while the payload under "d" is always written.
            if (auth_token != null && auth_token.Length != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }

            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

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

            if (jsonData.ContainsKey("t"))
            {
                var cur = jsonData["t"];
                // A value of the wrong JSON type, such as a number under "t", is skipped without
                // error and the field keeps its prior value.
                if (cur.IsString) auth_token = (string) cur;
            }

            if (jsonData.ContainsKey("a"))
            {
                var cur = jsonData["a"];
                if (cur.IsInt) user_id = (int) cur;
            }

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
            // Sixteen characters equals the default auth_token_max_len, so the random token passes
            // VerifyFieldLength unchanged.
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
            return false;
        }

        public void VerifyFieldLength()
        {
            // An over-long token is logged and cut to its first auth_token_max_len characters, so
            // a 20-character token keeps characters 0 to 15. Because EncodeToJson calls this
            // first, the cut is kept on the instance and not only in the output.
            if (auth_token != null && auth_token.Length > auth_token_max_len)
            {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }

            data.VerifyFieldLength();
        }
    }
}
