/*
 * Holds the fields of a login request and converts them to and from a compact JSON object with
 * one-letter keys, using LitJson. EncodeToJson first runs VerifyFieldLength, which cuts over-long
 * strings in place, then writes only the fields that differ from their defaults. DecodeFromJson
 * reads back each key it finds with the expected JSON type and leaves the other fields as they
 * are. EncodeToString and DecodeFromString wrap these two for whole strings, and DecodeFromString
 * turns parse errors into a logged false. ResetMsg restores every field to the defaults the
 * encoder omits, and RandFillSelf fills the fields with ProtocolHelper values.
 */
using LitJson;
using UnityEngine;

namespace NetIOLayer
{
    public class LoginRequest
    {
        /// <summary>
        /// Per-field limits in UTF-16 characters, compared against string.Length before any
        /// encoding. They are static and writable, so changing one affects every instance.
        /// RandFillSelf requests the same lengths.
        /// </summary>
        public static int device_id_max_len = 32;
        public static int device_brand_max_len = 64;
        public static int device_model_max_len = 64;
        public static int client_version_max_len = 16;
        public static int account_channel_max_len = 16;
        public static int account_key_max_len = 1024;
        public static int login_password_max_len = 1024;
        public static int ad_source_max_len = 128;

        /// <summary>
        /// Each field's default doubles as an absent marker: 0, the empty string and
        /// DevicePlatformType.Invalid are never written by EncodeToJson. A field set to its default
        /// therefore cannot be told apart from a missing one when decoded.
        /// </summary>
        public int protocol_version = 0;
        public string device_id = "";
        public string device_brand = "";
        public string device_model = "";
        public DevicePlatformType client_platfrom = DevicePlatformType.Invalid;
        public string client_version = "";
        public int agent_id = 0;
        public string account_channel = "";
        public string account_key = "";
        public string login_password = "";
        public string ad_source = "";

