/*
 * Carries a nested login_request plus client connection details and account identity strings, and
 * converts them to and from a compact JSON object whose keys are single letters. EncodeToJson
 * first trims over-long strings through VerifyFieldLength. It then writes login_request under "r",
 * and writes every other field only when it is non-zero or non-empty; nick_name, real_name and
 * ad_source pass through ProtocolHelper's Base64 helpers. DecodeFromJson reads the same keys back
 * and reverses the Base64 step, leaving a field untouched when its key is absent or has the wrong
 * JSON type. EncodeToString and DecodeFromString wrap this with LitJson text, and RandFillSelf and
 * ResetMsg refill every field.
 */
using System;

namespace NetIOLayer
{
    /// <summary>
    /// Fields are public and changed in place. Keys missing from the JSON leave old values behind,
    /// so decoding into a reused instance merges with what was there. Call ResetMsg before decoding
    /// to get exactly what the message holds.
    /// </summary>
    public class LoginSuccess
    {
        /// <summary>
        /// Created by the constructor and cleared in place by ResetMsg, so references held
        /// elsewhere keep seeing the live object. EncodeToJson and DecodeFromJson both call into it
        /// directly, so it must not be set to null.
        /// </summary>
        public LoginRequest login_request; //登录信息
        public string client_ip = ""; //客户端IP地址，unity填""
        public int client_port = 0; //客户端端口，unity填0
        public int client_session_id = 0; //客户端会话id，unity填0
        public int gate_id = 0; //网关ID，unity填0
        public string nick_name = ""; //角色名, 最大64字节
        public int user_id = 0;
        public string bind_phone_number = ""; //手机号,最大16字节
        public string id_card_number = ""; //身份证号, 最大24字节
        public string real_name = ""; //实名, 最大32字节
        public string device_id = ""; //device_id(用于实名判断), 最大32字节
        public string ad_source = ""; //ad 渠道来源, 最大128字节

        public LoginSuccess()
        {
            login_request = new LoginRequest();
            client_ip = "";
            client_port = 0;
            client_session_id = 0;
            gate_id = 0;
            nick_name = "";
            user_id = 0;
            bind_phone_number = "";
            id_card_number = "";
            real_name = "";
            device_id = "";
            ad_source = "";
        }

        /// <summary>
        /// VerifyFieldLength compares these limits with string.Length, so they count UTF-16 chars.
        /// They are public static and not readonly, so changing one affects every instance, while
        /// RandFillSelf keeps passing its own literal lengths.
        /// </summary>
        public static int client_ip_max_len = 32;
        public static int nick_name_max_len = 64;
        public static int bind_phone_number_max_len = 16;
        public static int id_card_number_max_len = 24;
        public static int real_name_max_len = 32;
        public static int device_id_max_len = 32;
        public static int ad_source_max_len = 128;

