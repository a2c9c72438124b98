/*
 * Holds the authorization request and result messages and their JSON wire form. VerifyAuthParam
 * carries the session, the user and a token, plus the auth type and response code. VerifyAuthRst
 * carries only the type and response code, under the same t and d keys, so both classes read those
 * two fields the same way. Each class follows one cycle: EncodeToString creates a writer,
 * EncodeToJson trims lengths and writes non-default fields, and DecodeFromString parses the text
 * and fills the fields that are present with the right JSON type.
 */
using System;
using LitJson;
namespace NetIOLayer
{
    // 授权认证
    public class VerifyAuthParam
    {
        /// <summary>
        /// auth_token is limited to 16 chars. Unlike the feedback text, it is written and read as a
        /// plain JSON string without the Base64 helpers.
        /// </summary>
        public static int auth_token_max_len = 16;
        
        public int client_session_id;//会话ID
        public int user_id;//用户ID
        public string auth_token;//验证TOKEN
        public EVerifyAuthType type;//授权类型
        public EResponseCode response_code;//响应码

        public VerifyAuthParam()
        {
            client_session_id = 0;
            user_id = 0;
            auth_token = "";
            // Invalid marks an enum as not set, and encoding skips a field that holds it. A
            // freshly constructed object therefore encodes as the empty object {}.
            type = EVerifyAuthType.Invalid;
            response_code = EResponseCode.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.client_session_id != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(this.client_session_id);
            }
            if (this.user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.user_id);
            }
            if (this.auth_token != null && this.auth_token.Length != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(this.auth_token);
            }
            // Enums are written as their int value. On decode the int is cast back with no range
            // check, so an unknown number becomes an undefined enum value instead of being
            // rejected.
            if (this.type != EVerifyAuthType.Invalid)
            {
                writer.WritePropertyName("t");
                writer.Write((int)this.type);
            }
            if (this.response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("d");
                writer.Write((int)this.response_code);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData jsonData1 = jsonData["c"];
                if (jsonData1.IsInt)
                    this.client_session_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("m"))
            {
                JsonData jsonData1 = jsonData["m"];
                if (jsonData1.IsInt)
                    this.user_id = (int)jsonData1;
            }
            if (jsonData.ContainsKey("u"))
            {
                JsonData jsonData1 = jsonData["u"];
                if (jsonData1.IsString)
                    this.auth_token = (string)jsonData1;
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData jsonData1 = jsonData["t"];
                if (jsonData1.IsInt)
                    this.type = (EVerifyAuthType) (int) jsonData1;
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData jsonData1 = jsonData["d"];
                if (jsonData1.IsInt)
                    this.response_code = (EResponseCode) (int) jsonData1;
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Only the session id, the user id and a 16-char token are randomized; type and
        /// response_code keep whatever they held.
        /// </summary>
        public void RandFillSelf()
        {
            this.client_session_id = ProtocolHelper.GetRandNumber();
            this.user_id = ProtocolHelper.GetRandNumber();
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
        }

        public void ResetMsg()
        {
            this.client_session_id = 0;
            this.user_id = 0;
            this.auth_token = "";
            this.type = EVerifyAuthType.Invalid;
            this.response_code = EResponseCode.Invalid;
        }
		public void VerifyFieldLength()
        {
            if(this.auth_token != null && this.auth_token.Length > VerifyAuthParam.auth_token_max_len)
            {
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                // Substring keeps the first 16 chars, so a 20-char token loses its last 4. The log
                // line starts with the full type name, because ToString is not overridden in this
                // class.
                this.auth_token = this.auth_token.Substring(0, VerifyAuthParam.auth_token_max_len);
            }
        }
    }
    
    /// <summary>
    /// Result-only counterpart to VerifyAuthParam. It has no string fields, so its
    /// VerifyFieldLength and RandFillSelf do nothing, and the call to VerifyFieldLength in
    /// EncodeToJson has no effect.
    /// </summary>
    public class VerifyAuthRst
    {
        public EVerifyAuthType type;//授权类型
        public EResponseCode response_code;//响应码

        public VerifyAuthRst()
        {
            type = EVerifyAuthType.Invalid;
            response_code = EResponseCode.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.type != EVerifyAuthType.Invalid)
            {
                writer.WritePropertyName("t");
                writer.Write((int)this.type);
            }
            if (this.response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("d");
                writer.Write((int)this.response_code);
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
                JsonData jsonData1 = jsonData["t"];
                if (jsonData1.IsInt)
                    this.type = (EVerifyAuthType) (int) jsonData1;
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData jsonData1 = jsonData["d"];
                if (jsonData1.IsInt)
                    this.response_code = (EResponseCode) (int) jsonData1;
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Malformed JSON makes JsonMapper.ToObject throw; the exception is logged and false is
        /// returned. Parsing finishes before any field is assigned, so a parse failure leaves this
        /// object untouched.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
        }

        public void ResetMsg()
        {
            this.type = EVerifyAuthType.Invalid;
            this.response_code = EResponseCode.Invalid;
        }
		public void VerifyFieldLength()
        {
        }
    }
    
}
