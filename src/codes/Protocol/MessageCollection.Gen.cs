/*
 * Defines PVP fight messages that each carry one payload field named data and convert it to and
 * from a single text line. Each message is a Message subclass split into two partial declarations:
 * one holds the id, header, category and allocation helpers, and the other holds construction,
 * encoding and decoding. Encoding runs EncodeToString, then EncodeToJson, then VerifyFieldLength,
 * and wraps the JSON in a header and two hex counters. Decoding checks the header prefix, calls
 * ParseMsgHeader, parses the rest with LitJson and fills data through DecodeFromJson. Payloads
 * come in three shapes: a plain int that is left out when zero, a nested object that writes and
 * reads its own JSON, and a MsgCompress string.
 */
namespace NetIOLayer
{
    /// <summary>
    /// 服务器通知AI解除时发送，客户端为了安全需要服务器确认才解除
    /// 
    /// #2041-
    /// </summary>
    public partial class FC_PVP_AIDetach_Cmd : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8257;

        // var list
        public int data;

        /// <summary>
        /// Returns the same "#2041-" prefix that EncodeToString writes first and that
        /// DecodeFromString requires at the start of incoming text, so these three must stay in
        /// step.
        /// </summary>
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        /// <summary>
        /// Marks the message as going from the fight side to the client. The CF_ classes further
        /// down return ClientToFight instead.
        /// </summary>
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        /// <summary>
        /// Each call builds a new instance. RecycleMessage below does nothing, so messages are not
        /// pooled, and a recycled one is simply left for the garbage collector.
        /// </summary>
        public static FC_PVP_AIDetach_Cmd AllocateMessage()
        {
            return new FC_PVP_AIDetach_Cmd();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_AIDetach_Cmd
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#2041-";
        /// <summary>
        /// Starts in the same state that ResetMsg produces, with msg_id fixed to MSG_ID. Written in
        /// hex, 8257 is 2041, the same digits as the header.
        /// </summary>
        public FC_PVP_AIDetach_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        /// <summary>
        /// Writes a JSON object whose only possible key is "d". A zero data is left out, so data 0
        /// encodes as {} and data 5 as {"d":5}. A reader must therefore treat a missing "d" as
        /// zero.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            // Runs before anything reaches the writer. For a single int payload the check method
            // is empty.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the parsed value is not a JSON object. A missing "d", or a "d"
        /// that is not an int (such as 3.5 or "5"), leaves data unchanged and still returns true. A
        /// reused instance should be reset first, or an old value survives where the sender meant
        /// zero.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                if (__tmp_data__.IsInt)
                {
                    data = (int)__tmp_data__;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the line as header, msg_sn in lowercase hex, '-', msg_sign in lowercase hex, '=',
        /// the JSON, then a newline. With msg_sn 26, msg_sign 255 and data 5 the result is
        /// #2041-1a-ff={"d":5} followed by a newline.
        /// </summary>
        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            // The 2048 is only the builder's starting capacity. A longer line grows the builder,
            // and a shorter one leaves the space unused.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            // Negative values format as their two's-complement hex, so -1 appears as ffffffff.
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// Returns false when the text does not begin with "#2041-". It also returns false when
        /// anything inside the try throws, such as a null msg or JSON that LitJson cannot parse;
        /// the exception is logged and not rethrown.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                // The returned index is taken as the offset where the JSON text starts. It must
                // therefore land just past the '=' that EncodeToString writes after the second
                // counter.
                int index = ParseMsgHeader(msg);
                // msg_id is set to this class's id after the header is parsed, so a decoded
                // message reports 8257.
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills every field from ProtocolHelper.GetRandNumber. If data comes out as zero, it is
        /// still left out when encoded.
        /// </summary>
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Returns every field to the constructor's zeros. DecodeFromJson depends on this when "d"
        /// is absent, because it does not clear data itself.
        /// </summary>
        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            // This returns false in every message in this collection.
            return false;
        }

        /// <summary>
        /// Empty because a single int has no length to check. Messages with object payloads forward
        /// this call to the payload instead.
        /// </summary>
        public void VerifyFieldLength()
        {
        }

    }

    /// <summary>
    /// 通知AI立刻Move向该目的地，以进入攻击状态
    /// 
    /// #2042-
    /// </summary>
    public partial class FC_PVP_AIMoveToPos_Cmd : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8258;

