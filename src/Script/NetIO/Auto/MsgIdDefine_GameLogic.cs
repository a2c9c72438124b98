/*
 * Converts three message types to and from a one-line text frame: the header, msg_sn and msg_sign
 * in hexadecimal joined by "-", then "=", a compact JSON body and a newline. Sending runs
 * EncodeToString, then EncodeToJson, which first calls VerifyFieldLength, so over-long strings are
 * cut on the object itself before any JSON is written. Receiving runs DecodeFromString, which
 * checks the header, takes the JSON start index from ParseMsgHeader, parses with LitJson and hands
 * the result to DecodeFromJson. The two login classes own a nested object built in the constructor
 * and forward encoding, decoding, reset, random fill and length checks to it.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// Sends an auth token, a user id and one integer under the keys "t", "a" and "d", writing each
    /// only when it differs from its empty or zero default.
    /// </summary>
    public class CG_ClearEnterCopyMapToken_Cmd : Message
    {
        #region message id and header


        public const int MSG_ID = 4096;
        /// <summary>
        /// The header is "#", then MSG_ID in hexadecimal (4096 is 0x1000), then "-";
        /// DecodeFromString accepts only strings that start with it.
        /// </summary>
        public const string CONST_MSG_HEADER = "#1000-";
        #endregion
        #region fields
        
        public string auth_token; //登陆验证
        public int user_id;
        
        public int data;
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

        /// <summary>
        /// Each call builds a new instance, and RecycleMessage ignores its argument, so nothing is
        /// pooled.
        /// </summary>
        public static CG_ClearEnterCopyMapToken_Cmd AllocateMessage()
        {
            return new CG_ClearEnterCopyMapToken_Cmd();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CG_ClearEnterCopyMapToken_Cmd()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            auth_token = "";
            user_id = 0;

            data = 0;
        }
        
        /// <summary>
        /// Because VerifyFieldLength runs first, encoding can change auth_token itself; values at
        /// their defaults are skipped, e.g. user_id 3 with an empty token and data 0 gives {"a":3}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
			VerifyFieldLength();
			
            writer.WriteObjectStart();
            
            // Null and "" both write no "t" key; a fresh instance decoding that JSON keeps the
            // constructor's "".
            if (auth_token != null && auth_token.Length > 0)
            {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            
            
            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            
            
            if (data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(data);
            }
            
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the top-level value is not an object; absent keys and
        /// wrong-typed values are skipped while still returning true, and the fields they would set
        /// keep their old values, so a reused instance needs ResetMsg first.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            if (jsonData.ContainsKey("t"))
            {
                JsonData property_value = jsonData["t"];
                // A "t" holding a number, for example, fails this check and is ignored rather than
                // throwing.
                if (property_value.IsString)
                {
                    auth_token = (string)property_value;
                }
            }
            
            if (jsonData.ContainsKey("a"))
            {
                JsonData property_value = jsonData["a"];
                // Only values LitJson reads as int pass; 1.5, a quoted "5" or a number beyond int
                // range is skipped.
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
                    data = (int)property_value;
                }
            }
            
            return true;
        }


        /// <summary>
        /// Example: msg_sn 26, msg_sign 255 and only user_id 3 set give #1000-1a-ff={"a":3}
        /// followed by a newline.
        /// </summary>
        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);

            // 2048 is only the starting capacity; longer frames simply grow the buffer.
            System.Text.StringBuilder msg_builder = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            msg_builder.Append(msg_sn.ToString("x"))
                .Append("-").Append(msg_sign.ToString("x"))
                .Append("=");
            msg_builder.Append(writer.ToString()).Append("\n");

            return msg_builder.ToString();
        }

        /// <summary>
        /// Any exception, including one from a null msg or malformed JSON, is logged and reported
        /// as false.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }

                // The returned index is taken as the start of the JSON body; everything from there
                // to the end of msg goes to LitJson.
                int json_start_index = ParseMsgHeader(msg);
                // Set before the body is parsed, so msg_id already equals MSG_ID even when
                // decoding then fails.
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

        /// <summary>
        /// Fills the header numbers and every field with random values; the token requests 16
        /// characters, the same as auth_token_max_len.
        /// </summary>
        public override void RandFillSelf()
        {
            msg_sn = ProtocolHelper.GetRandNumber();
            msg_sign = ProtocolHelper.GetRandNumber();
            
            auth_token = ProtocolHelper.GenerateRandStr(16);
            
            user_id = ProtocolHelper.GetRandNumber();
            
            data = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Returns the header numbers and fields to the constructor's values; msg_id is left as it
        /// is.
        /// </summary>
        public override void ResetMsg()
        {
            msg_sn = 0;
            msg_sign = 0;

            auth_token = "";
            
            user_id = 0;

            data = 0;
        }

        public override bool GetShortFlag()
        {
            return true;
        }
        #endregion
        #region property verify
        /// <summary>
        /// Static and writable, so changing it changes the limit for every instance of this class
        /// at once.
        /// </summary>
        public static int auth_token_max_len = 16;
        
        public void VerifyFieldLength()
        {
            // Example: a 20-character token is logged as LengthOverFlow and cut to its first 16
            // characters; null, or 16 characters or fewer, is left alone.
            if (auth_token != null && auth_token.Length > auth_token_max_len)
            {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
            
        }
        #endregion

    } // end of class CG_ClearEnterCopyMapToken_Cmd



    /// <summary>
    /// Wraps one LoginRequest under "d"; that key is written on every encode, even when the nested
    /// object holds only defaults.
    /// </summary>
    public class CG_Login_Request : Message
    {
        #region message id and header


        public const int MSG_ID = 4097;
        public const string CONST_MSG_HEADER = "#1001-";
        #endregion
        #region fields
        //登陆请求参数
        public LoginRequest data;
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

        public static CG_Login_Request AllocateMessage()
        {
            return new CG_Login_Request();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public CG_Login_Request()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            data = new LoginRequest();
        }
        
        /// <summary>
        /// VerifyFieldLength forwards to data, so the nested object's limits are applied before its
        /// JSON is written, and data must not be null here.
        /// </summary>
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
            
            if (jsonData.ContainsKey("d"))
            {
                JsonData property_json = jsonData["d"];
                // The nested object reads its own keys from this value; its return value is not
                // used, so this method returns true whenever the outer value is an object.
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
            
            data.RandFillSelf();
        }

        /// <summary>
        /// Clears data in place instead of replacing it, so any other reference to the same
        /// LoginRequest sees the reset.
        /// </summary>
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

    } // end of class CG_Login_Request



    /// <summary>
    /// Same wrapper layout as CG_Login_Request with a LoginResponse payload, but categorized
    /// GateToClient; its header "#1003-" matches 4099 as 0x1003.
    /// </summary>
    public class GC_Login_Response : Message
    {
        #region message id and header


        public const int MSG_ID = 4099;
        public const string CONST_MSG_HEADER = "#1003-";
        #endregion
        #region fields
        public LoginResponse data;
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

        public static GC_Login_Response AllocateMessage()
        {
            return new GC_Login_Response();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public GC_Login_Response()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;

            data = new LoginResponse();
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

            // Resets the nested LoginResponse in place, keeping the same object.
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

    } // end of class GC_Login_Response
}