        /// <summary>
        /// Calls VerifyFieldLength first, so encoding can shorten this object's strings as a side
        /// effect. Zero ints and null or empty strings are skipped and reach the decoder as absent
        /// keys. For example, client_port 0, user_id 7 and every string empty produce an object
        /// holding only r and u.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Written every time, even when login_request holds only defaults, so the output
            // always has at least this key.
            writer.WritePropertyName("r");
            login_request.EncodeToJson(writer);
            if (client_ip != null && client_ip.Length > 0)
            {
                writer.WritePropertyName("l");
                writer.Write(client_ip);
            }
            if (client_port != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(client_port);
            }
            if (client_session_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(client_session_id);
            }
            if (gate_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(gate_id);
            }
            if (nick_name != null && nick_name.Length > 0)
            {
                writer.WritePropertyName("n");
                // The length limit was applied to the raw text before this step, not to the Base64
                // string that is actually written.
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }
            if (user_id != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(user_id);
            }
            // Phone, ID card and device strings are written as plain text, unlike the three Base64
            // fields.
            if (bind_phone_number != null && bind_phone_number.Length > 0)
            {
                writer.WritePropertyName("b");
                writer.Write(bind_phone_number);
            }
            if (id_card_number != null && id_card_number.Length > 0)
            {
                writer.WritePropertyName("c");
                writer.Write(id_card_number);
            }
            if (real_name != null && real_name.Length > 0)
            {
                writer.WritePropertyName("e");
                writer.Write(ProtocolHelper.EncodeStringToBase64(real_name));
            }
            if (device_id != null && device_id.Length > 0)
            {
                writer.WritePropertyName("d");
                writer.Write(device_id);
            }
            if (ad_source != null && ad_source.Length > 0)
            {
                writer.WritePropertyName("s");
                writer.Write(ProtocolHelper.EncodeStringToBase64(ad_source));
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the input is not a JSON object, and true otherwise, even if
        /// every key was missing or mistyped. Each field is assigned only when its key exists and
        /// has the expected type. For example, {"p":"80"} leaves client_port unchanged because the
        /// value is a string.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("r"))
            {
                LitJson.JsonData login_requestJson = jsonData["r"];
                // Fills the existing login_request instance in place rather than creating a new
                // one.
                login_request.DecodeFromJson(login_requestJson);
            }
            if (jsonData.ContainsKey("l"))
            {
                LitJson.JsonData client_ipJson = jsonData["l"];
                if (client_ipJson.IsString)
                {
                    client_ip = (string)client_ipJson;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                LitJson.JsonData client_portJson = jsonData["p"];
                if (client_portJson.IsInt)
                {
                    client_port = (int)client_portJson;
                }
            }
            if (jsonData.ContainsKey("i"))
            {
                LitJson.JsonData client_session_idJson = jsonData["i"];
                if (client_session_idJson.IsInt)
                {
                    client_session_id = (int)client_session_idJson;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                LitJson.JsonData gate_idJson = jsonData["g"];
                if (gate_idJson.IsInt)
                {
                    gate_id = (int)gate_idJson;
                }
            }
            if (jsonData.ContainsKey("n"))
            {
                LitJson.JsonData nick_nameJson = jsonData["n"];
                if (nick_nameJson.IsString)
                {
                    // This must stay the inverse of the encoder's EncodeStringToBase64 call, or
                    // nick_name will not survive a round trip; the same holds for real_name and
                    // ad_source.
                    nick_name = ProtocolHelper.DecodeBase64ToString((string)nick_nameJson);
                }
            }
            if (jsonData.ContainsKey("u"))
            {
                LitJson.JsonData user_idJson = jsonData["u"];
                if (user_idJson.IsInt)
                {
                    user_id = (int)user_idJson;
                }
            }
            if (jsonData.ContainsKey("b"))
            {
                LitJson.JsonData bind_phone_numberJson = jsonData["b"];
                if (bind_phone_numberJson.IsString)
                {
                    bind_phone_number = (string)bind_phone_numberJson;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                LitJson.JsonData id_card_numberJson = jsonData["c"];
                if (id_card_numberJson.IsString)
                {
                    id_card_number = (string)id_card_numberJson;
                }
            }
            if (jsonData.ContainsKey("e"))
            {
                LitJson.JsonData real_nameJson = jsonData["e"];
                if (real_nameJson.IsString)
                {
                    real_name = ProtocolHelper.DecodeBase64ToString((string)real_nameJson);
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData device_idJson = jsonData["d"];
                if (device_idJson.IsString)
                {
                    device_id = (string)device_idJson;
                }
            }
            if (jsonData.ContainsKey("s"))
            {
                LitJson.JsonData ad_sourceJson = jsonData["s"];
                if (ad_sourceJson.IsString)
                {
                    ad_source = ProtocolHelper.DecodeBase64ToString((string)ad_sourceJson);
                }
            }
            return true;
        }

        /// <summary>
        /// A fresh JsonWriter on each call means the returned string holds exactly this one object.
        /// </summary>
        public string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// JSON parse failures, and any exception thrown while decoding, are logged and reported as
        /// false. Fields assigned before the throw keep their new values, so the object can be left
        /// partly updated.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Each string request uses that field's maximum, for example 64 for nick_name and 128 for
        /// ad_source. Any number that comes back as 0 would be omitted by EncodeToJson.
        /// </summary>
        public void RandFillSelf()
        {
            login_request.RandFillSelf();
            client_ip = ProtocolHelper.GenerateRandStr(32);
            client_port = ProtocolHelper.GetRandNumber();
            client_session_id = ProtocolHelper.GetRandNumber();
            gate_id = ProtocolHelper.GetRandNumber();
            nick_name = ProtocolHelper.GenerateRandStr(64);
            user_id = ProtocolHelper.GetRandNumber();
            bind_phone_number = ProtocolHelper.GenerateRandStr(16);
            id_card_number = ProtocolHelper.GenerateRandStr(24);
            real_name = ProtocolHelper.GenerateRandStr(32);
            device_id = ProtocolHelper.GenerateRandStr(32);
            ad_source = ProtocolHelper.GenerateRandStr(128);
        }

        /// <summary>
        /// Restores the constructor defaults, which are exactly the values EncodeToJson treats as
        /// absent, so a reset object encodes to just the r entry.
        /// </summary>
        public void ResetMsg()
        {
            login_request.ResetMsg();
            client_ip = "";
            client_port = 0;
            client_session_id = 0;
            gate_id = 0;
            nick_name = "";
            user_id = 0;
            bind_phone_number = "";
            id_card_number = "";
            real_name = "";
            device_id = "";
            ad_source = "";
        }

        /// <summary>
        /// Over-long strings are truncated to their limit and logged rather than rejected, and null
        /// strings are skipped. Integer fields have no limit. ToString is not overridden in this
        /// class, so the log text starts with the type's full name, e.g.
        /// NetIOLayer.LoginSuccess.nick_name LengthOverFlow. A 70-char nick_name becomes its first
        /// 64 chars.
        /// </summary>
        public void VerifyFieldLength()
        {
            login_request.VerifyFieldLength();
            if(client_ip != null && client_ip.Length > client_ip_max_len)
            {
                MyLogger.LogError(ToString() + ".client_ip LengthOverFlow");
                client_ip = client_ip.Substring(0, client_ip_max_len);
            }
            if(nick_name != null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }
            if(bind_phone_number != null && bind_phone_number.Length > bind_phone_number_max_len)
            {
                MyLogger.LogError(ToString() + ".bind_phone_number LengthOverFlow");
                bind_phone_number = bind_phone_number.Substring(0, bind_phone_number_max_len);
            }
            if(id_card_number != null && id_card_number.Length > id_card_number_max_len)
            {
                MyLogger.LogError(ToString() + ".id_card_number LengthOverFlow");
                id_card_number = id_card_number.Substring(0, id_card_number_max_len);
            }
            if(real_name != null && real_name.Length > real_name_max_len)
            {
                MyLogger.LogError(ToString() + ".real_name LengthOverFlow");
                real_name = real_name.Substring(0, real_name_max_len);
            }
            if(device_id != null && device_id.Length > device_id_max_len)
            {
                MyLogger.LogError(ToString() + ".device_id LengthOverFlow");
                device_id = device_id.Substring(0, device_id_max_len);
            }
            if(ad_source != null && ad_source.Length > ad_source_max_len)
            {
                MyLogger.LogError(ToString() + ".ad_source LengthOverFlow");
                ad_source = ad_source.Substring(0, ad_source_max_len);
            }
        }
    }//class LoginSuccess

}// namespace NetIOLayer