        // var list
        public AIMoveToPosCmd data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_AIMoveToPos_Cmd AllocateMessage()
        {
            return new FC_PVP_AIMoveToPos_Cmd();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_AIMoveToPos_Cmd
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#2042-";
        /// <summary>
        /// Unlike the int messages, data starts as a real AIMoveToPosCmd. RandFillSelf, ResetMsg
        /// and VerifyFieldLength can therefore call into it without a null check.
        /// </summary>
        public FC_PVP_AIMoveToPos_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new AIMoveToPosCmd();
        }

        /// <summary>
        /// The payload is always written, even when it holds only defaults. MsgCompress turns the
        /// whole AIMoveToPosCmd into one string value under "d" rather than a nested JSON object,
        /// so the line looks like {"d":"..."}.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            writer.Write(MsgCompress.CompressAIMoveToPosCmd(data));
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Only a string "d" reaches the decompressor; a nested object or a number there is
        /// skipped, and the method still returns true.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                if (__tmp_data__.IsString)
                {
                    // data is reassigned to whatever DecompressAIMoveToPosCmd returns instead of
                    // being filled in place. Code holding the previous data reference will not see
                    // the decoded values.
                    data = MsgCompress.DecompressAIMoveToPosCmd((string)__tmp_data__);
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// The header check, the msg_id of 8258 and the JSON parse all sit inside one try. Any
        /// exception, including one thrown by the decompressor, is logged and gives a false result.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// The two counters get random numbers here, while the payload randomises itself through
        /// its own RandFillSelf.
        /// </summary>
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }

