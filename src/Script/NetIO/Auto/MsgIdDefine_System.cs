/*
 * Converts eight message types to and from a one-line text frame: header, msg_sn and msg_sign in
 * hexadecimal joined by "-", then "=", a compact JSON body and a newline. Five classes hold flat
 * fields (ints, a string capped by a static maximum length, or an enum written as its int); each
 * field is omitted when at its default and, on decode, set only when its key is present with the
 * expected JSON type. The other three hold a nested object, built in the constructor, under "d"
 * and forward encoding, decoding, reset, random fill and length checks to it. EncodeToJson always
 * runs VerifyFieldLength before writing, and DecodeFromString turns any exception into a logged
 * false.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// Three integers under "h", "t" and "k", each written only when non-zero; there is no string
    /// field, so VerifyFieldLength has nothing to check.
    /// </summary>
    public class SC_HeartBeat_Pong : Message
    {
        #region message id and header


        public const int MSG_ID = 2;
        /// <summary>
        /// The trailing "-" keeps this header from matching a longer one such as "#20-" in the
        /// StartsWith test; 2 in hexadecimal is simply "2".
        /// </summary>
        public const string CONST_MSG_HEADER = "#2-";
        #endregion
        #region fields
        public int heartbeat_index;//心跳包顺序编号
        /// <summary>
        /// A JSON number beyond int range is read by LitJson as a long, fails IsInt in
        /// DecodeFromJson and leaves this field unchanged.
        /// </summary>
        public int server_utc_time;//服务器的时间戳
		
		public int tick_count;//Tick计数
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ServerToClient;
        }

        public static SC_HeartBeat_Pong AllocateMessage()
        {
            return new SC_HeartBeat_Pong();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public SC_HeartBeat_Pong()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            heartbeat_index = 0;
            server_utc_time = 0;
			
			tick_count = 0;
        }
        
        /// <summary>
        /// Example: heartbeat_index 7, server_utc_time 0 and tick_count 120 encode as
        /// {"h":7,"k":120}; a fresh instance decoding it gets 0 back for the time from the
        /// constructor.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            // With all three fields at 0 the body is {} and the whole frame from a fresh instance
            // is #2-0-0={} with a newline.
            if (heartbeat_index != 0)
            {
                writer.WritePropertyName("h");
                writer.Write(heartbeat_index);
            }
            
            
            if (server_utc_time != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(server_utc_time);
            }
            
            
            if (tick_count != 0)
            {
                writer.WritePropertyName("k");
                writer.Write(tick_count);
            }
            
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Each key is read independently, so {"k":3} alone sets tick_count and leaves the other
        /// two at whatever they held.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            if (jsonData.ContainsKey("h"))
            {
                JsonData property_value = jsonData["h"];
                // IsInt is checked first because LitJson's cast to int throws for a JsonData of
                // any other type; the check turns that into a silent skip.
                if (property_value.IsInt)
                {
                    heartbeat_index = (int)property_value;
                }
            }
            
            if (jsonData.ContainsKey("t"))
            {
                JsonData property_value = jsonData["t"];
                if (property_value.IsInt)
                {
                    server_utc_time = (int)property_value;
                }
            }
            
            if (jsonData.ContainsKey("k"))
            {
                JsonData property_value = jsonData["k"];
                if (property_value.IsInt)
                {
                    tick_count = (int)property_value;
                }
            }
            
            // Reaching here only means the outer value was an object, not that any key was found,
            // so {} also returns true.
            return true;
        }


        /// <summary>
        /// Example: msg_sn 16, msg_sign 10 and heartbeat_index 1 give #2-10-a={"h":1} and a
        /// newline, since both numbers are printed in hexadecimal.
        /// </summary>
        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        /// <summary>
        /// A null msg throws in StartsWith and, like malformed JSON, ends in the catch as a logged
        /// false.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                // The returned index is used directly as a substring start; an index past the end
                // of msg throws ArgumentOutOfRangeException, which the catch turns into false.
                int json_start_index = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                // A body such as [1,2] parses but is not an object, so DecodeFromJson returns
                // false without an exception.
                return this.DecodeFromJson(jsonData);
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
            
            heartbeat_index = ProtocolHelper.GetRandNumber();
            
            server_utc_time = ProtocolHelper.GetRandNumber();
            
            tick_count = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Zeroes the header numbers and fields but leaves msg_id, which the constructor set and
        /// DecodeFromString sets again.
        /// </summary>
        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;

            heartbeat_index = 0;
            server_utc_time = 0;
            
            tick_count = 0;
        }

        /// <summary>
        /// In this file only the two ClientToGate classes return true here; every other class,
        /// whatever its category, returns false.
        /// </summary>
        public override bool GetShortFlag()
        {
            return false;
        }
        #endregion
        #region property verify
        /// <summary>
        /// Empty: no field of this class has a length limit.
        /// </summary>
        public void VerifyFieldLength()
        {
            
        }
        #endregion

    } // end of class SC_HeartBeat_Pong



    /// <summary>
    /// One string under "h", capped at data_max_len characters and omitted when null or empty.
    /// </summary>
    public class CS_ExchangeSecretKey_Cmd : Message
    {
        #region message id and header


        public const int MSG_ID = 3;
        public const string CONST_MSG_HEADER = "#3-";
        #endregion
        #region fields
        public string data;
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToServer;
        }

        public static CS_ExchangeSecretKey_Cmd AllocateMessage()
        {
            return new CS_ExchangeSecretKey_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CS_ExchangeSecretKey_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            data = "";
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            // Null and "" both encode as {}, so a fresh instance decoding either gets "" and null
            // does not survive the round trip.
            if (data != null && data.Length > 0)
            {
                writer.WritePropertyName("h");
                writer.Write(data);
            }
            
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            if (jsonData.ContainsKey("h"))
            {
                JsonData property_value = jsonData["h"];
                // A non-string "h", such as 42, is skipped: data keeps its value and the method
                // still returns true.
                if (property_value.IsString)
                {
                    data = (string)property_value;
                }
            }
            
            return true;
        }


        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            // Example: msg_sn 1, msg_sign 2 and data "abc" give #3-1-2={"h":"abc"} and a newline.
            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                int json_start_index = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                return this.DecodeFromJson(jsonData);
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
            
            // Requests 16 random characters, equal to data_max_len.
            data = ProtocolHelper.GenerateRandStr(16);
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;

            // Resets to "" like the constructor, so a reset instance encodes the body {}.
            data = "";
        }

        public override bool GetShortFlag()
        {
            return false;
        }
        #endregion
        #region property verify
        /// <summary>
        /// Static and writable; shared by every instance of this class but separate from the limit
        /// in SC_ExchangeSecretKey_Msg.
        /// </summary>
        public static int data_max_len = 16;

        public void VerifyFieldLength()
        {
            // Example: a 24-character data is logged as LengthOverFlow and cut to its first 16
            // characters; this runs inside EncodeToJson, so the object itself is changed.
            if (data != null && data.Length > data_max_len)
            {
                MyLogger.LogError(ToString() + ".data LengthOverFlow");
                data = data.Substring(0, data_max_len);
            }
        }
        #endregion

    } // end of class CS_ExchangeSecretKey_Cmd



    /// <summary>
    /// Uses the same key "h" and the same 16-character limit as CS_ExchangeSecretKey_Cmd, so a body
    /// written by either decodes into the other; only id, header and category differ.
    /// </summary>
    public class SC_ExchangeSecretKey_Msg : Message
    {
        #region message id and header


        public const int MSG_ID = 4;
        public const string CONST_MSG_HEADER = "#4-";
        #endregion
        #region fields
        public string data;
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ServerToClient;
        }

        public static SC_ExchangeSecretKey_Msg AllocateMessage()
        {
            return new SC_ExchangeSecretKey_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public SC_ExchangeSecretKey_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            data = "";
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            if (data != null && data.Length > 0)
            {
                writer.WritePropertyName("h");
                writer.Write(data);
            }
            
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            if (jsonData.ContainsKey("h"))
            {
                JsonData property_value = jsonData["h"];
                if (property_value.IsString)
                {
                    data = (string)property_value;
                }
            }
            
            return true;
        }


        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                // The header digits differ per class, so a frame starting "#3-" is refused here
                // even though its body would decode.
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                int json_start_index = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                return this.DecodeFromJson(jsonData);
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
            
            data = ProtocolHelper.GenerateRandStr(16);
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
        #endregion
        #region property verify
        /// <summary>
        /// Separate from the limit in CS_ExchangeSecretKey_Cmd, and neither limit is applied on
        /// decode, so a longer "h" read from JSON is kept until this object is encoded.
        /// </summary>
        public static int data_max_len = 16;

        public void VerifyFieldLength()
        {
            // A string of exactly 16 characters passes unchanged; only 17 or more is logged and
            // cut.
            if (data != null && data.Length > data_max_len)
            {
                MyLogger.LogError(ToString() + ".data LengthOverFlow");
                data = data.Substring(0, data_max_len);
            }
        }
        #endregion

    } // end of class SC_ExchangeSecretKey_Msg



    /// <summary>
    /// Sends one EResponseCode under "d" as its int value.
    /// </summary>
    public class GC_KickPlayerSession_Cmd : Message
    {
        #region message id and header


        public const int MSG_ID = 5;
        public const string CONST_MSG_HEADER = "#5-";
        #endregion
        #region fields
        public EResponseCode data;//踢会话的原因
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }

        public static GC_KickPlayerSession_Cmd AllocateMessage()
        {
            return new GC_KickPlayerSession_Cmd();
        }

        /// <summary>
        /// Ignores its argument; AllocateMessage creates a new instance on each call, so there is
        /// no pool to return to.
        /// </summary>
        public static void RecycleMessage(Message msg)
        {
        }

        public GC_KickPlayerSession_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            // Starts at EResponseCode.Invalid, the value EncodeToJson leaves out, so an unset
            // instance encodes as {}.
            data = EResponseCode.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            // Omission is keyed on EResponseCode.Invalid, not on 0, so whatever number Invalid has
            // is the one never written.
            if (data != EResponseCode.Invalid)
            {
                writer.WritePropertyName("d");
                // Written as the enum's underlying int, e.g. a member with value 12 gives
                // {"d":12}.
                writer.Write((int)data);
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
                JsonData property_value = jsonData["d"];
                if (property_value.IsInt)
                {
                    // The int is cast to the enum with no range check, so a number that matches no
                    // named EResponseCode member is stored as is.
                    data = (EResponseCode)(int)property_value;
                }
            }
            
            return true;
        }


        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                // A kick frame whose header matches but whose "d" is missing still decodes as
                // true, with data left at Invalid on a fresh instance.
                int json_start_index = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                return this.DecodeFromJson(jsonData);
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
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;

            // Resets data to Invalid as the constructor does, so a reset instance encodes an empty
            // body.
            data = EResponseCode.Invalid;
        }

        public override bool GetShortFlag()
        {
            return false;
        }
        #endregion
        #region property verify
        public void VerifyFieldLength()
        {
            
        }
        #endregion

    } // end of class GC_KickPlayerSession_Cmd



    /// <summary>
    /// Carries a DeviceEnterMsg under "d"; sent ClientToGate and one of the two classes here whose
    /// GetShortFlag is true.
    /// </summary>
    public class CG_DeviceEnter_Msg : Message
    {
        #region message id and header


        public const int MSG_ID = 4352;
        public const string CONST_MSG_HEADER = "#1100-";
        #endregion
        #region fields
        public DeviceEnterMsg data;
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }

        public static CG_DeviceEnter_Msg AllocateMessage()
        {
            return new CG_DeviceEnter_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CG_DeviceEnter_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            // The nested object exists from construction, so encode, reset and random fill call
            // into it without a null check.
            data = new DeviceEnterMsg();
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            // The "d" key is written on every encode, even when the nested object holds only
            // defaults.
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
            
            if (jsonData.ContainsKey("d"))
            {
                JsonData property_json = jsonData["d"];
                // The nested decode's return value is not used; this method's result depends only
                // on the outer value being an object.
                data.DecodeFromJson(property_json);
            }
            
            return true;
        }


        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                int json_start_index = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                return this.DecodeFromJson(jsonData);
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
            
            // Random filling of the payload is left to DeviceEnterMsg, which decides what its own
            // fields receive.
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;

            // Clears the nested object in place, so other references to the same DeviceEnterMsg
            // see the reset.
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            return true;
        }
        #endregion
        #region property verify
        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }
        #endregion

    } // end of class CG_DeviceEnter_Msg



    /// <summary>
    /// Carries an ActionPointLog under "d" with the same wrapper layout, category and GetShortFlag
    /// as CG_DeviceEnter_Msg; only type, id and header differ.
    /// </summary>
    public class CG_ActionPoint_Msg : Message
    {
        #region message id and header


        public const int MSG_ID = 4353;
        public const string CONST_MSG_HEADER = "#1101-";
        #endregion
        #region fields
        public ActionPointLog data;
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }

        public static CG_ActionPoint_Msg AllocateMessage()
        {
            return new CG_ActionPoint_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CG_ActionPoint_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            data = new ActionPointLog();
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
			// VerifyFieldLength calls into data, so data must be non-null here; the constructor
			// supplies one, but the public field can be reassigned, and EncodeToString has no try
			// to catch a failure.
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
            
            if (jsonData.ContainsKey("d"))
            {
                JsonData property_json = jsonData["d"];
                data.DecodeFromJson(property_json);
            }
            
            return true;
        }


        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                int json_start_index = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                // An exception thrown inside ActionPointLog's decoding is caught by the handler
                // below, logged, and turned into false.
                return this.DecodeFromJson(jsonData);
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
            return true;
        }
        #endregion
        #region property verify
        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }
        #endregion

    } // end of class CG_ActionPoint_Msg



    /// <summary>
    /// Sends a token "t", a user id "a" and an EVerifyAuthType as its int under "d", the same keys
    /// as CG_ClearEnterCopyMapToken_Cmd, whose "d" is a plain int.
    /// </summary>
    public class CS_VerifyAuth_Cmd : Message
    {
        #region message id and header


        public const int MSG_ID = 4608;
        public const string CONST_MSG_HEADER = "#1200-";
        #endregion
        #region fields
        public string auth_token;//账户验证信息
        public int user_id;

        //会话初始化尝试类型
        public EVerifyAuthType data;
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToServer;
        }

        public static CS_VerifyAuth_Cmd AllocateMessage()
        {
            return new CS_VerifyAuth_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CS_VerifyAuth_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            auth_token = "";
            user_id = 0;

            data = EVerifyAuthType.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            // The length check has already run, so at most auth_token_max_len characters reach the
            // writer.
            if (auth_token != null && auth_token.Length > 0)
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            
            
            // user_id 0 is not written, so a decoder cannot tell 0 from an absent key; both leave
            // the previous value or the constructor's 0.
            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            
            
            // Unlike GC_KickPlayerSession_Cmd, the test is against the number 0, not
            // EVerifyAuthType.Invalid, so whichever member has value 0 is the one omitted.
            if ((int)data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write((int)data);
            }
            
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
                JsonData property_value = jsonData["t"];
                if (property_value.IsString)
                {
                    auth_token = (string)property_value;
                }
            }
            
            if (jsonData.ContainsKey("a"))
            {
                JsonData property_value = jsonData["a"];
                if (property_value.IsInt)
                {
                    user_id = (int)property_value;
                }
            }
            
            if (jsonData.ContainsKey("d"))
            {
                JsonData property_value = jsonData["d"];
                if (property_value.IsInt)
                {
                    // Cast with no range check: any int, named in the enum or not, is stored.
                    data = (EVerifyAuthType)(int)property_value;
                }
            }
            
            return true;
        }


        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            // Example: msg_sn 5, msg_sign 0, token "ab", user_id 7 and a data number of 0 give
            // #1200-5-0={"t":"ab","a":7} and a newline.
            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                int json_start_index = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                return this.DecodeFromJson(jsonData);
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
            
            auth_token = ProtocolHelper.GenerateRandStr(16);
            
            user_id = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Returns token, id and enum to their constructor values; msg_id is not touched.
        /// </summary>
        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;

            auth_token = "";
            
            user_id = 0;

            data = EVerifyAuthType.Invalid;
        }

        public override bool GetShortFlag()
        {
            return false;
        }
        #endregion
        #region property verify
        /// <summary>
        /// Static and writable, and separate from the field of the same name in
        /// CG_ClearEnterCopyMapToken_Cmd, so the two limits can be changed independently.
        /// </summary>
        public static int auth_token_max_len = 16;

        public void VerifyFieldLength()
        {
            // Example: a 17-character token is logged and cut to 16; the check runs on every
            // encode, not when the field is assigned.
            if (auth_token != null && auth_token.Length > auth_token_max_len)
            {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
        }
        #endregion

    } // end of class CS_VerifyAuth_Cmd



    /// <summary>
    /// Carries a VerifyAuthRst under "d", sent ServerToClient, with the same wrapper layout as the
    /// other nested-object classes.
    /// </summary>
    public class SC_VerifyAuth_Rst : Message
    {
        #region message id and header


        public const int MSG_ID = 4609;
        public const string CONST_MSG_HEADER = "#1201-";
        #endregion
        #region fields
        //会话验证结果
        public VerifyAuthRst data;
        #endregion
        #region message methods
        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ServerToClient;
        }

        public static SC_VerifyAuth_Rst AllocateMessage()
        {
            return new SC_VerifyAuth_Rst();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public SC_VerifyAuth_Rst()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            // Created here so DecodeFromJson can fill it in place; assigning a new VerifyAuthRst
            // later replaces what encoding and reset act on.
            data = new VerifyAuthRst();
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            writer.WritePropertyName("d");
            // Unconditional, so even an all-default result produces a "d" key in the body.
            data.EncodeToJson(writer);
            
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
                JsonData property_json = jsonData["d"];
                // Whether "d" actually fills data is up to VerifyAuthRst.DecodeFromJson; this
                // method still returns true for any object.
                data.DecodeFromJson(property_json);
            }
            
            return true;
        }


        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                int json_start_index = ParseMsgHeader(msg);
                // msg_id is assigned before the JSON is parsed, so a failed body still leaves this
                // instance reporting 4609.
                this.msg_id = MSG_ID;

                JsonData jsonData = JsonMapper.ToObject(msg.Substring(json_start_index));
                return this.DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public override void RandFillSelf()
        {
            // Randomizes the header numbers here and leaves the payload's random fill to
            // VerifyAuthRst.
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            
            data.RandFillSelf();
        }

        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;

            // Resets the nested VerifyAuthRst in place rather than creating a new one.
            data.ResetMsg();
        }

        public override bool GetShortFlag()
        {
            return false;
        }
        #endregion
        #region property verify
        public void VerifyFieldLength()
        {
            // Delegated check that runs each time EncodeToJson is called; it throws if data has
            // been set to null.
            data.VerifyFieldLength();
        }
        #endregion

    } // end of class SC_VerifyAuth_Rst
}
