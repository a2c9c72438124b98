/*
 * Defines seven message types that use the same line format as the other file: ids 8345 to 8351
 * with hex headers "#2099-" to "#209f-". Three carry an int data: zero is omitted on encode, and
 * on decode only an int "d" is accepted. The other four wrap a payload object
 * (PVPNPCInteractiveMsg, NPCSellItemList, NPCGearStateMsg, PVPNPCInteractiveAttribute) and forward
 * JSON encoding and decoding, random fill, reset and length checks to it. In every class,
 * EncodeToString calls EncodeToJson, which calls VerifyFieldLength first. DecodeFromString checks
 * the header, calls ParseMsgHeader, parses the rest with LitJson and passes the result to
 * DecodeFromJson.
 */
namespace NetIOLayer
{
    using System;
    using System.Text;
    using LitJson;

    /// <summary>
    /// Wraps a PVPNPCInteractiveMsg object instead of an int. All payload work is forwarded to that
    /// object, so this class only supplies the header, the id and the outer {"d": ...} wrapper.
    /// </summary>
    public class FC_PVP_NPCInteractive_Msg : Message
    {
        /// <summary>
        /// 8345 is 0x2099, the hex that appears in the header string.
        /// </summary>
        public const int MSG_ID = 8345;
        public const string CONST_MSG_HEADER = "#2099-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_NPCInteractive_Msg AllocateMessage()
        {
            return new FC_PVP_NPCInteractive_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_NPCInteractive_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // The payload object is created here and none of these methods replaces it. Encode,
            // decode, fill, reset and length checks all call into it without a null check, so
            // assigning null to this public field makes them throw.
            data = new PVPNPCInteractiveMsg();
        }

