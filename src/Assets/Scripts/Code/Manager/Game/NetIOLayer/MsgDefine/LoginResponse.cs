/*
 * Carries the server's answer to a login and maps it to and from a JSON object with one-letter
 * keys through LitJson. The layout mirrors LoginRequest: EncodeToJson trims strings via
 * VerifyFieldLength and writes only non-default fields, and DecodeFromJson copies back keys of the
 * expected JSON type. The string wrappers, ResetMsg and RandFillSelf play the same roles as in
 * LoginRequest. The key letters are this type's own, so a letter such as "p" or "w" stands for a
 * different field here than in LoginRequest.
 */
using LitJson;
using UnityEngine;

namespace NetIOLayer
{
    public class LoginResponse
    {
        /// <summary>
        /// Length limits in characters for the eight string fields, checked against string.Length
        /// before any encoding. They are static and writable, so a change applies to every
        /// instance.
        /// </summary>
        public static int account_key_max_len = 1024;
        public static int auth_token_max_len = 16;
        public static int proxy_list_max_len = 256;
        public static int bind_phone_number_max_len = 16;
        public static int id_card_number_max_len = 24;
        public static int real_name_max_len = 32;
        public static int nick_name_max_len = 64;
        public static int world_ip_max_len = 32;

        /// <summary>
        /// response_code uses EResponseCode.Invalid as its absent marker and every other field uses
        /// 0 or the empty string. EncodeToJson skips any field holding its marker, so such a value
        /// reads back as whatever the decoding instance already held.
        /// </summary>
        public EResponseCode response_code = EResponseCode.Invalid;
        public string account_key = "";
        public string auth_token = "";
        public int user_id = 0;
        public string proxy_list = "";
        public int guide_bitset = 0;
        public string bind_phone_number = "";
        public string id_card_number = "";
        public string real_name = "";
        public string nick_name = "";
        public int lock_left_seconds = 0;
        public int server_utc_time = 0;
        public string world_ip = "";
        public int world_port = 0;

