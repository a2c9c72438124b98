/*
 * Defines JSON message classes for LitJson: per-entry log records, batch wrappers that pair a
 * server id with a capped list of those records, and a pay-order command. Every class has the same
 * method set. EncodeToString builds a JsonWriter and calls EncodeToJson, which first runs
 * VerifyFieldLength to truncate oversized strings and lists and then writes single-letter keys,
 * leaving out zero and empty values. DecodeFromString parses with JsonMapper.ToObject and passes
 * the tree to DecodeFromJson, which only overwrites fields whose key is present with the expected
 * type. Decoding into a reused instance therefore needs ResetMsg first, or old values and list
 * entries remain.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// One gift-code use record. On the wire, code_value is "d", user_id "m", agent_id "g", use_ip
    /// "v", use_mac "c" and log_time "i".
    /// </summary>
    public class UseGiftCodeLog
    {
        public string code_value;             // 礼包码
        public int user_id;                   // 使用者 userid
        public int agent_id;                  // 场次id
        public string use_ip;                 // 使用的ip
        public string use_mac;                // 使用的mac
        public int log_time;                  // 使用时间 
        /// <summary>
        /// Character limits that VerifyFieldLength enforces by truncation. They are static and
        /// writable, so a change affects every instance, including RandFillSelf output checked
        /// against them.
        /// </summary>
        public static int code_value_max_len = 16;
        public static int use_ip_max_len = 18;
        public static int use_mac_max_len = 32;

        /// <summary>
        /// These defaults are exactly the values EncodeToJson leaves out, so a fresh instance
        /// encodes to an empty object "{}".
        /// </summary>
        public UseGiftCodeLog()
        {
            code_value = "";
            user_id = 0;
            agent_id = 0;
            use_ip = "";
            use_mac = "";
            log_time = 0;
        }

        /// <summary>
        /// Writes this record as one JSON object into the caller's writer, so it can be nested
        /// inside an array or an outer object. The caller owns the writer and must have the writer
        /// positioned where a value is allowed.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Runs before anything is written because it shortens the fields of this object in
            // place. Encoding a record also changes the record, and the shortened values stay
            // after the call.
            VerifyFieldLength();

            writer.WriteObjectStart();
            // A null or empty string produces no key, so the decoder cannot tell "" from a missing
            // field.
            if (null != code_value && code_value.Length > 0)
            {
                writer.WritePropertyName("d");
                writer.Write(code_value);
            }

            // Zero is treated as "unset" and skipped. A real user id of 0 cannot be sent and
            // decodes as whatever the target already holds.
            if (user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(user_id);
            }

            if (agent_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(agent_id);
            }

            if (null != use_ip && use_ip.Length > 0)
            {
                writer.WritePropertyName("v");
                writer.Write(use_ip);
            }

            if (null != use_mac && use_mac.Length > 0)
            {
                writer.WritePropertyName("c");
                writer.Write(use_mac);
            }

            if (log_time != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(log_time);
            }

            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Returns false only when the root is not a JSON object. Any object, even one with no
        /// known keys, returns true.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            // Each field is handled independently. A missing key, or one with the wrong JSON type,
            // leaves the field's current value untouched rather than resetting it.
            if (jsonData.ContainsKey("d"))
            {
                JsonData value_data = jsonData["d"];
                if (value_data.IsString)
                {
                    code_value = (string)value_data;
                }
            }
            if (jsonData.ContainsKey("m"))
            {
                JsonData value_data = jsonData["m"];
                // The IsInt check means a number LitJson parsed as some other kind, such as a
                // double or a long, is silently ignored instead of being cast.
                if (value_data.IsInt)
                {
                    user_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                JsonData value_data = jsonData["g"];
                if (value_data.IsInt)
                {
                    agent_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("v"))
            {
                JsonData value_data = jsonData["v"];
                if (value_data.IsString)
                {
                    use_ip = (string)value_data;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData value_data = jsonData["c"];
                if (value_data.IsString)
                {
                    use_mac = (string)value_data;
                }
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData value_data = jsonData["i"];
                if (value_data.IsInt)
                {
                    log_time = (int)value_data;
                }
            }
            // True here says only that the root was an object. It does not confirm that any field
            // was actually read.
            return true;
        }

        /// <summary>
        /// The writer's accumulated text is the whole message, because this method creates the
        /// writer and writes exactly one object into it.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        /// <summary>
        /// Any exception from parsing or decoding is caught, logged and turned into false, so
        /// callers see malformed text and a non-object root the same way.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                // Logs the full exception text, including the stack trace, through the project
                // logger.
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// The string lengths match the max-length statics (16, 18, 32), so a randomly filled
        /// record passes VerifyFieldLength without truncation.
        /// </summary>
        public void RandFillSelf()
        {

            code_value = ProtocolHelper.GenerateRandStr(16);
            user_id = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            use_ip = ProtocolHelper.GenerateRandStr(18);
            use_mac = ProtocolHelper.GenerateRandStr(32);
            log_time = ProtocolHelper.GetRandNumber();

        }

        /// <summary>
        /// Restores the constructor defaults. Call it before DecodeFromJson on a reused instance so
        /// that keys absent from the new message do not keep stale values.
        /// </summary>
        public void ResetMsg()
        {

            code_value = "";
            user_id = 0;
            agent_id = 0;
            use_ip = "";
            use_mac = "";
            log_time = 0;
        }

        /// <summary>
        /// Truncates each oversized string to its limit and logs it. For example, a 20-character
        /// code_value keeps its first 16 characters. Null strings are skipped, and the integer
        /// fields need no check.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (null != code_value && code_value.Length > code_value_max_len)
            {
                // The class does not override ToString, so this prefix is the full type name,
                // NetIOLayer.UseGiftCodeLog.
                MyLogger.LogError(ToString() + ".code_value LengthOverFlow");
                code_value = code_value.Substring(0, code_value_max_len);
            }
            if (null != use_ip && use_ip.Length > use_ip_max_len)
            {
                MyLogger.LogError(ToString() + ".use_ip LengthOverFlow");
                use_ip = use_ip.Substring(0, use_ip_max_len);
            }
            if (null != use_mac && use_mac.Length > use_mac_max_len)
            {
                MyLogger.LogError(ToString() + ".use_mac LengthOverFlow");
                use_mac = use_mac.Substring(0, use_mac_max_len);
            }
        }
    }

    /// <summary>
    /// Batch of gift-code records for one server. server_id is key "n" and the list is key "d", an
    /// array of record objects.
    /// </summary>
    public class UseGiftCodeLogArray
    {
        public int server_id;                 // 服务器id
        public List<UseGiftCodeLog> data_array;     // 礼包日志数据
        /// <summary>
        /// Upper bound on list entries, checked in VerifyFieldLength.
        /// </summary>
        public static int data_array_max_len = 100;

        public UseGiftCodeLogArray()
        {
            server_id = 0;
            data_array = new List<UseGiftCodeLog>();
        }

        /// <summary>
        /// Runs VerifyFieldLength first, which may drop entries from data_array and shorten strings
        /// inside the entries that remain.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (server_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }

            // An empty list writes no "d" key at all, so decoding gives an empty list only if the
            // target list was already empty.
            if (data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (UseGiftCodeLog value in data_array)
                {
                    // Each element's own EncodeToJson runs its VerifyFieldLength again. By this
                    // point the batch check has already truncated it, so the second pass changes
                    // nothing.
                    value.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Returns false only for a non-object root. Problems inside individual array elements do
        /// not affect the result.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("n"))
            {
                JsonData value_data = jsonData["n"];
                if (value_data.IsInt)
                {
                    server_id = (int)value_data;
                }
            }
            // Decoded entries are appended to data_array without clearing it. Decoding the same
            // text twice into one instance doubles the list unless ResetMsg runs between the two
            // calls.
            if (jsonData.ContainsKey("d"))
            {
                JsonData value_data_array = jsonData["d"];
                if (value_data_array.IsArray)
                {
                    for (int i = 0; i < value_data_array.Count; i++)
                    {
                        UseGiftCodeLog value = new UseGiftCodeLog();
                        // The element's return value is ignored. A non-object element, such as a
                        // number, still adds a record holding all default values.
                        value.DecodeFromJson(value_data_array[i]);
                        this.data_array.Add(value);
                    }
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends exactly 100 random records, the list limit, to whatever is already in
        /// data_array. Calling it on a non-empty list gives more than 100 entries, and the next
        /// encode trims them back.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < 100; i++)
            {
                UseGiftCodeLog value = new UseGiftCodeLog();
                value.RandFillSelf();
                this.data_array.Add(value);
            }
        }

        /// <summary>
        /// Zeroes the server id and empties the list in place, so references to the list held
        /// elsewhere see it become empty.
        /// </summary>
        public void ResetMsg()
        {

            server_id = 0;
            data_array.Clear();
        }

        /// <summary>
        /// Trims the list first and then checks each remaining entry's strings. Trimming first
        /// avoids checking entries that are about to be dropped.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // Keeps the first 100 entries and drops the rest. For example, 130 entries gives
                // RemoveRange(100, 30), leaving entries 0 to 99.
                this.data_array.RemoveRange(100, this.data_array.Count - 100);
            }
            foreach (UseGiftCodeLog value in data_array)
            {
                value.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// One chat log entry. It wraps a ChatMsg under key "d" and adds log_time under key "i".
    /// </summary>
    public class ChatMsgLog
    {
        public ChatMsg data;
        public int log_time;

        public ChatMsgLog()
        {
            // data starts out as a new instance rather than null, so EncodeToJson and
            // DecodeFromJson can call into it without a null check.
            data = new ChatMsg();
            log_time = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            // Unlike the integer field, "d" is written unconditionally, so every encoded entry
            // carries the nested object however data is filled.
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            if (log_time != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(log_time);
            }

            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            // There is no type check on "d". The raw node goes to data.DecodeFromJson, and its
            // return value is ignored, so this method still returns true.
            if (jsonData.ContainsKey("d"))
            {
                JsonData __data__ = jsonData["d"];
                data.DecodeFromJson(__data__);
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData value_data = jsonData["i"];
                if (value_data.IsInt)
                {
                    log_time = (int)value_data;
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills the nested message through its own RandFillSelf and then randomises the timestamp.
        /// </summary>
        public void RandFillSelf()
        {

            data.RandFillSelf();
            log_time = ProtocolHelper.GetRandNumber();

        }

        /// <summary>
        /// Resets the nested message in place rather than replacing it, so the same ChatMsg
        /// instance stays attached.
        /// </summary>
        public void ResetMsg()
        {

            data.ResetMsg();
            log_time = 0;
        }

        /// <summary>
        /// Only the nested message has length rules here, and log_time is an integer, so this just
        /// delegates.
        /// </summary>
        public void VerifyFieldLength()
        {

            data.VerifyFieldLength();
        }
    }

    /// <summary>
    /// Batch of chat log entries for one server, with server_id under "n" and the entries under
    /// "d".
    /// </summary>
    public class ChatMsgLogArray
    {
        public int server_id;                 // 服务器id
        public List<ChatMsgLog> data_array;         // 聊天记录
        /// <summary>
        /// The cap is 10 entries, much smaller than the 100 used by the other batch classes.
        /// </summary>
        public static int data_array_max_len = 10;

        public ChatMsgLogArray()
        {
            server_id = 0;
            data_array = new List<ChatMsgLog>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Trims data_array to 10 entries and runs each entry's nested checks before writing.
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (server_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }

            if (data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (ChatMsgLog value in data_array)
                {
                    // Each entry writes its own object, with the nested "d" object inside.
                    value.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("n"))
            {
                JsonData value_data = jsonData["n"];
                if (value_data.IsInt)
                {
                    server_id = (int)value_data;
                }
            }
            // Appends to the existing list, as in the other batch decoders. Clear it with ResetMsg
            // first when the instance is reused.
            if (jsonData.ContainsKey("d"))
            {
                JsonData value_data_array = jsonData["d"];
                if (value_data_array.IsArray)
                {
                    for (int i = 0; i < value_data_array.Count; i++)
                    {
                        ChatMsgLog value = new ChatMsgLog();
                        // A malformed element still appends an entry. Its ChatMsg keeps whatever
                        // defaults its constructor set, and log_time stays 0.
                        value.DecodeFromJson(value_data_array[i]);
                        this.data_array.Add(value);
                    }
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            // Appends 10 random entries, matching the cap of 10.
            for (int i = 0; i < 10; i++)
            {
                ChatMsgLog value = new ChatMsgLog();
                value.RandFillSelf();
                this.data_array.Add(value);
            }
        }

        public void ResetMsg()
        {

            server_id = 0;
            data_array.Clear();
        }

        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // Keeps the first 10 entries. For example, 12 entries gives RemoveRange(10, 2).
                this.data_array.RemoveRange(10, this.data_array.Count - 10);
            }
            foreach (ChatMsgLog value in data_array)
            {
                value.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// One level-up record. Its keys are user_id "m", player_level "t", agent_id "g", log_time "i"
    /// and reg_time "r".
    /// </summary>
    public class PlayerLevelUpLog
    {
        public int user_id;                   // 用户id
        public int player_level;              // 等级
        public int agent_id;                  // 玩家账号类型
        public int log_time;                  // 记录时间
        public int reg_time;                  // 注册时间

        public PlayerLevelUpLog()
        {
            user_id = 0;
            player_level = 0;
            agent_id = 0;
            log_time = 0;
            reg_time = 0;
        }

        /// <summary>
        /// This record has no string fields, so VerifyFieldLength does nothing, and each non-zero
        /// integer becomes one key.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(user_id);
            }

            // A level of 0 is left out, and decoding then keeps the target's current value.
            if (player_level != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(player_level);
            }

            if (agent_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(agent_id);
            }

            if (log_time != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(log_time);
            }

            // reg_time uses key "r", the only key here not shared with the mission-point and
            // fight-seconds records.
            if (reg_time != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(reg_time);
            }

            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Same rules as the other record decoders: a non-object root gives false, and each present
        /// key of int type overwrites its field.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("m"))
            {
                JsonData value_data = jsonData["m"];
                if (value_data.IsInt)
                {
                    user_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData value_data = jsonData["t"];
                if (value_data.IsInt)
                {
                    player_level = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                JsonData value_data = jsonData["g"];
                if (value_data.IsInt)
                {
                    agent_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData value_data = jsonData["i"];
                if (value_data.IsInt)
                {
                    log_time = (int)value_data;
                }
            }
            // A JSON that lacks "r" leaves reg_time unchanged, so records from sources that never
            // send it keep their old or default value.
            if (jsonData.ContainsKey("r"))
            {
                JsonData value_data = jsonData["r"];
                if (value_data.IsInt)
                {
                    reg_time = (int)value_data;
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// All five integers are random. Because zero is skipped when encoding, a random value of 0
        /// would not appear in the output.
        /// </summary>
        public void RandFillSelf()
        {

            user_id = ProtocolHelper.GetRandNumber();
            player_level = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            log_time = ProtocolHelper.GetRandNumber();
            reg_time = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {

            user_id = 0;
            player_level = 0;
            agent_id = 0;
            log_time = 0;
            reg_time = 0;
        }

        /// <summary>
        /// Nothing to check: every field is an int with no length limit. Callers such as the batch
        /// class still call it, so it must stay present.
        /// </summary>
        public void VerifyFieldLength()
        {

        }
    }

    /// <summary>
    /// Batch of level-up records for one server, with server_id under "n" and records under "d",
    /// capped at 100.
    /// </summary>
    public class PlayerLevelUpLogArray
    {
        public int server_id;                 // 服务器id
        public List<PlayerLevelUpLog> data_array;   // 玩家升级日志
        public static int data_array_max_len = 100;

        public PlayerLevelUpLogArray()
        {
            server_id = 0;
            data_array = new List<PlayerLevelUpLog>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (server_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }

            // An empty list adds no "d" key, so the output for an empty batch with a zero server
            // id is "{}".
            if (data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (PlayerLevelUpLog value in data_array)
                {
                    value.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("n"))
            {
                JsonData value_data = jsonData["n"];
                if (value_data.IsInt)
                {
                    server_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData value_data_array = jsonData["d"];
                if (value_data_array.IsArray)
                {
                    for (int i = 0; i < value_data_array.Count; i++)
                    {
                        // A new record per element. The loop appends every element of the array,
                        // including malformed ones, which come through as default records.
                        PlayerLevelUpLog value = new PlayerLevelUpLog();
                        value.DecodeFromJson(value_data_array[i]);
                        this.data_array.Add(value);
                    }
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 100 random records, equal to the cap.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < 100; i++)
            {
                PlayerLevelUpLog value = new PlayerLevelUpLog();
                value.RandFillSelf();
                this.data_array.Add(value);
            }
        }

        public void ResetMsg()
        {

            server_id = 0;
            data_array.Clear();
        }

        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // Keeps entries 0 to 99. For example, 150 entries gives RemoveRange(100, 50).
                this.data_array.RemoveRange(100, this.data_array.Count - 100);
            }
            foreach (PlayerLevelUpLog value in data_array)
            {
                value.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// One daily mission-point record. It uses the same keys "m", "t", "g" and "i" as the level-up
    /// record, with "t" holding the point count here.
    /// </summary>
    public class TodayMissionPointLog
    {
        public int user_id;                   // 用户id
        public int today_mission_point;       // 今日任务点
        public int agent_id;                  // 玩家账号类型
        public int log_time;                  // 记录时间

        public TodayMissionPointLog()
        {
            user_id = 0;
            today_mission_point = 0;
            agent_id = 0;
            log_time = 0;
        }

        /// <summary>
        /// No length limits apply. Zero-valued fields are left out of the object.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(user_id);
            }

            if (today_mission_point != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(today_mission_point);
            }

            if (agent_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(agent_id);
            }

            if (log_time != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(log_time);
            }

            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Because the key set matches the level-up record, JSON meant for that type also decodes
        /// here and returns true, putting its "t" value into today_mission_point.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("m"))
            {
                JsonData value_data = jsonData["m"];
                if (value_data.IsInt)
                {
                    user_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData value_data = jsonData["t"];
                if (value_data.IsInt)
                {
                    today_mission_point = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                JsonData value_data = jsonData["g"];
                if (value_data.IsInt)
                {
                    agent_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData value_data = jsonData["i"];
                if (value_data.IsInt)
                {
                    log_time = (int)value_data;
                }
            }
            // True as long as the root was an object, whatever keys it contained.
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills all four integers with random values.
        /// </summary>
        public void RandFillSelf()
        {

            user_id = ProtocolHelper.GetRandNumber();
            today_mission_point = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            log_time = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {

            user_id = 0;
            today_mission_point = 0;
            agent_id = 0;
            log_time = 0;
        }

        /// <summary>
        /// Empty because every field is an integer. It stays so the batch wrapper can call it
        /// uniformly.
        /// </summary>
        public void VerifyFieldLength()
        {

        }
    }

    /// <summary>
    /// Batch of mission-point records for one server, capped at 100 and keyed "n" and "d".
    /// </summary>
    public class TodayMissionPointLogArray
    {
        public int server_id;                 // 服务器id
        public List<TodayMissionPointLog> data_array;   // 今日新增任务点日志
        public static int data_array_max_len = 100;

        public TodayMissionPointLogArray()
        {
            server_id = 0;
            data_array = new List<TodayMissionPointLog>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Trims the list to 100 entries before anything is written, so the emitted array never
            // exceeds the cap.
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (server_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }

            if (data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (TodayMissionPointLog value in data_array)
                {
                    value.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("n"))
            {
                JsonData value_data = jsonData["n"];
                if (value_data.IsInt)
                {
                    server_id = (int)value_data;
                }
            }
            // Decoded elements are appended after any existing entries.
            if (jsonData.ContainsKey("d"))
            {
                JsonData value_data_array = jsonData["d"];
                if (value_data_array.IsArray)
                {
                    for (int i = 0; i < value_data_array.Count; i++)
                    {
                        TodayMissionPointLog value = new TodayMissionPointLog();
                        value.DecodeFromJson(value_data_array[i]);
                        this.data_array.Add(value);
                    }
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 100 random records. Combined with existing entries this can exceed the cap until
        /// the next VerifyFieldLength.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < 100; i++)
            {
                TodayMissionPointLog value = new TodayMissionPointLog();
                value.RandFillSelf();
                this.data_array.Add(value);
            }
        }

        public void ResetMsg()
        {

            server_id = 0;
            data_array.Clear();
        }

        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // Keeps the first 100 entries. For example, 101 entries gives RemoveRange(100, 1).
                this.data_array.RemoveRange(100, this.data_array.Count - 100);
            }
            foreach (TodayMissionPointLog value in data_array)
            {
                value.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// One daily fight-duration record. It has the same key layout as the mission-point record,
    /// with "t" holding the seconds.
    /// </summary>
    public class TodayFightSecondsLog
    {
        public int user_id;                   // 用户id
        public int today_fight_seconds;       // 今日战斗秒数
        public int agent_id;                  // 玩家账号类型
        public int log_time;                  // 记录时间

        public TodayFightSecondsLog()
        {
            user_id = 0;
            today_fight_seconds = 0;
            agent_id = 0;
            log_time = 0;
        }

        /// <summary>
        /// Writes only the non-zero integers. A day with 0 fight seconds produces no "t" key.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(user_id);
            }

            if (today_fight_seconds != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(today_fight_seconds);
            }

            if (agent_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(agent_id);
            }

            if (log_time != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(log_time);
            }

            writer.WriteObjectEnd();
        }


        /// <summary>
        /// A non-int "t", for example a fractional number of seconds that parsed as a double, is
        /// skipped and the field keeps its prior value.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("m"))
            {
                JsonData value_data = jsonData["m"];
                if (value_data.IsInt)
                {
                    user_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData value_data = jsonData["t"];
                if (value_data.IsInt)
                {
                    today_fight_seconds = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                JsonData value_data = jsonData["g"];
                if (value_data.IsInt)
                {
                    agent_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData value_data = jsonData["i"];
                if (value_data.IsInt)
                {
                    log_time = (int)value_data;
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Random values for all four integers. Seconds are not bounded to a single day here.
        /// </summary>
        public void RandFillSelf()
        {

            user_id = ProtocolHelper.GetRandNumber();
            today_fight_seconds = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            log_time = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {

            user_id = 0;
            today_fight_seconds = 0;
            agent_id = 0;
            log_time = 0;
        }

        /// <summary>
        /// No strings, so there is nothing to truncate.
        /// </summary>
        public void VerifyFieldLength()
        {

        }
    }

    /// <summary>
    /// Batch of fight-duration records for one server, keyed "n" and "d" and capped at 100.
    /// </summary>
    public class TodayFightSecondsLogArray
    {
        public int server_id;                 // 服务器id
        public List<TodayFightSecondsLog> data_array;   // 今日战斗时长日志
        public static int data_array_max_len = 100;

        public TodayFightSecondsLogArray()
        {
            server_id = 0;
            data_array = new List<TodayFightSecondsLog>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (server_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }

            // The array is written only when there is at least one entry.
            if (data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (TodayFightSecondsLog value in data_array)
                {
                    value.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("n"))
            {
                JsonData value_data = jsonData["n"];
                if (value_data.IsInt)
                {
                    server_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData value_data_array = jsonData["d"];
                if (value_data_array.IsArray)
                {
                    // One record per array element, appended in array order.
                    for (int i = 0; i < value_data_array.Count; i++)
                    {
                        TodayFightSecondsLog value = new TodayFightSecondsLog();
                        value.DecodeFromJson(value_data_array[i]);
                        this.data_array.Add(value);
                    }
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 100 random records, equal to the cap.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < 100; i++)
            {
                TodayFightSecondsLog value = new TodayFightSecondsLog();
                value.RandFillSelf();
                this.data_array.Add(value);
            }
        }

        public void ResetMsg()
        {

            server_id = 0;
            data_array.Clear();
        }

        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // Keeps the first 100 entries. For example, 120 entries gives RemoveRange(100,
                // 20).
                this.data_array.RemoveRange(100, this.data_array.Count - 100);
            }
            foreach (TodayFightSecondsLog value in data_array)
            {
                value.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// Request to create a payment order, with goods_id under "g" and pay_type under "p" as its
    /// integer value.
    /// </summary>
    public class CreatePayOrderCmd
    {
        public int goods_id;
        public EPayType pay_type;

        public CreatePayOrderCmd()
        {
            goods_id = 0;
            // Starts at EPayType.Invalid. Whether that value is written depends on its numeric
            // value, because EncodeToJson only skips a pay_type that equals 0.
            pay_type = EPayType.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (goods_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(goods_id);
            }

            // The enum is compared with the literal 0, so any member whose numeric value is 0 is
            // left out and every other member is written as its int.
            if (pay_type != 0)
            {
                writer.WritePropertyName("p");
                writer.Write((int)pay_type);
            }

            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("g"))
            {
                JsonData value_data = jsonData["g"];
                if (value_data.IsInt)
                {
                    goods_id = (int)value_data;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData value_data = jsonData["p"];
                if (value_data.IsInt)
                {
                    // The int is cast to the enum without a range check, so C# accepts any number
                    // here, including one that names no member.
                    pay_type = (EPayType)(int)value_data;
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            string resultString = writer.ToString();
            return resultString;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Only goods_id is randomised. pay_type keeps its current value, so a fresh instance still
        /// holds Invalid after this call.
        /// </summary>
        public void RandFillSelf()
        {

            goods_id = ProtocolHelper.GetRandNumber();

        }

        /// <summary>
        /// Restores both fields to the constructor defaults.
        /// </summary>
        public void ResetMsg()
        {

            goods_id = 0;
            pay_type = EPayType.Invalid;
        }

        /// <summary>
        /// Empty because neither field has a length limit. EncodeToJson still calls it before
        /// writing.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }
}
