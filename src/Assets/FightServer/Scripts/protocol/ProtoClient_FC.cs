/*
 * Defines four wire messages, each a Message subclass tagged FightToClient or ClientToFight, that
 * turns one payload field into a text line and back. Three of them carry an int and one carries a
 * string. Encoding runs EncodeToString, then EncodeToJson, then VerifyFieldLength, and produces
 * the header, msg_sn and msg_sign in lowercase hex, '=', a JSON object with at most the key "d",
 * and a newline. Decoding runs DecodeFromString, then ParseMsgHeader, then LitJson parsing, then
 * DecodeFromJson, which copies "d" into data only when it has the expected JSON type. The only
 * state is each instance's msg_sn, msg_sign and data: RandFillSelf randomizes them and ResetMsg
 * clears them.
 */
namespace NetIOLayer
{
    using System;
    using System.Text;
    using LitJson;

    /// <summary>
    /// Carries one int, data, tagged FightToClient. The int messages in these files repeat the same
    /// encode and decode steps, each with its own id and header.
    /// </summary>
    public class FC_PVP_NoticeHighPressWave_Msg : Message
    {
        /// <summary>
        /// 8352 is 0x20a0, the hex digits inside CONST_MSG_HEADER, so the id and the header have to
        /// be changed together.
        /// </summary>
        public const int MSG_ID = 8352;
        /// <summary>
        /// DecodeFromString rejects any line that does not start with exactly this text, so on the
        /// wire it also serves as the type tag.
        /// </summary>
        public const string CONST_MSG_HEADER = "#20a0-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        /// <summary>
        /// Always constructs a new instance, and RecycleMessage below has an empty body, so these
        /// two methods never pool or reuse an instance.
        /// </summary>
        public static FC_PVP_NoticeHighPressWave_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeHighPressWave_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        /// <summary>
        /// Every field starts at zero. This matters because DecodeFromJson only overwrites data
        /// when "d" is present.
        /// </summary>
        public FC_PVP_NoticeHighPressWave_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        /// <summary>
        /// Writes an object with at most one key and leaves out a zero data entirely. Data 0
        /// encodes as {} and data 5 encodes as {"d":5}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Runs before anything is written, so any length capping applies to what gets
            // serialized. For an int payload the method has nothing to check.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object. A missing "d", or one that is not
        /// an int, still returns true and leaves data as it was, so reset a reused instance first
        /// if an omitted zero must read back as 0.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (false == jsonData.IsObject)
            {
                return false;
            }
            if (false != jsonData.ContainsKey("d"))
            {
                JsonData childData = jsonData["d"];
                if(childData.IsInt)
                {
                    data = (int)childData;
                }
            }
            return true;
        }

