/*
 * Defines the gate-to-client broadcast that the team's basic info changed, carrying a TeamBaseInfo
 * body under "d". EncodeToString builds a line from the "#290b-" header, the hex serial, "-", the
 * hex signature, "=", the JSON and a newline. EncodeToJson first calls VerifyFieldLength, which
 * defers to the body, and then always writes the body object. DecodeFromString requires the
 * header, hands the rest of the line to LitJson, and DecodeFromJson passes "d" to the body's
 * decoder. The body instance lives for the whole life of the message and is cleared in place on
 * reset.
 */
namespace NetIOLayer
{
    using System;
    using System.Text;

    /*该文件是GC_NoticeTeamBaseInfo_Msg消息类*/
    /*广播队长更改了队伍信息*/
    /*服务器网关->外部网关*/
    /*JsonText: #290b-AAAA-BBBB={"d":{"teamName":"Str","captainUserId":0,"minLevel":0,"roomId":0,}}*/

    public class GC_NoticeTeamBaseInfo_Msg: Message
    {
        /// <summary>
        /// message identity id
        /// </summary>
        public const int MSG_ID = 10507;

        /// <summary>
        /// message header string
        /// </summary>
        public const string CONST_MSG_HEADER = "#290b-";

        /// <summary>
        /// Constructed once and then only mutated, so a caller holding this reference sees later
        /// decodes and resets.
        /// </summary>
        public TeamBaseInfo data; //队伍基础信息

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }

        /// <summary>
        /// Returns a new message with an empty TeamBaseInfo each time.
        /// </summary>
        public static GC_NoticeTeamBaseInfo_Msg AllocateMessage()
        {
            return new GC_NoticeTeamBaseInfo_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        /// <summary>
        /// GC_NoticeTeamBaseInfo_Msg constructor
        /// </summary>
        public GC_NoticeTeamBaseInfo_Msg()
        {
            this.msg_id = MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;

            data = new TeamBaseInfo();
        }

        /// <summary>
        /// encode class to struct strim
        /// </summary>

        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            // Field bounds are enforced by the body, before any output is produced.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // "d" is always present in the output, even when the body is empty.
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
            // Only the root type is validated; a missing "d" is accepted and returns true.
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData fieldData = jsonData["d"];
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

            StringBuilder strBuilder = new StringBuilder(CONST_MSG_HEADER, 2048); //"#290b-"
            // msg_sn 3000 becomes "bb8" in hex, so the line starts "#290b-bb8-".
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
                    if (!msg.StartsWith(CONST_MSG_HEADER))
                    {
                        return false;
                    }

                    // The returned length is the start index of the JSON that follows the header.
                    int headLen = ParseMsgHeader(msg);
                    this.msg_id = MSG_ID;

                    // Text after the header that is not valid JSON makes LitJson throw, which the
                    // catch below turns into false.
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

            // Random content comes from the body itself; this method only sets the serial and
            // signature.
            data.RandFillSelf();
        }

        /// <summary>
        /// the struct might be reused
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;

            // The serial and signature return to 0 while msg_id stays as it is.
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
            data.VerifyFieldLength();
        }
    }
}
