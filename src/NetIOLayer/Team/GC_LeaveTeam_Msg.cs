/*
 * Defines the gate-to-client notice that a player left the team, carrying one integer under "d".
 * It is encoded as a line with header "#2905-", the hex serial and signature, "=", a JSON object
 * and a newline. The JSON holds "d" only when the value is non-zero, so an empty payload encodes
 * as {}. DecodeFromString checks the header, skips it using ParseMsgHeader and reads the integer
 * through DecodeFromJson. The value is kept unchanged when the key is missing or not an int.
 */
namespace NetIOLayer
{
    using System;
    using System.Text;

    /*该文件是GC_LeaveTeam_Msg消息类*/
    /*广播玩家离开了队伍*/
    /*服务器网关->外部网关*/
    /*JsonText: #2905-AAAA-BBBB={"d":0}*/

    public class GC_LeaveTeam_Msg: Message
    {
        /// <summary>
        /// message identity id
        /// </summary>
        public const int MSG_ID = 10501;

        /// <summary>
        /// message header string
        /// </summary>
        public const string CONST_MSG_HEADER = "#2905-";

        /// <summary>
        /// Zero doubles as "unset": it is never written, and the constructor and ResetMsg both
        /// restore it.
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

        /// <summary>
        /// Each call returns a new instance with data 0.
        /// </summary>
        public static GC_LeaveTeam_Msg AllocateMessage()
        {
            return new GC_LeaveTeam_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        /// <summary>
        /// GC_LeaveTeam_Msg constructor
        /// </summary>
        public GC_LeaveTeam_Msg()
        {
            this.msg_id = MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;

            data = 0;
        }

        /// <summary>
        /// encode class to struct strim
        /// </summary>

        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            // The check does nothing for this type, as there is no string field to bound.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // With data 0 the result is {}, and with data 7 it is {"d":7}.
            if (data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// decode json data to message class
        /// </summary>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            // A non-object root such as a bare number or array makes this return false.
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData fieldData = jsonData["d"];
                // Only an int-typed "d" is accepted; anything else leaves data as it was.
                if (fieldData.IsInt)
                {
                    data = (int)fieldData;
                }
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

            StringBuilder strBuilder = new StringBuilder(CONST_MSG_HEADER, 2048); //"#2905-"
            // msg_sn 255 and msg_sign 255 produce "#2905-ff-ff=".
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
                    // Lines for other message types fail this prefix test and are rejected without
                    // parsing.
                    if (!msg.StartsWith(CONST_MSG_HEADER))
                    {
                        return false;
                    }

                    int headLen = ParseMsgHeader(msg);
                    this.msg_id = MSG_ID;

                    // The JSON must follow directly after the header length ParseMsgHeader
                    // returns.
                    LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(headLen));
                    return DecodeFromJson(jsonData);
                }
            catch (System.Exception ex)
            {
                // Logging here means a malformed line is reported but never propagates as an
                // exception.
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

            // Only data is filled; the random number may be 0, in which case "d" is not encoded.
            data = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// the struct might be reused
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;

            // Resetting to 0 matters because DecodeFromJson keeps the old value when "d" is
            // absent.
            data = 0;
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
        }
        }
}