        /// <summary>
        /// With msg_sn 26, msg_sign 255 and data 5, the result is "#20a0-1a-ff={"d":5}\n".
        /// </summary>
        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            // 2048 is only the builder's starting capacity; longer output still grows the buffer.
            StringBuilder strb = new StringBuilder(CONST_MSG_HEADER, 2048);
            strb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            strb.Append(writer.ToString()).Append("\n");
            return strb.ToString();
        }

        /// <summary>
        /// Any exception inside the try is logged and turned into false. This includes the
        /// NullReferenceException from a null msg and a LitJson error on a malformed body. A wrong
        /// header returns false without logging.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (false == msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                // The returned index marks where the JSON body begins, because everything from it
                // to the end is passed to JsonMapper.ToObject.
                int index = ParseMsgHeader(msg);
                // Set before the body is parsed, so msg_id holds this type's id even when the JSON
                // later fails.
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(index));
                return this.DecodeFromJson(jsonData);
            }
            catch(System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Randomizes the sequence and sign numbers as well as data, so a filled message also
        /// exercises the hex header fields.
        /// </summary>
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Returns the fields to their constructed values. msg_id is not touched and keeps MSG_ID.
        /// </summary>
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

        //fields define

        public int data ;
    }

    /// <summary>
    /// Uses the same int layout as the message above, but is tagged ClientToFight with id 8353
    /// (0x20a1) and header "#20a1-". The zero-omission and int-only decoding rules are identical.
    /// </summary>
    public class CF_PVP_PullCopyMapDebugInfo_Cmd : Message
    {
        public const int MSG_ID = 8353;
        public const string CONST_MSG_HEADER = "#20a1-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToFight;
        }

        public static CF_PVP_PullCopyMapDebugInfo_Cmd AllocateMessage()
        {
            return new CF_PVP_PullCopyMapDebugInfo_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CF_PVP_PullCopyMapDebugInfo_Cmd() : base()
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
            if( data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (false == jsonData.IsObject)
            {
                return false;
            }
            if (false != jsonData.ContainsKey("d"))
            {
                JsonData childData = jsonData["d"];
                if(childData.IsInt)
                {
                    data = (int)childData;
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            StringBuilder strb = new StringBuilder(CONST_MSG_HEADER, 2048);
            strb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            strb.Append(writer.ToString()).Append("\n");
            return strb.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (false == msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(index));
                return this.DecodeFromJson(jsonData);
            }
            catch(System.Exception e)
            {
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

        //fields define

        public int data ;
    }

    /// <summary>
    /// The only string payload in this file. Its VerifyFieldLength does change data, capping it at
    /// data_max_len characters before it is written.
    /// </summary>
    public class FC_PVP_NoticeCopyMapDebugInfo_Msg : Message
    {
        public const int MSG_ID = 8354;
        public const string CONST_MSG_HEADER = "#20a2-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_NoticeCopyMapDebugInfo_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeCopyMapDebugInfo_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_NoticeCopyMapDebugInfo_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Null and zero-length strings are both left out of the JSON, so on encode this
            // default behaves the same as null.
            data = "";
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Neither null nor a zero-length string produces a "d" key. After decoding such a
            // message, data keeps its prior value.
            if( null != data && data.Length > 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (false == jsonData.IsObject)
            {
                return false;
            }
            if (false != jsonData.ContainsKey("d"))
            {
                JsonData childData = jsonData["d"];
                // A "d" holding a number, object or other non-string JSON value is ignored without
                // failing the decode.
                if(childData.IsString)
                {
                    data = (string)childData;
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            StringBuilder strb = new StringBuilder(CONST_MSG_HEADER, 2048);
            strb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            strb.Append(writer.ToString()).Append("\n");
            return strb.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (false == msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(index));
                return this.DecodeFromJson(jsonData);
            }
            catch(System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // Passes 256, which matches the initial value of data_max_len.
            data = ProtocolHelper.GenerateRandStr((UInt32)( 256 ));
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            data = "";
        }

        public override bool GetShortFlag()
        {
            return false;
        }

        /// <summary>
        /// Because EncodeToJson calls this first, encoding mutates data. A 300-character string is
        /// logged as an overflow and replaced by its first 256 characters before it is written.
        /// </summary>
        public void VerifyFieldLength()
        {
            if( null != data && data.Length > data_max_len)
            {
                MyLogger.LogError(this.ToString() + ".data LengthOverFlow");
                data = data.Substring(0, data_max_len);
            }
        }

        //fields define

        public string data ;
        /// <summary>
        /// Static and not readonly, so every instance shares one cap and a change to it applies to
        /// all of them at once.
        /// </summary>
        public static int data_max_len = 256;
    }

    /// <summary>
    /// A ClientToFight int message with id 8355 (0x20a3) and header "#20a3-". A data of 0 sends
    /// "{}", because zero is omitted.
    /// </summary>
    public class CF_PVP_SaveAndExit_Msg : Message
    {
        public const int MSG_ID = 8355;
        public const string CONST_MSG_HEADER = "#20a3-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToFight;
        }

        public static CF_PVP_SaveAndExit_Msg AllocateMessage()
        {
            return new CF_PVP_SaveAndExit_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CF_PVP_SaveAndExit_Msg() : base()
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
            if( data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (false == jsonData.IsObject)
            {
                return false;
            }
            if (false != jsonData.ContainsKey("d"))
            {
                JsonData childData = jsonData["d"];
                if(childData.IsInt)
                {
                    data = (int)childData;
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            StringBuilder strb = new StringBuilder(CONST_MSG_HEADER, 2048);
            strb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            strb.Append(writer.ToString()).Append("\n");
            return strb.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (false == msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(index));
                return this.DecodeFromJson(jsonData);
            }
            catch(System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // A random data that happens to be 0 is omitted on encode like any other zero.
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

        //fields define

        public int data ;
    }

}