        /// <summary>
        /// Serialises the response into writer after trimming over-long strings in place, so the
        /// instance may differ after the call. Fields are emitted in declaration order, each one
        /// only if it is non-default.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r"); 
                writer.Write((int)response_code);
            }
            // account_key is written as plain text under "l", whereas LoginRequest encodes its
            // account_key under "k". In this type only real_name and nick_name go through
            // EncodeStringToBase64.
            if (account_key != null && account_key.Length > 0)
            {
                writer.WritePropertyName("l"); 
                writer.Write(account_key);
            }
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
            if (proxy_list != null && proxy_list.Length > 0)
            {
                writer.WritePropertyName("p"); 
                writer.Write(proxy_list);
            }
            if (guide_bitset != 0)
            {
                writer.WritePropertyName("g"); 
                writer.Write(guide_bitset);
            }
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
            if (nick_name != null && nick_name.Length > 0)
            {
                writer.WritePropertyName("n"); 
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }
            if (lock_left_seconds != 0)
            {
                writer.WritePropertyName("o"); 
                writer.Write(lock_left_seconds);
            }
            if (server_utc_time != 0)
            {
                writer.WritePropertyName("s"); 
                writer.Write(server_utc_time);
            }
            if (world_ip != null && world_ip.Length > 0)
            {
                writer.WritePropertyName("w"); 
                writer.Write(world_ip);
            }
            if (world_port != 0)
            {
                writer.WritePropertyName("i"); 
                writer.Write(world_port);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only for a non-object input. Otherwise each recognised key overwrites its
        /// field when the JSON type matches, and true is returned even if nothing matched.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            } 
            if (jsonData.ContainsKey("r")) 
            {
                var temp = jsonData["r"];
                if (temp.IsInt)
                { 
                    // The int is cast to EResponseCode without a range check, so an undefined code
                    // survives decoding as a plain numeric enum value.
                    response_code = (EResponseCode)(int)temp;
                }
            }
            if (jsonData.ContainsKey("l")) 
            {
                var temp = jsonData["l"];
                if (temp.IsString)
                { 
                    // Read back without decoding, matching the plain write under "l" in
                    // EncodeToJson.
                    account_key = (string)temp;
                }
            }
            if (jsonData.ContainsKey("t")) 
            {
                var temp = jsonData["t"];
                if (temp.IsString)
                { 
                    auth_token = (string)temp;
                }
            }
            if (jsonData.ContainsKey("a")) 
            {
                var temp = jsonData["a"];
                // A number LitJson parses as long, for instance one above int.MaxValue, fails
                // IsInt and leaves user_id unchanged; the same holds for every int field below.
                if (temp.IsInt)
                { 
                    user_id = (int)temp;
                }
            }
            if (jsonData.ContainsKey("p")) 
            {
                var temp = jsonData["p"];
                if (temp.IsString)
                { 
                    proxy_list = (string)temp;
                }
            }
            if (jsonData.ContainsKey("g")) 
            {
                var temp = jsonData["g"];
                if (temp.IsInt)
                { 
                    guide_bitset = (int)temp;
                }
            }
            if (jsonData.ContainsKey("b")) 
            {
                var temp = jsonData["b"];
                if (temp.IsString)
                { 
                    bind_phone_number = (string)temp;
                }
            }
            if (jsonData.ContainsKey("c")) 
            {
                var temp = jsonData["c"];
                if (temp.IsString)
                { 
                    id_card_number = (string)temp;
                }
            }
            if (jsonData.ContainsKey("e")) 
            {
                var temp = jsonData["e"];
                if (temp.IsString)
                { 
                    // real_name and nick_name reverse the EncodeStringToBase64 step used when
                    // writing "e" and "n".
                    real_name = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
            }
            if (jsonData.ContainsKey("n")) 
            {
                var temp = jsonData["n"];
                if (temp.IsString)
                { 
                    nick_name = ProtocolHelper.DecodeBase64ToString((string)temp);
                }
            }
            if (jsonData.ContainsKey("o")) 
            {
                var temp = jsonData["o"];
                if (temp.IsInt)
                { 
                    lock_left_seconds = (int)temp;
                }
            }
            if (jsonData.ContainsKey("s")) 
            {
                var temp = jsonData["s"];
                if (temp.IsInt)
                { 
                    server_utc_time = (int)temp;
                }
            }
            if (jsonData.ContainsKey("w")) 
            {
                var temp = jsonData["w"];
                if (temp.IsString)
                { 
                    world_ip = (string)temp;
                }
            }
            if (jsonData.ContainsKey("i")) 
            {
                var temp = jsonData["i"];
                if (temp.IsInt)
                { 
                    world_port = (int)temp;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the JSON text of this response only, since each call starts a fresh JsonWriter.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }
        /// <summary>
        /// Catches any exception from parsing or decoding, logs it and returns false. A failure
        /// part-way can leave some fields already overwritten.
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
        /// Fills every field except response_code, which keeps its current value. Each string
        /// length requested equals that field's max_len limit.
        /// </summary>
        public void RandFillSelf()
        {
            account_key = ProtocolHelper.GenerateRandStr(1024);
            auth_token = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            proxy_list = ProtocolHelper.GenerateRandStr(256);
            guide_bitset = ProtocolHelper.GetRandNumber();
            bind_phone_number = ProtocolHelper.GenerateRandStr(16);
            id_card_number = ProtocolHelper.GenerateRandStr(24);
            real_name = ProtocolHelper.GenerateRandStr(32);
            nick_name = ProtocolHelper.GenerateRandStr(64);
            lock_left_seconds = ProtocolHelper.GetRandNumber();
            server_utc_time = ProtocolHelper.GetRandNumber();
            world_ip = ProtocolHelper.GenerateRandStr(32);
            world_port = ProtocolHelper.GetRandNumber();
        }
        /// <summary>
        /// Puts every field back to its declared default, after which EncodeToString yields an
        /// object with no properties.
        /// </summary>
        public void ResetMsg()
        { 
            response_code = EResponseCode.Invalid;
            account_key = "";
            auth_token = "";
            user_id = 0;
            proxy_list = "";
            guide_bitset = 0;
            bind_phone_number = "";
            id_card_number = "";
            real_name = "";
            nick_name = "";
            lock_left_seconds = 0;
            server_utc_time = 0;
            world_ip = "";
            world_port = 0; 
        }
        /// <summary>
        /// Cuts each string longer than its limit down to its first max_len characters and logs an
        /// error naming the field. ToString is not overridden, so the message begins with the
        /// type's full name. Example: a 20-character auth_token becomes its first 16 characters.
        /// Integer fields have no limit and are not checked.
        /// </summary>
        public void VerifyFieldLength()
        { 
            if (account_key != null && account_key.Length > account_key_max_len)
            {
                MyLogger.LogError(ToString() + ".account_key LengthOverFlow");
                account_key = account_key.Substring(0, account_key_max_len); 
            }
            if (auth_token != null && auth_token.Length > auth_token_max_len)
            {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len); 
            }
            if (proxy_list != null && proxy_list.Length > proxy_list_max_len)
            {
                MyLogger.LogError(ToString() + ".proxy_list LengthOverFlow");
                proxy_list = proxy_list.Substring(0, proxy_list_max_len); 
            }
            if (bind_phone_number != null && bind_phone_number.Length > bind_phone_number_max_len)
            {
                MyLogger.LogError(ToString() + ".bind_phone_number LengthOverFlow");
                bind_phone_number = bind_phone_number.Substring(0, bind_phone_number_max_len); 
            }
            if (id_card_number != null && id_card_number.Length > id_card_number_max_len)
            {
                MyLogger.LogError(ToString() + ".id_card_number LengthOverFlow");
                id_card_number = id_card_number.Substring(0, id_card_number_max_len); 
            }
            if (real_name != null && real_name.Length > real_name_max_len)
            {
                MyLogger.LogError(ToString() + ".real_name LengthOverFlow");
                real_name = real_name.Substring(0, real_name_max_len); 
            }
            if (nick_name != null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len); 
            }
            if (world_ip != null && world_ip.Length > world_ip_max_len)
            {
                MyLogger.LogError(ToString() + ".world_ip LengthOverFlow");
                world_ip = world_ip.Substring(0, world_ip_max_len); 
            }
        }

    }
}