        /// <summary>
        /// Unlike the int messages, "d" is always written, even for a freshly constructed payload,
        /// because there is no zero to leave out. The payload writes its own JSON value after the
        /// property name.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Runs the payload's length checks before serialization, so whatever they cap is
            // capped in the output.
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Decodes "d" in place into the existing payload object. The payload's own DecodeFromJson
        /// result is not consulted, so this returns true whenever the root is a JSON object.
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
                data.DecodeFromJson(childData);
            }
            return true;
        }

        /// <summary>
        /// With msg_sn 0 and msg_sign 0, the line starts "#2099-0-0=" and is followed by the
        /// payload object's JSON and a newline.
        /// </summary>
        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            StringBuilder strb = new StringBuilder(CONST_MSG_HEADER, 2048);
            strb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            strb.Append(writer.ToString()).Append("\n");
            return strb.ToString();
        }

        /// <summary>
        /// A null msg or a malformed body throws inside the try and yields false after logging. A
        /// line carrying another message's header yields false immediately.
        /// </summary>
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

        /// <summary>
        /// Randomizes the two header numbers here and leaves the payload's contents to the
        /// payload's own RandFillSelf.
        /// </summary>
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();
        }

        /// <summary>
        /// Clears the payload in place instead of allocating a new one, so any reference to data
        /// taken earlier sees the cleared object.
        /// </summary>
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
            // Has no fields of its own to check and defers entirely to the payload.
            data.VerifyFieldLength();
        }

        //fields define

        public PVPNPCInteractiveMsg data ;
    }

    /// <summary>
    /// An int message tagged FightToClient with id 8346 (0x209a). It follows the zero-omitting,
    /// int-only rules of the other int messages.
    /// </summary>
    public class FC_PVP_DoneSacrificeHouse_Msg : Message
    {
        public const int MSG_ID = 8346;
        public const string CONST_MSG_HEADER = "#209a-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_DoneSacrificeHouse_Msg AllocateMessage()
        {
            return new FC_PVP_DoneSacrificeHouse_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_DoneSacrificeHouse_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Zero is also the value EncodeToJson leaves out, so a fresh instance encodes as
            // "#209a-0-0={}\n".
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

        /// <summary>
        /// Decoding "{}", or a "d" holding a string, returns true and keeps the current data, so
        /// the result depends on the instance's prior state.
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

    /// <summary>
    /// The only message in this file tagged ClientToFight. It carries one int in "d" with id 8347
    /// (0x209b), and "d" is omitted when the int is zero.
    /// </summary>
    public class CF_PVP_PullNPCSellItemList_Msg : Message
    {
        public const int MSG_ID = 8347;
        public const string CONST_MSG_HEADER = "#209b-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToFight;
        }

        public static CF_PVP_PullNPCSellItemList_Msg AllocateMessage()
        {
            return new CF_PVP_PullNPCSellItemList_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CF_PVP_PullNPCSellItemList_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Starts at zero, so sending a fresh instance produces an empty JSON object with no
            // "d" at all.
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

        /// <summary>
        /// Returns false only when the root is not an object, such as a JSON array or bare number.
        /// Every other shape returns true.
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

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            StringBuilder strb = new StringBuilder(CONST_MSG_HEADER, 2048);
            // For msg_sn 10, msg_sign 0 and data 3, this produces "#209b-a-0={"d":3}\n".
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
                // Logs the full exception text, then falls through to return false.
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
    /// Carries an NPCSellItemList payload with id 8348 (0x209c). Any length limits live in that
    /// class, which is why VerifyFieldLength here only forwards.
    /// </summary>
    public class FC_PVP_NoticeNPCSellItemList_Msg : Message
    {
        public const int MSG_ID = 8348;
        public const string CONST_MSG_HEADER = "#209c-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_NoticeNPCSellItemList_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeNPCSellItemList_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_NoticeNPCSellItemList_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // A fresh list object belongs to each message instance, and decoding fills that same
            // object.
            data = new NPCSellItemList();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            // The list writes its own JSON under "d"; this method adds nothing beyond the
            // enclosing object.
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (false == jsonData.IsObject)
            {
                return false;
            }
            // If "d" is absent, the list is not touched, so a reused instance keeps its previous
            // contents unless ResetMsg ran first.
            if (false != jsonData.ContainsKey("d"))
            {
                JsonData childData = jsonData["d"];
                data.DecodeFromJson(childData);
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
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;
            // Clears the existing list object in place instead of swapping in a new one.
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

        //fields define

        public NPCSellItemList data ;
    }

    /// <summary>
    /// Carries an NPCGearStateMsg payload with id 8349 (0x209d). "d" is written on every encode,
    /// whatever the payload holds.
    /// </summary>
    public class FC_PVP_NoticeGearState_Msg : Message
    {
        public const int MSG_ID = 8349;
        public const string CONST_MSG_HEADER = "#209d-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_NoticeGearState_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeGearState_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_NoticeGearState_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Each instance owns its own payload object, which later decodes fill in place.
            data = new NPCGearStateMsg();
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
            if (false == jsonData.IsObject)
            {
                return false;
            }
            if (false != jsonData.ContainsKey("d"))
            {
                JsonData childData = jsonData["d"];
                // A "d" that is not an object is still handed to the payload's decoder. This
                // method returns true regardless of what that decoder does with it.
                data.DecodeFromJson(childData);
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
            // Header numbers come from ProtocolHelper; the payload randomizes itself.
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

        //fields define

        public NPCGearStateMsg data ;
    }

    /// <summary>
    /// Carries a PVPNPCInteractiveAttribute payload with id 8350 (0x209e). Encoding, decoding,
    /// reset and random fill are all forwarded to that object.
    /// </summary>
    public class FC_PVP_NoticeNPCInteractiveAttribute_Msg : Message
    {
        public const int MSG_ID = 8350;
        public const string CONST_MSG_HEADER = "#209e-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_NoticeNPCInteractiveAttribute_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeNPCInteractiveAttribute_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_NoticeNPCInteractiveAttribute_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Created once per message. ResetMsg and DecodeFromJson reuse this object rather than
            // replacing it.
            data = new PVPNPCInteractiveAttribute();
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
            if (false == jsonData.IsObject)
            {
                return false;
            }
            if (false != jsonData.ContainsKey("d"))
            {
                JsonData childData = jsonData["d"];
                // The payload parses its own fields from the "d" value. Its return value is
                // ignored, so this method's success depends only on the root being an object.
                data.DecodeFromJson(childData);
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
            // Any truncation the payload performs happens here, just before EncodeToJson writes
            // it.
            data.VerifyFieldLength();
        }

        //fields define

        public PVPNPCInteractiveAttribute data ;
    }

    /// <summary>
    /// An int message tagged FightToClient with id 8351 (0x209f), using the same zero-omission rule
    /// as the other int messages.
    /// </summary>
    public class FC_PVP_SlowDownPlay_Msg : Message
    {
        public const int MSG_ID = 8351;
        public const string CONST_MSG_HEADER = "#209f-";
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_SlowDownPlay_Msg AllocateMessage()
        {
            return new FC_PVP_SlowDownPlay_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_SlowDownPlay_Msg() : base()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            // Zero is the default and is never written, so receivers see no "d" for this value.
            data = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // A negative value is still nonzero and is written, so -1 encodes as {"d":-1}.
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
                // A "d" of 1.5 parses as a JSON double and 3000000000 is too large for an int, so
                // IsInt is false for both and data keeps its current value.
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
            // With msg_sn 1, msg_sign 2 and data 4, the output is "#209f-1-2={"d":4}\n".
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
                // Set before parsing, so a later JSON failure still leaves msg_id at this type's
                // id.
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
            // A random 0 is omitted on encode and, after decoding, leaves data at its previous
            // value.
            data = ProtocolHelper.GetRandNumber();
        }

        public override void ResetMsg()
        {
            // Leaves msg_id as it is, so the instance still identifies as this type after a reset.
            msg_sn = 0;
            msg_sign = 0;
            data = 0;
        }

        public override bool GetShortFlag()
        {
            return false;
        }

        /// <summary>
        /// No length rule applies to an int, so this is empty, but EncodeToJson still calls it
        /// first, as every message here does.
        /// </summary>
        public void VerifyFieldLength()
        {
        }

        //fields define

        public int data ;
    }

}