        /// <summary>
        /// Resets the current payload object in place, unlike the constructor, which creates a new
        /// AIMoveToPosCmd.
        /// </summary>
        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        /// <summary>
        /// Delegates to the payload. EncodeToJson calls this before compressing, so any payload
        /// check runs before the string is produced.
        /// </summary>
        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }

    }

    /// <summary>
    /// 通知AI立刻反击某个目标（用于无字节区域反击，可以不让AI Detach/Attach）
    /// 
    /// #2043-
    /// </summary>
    public partial class FC_PVP_AIStartAlertTarget_Cmd : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8259;

        // var list
        public AIStartAlertTarget data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_AIStartAlertTarget_Cmd AllocateMessage()
        {
            return new FC_PVP_AIStartAlertTarget_Cmd();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_AIStartAlertTarget_Cmd
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#2043-";
        /// <summary>
        /// Creates the payload at construction so that DecodeFromJson has an existing object to
        /// fill in place.
        /// </summary>
        public FC_PVP_AIStartAlertTarget_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new AIStartAlertTarget();
        }

        /// <summary>
        /// The payload writes itself as a nested value under "d" through its own EncodeToJson. The
        /// line therefore carries {"d":{...}} with whatever keys AIStartAlertTarget emits.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Passes the "d" value to the payload's own decoder without checking its type, and ignores
        /// that decoder's result. This method returns true for any JSON object, whether "d" is
        /// missing or malformed.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                data.DecodeFromJson(__tmp_data__);
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            // The prefix here is "#2043-", so the whole line starts with that text followed by the
            // two hex counters.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                // Text that starts with another message's header, such as "#2044-", fails this
                // test and is rejected before any JSON parsing.
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // Randomising goes through the payload's own RandFillSelf, so the payload decides
            // which of its values change.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Only the counters are zeroed here; the payload's own ResetMsg decides what its
            // default state is.
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            // Forwards to the payload. EncodeToJson also triggers this check at its start.
            data.VerifyFieldLength();
        }

    }

    /// <summary>
    /// 通知AI停止反击该角色，使用场景可参考 FC_PVP_AIStartAlertTarget_Cmd
    /// 
    /// #2044-
    /// </summary>
    public partial class FC_PVP_AIStopAlertTarget_Cmd : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8260;

        // var list
        public int data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_AIStopAlertTarget_Cmd AllocateMessage()
        {
            return new FC_PVP_AIStopAlertTarget_Cmd();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_AIStopAlertTarget_Cmd
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#2044-";
        /// <summary>
        /// Same int-payload layout as FC_PVP_AIDetach_Cmd, with id 8260 and header "#2044-".
        /// </summary>
        public FC_PVP_AIStopAlertTarget_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        /// <summary>
        /// A freshly built message has zeros everywhere, so its encoded line is #2044-0-0={}
        /// followed by a newline.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A "d" of 3.5 or "7" fails IsInt and is skipped, leaving data at its earlier value while
        /// the method still reports success.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                if (__tmp_data__.IsInt)
                {
                    data = (int)__tmp_data__;
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// The prefix test is case-sensitive and covers the full "#2044-" string, including the
        /// trailing '-'.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// A random data of zero would vanish from the encoded JSON and decode back as whatever the
        /// receiver already held.
        /// </summary>
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Zeroing data here is what lets a later decode of {} mean zero.
        /// </summary>
        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
        }

    }

    /// <summary>
    /// 服务器广播PVP赛后奖励信息
    /// 
    /// #2046-
    /// </summary>
    public partial class FC_PVP_FinalRewardUI_Msg : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8262;

        // var list
        public PVPFinalRewardUI data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_FinalRewardUI_Msg AllocateMessage()
        {
            return new FC_PVP_FinalRewardUI_Msg();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_FinalRewardUI_Msg
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#2046-";
        /// <summary>
        /// Builds the PVPFinalRewardUI payload up front, so decoding fills an existing object
        /// rather than creating one.
        /// </summary>
        public FC_PVP_FinalRewardUI_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new PVPFinalRewardUI();
        }

        /// <summary>
        /// Writes "d" unconditionally, so an all-default reward still appears as a nested value
        /// instead of being dropped the way a zero int is.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A top-level array or number returns false. Any value that parses as an object counts as
        /// success, whatever the payload's own decode returns.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                data.DecodeFromJson(__tmp_data__);
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// Everything from the parsed index to the end of msg is handed to LitJson, including any
        /// trailing newline still on the string.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // The payload's RandFillSelf decides how each reward value is randomised; only the two
            // counters are filled here.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // The same payload object is kept and reset. References taken earlier stay valid after
            // a reset.
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            // Any limit the reward payload enforces is applied through this call before encoding.
            data.VerifyFieldLength();
        }

    }

    /// <summary>
    /// 孵化进度改变
    /// 
    /// #2048-
    /// </summary>
    public partial class FC_PVP_HatchMonsterProgress_Msg : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8264;

        // var list
        public PVPHatchMonsterProgress data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_HatchMonsterProgress_Msg AllocateMessage()
        {
            return new FC_PVP_HatchMonsterProgress_Msg();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_HatchMonsterProgress_Msg
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#2048-";
        /// <summary>
        /// Header "#2048-" and id 8264 follow the same pattern, with the progress payload created
        /// at construction.
        /// </summary>
        public FC_PVP_HatchMonsterProgress_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new PVPHatchMonsterProgress();
        }

        /// <summary>
        /// The progress payload is nested under "d" through its own EncodeToJson and is always
        /// written, even at its default values.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// The payload decodes in place. A "d" that is partly valid may leave the payload with a
        /// mix of new and old values, depending on its own decoder.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                data.DecodeFromJson(__tmp_data__);
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// If parsing fails after the header check, msg_id has already been set and data may be
        /// partly filled. Nothing is rolled back before false is returned.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // Counters and payload are randomised separately, so a test line exercises both the
            // hex counters and the payload's JSON.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Restores the counters to zero and asks the payload to clear itself.
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            // The progress payload's check runs each time EncodeToJson starts.
            data.VerifyFieldLength();
        }

    }

    /// <summary>
    /// 角色捡到装备后，服务器通知可以拿什么装备
    /// 
    /// #2045-
    /// </summary>
    public partial class FC_PVP_NoticeFullItemList_Msg : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8261;

        // var list
        public IntMap data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_NoticeFullItemList_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeFullItemList_Msg();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_NoticeFullItemList_Msg
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#2045-";
        /// <summary>
        /// data starts as an empty IntMap, so an encode before any assignment still has a map to
        /// compress.
        /// </summary>
        public FC_PVP_NoticeFullItemList_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new IntMap();
        }

        /// <summary>
        /// The IntMap is sent as one string from MsgCompress.CompressIntMap, so the JSON looks like
        /// {"d":"..."} instead of a JSON object of entries.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            writer.Write(MsgCompress.CompressIntMap(data));
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A string "d" replaces data with the decompressed IntMap, whatever object it held before.
        /// Any other type leaves the previous map in place, so a reused instance should be reset
        /// before decoding.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                if (__tmp_data__.IsString)
                {
                    data = MsgCompress.DecompressIntMap((string)__tmp_data__);
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// A bad compressed string that makes DecompressIntMap throw is caught here, logged and
        /// reported as false.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // The map randomises itself; this method does not choose its size or entries.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Calls ResetMsg on the map currently held in data, which after a decode is the object
            // the decompressor returned.
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            // The map's own check runs first, before CompressIntMap sees it.
            data.VerifyFieldLength();
        }

    }

    /// <summary>
    /// 角色捡到装备最终确认，服务器告诉他拿到什么，包括Id与数量等信息
    /// 
    /// #204a-
    /// </summary>
    public partial class FC_PVP_NoticeItemUnit_Msg : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8266;

        // var list
        public ItemUnit data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_NoticeItemUnit_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeItemUnit_Msg();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_NoticeItemUnit_Msg
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#204a-";
        /// <summary>
        /// MSG_ID 8266 is 204a in hex, which matches the lowercase letter in the header "#204a-".
        /// The StartsWith test is case-sensitive, so text starting "#204A-" is rejected.
        /// </summary>
        public FC_PVP_NoticeItemUnit_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new ItemUnit();
        }

        /// <summary>
        /// The ItemUnit payload is written as a nested JSON value under "d" and is never skipped.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Reads "d" into the existing ItemUnit and ignores the result. The return value only
        /// reflects whether the top level was an object.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                data.DecodeFromJson(__tmp_data__);
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// Null input throws inside the try when StartsWith is called on it, so it is logged and
        /// returns false rather than propagating.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // The ItemUnit fills its own fields with random values, while the counters get theirs
            // here.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Only the counters are zeroed directly; the ItemUnit handles its own reset.
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            // The ItemUnit's check runs before any of its JSON is written.
            data.VerifyFieldLength();
        }

    }

    /// <summary>
    /// 停止，用于AI开火状态，距离不够再移动靠近
    /// 
    /// #204b-
    /// </summary>
    public partial class FC_PVP_AIStopMove_Cmd : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8267;

        // var list
        public int data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_AIStopMove_Cmd AllocateMessage()
        {
            return new FC_PVP_AIStopMove_Cmd();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_AIStopMove_Cmd
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#204b-";
        /// <summary>
        /// Int-payload message with id 8267 and header "#204b-", starting with data at zero.
        /// </summary>
        public FC_PVP_AIStopMove_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        /// <summary>
        /// Zero again means no "d" key, so the stop command with data 0 carries an empty JSON
        /// object.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Non-object JSON gives false. An int "d" overwrites data, and anything else leaves data
        /// unchanged.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                if (__tmp_data__.IsInt)
                {
                    data = (int)__tmp_data__;
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// Parsing happens only after the full "#204b-" prefix matches. The JSON text starts at the
        /// offset ParseMsgHeader returns.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // data gets a random int directly, and it is dropped from the encoded JSON if that
            // value is zero.
            data = ProtocolHelper.GetRandNumber();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Restores the zero that an absent "d" stands for.
            data = 0;
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
        }

    }

    /// <summary>
    /// 玩剩余复活时间，自动开始购买复活次数
    /// 
    /// #204c-
    /// </summary>
    public partial class CF_PVP_RunBuyRelive_Cmd : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8268;

        // var list
        public int data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        /// <summary>
        /// Categorised ClientToFight, the opposite direction to the FC_ messages, though the
        /// encoding is the same.
        /// </summary>
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToFight;
        }
        public static CF_PVP_RunBuyRelive_Cmd AllocateMessage()
        {
            return new CF_PVP_RunBuyRelive_Cmd();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class CF_PVP_RunBuyRelive_Cmd
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#204c-";
        /// <summary>
        /// Uses id 8268 and header "#204c-", with every field starting at zero.
        /// </summary>
        public CF_PVP_RunBuyRelive_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        /// <summary>
        /// As with the other int messages, data 0 gives {} and any other value gives {"d":value}.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A missing or non-int "d" keeps the current data and still returns true.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                if (__tmp_data__.IsInt)
                {
                    data = (int)__tmp_data__;
                }
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// Any exception in the header parse, the JSON parse or the decode is logged, and the
        /// method returns false.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // Unlike the composite messages, the int payload is randomised here directly through
            // ProtocolHelper.
            data = ProtocolHelper.GetRandNumber();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Zeroes all three fields, matching the constructor.
            data = 0;
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
        }

    }

    /// <summary>
    /// 反弹伤害后通知客户端，让客户端也反弹
    /// 
    /// #204d-
    /// </summary>
    public partial class FC_PVP_BeakBack_Msg : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8269;

        // var list
        public PVPBeakBackMsg data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }
        public static FC_PVP_BeakBack_Msg AllocateMessage()
        {
            return new FC_PVP_BeakBack_Msg();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class FC_PVP_BeakBack_Msg
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#204d-";
        public FC_PVP_BeakBack_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Creates the PVPBeakBackMsg payload that DecodeFromJson later fills in place.
            data = new PVPBeakBackMsg();
        }

        /// <summary>
        /// The payload always appears as a nested value under "d", with its keys chosen by
        /// PVPBeakBackMsg.EncodeToJson.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// The payload's decoder receives "d" whatever its JSON type, and any failure it signals is
        /// discarded.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                data.DecodeFromJson(__tmp_data__);
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// Checks for "#204d-", forces msg_id to 8269, then parses the remainder as JSON. A failure
        /// at any step is logged and returns false.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // The payload's own RandFillSelf supplies its random values.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // The counters go to zero, and the payload object is reset rather than replaced.
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            // The payload's check runs at the start of every EncodeToJson.
            data.VerifyFieldLength();
        }

    }

    /// <summary>
    /// 发生召唤命令
    /// 
    /// #204e-
    /// </summary>
    public partial class CF_PVP_SummonMonster_Cmd : Message
    {
        // these fields are auto-gen, don't modify

        // msg id
        public const int MSG_ID = 8270;

        // var list
        public PVPSummonMonsterCmd data;

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            // A client-to-fight message like CF_PVP_RunBuyRelive_Cmd, but its payload is a nested
            // object rather than an int.
            return MessageCategory.ClientToFight;
        }
        public static CF_PVP_SummonMonster_Cmd AllocateMessage()
        {
            return new CF_PVP_SummonMonster_Cmd();
        }
        public static void RecycleMessage(Message msg)
        {
        }
    }

    public partial class CF_PVP_SummonMonster_Cmd
    {
        // these fields are auto-gen, don't modify

        // msg header string
        public const string CONST_MSG_HEADER = "#204e-";
        public CF_PVP_SummonMonster_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Builds the PVPSummonMonsterCmd payload at construction so decoding can fill it
            // directly.
            data = new PVPSummonMonsterCmd();
        }

        /// <summary>
        /// The summon payload is written under "d" through its own EncodeToJson, after
        /// VerifyFieldLength has run.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns true for any JSON object, leaving the payload's contents to its own decoder. A
        /// missing "d" leaves the payload as it was.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData __tmp_data__ = jsonData["d"];
                data.DecodeFromJson(__tmp_data__);
            }
            return true;
        }

        public override string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            builder.Append(msg_sn.ToString("x")).Append("-")
                .Append(msg_sign.ToString("x")).Append("=");
            builder.Append(writer.ToString()).Append("\n");
            return builder.ToString();
        }

        /// <summary>
        /// The "#204e-" prefix must match exactly. msg_id is then set to 8270 before the JSON after
        /// the header is decoded.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int index = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
                bool ret = DecodeFromJson(jsonData);
                return ret;
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            // Randomises the two hex counters here and lets the summon payload randomise itself.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Resets the same payload object, keeping earlier references to it valid.
            data.ResetMsg();
        }

        /// <summary>
        /// used to identify gui interface between 
        /// server instance and client side
        /// </summary>
        /// <returns></returns>
        public override bool GetShortFlag()
        {
            return false;
        }

        public void VerifyFieldLength()
        {
            // Delegates to the summon payload, whose check runs before any of its JSON is written.
            data.VerifyFieldLength();
        }

    }

}
