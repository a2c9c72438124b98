/*
 * Holds the seven int and four string fields of a user-entry message and converts them to and from
 * a one-letter-key JSON object via LitJson. EncodeToJson trims the four strings with
 * VerifyFieldLength and writes only the non-zero or non-empty fields. DecodeFromJson copies back
 * keys whose JSON type matches and leaves the other fields untouched. EncodeToString and
 * DecodeFromString wrap these two for text. ResetMsg sets all fields to their defaults and
 * RandFillSelf sets them to ProtocolHelper values.
 */
using LitJson;
using UnityEngine;

namespace NetIOLayer
{
    public class UserEnterMsg
    {
        /// <summary>
        /// Character limits for the four string fields. device_id allows 64 characters here, while
        /// LoginRequest allows 32 for its device_id, so a value accepted by this type can be
        /// truncated in the request.
        /// </summary>
        public static int client_ip_max_len = 32;
        public static int client_version_max_len = 16;
        public static int device_id_max_len = 64;
        public static int ad_source_max_len = 128;

        /// <summary>
        /// Zero and the empty string mark a field as absent. EncodeToJson leaves such fields out,
        /// and DecodeFromJson leaves a field unchanged when its key is missing.
        /// </summary>
        public int user_id = 0;
        public int agent_id = 0;
        public int register_time = 0;
        public int login_time = 0;
        public string client_ip = "";
        public int client_port = 0;
        public string client_version = "";
        public string device_id = "";
        public int magic_crystal = 0;
        public int magic_diamond = 0;
        public string ad_source = "";