        /// <summary>
        /// Writes this request into writer as one JSON object. Calling it changes the instance,
        /// because VerifyFieldLength truncates over-long strings before anything is written.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Each block writes a key only when the field holds a non-default value. The
            // one-letter keys are the names DecodeFromJson looks up, so a key changed here must be
            // changed there too.
            if (protocol_version != 0)
            {
                writer.WritePropertyName("p"); 
                writer.Write(protocol_version);
            }
            if (device_id != null && device_id.Length > 0)
            {
                writer.WritePropertyName("d"); 
                writer.Write(device_id);
            }
            if (device_brand != null && device_brand.Length > 0)
            {
                writer.WritePropertyName("b"); 
                // Brand, model, account_key, login_password and ad_source go through
                // ProtocolHelper.EncodeStringToBase64. The fields device_id, client_version and
                // account_channel are written as is. DecodeFromJson applies DecodeBase64ToString
                // to the same five keys.
                writer.Write(ProtocolHelper.EncodeStringToBase64(device_brand));
            }
            if (device_model != null && device_model.Length > 0)
            {
                writer.WritePropertyName("m"); 
                writer.Write(ProtocolHelper.EncodeStringToBase64(device_model));
            }
            if (client_platfrom != DevicePlatformType.Invalid)
            {
                writer.WritePropertyName("o"); 
                // The enum is sent as its int value; for example, a platform whose underlying
                // value is 2 is written as "o":2.
                writer.Write((int)client_platfrom);
            }
            if (client_version != null && client_version.Length > 0)
            {
                writer.WritePropertyName("v"); 
                writer.Write(client_version);
            }
            if (agent_id != 0)
            {
                writer.WritePropertyName("n"); 
                writer.Write(agent_id);
            }
            if (account_channel != null && account_channel.Length > 0)
            {
                writer.WritePropertyName("c"); 
                writer.Write(account_channel);
            }
            if (account_key != null && account_key.Length > 0)
            {
                writer.WritePropertyName("k"); 
                writer.Write(ProtocolHelper.EncodeStringToBase64(account_key));
            }
            if (login_password != null && login_password.Length > 0)
            {
                writer.WritePropertyName("w"); 
                writer.Write(ProtocolHelper.EncodeStringToBase64(login_password));
            }
            if (ad_source != null && ad_source.Length > 0)
            {
                writer.WritePropertyName("s"); 
                writer.Write(ProtocolHelper.EncodeStringToBase64(ad_source));
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Fills fields from a parsed JSON object and returns false only when jsonData is not an
        /// object. A missing key, or a value of the wrong JSON type, is skipped silently and the
        /// field keeps whatever it held, so call ResetMsg first when reusing an instance. Decoded
        /// strings are not length-checked here.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            } 
            if (jsonData.ContainsKey("p")) 
            {
                var temp = jsonData["p"];
                // IsInt holds only for values LitJson stores as int, so a number that needs a long
                // or has a fraction is ignored rather than narrowed.
                if (temp.IsInt)
                { 
                    protocol_version = (int)temp;
                }
            }
            if (jsonData.ContainsKey("d")) 
            {
                var temp = jsonData["d"];
                if (temp.IsString)
                { 
                    device_id = (string)temp;
                }
            }
            if (jsonData.ContainsKey("b")) 
            {
                var temp = jsonData["b"];
                if (temp.IsString)
                { 
                    device_brand = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
            }
            if (jsonData.ContainsKey("m")) 
            {
                var temp = jsonData["m"];
                if (temp.IsString)
                { 
                    device_model = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
            }
            if (jsonData.ContainsKey("o")) 
            {
                var temp = jsonData["o"];
                if (temp.IsInt)
                { 
                    // Any int is cast to the enum without checking that it names a defined
                    // DevicePlatformType member.
                    client_platfrom = (DevicePlatformType)(int)temp;
                }
            }
            if (jsonData.ContainsKey("v")) 
            {
                var temp = jsonData["v"];
                if (temp.IsString)
                { 
                    client_version = (string)temp;
                }
            }
            if (jsonData.ContainsKey("n")) 
            {
                var temp = jsonData["n"];
                if (temp.IsInt)
                { 
                    agent_id = (int)temp;
                }
            }
            if (jsonData.ContainsKey("c")) 
            {
                var temp = jsonData["c"];
                if (temp.IsString)
                { 
                    account_channel = (string)temp;
                }
            }
            if (jsonData.ContainsKey("k")) 
            {
                var temp = jsonData["k"];
                if (temp.IsString)
                { 
                    account_key = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
            }
            if (jsonData.ContainsKey("w")) 
            {
                var temp = jsonData["w"];
                if (temp.IsString)
                { 
                    login_password = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
            }
            if (jsonData.ContainsKey("s")) 
            {
                var temp = jsonData["s"];
                if (temp.IsString)
                { 
                    ad_source = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a new JsonWriter on each call, so the returned string holds only this object.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }
        /// <summary>
        /// Parse errors from JsonMapper.ToObject, and exceptions thrown during decoding, are logged
        /// and reported as false. Fields set before an exception was thrown keep their new values.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Sets every field except client_platfrom to ProtocolHelper output, and client_platfrom
        /// keeps its current value. The string lengths requested equal the matching max_len limits.
        /// </summary>
        public void RandFillSelf()
        {
            protocol_version = ProtocolHelper.GetRandNumber();
            device_id = ProtocolHelper.GenerateRandStr(32);
            device_brand = ProtocolHelper.GenerateRandStr(64);
            device_model = ProtocolHelper.GenerateRandStr(64);
            client_version = ProtocolHelper.GenerateRandStr(16);
            agent_id = ProtocolHelper.GetRandNumber();
            account_channel = ProtocolHelper.GenerateRandStr(16);
            account_key = ProtocolHelper.GenerateRandStr(1024);
            login_password = ProtocolHelper.GenerateRandStr(1024);
            ad_source = ProtocolHelper.GenerateRandStr(128);
        }
        /// <summary>
        /// Restores the exact defaults the field initializers use, which are also the values
        /// EncodeToJson leaves out, so a reset message encodes to an empty object.
        /// </summary>
        public void ResetMsg()
        { 
            protocol_version = 0;
            device_id = "";
            device_brand = "";
            device_model = "";
            client_platfrom = DevicePlatformType.Invalid;
            client_version = "";
            agent_id = 0;
            account_channel = "";
            account_key = "";
            login_password = "";
            ad_source = ""; 
        }
        /// <summary>
        /// Truncates each over-long string to its limit, keeping the leading characters, and logs
        /// one error per field. ToString is not overridden, so each log line starts with the type's
        /// full name. Example: a 40-character device_id is cut to its first 32 characters. Null
        /// strings are passed over.
        /// </summary>
        public void VerifyFieldLength()
        { 
            if (device_id != null && device_id.Length > device_id_max_len)
            {
                MyLogger.LogError(ToString() + ".device_id LengthOverFlow");
                device_id = device_id.Substring(0, device_id_max_len); 
            }
            if (device_brand != null && device_brand.Length > device_brand_max_len)
            {
                MyLogger.LogError(ToString() + ".device_brand LengthOverFlow");
                device_brand = device_brand.Substring(0, device_brand_max_len); 
            }
            if (device_model != null && device_model.Length > device_model_max_len)
            {
                MyLogger.LogError(ToString() + ".device_model LengthOverFlow");
                device_model = device_model.Substring(0, device_model_max_len); 
            }
            if (client_version != null && client_version.Length > client_version_max_len)
            {
                MyLogger.LogError(ToString() + ".client_version LengthOverFlow");
                client_version = client_version.Substring(0, client_version_max_len); 
            }
            if (account_channel != null && account_channel.Length > account_channel_max_len)
            {
                MyLogger.LogError(ToString() + ".account_channel LengthOverFlow");
                account_channel = account_channel.Substring(0, account_channel_max_len); 
            }
            if (account_key != null && account_key.Length > account_key_max_len)
            {
                MyLogger.LogError(ToString() + ".account_key LengthOverFlow");
                account_key = account_key.Substring(0, account_key_max_len); 
            }
            if (login_password != null && login_password.Length > login_password_max_len)
            {
                MyLogger.LogError(ToString() + ".login_password LengthOverFlow");
                login_password = login_password.Substring(0, login_password_max_len); 
            }
            if (ad_source != null && ad_source.Length > ad_source_max_len)
            {
                MyLogger.LogError(ToString() + ".ad_source LengthOverFlow");
                ad_source = ad_source.Substring(0, ad_source_max_len); 
            }
        }

    }
}