        /// <summary>
        /// Writes the object in field declaration order after VerifyFieldLength has trimmed the
        /// strings in place. The key letters differ from the login types: device_id is "b" here but
        /// "d" in LoginRequest, and "d" here is user_id.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("d"); 
                writer.Write(user_id);
            }
            if (agent_id != 0)
            {
                writer.WritePropertyName("a"); 
                writer.Write(agent_id);
            }
            if (register_time != 0)
            {
                writer.WritePropertyName("r"); 
                writer.Write(register_time);
            }
            if (login_time != 0)
            {
                writer.WritePropertyName("t"); 
                writer.Write(login_time);
            }
            if (client_ip != null && client_ip.Length > 0)
            {
                writer.WritePropertyName("c"); 
                writer.Write(client_ip);
            }
            if (client_port != 0)
            {
                writer.WritePropertyName("p"); 
                writer.Write(client_port);
            }
            if (client_version != null && client_version.Length > 0)
            {
                writer.WritePropertyName("v"); 
                writer.Write(client_version);
            }
            if (device_id != null && device_id.Length > 0)
            {
                writer.WritePropertyName("b"); 
                writer.Write(device_id);
            }
            if (magic_crystal != 0)
            {
                writer.WritePropertyName("g"); 
                writer.Write(magic_crystal);
            }
            if (magic_diamond != 0)
            {
                writer.WritePropertyName("i"); 
                writer.Write(magic_diamond);
            }
            // ad_source is the only field passed through EncodeStringToBase64; client_ip,
            // client_version and device_id are written unchanged.
            if (ad_source != null && ad_source.Length > 0)
            {
                writer.WritePropertyName("s"); 
                writer.Write(ProtocolHelper.EncodeStringToBase64(ad_source));
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object. Each matched key of the right
        /// type overwrites its field, and other keys and wrong types are ignored.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            } 
            if (jsonData.ContainsKey("d")) 
            {
                var temp = jsonData["d"];
                // Values such as register_time must fit in an int for IsInt to hold. LitJson
                // stores larger numbers as long, and those are skipped, leaving the field
                // unchanged.
                if (temp.IsInt)
                { 
                    user_id = (int)temp;
                }
            }
            if (jsonData.ContainsKey("a")) 
            {
                var temp = jsonData["a"];
                if (temp.IsInt)
                { 
                    agent_id = (int)temp;
                }
            }
            if (jsonData.ContainsKey("r")) 
            {
                var temp = jsonData["r"];
                if (temp.IsInt)
                { 
                    register_time = (int)temp;
                }
            }
            if (jsonData.ContainsKey("t")) 
            {
                var temp = jsonData["t"];
                if (temp.IsInt)
                { 
                    login_time = (int)temp;
                }
            }
            if (jsonData.ContainsKey("c")) 
            {
                var temp = jsonData["c"];
                if (temp.IsString)
                { 
                    client_ip = (string)temp;
                }
            }
            if (jsonData.ContainsKey("p")) 
            {
                var temp = jsonData["p"];
                if (temp.IsInt)
                { 
                    client_port = (int)temp;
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
            if (jsonData.ContainsKey("b")) 
            {
                var temp = jsonData["b"];
                if (temp.IsString)
                { 
                    device_id = (string)temp;
                }
            }
            if (jsonData.ContainsKey("g")) 
            {
                var temp = jsonData["g"];
                if (temp.IsInt)
                { 
                    magic_crystal = (int)temp;
                }
            }
            if (jsonData.ContainsKey("i")) 
            {
                var temp = jsonData["i"];
                if (temp.IsInt)
                { 
                    magic_diamond = (int)temp;
                }
            }
            if (jsonData.ContainsKey("s")) 
            {
                var temp = jsonData["s"];
                if (temp.IsString)
                { 
                    // Reverses the encoding applied to ad_source in EncodeToJson. Strings decoded
                    // here are not trimmed to their limits.
                    ad_source = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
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
        /// Logs the exception and returns false on any failure in parsing or decoding. Fields
        /// assigned before the exception keep their new values.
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
        /// Every field gets a ProtocolHelper value, and the string lengths requested equal their
        /// max_len limits.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            register_time = ProtocolHelper.GetRandNumber();
            login_time = ProtocolHelper.GetRandNumber();
            client_ip = ProtocolHelper.GenerateRandStr(32);
            client_port = ProtocolHelper.GetRandNumber();
            client_version = ProtocolHelper.GenerateRandStr(16);
            device_id = ProtocolHelper.GenerateRandStr(64);
            magic_crystal = ProtocolHelper.GetRandNumber();
            magic_diamond = ProtocolHelper.GetRandNumber();
            ad_source = ProtocolHelper.GenerateRandStr(128);
        }
        /// <summary>
        /// Returns all fields to the initializer defaults, which EncodeToJson omits entirely, so a
        /// reset instance encodes as an empty object.
        /// </summary>
        public void ResetMsg()
        { 
            user_id = 0;
            agent_id = 0;
            register_time = 0;
            login_time = 0;
            client_ip = "";
            client_port = 0;
            client_version = "";
            device_id = "";
            magic_crystal = 0;
            magic_diamond = 0;
            ad_source = ""; 
        }
        /// <summary>
        /// Trims each string longer than its limit to its leading max_len characters. It logs the
        /// field name after the type's full name, since ToString is not overridden. Example: a
        /// 70-character device_id keeps its first 64 characters.
        /// </summary>
        public void VerifyFieldLength()
        { 
            if (client_ip != null && client_ip.Length > client_ip_max_len)
            {
                MyLogger.LogError(ToString() + ".client_ip LengthOverFlow");
                client_ip = client_ip.Substring(0, client_ip_max_len); 
            }
            if (client_version != null && client_version.Length > client_version_max_len)
            {
                MyLogger.LogError(ToString() + ".client_version LengthOverFlow");
                client_version = client_version.Substring(0, client_version_max_len); 
            }
            if (device_id != null && device_id.Length > device_id_max_len)
            {
                MyLogger.LogError(ToString() + ".device_id LengthOverFlow");
                device_id = device_id.Substring(0, device_id_max_len); 
            }
            if (ad_source != null && ad_source.Length > ad_source_max_len)
            {
                MyLogger.LogError(ToString() + ".ad_source LengthOverFlow");
                ad_source = ad_source.Substring(0, ad_source_max_len); 
            }
        }

    }
}
