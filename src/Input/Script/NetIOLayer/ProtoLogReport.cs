/*
 * Defines four log record types (user logins, carried skills, action points and item changes),
 * plus one wrapper per type that holds a server_id and a list of up to 100 records. Each class
 * turns itself into compact JSON with single-character keys, and back again, using LitJson.
 * Encoding always runs VerifyFieldLength first. That step trims overlong strings and lists in
 * place and logs through MyLogger, and then only fields that are non-zero or non-empty are
 * written. Decoding reads a parsed JsonData object key by key and sets a field only when its key
 * is present with the expected JSON type; every other field keeps its current value, so a reused
 * object should go through ResetMsg first. The string methods wrap this with JsonWriter and
 * JsonMapper.ToObject, and RandFillSelf fills an object with random values from ProtocolHelper.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// One login record. Every int defaults to 0 and every string to "", which are the same values
    /// EncodeToJson treats as absent, so a freshly built record encodes to {}.
    /// </summary>
    public class UserLoginLog
    {
        /// <summary>
        /// Sets the same defaults as ResetMsg. Keep the two in step when adding a field, because
        /// decoding leaves any missing key at whatever these defaults put there.
        /// </summary>
        public UserLoginLog()
        {
              user_id = 0;
              device_id ="";
              agent_id = 0;
              login_ip ="";
              login_port = 0;
              client_version ="";
              login_time = 0;
              magic_crystal = 0;
              magic_diamond = 0;
        }

        /// <summary>
        /// Writes the record as one JSON object into a writer owned by the caller, which may
        /// already be inside an array as in UserLoginLogArray. Fields equal to 0, or strings that
        /// are null or empty, are left out. For example, user_id 5 and login_port 8080 with
        /// everything else default give {"u":5,"p":8080}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Runs before WriteObjectStart so the written strings already fit their caps. The
            // truncation happens on this object's own fields, so the caller sees the shortened
            // values after encoding.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // A user_id of 0 looks the same as a missing one: a fresh object decodes either case
            // to 0.
            if( user_id != 0 )
            {
                writer.WritePropertyName("u");
                writer.Write(user_id);
            }
            // Null and "" are both skipped, so a null device_id comes back as "" when decoded into
            // a new object.
            if( device_id != null && device_id.Length > 0 )
            {
                writer.WritePropertyName("d");
                writer.Write(device_id);
            }
            if( agent_id != 0 )
            {
                // In this record "n" holds agent_id; in the array wrappers the same letter holds
                // server_id, which causes no clash because each JSON object has its own keys.
                writer.WritePropertyName("n");
                writer.Write(agent_id);
            }
            if( login_ip != null && login_ip.Length > 0 )
            {
                writer.WritePropertyName("i");
                writer.Write(login_ip);
            }
            if( login_port != 0 )
            {
                writer.WritePropertyName("p");
                writer.Write(login_port);
            }
            if( client_version != null && client_version.Length > 0 )
            {
                writer.WritePropertyName("c");
                writer.Write(client_version);
            }
            if( login_time != 0 )
            {
                writer.WritePropertyName("l");
                writer.Write(login_time);
            }
            if( magic_crystal != 0 )
            {
                writer.WritePropertyName("r");
                writer.Write(magic_crystal);
            }
            if( magic_diamond != 0 )
            {
                writer.WritePropertyName("a");
                writer.Write(magic_diamond);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Fills fields from a parsed JSON value and returns false only when that value is not an
        /// object. A missing key, or one whose value has the wrong JSON type, is skipped without
        /// error; for example {"u":"7"} leaves user_id unchanged because a string fails IsInt.
        /// Unknown keys are ignored.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            // An array, string, number or null at the top level returns false before any field is
            // touched.
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("u") )
            {
                JsonData jd = jsonData["u"];
                // LitJson holds a JSON number as an int only when it has no fraction and fits in
                // int. Decimals and larger numbers fail this test and are dropped without a log.
                if( jd.IsInt )
                {
                    user_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData jd = jsonData["d"];
                if( jd.IsString )
                {
                    // No length check happens on decode. An overlong device_id stays long until
                    // the next VerifyFieldLength, which normally runs inside EncodeToJson.
                    device_id = (string)jd;
                }
            }
            if( jsonData.ContainsKey("n") )
            {
                JsonData jd = jsonData["n"];
                if( jd.IsInt )
                {
                    agent_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("i") )
            {
                JsonData jd = jsonData["i"];
                if( jd.IsString )
                {
                    login_ip = (string)jd;
                }
            }
            if( jsonData.ContainsKey("p") )
            {
                JsonData jd = jsonData["p"];
                if( jd.IsInt )
                {
                    login_port = (int)jd;
                }
            }
            if( jsonData.ContainsKey("c") )
            {
                JsonData jd = jsonData["c"];
                if( jd.IsString )
                {
                    client_version = (string)jd;
                }
            }
            if( jsonData.ContainsKey("l") )
            {
                JsonData jd = jsonData["l"];
                if( jd.IsInt )
                {
                    login_time = (int)jd;
                }
            }
            if( jsonData.ContainsKey("r") )
            {
                JsonData jd = jsonData["r"];
                if( jd.IsInt )
                {
                    magic_crystal = (int)jd;
                }
            }
            if( jsonData.ContainsKey("a") )
            {
                JsonData jd = jsonData["a"];
                if( jd.IsInt )
                {
                    magic_diamond = (int)jd;
                }
            }
            // True means the input was an object, not that any field was found; {} also returns
            // true.
            return true;
        }

        /// <summary>
        /// Builds the compact JSON text by running EncodeToJson into a new JsonWriter that collects
        /// output in its own buffer, so the same in-place truncation applies.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Parses msg and decodes it into this object. Malformed text makes JsonMapper.ToObject
        /// throw before any field changes.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                // The exception is logged rather than rethrown, so a caller learns of a parse
                // failure only through the false return.
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Gives every field a ProtocolHelper value. The strings are requested at 64, 48 and 32
        /// characters, the same figures as the caps below.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            device_id = ProtocolHelper.GenerateRandStr(64);
            agent_id = ProtocolHelper.GetRandNumber();
            login_ip = ProtocolHelper.GenerateRandStr(48);
            login_port = ProtocolHelper.GetRandNumber();
            client_version = ProtocolHelper.GenerateRandStr(32);
            login_time = ProtocolHelper.GetRandNumber();
            magic_crystal = ProtocolHelper.GetRandNumber();
            magic_diamond = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Returns every field to the constructor defaults so a decode into this object starts
        /// clean instead of keeping values from the previous message.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;
            device_id ="";
            agent_id = 0;
            login_ip ="";
            login_port = 0;
            client_version ="";
            login_time = 0;
            magic_crystal = 0;
            magic_diamond = 0;
        }

        /// <summary>
        /// Cuts each string longer than its cap down to its first cap characters and logs the
        /// overflow; ints are not checked. For example, a 70-character device_id becomes its first
        /// 64 characters. EncodeToJson calls this, and so does the array wrapper for each entry.
        /// </summary>
        public void VerifyFieldLength()
        {
            if( device_id != null && device_id.Length > device_id_max_len )
            {
                // ToString is not overridden in this class, so the log prefix is the type's full
                // name, giving "NetIOLayer.UserLoginLog.device_id LengthOverFlow".
                MyLogger.LogError(ToString() + ".device_id LengthOverFlow");
                // The trimmed string replaces the field, so the shortening persists after the
                // encode finishes.
                device_id = device_id.Substring(0,device_id_max_len);
            }
            if( login_ip != null && login_ip.Length > login_ip_max_len )
            {
                MyLogger.LogError(ToString() + ".login_ip LengthOverFlow");
                login_ip = login_ip.Substring(0,login_ip_max_len);
            }
            if( client_version != null && client_version.Length > client_version_max_len )
            {
                MyLogger.LogError(ToString() + ".client_version LengthOverFlow");
                client_version = client_version.Substring(0,client_version_max_len);
            }
        }

        public int user_id;
        public string device_id;
        public int agent_id;
        public string login_ip;
        public int login_port;
        public string client_version;
        public int login_time;
        public int magic_crystal;
        public int magic_diamond;
        /// <summary>
        /// Public static caps shared by every instance. Changing one at run time changes truncation
        /// for all later encodes of this type.
        /// </summary>
        public static int device_id_max_len = 64;
        public static int login_ip_max_len = 48;
        public static int client_version_max_len = 32;
    }

    /// <summary>
    /// Batches UserLoginLog records under one server_id. The constructor creates the list, and the
    /// Count checks below expect it to be non-null.
    /// </summary>
    public class UserLoginLogArray
    {
        public UserLoginLogArray()
        {
              server_id = 0;
              data_array = new List<UserLoginLog>();
        }

        /// <summary>
        /// Writes an object with server_id under "n" and the records under "d", each record
        /// produced by its own EncodeToJson. For example, two records under server 3 give
        /// {"n":3,"d":[{...},{...}]}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Trims the list to 100 entries and checks each record's strings before any output.
            // Each record's own EncodeToJson then checks again and finds nothing more to change.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( server_id != 0 )
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }
            // An empty list omits "d" instead of writing [], so a decoder of this output never
            // sees an empty array from this encoder.
            if( data_array.Count > 0 )
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach( UserLoginLog vv in data_array )
                {
                    // The nested call writes straight into the same writer, which places each
                    // record object inside the array opened above.
                    vv.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Reads server_id and appends one new UserLoginLog per array element. Existing entries are
        /// kept, so decoding twice into the same object doubles the list unless ResetMsg runs in
        /// between.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("n") )
            {
                JsonData jd = jsonData["n"];
                if( jd.IsInt )
                {
                    server_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData jd = jsonData["d"];
                // If "d" is not an array, the list is left as it was and the method still returns
                // true.
                if( jd.IsArray )
                {
                    for( int i=0; i<jd.Count; ++i )
                    {
                        UserLoginLog vv = new UserLoginLog();
                        // The element's return value is not checked. An element that is not an
                        // object still adds a UserLoginLog with default fields, so the list grows
                        // by exactly the JSON array's length. A JSON array of 150 elements gives
                        // 150 entries until the next encode trims them.
                        vv.DecodeFromJson(jd[i]);
                        data_array.Add(vv);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the JSON text of the whole batch, built from EncodeToJson, including any
        /// trimming it performs.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Parses and decodes a whole batch. On a parse exception it logs and returns false with
        /// the list unchanged.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Sets a random server_id and appends 100 random records after any already present. On an
        /// empty list this fills it exactly to data_array_max_len.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for( int i=0; i<100; ++i )
            {
                UserLoginLog vv = new UserLoginLog();
                vv.RandFillSelf();
                data_array.Add(vv);
            }
        }

        /// <summary>
        /// Clears the existing list in place rather than replacing it, so any other reference to
        /// the same List also sees it empty.
        /// </summary>
        public void ResetMsg()
        {
            server_id = 0;
            data_array.Clear();
        }

        /// <summary>
        /// When there are more than 100 entries, keeps only the first 100 and logs once, then trims
        /// the strings inside each remaining record.
        /// </summary>
        public void VerifyFieldLength()
        {
            if( data_array.Count > data_array_max_len )
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // Deletes from index 100 through the end. For example, 130 entries lose indexes
                // 100 to 129, which are the 30 most recently appended.
                data_array.RemoveRange(100, data_array.Count - 100);
            }
            foreach( UserLoginLog vv in data_array )
            {
                vv.VerifyFieldLength();
            }
        }

        public int server_id;
        public List<UserLoginLog> data_array;
        /// <summary>
        /// Public static list cap read by the check in VerifyFieldLength; changing it affects every
        /// instance.
        /// </summary>
        public static int data_array_max_len = 100;
    }

    /// <summary>
    /// One skill record of twelve ints and no strings, so nothing in it can exceed a length cap.
    /// </summary>
    public class CarrySkillLog
    {
        public CarrySkillLog()
        {
              map_id = 0;
              user_id = 0;
              agent_id = 0;
              skin_id = 0;
              player_level = 0;
              combat_value = 0;
              skill1 = 0;
              skill2 = 0;
              skill3 = 0;
              skill4 = 0;
              skill5 = 0;
              log_time = 0;
        }

        /// <summary>
        /// Uses its own keys: map_id "m", user_id "u", agent_id "g", skin_id "s", player_level "v",
        /// combat_value "c", skill1 to skill5 "1" to "5", and log_time "t". Zero fields are
        /// dropped, so a record with only skill3 set to 12 gives {"3":12}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // VerifyFieldLength has an empty body for this type, so this call changes nothing.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( map_id != 0 )
            {
                writer.WritePropertyName("m");
                writer.Write(map_id);
            }
            if( user_id != 0 )
            {
                writer.WritePropertyName("u");
                writer.Write(user_id);
            }
            if( agent_id != 0 )
            {
                writer.WritePropertyName("g");
                writer.Write(agent_id);
            }
            if( skin_id != 0 )
            {
                writer.WritePropertyName("s");
                writer.Write(skin_id);
            }
            if( player_level != 0 )
            {
                writer.WritePropertyName("v");
                writer.Write(player_level);
            }
            if( combat_value != 0 )
            {
                writer.WritePropertyName("c");
                writer.Write(combat_value);
            }
            if( skill1 != 0 )
            {
                // Numeric names are still JSON strings, so "1" here matches the ContainsKey("1")
                // lookup in DecodeFromJson as plain text.
                writer.WritePropertyName("1");
                writer.Write(skill1);
            }
            if( skill2 != 0 )
            {
                writer.WritePropertyName("2");
                writer.Write(skill2);
            }
            if( skill3 != 0 )
            {
                writer.WritePropertyName("3");
                writer.Write(skill3);
            }
            if( skill4 != 0 )
            {
                writer.WritePropertyName("4");
                writer.Write(skill4);
            }
            if( skill5 != 0 )
            {
                writer.WritePropertyName("5");
                writer.Write(skill5);
            }
            if( log_time != 0 )
            {
                writer.WritePropertyName("t");
                writer.Write(log_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Sets each field whose key is present with an int value and skips mistyped values and
        /// unknown keys. Only a non-object input returns false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("m") )
            {
                JsonData jd = jsonData["m"];
                if( jd.IsInt )
                {
                    map_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("u") )
            {
                JsonData jd = jsonData["u"];
                if( jd.IsInt )
                {
                    user_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("g") )
            {
                JsonData jd = jsonData["g"];
                if( jd.IsInt )
                {
                    agent_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("s") )
            {
                JsonData jd = jsonData["s"];
                if( jd.IsInt )
                {
                    skin_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("v") )
            {
                JsonData jd = jsonData["v"];
                if( jd.IsInt )
                {
                    player_level = (int)jd;
                }
            }
            if( jsonData.ContainsKey("c") )
            {
                JsonData jd = jsonData["c"];
                if( jd.IsInt )
                {
                    combat_value = (int)jd;
                }
            }
            if( jsonData.ContainsKey("1") )
            {
                JsonData jd = jsonData["1"];
                if( jd.IsInt )
                {
                    skill1 = (int)jd;
                }
            }
            if( jsonData.ContainsKey("2") )
            {
                JsonData jd = jsonData["2"];
                if( jd.IsInt )
                {
                    skill2 = (int)jd;
                }
            }
            if( jsonData.ContainsKey("3") )
            {
                JsonData jd = jsonData["3"];
                if( jd.IsInt )
                {
                    skill3 = (int)jd;
                }
            }
            if( jsonData.ContainsKey("4") )
            {
                JsonData jd = jsonData["4"];
                if( jd.IsInt )
                {
                    skill4 = (int)jd;
                }
            }
            if( jsonData.ContainsKey("5") )
            {
                JsonData jd = jsonData["5"];
                if( jd.IsInt )
                {
                    skill5 = (int)jd;
                }
            }
            if( jsonData.ContainsKey("t") )
            {
                JsonData jd = jsonData["t"];
                if( jd.IsInt )
                {
                    log_time = (int)jd;
                }
            }
            return true;
        }

        /// <summary>
        /// Encodes into a fresh writer and returns the text; a record with every field 0 gives {}.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Any exception from parsing is logged, and the method returns false.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills all twelve fields with ProtocolHelper numbers; with no strings there is no length
        /// to match.
        /// </summary>
        public void RandFillSelf()
        {
            map_id = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            skin_id = ProtocolHelper.GetRandNumber();
            player_level = ProtocolHelper.GetRandNumber();
            combat_value = ProtocolHelper.GetRandNumber();
            skill1 = ProtocolHelper.GetRandNumber();
            skill2 = ProtocolHelper.GetRandNumber();
            skill3 = ProtocolHelper.GetRandNumber();
            skill4 = ProtocolHelper.GetRandNumber();
            skill5 = ProtocolHelper.GetRandNumber();
            log_time = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Zeroes every field so the next decode starts from the same state as a new object.
        /// </summary>
        public void ResetMsg()
        {
            map_id = 0;
            user_id = 0;
            agent_id = 0;
            skin_id = 0;
            player_level = 0;
            combat_value = 0;
            skill1 = 0;
            skill2 = 0;
            skill3 = 0;
            skill4 = 0;
            skill5 = 0;
            log_time = 0;
        }

        /// <summary>
        /// Has nothing to check because every field is an int, yet CarrySkillLogArray still calls
        /// it for each entry.
        /// </summary>
        public void VerifyFieldLength()
        {
        }

        public int map_id;
        public int user_id;
        public int agent_id;
        public int skin_id;
        public int player_level;
        public int combat_value;
        public int skill1;
        public int skill2;
        public int skill3;
        public int skill4;
        public int skill5;
        public int log_time;
    }

    /// <summary>
    /// Same wrapper shape as UserLoginLogArray, for CarrySkillLog: server_id goes under "n" and the
    /// records under "d".
    /// </summary>
    public class CarrySkillLogArray
    {
        public CarrySkillLogArray()
        {
              server_id = 0;
              data_array = new List<CarrySkillLog>();
        }

        /// <summary>
        /// Caps the list, then writes server_id and, only when non-empty, the record array.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( server_id != 0 )
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }
            if( data_array.Count > 0 )
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach( CarrySkillLog vv in data_array )
                {
                    vv.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Appends decoded records to whatever the list already holds. Non-object elements still
        /// add default CarrySkillLog entries.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("n") )
            {
                JsonData jd = jsonData["n"];
                if( jd.IsInt )
                {
                    server_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData jd = jsonData["d"];
                if( jd.IsArray )
                {
                    // jd.Count here is the number of JSON array elements, and each one becomes a
                    // new entry without any cap at decode time.
                    for( int i=0; i<jd.Count; ++i )
                    {
                        CarrySkillLog vv = new CarrySkillLog();
                        vv.DecodeFromJson(jd[i]);
                        data_array.Add(vv);
                    }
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

        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 100 random records and sets a random server_id; running it twice without
        /// ResetMsg leaves 200 entries until the next encode trims them.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for( int i=0; i<100; ++i )
            {
                CarrySkillLog vv = new CarrySkillLog();
                vv.RandFillSelf();
                data_array.Add(vv);
            }
        }

        public void ResetMsg()
        {
            server_id = 0;
            data_array.Clear();
        }

        /// <summary>
        /// Beyond 100 entries, drops the tail and logs "NetIOLayer.CarrySkillLogArray.data_array
        /// LengthOverFlow". The per-entry loop runs the empty record check.
        /// </summary>
        public void VerifyFieldLength()
        {
            if( data_array.Count > data_array_max_len )
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                data_array.RemoveRange(100, data_array.Count - 100);
            }
            foreach( CarrySkillLog vv in data_array )
            {
                vv.VerifyFieldLength();
            }
        }

        public int server_id;
        public List<CarrySkillLog> data_array;
        /// <summary>
        /// List cap compared against in VerifyFieldLength.
        /// </summary>
        public static int data_array_max_len = 100;
    }

    /// <summary>
    /// One action record of four ints and one string, device_id, capped at 64 characters.
    /// </summary>
    public class ActionPointLog
    {
        public ActionPointLog()
        {
              user_id = 0;
              agent_id = 0;
              device_id ="";
              action_id = 0;
              log_time = 0;
        }

        /// <summary>
        /// Keys are user_id "m", agent_id "g", device_id "d", action_id "s" and log_time "t". Here
        /// user_id uses "m" where UserLoginLog uses "u", so text from one record type does not fill
        /// the other's fields correctly.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Shortens device_id in place before it is written.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( user_id != 0 )
            {
                writer.WritePropertyName("m");
                writer.Write(user_id);
            }
            if( agent_id != 0 )
            {
                writer.WritePropertyName("g");
                writer.Write(agent_id);
            }
            if( device_id != null && device_id.Length > 0 )
            {
                writer.WritePropertyName("d");
                writer.Write(device_id);
            }
            if( action_id != 0 )
            {
                writer.WritePropertyName("s");
                writer.Write(action_id);
            }
            if( log_time != 0 )
            {
                writer.WritePropertyName("t");
                writer.Write(log_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Reads the five keys; for example {"m":9,"d":"x"} sets user_id 9 and device_id "x" and
        /// leaves the rest as they were.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("m") )
            {
                JsonData jd = jsonData["m"];
                if( jd.IsInt )
                {
                    user_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("g") )
            {
                JsonData jd = jsonData["g"];
                if( jd.IsInt )
                {
                    agent_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData jd = jsonData["d"];
                // A non-string "d" value, such as a number, is skipped and device_id keeps its
                // prior value.
                if( jd.IsString )
                {
                    device_id = (string)jd;
                }
            }
            if( jsonData.ContainsKey("s") )
            {
                JsonData jd = jsonData["s"];
                if( jd.IsInt )
                {
                    action_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("t") )
            {
                JsonData jd = jsonData["t"];
                if( jd.IsInt )
                {
                    log_time = (int)jd;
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
        /// Returns false after logging if msg is not valid JSON, and also returns false when the
        /// parsed value is not an object.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            // Requested at 64 characters, the same as device_id_max_len.
            device_id = ProtocolHelper.GenerateRandStr(64);
            action_id = ProtocolHelper.GetRandNumber();
            log_time = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Restores constructor defaults for reuse before a decode.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;
            agent_id = 0;
            device_id ="";
            action_id = 0;
            log_time = 0;
        }

        /// <summary>
        /// Truncates only device_id. For example, an 80-character value keeps its first 64 and logs
        /// "NetIOLayer.ActionPointLog.device_id LengthOverFlow".
        /// </summary>
        public void VerifyFieldLength()
        {
            if( device_id != null && device_id.Length > device_id_max_len )
            {
                MyLogger.LogError(ToString() + ".device_id LengthOverFlow");
                device_id = device_id.Substring(0,device_id_max_len);
            }
        }

        public int user_id;
        public int agent_id;
        public string device_id;
        public int action_id;
        public int log_time;
        public static int device_id_max_len = 64;
    }

    /// <summary>
    /// Wrapper for ActionPointLog records with server_id under "n" and the record array under "d".
    /// </summary>
    public class ActionPointLogArray
    {
        public ActionPointLogArray()
        {
              server_id = 0;
              data_array = new List<ActionPointLog>();
        }

        /// <summary>
        /// Trims the list and each device_id, then writes the batch; an empty list and a zero
        /// server_id give {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( server_id != 0 )
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }
            if( data_array.Count > 0 )
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach( ActionPointLog vv in data_array )
                {
                    vv.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Appends one ActionPointLog per array element after any existing entries; call ResetMsg
        /// first to replace rather than extend the list.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("n") )
            {
                JsonData jd = jsonData["n"];
                if( jd.IsInt )
                {
                    server_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData jd = jsonData["d"];
                if( jd.IsArray )
                {
                    for( int i=0; i<jd.Count; ++i )
                    {
                        ActionPointLog vv = new ActionPointLog();
                        vv.DecodeFromJson(jd[i]);
                        data_array.Add(vv);
                    }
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

        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Sets a random server_id and appends 100 random records with 64-character device_ids.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for( int i=0; i<100; ++i )
            {
                ActionPointLog vv = new ActionPointLog();
                vv.RandFillSelf();
                data_array.Add(vv);
            }
        }

        public void ResetMsg()
        {
            server_id = 0;
            data_array.Clear();
        }

        /// <summary>
        /// Keeps the first 100 entries if there are more, logs once, then checks each device_id.
        /// </summary>
        public void VerifyFieldLength()
        {
            if( data_array.Count > data_array_max_len )
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                data_array.RemoveRange(100, data_array.Count - 100);
            }
            foreach( ActionPointLog vv in data_array )
            {
                vv.VerifyFieldLength();
            }
        }

        public int server_id;
        public List<ActionPointLog> data_array;
        public static int data_array_max_len = 100;
    }

    /// <summary>
    /// One item count change record: ten ints plus chg_type_id of type EItemChangeType, which
    /// starts as EItemChangeType.Invalid.
    /// </summary>
    public class ItemChangeLog
    {
        public ItemChangeLog()
        {
              user_id = 0;
              agent_id = 0;
              item_id = 0;
              item_type = 0;
              expired_time = 0;
              begin_num = 0;
              chg_num = 0;
              end_num = 0;
              chg_type_id = EItemChangeType.Invalid;
              chg_type_param = 0;
              log_time = 0;
        }

        /// <summary>
        /// Uses the keys user_id "m", agent_id "g", item_id "d", item_type "a", expired_time "t",
        /// begin_num "b", chg_num "c", end_num "e", chg_type_id "y", chg_type_param "p" and
        /// log_time "i". Note that "t" and "i" name different fields than in the other record
        /// types.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( user_id != 0 )
            {
                writer.WritePropertyName("m");
                writer.Write(user_id);
            }
            if( agent_id != 0 )
            {
                writer.WritePropertyName("g");
                writer.Write(agent_id);
            }
            if( item_id != 0 )
            {
                writer.WritePropertyName("d");
                writer.Write(item_id);
            }
            if( item_type != 0 )
            {
                writer.WritePropertyName("a");
                writer.Write(item_type);
            }
            if( expired_time != 0 )
            {
                writer.WritePropertyName("t");
                writer.Write(expired_time);
            }
            if( begin_num != 0 )
            {
                writer.WritePropertyName("b");
                writer.Write(begin_num);
            }
            if( chg_num != 0 )
            {
                writer.WritePropertyName("c");
                writer.Write(chg_num);
            }
            if( end_num != 0 )
            {
                writer.WritePropertyName("e");
                writer.Write(end_num);
            }
            // The literal 0 converts implicitly to the enum, so the key is skipped only when
            // chg_type_id's underlying number is 0; whether Invalid has that number depends on the
            // enum's declaration.
            if( chg_type_id != 0 )
            {
                writer.WritePropertyName("y");
                // JsonWriter.Write takes numeric types, so the enum is cast to int and travels as
                // a plain number.
                writer.Write((int)chg_type_id);
            }
            if( chg_type_param != 0 )
            {
                writer.WritePropertyName("p");
                writer.Write(chg_type_param);
            }
            if( log_time != 0 )
            {
                writer.WritePropertyName("i");
                writer.Write(log_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Reads all eleven keys with IsInt checks. A non-object input returns false and changes
        /// nothing.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("m") )
            {
                JsonData jd = jsonData["m"];
                if( jd.IsInt )
                {
                    user_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("g") )
            {
                JsonData jd = jsonData["g"];
                if( jd.IsInt )
                {
                    agent_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData jd = jsonData["d"];
                if( jd.IsInt )
                {
                    item_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("a") )
            {
                JsonData jd = jsonData["a"];
                if( jd.IsInt )
                {
                    item_type = (int)jd;
                }
            }
            if( jsonData.ContainsKey("t") )
            {
                JsonData jd = jsonData["t"];
                if( jd.IsInt )
                {
                    expired_time = (int)jd;
                }
            }
            if( jsonData.ContainsKey("b") )
            {
                JsonData jd = jsonData["b"];
                if( jd.IsInt )
                {
                    begin_num = (int)jd;
                }
            }
            if( jsonData.ContainsKey("c") )
            {
                JsonData jd = jsonData["c"];
                if( jd.IsInt )
                {
                    chg_num = (int)jd;
                }
            }
            if( jsonData.ContainsKey("e") )
            {
                JsonData jd = jsonData["e"];
                if( jd.IsInt )
                {
                    end_num = (int)jd;
                }
            }
            if( jsonData.ContainsKey("y") )
            {
                JsonData jd = jsonData["y"];
                if( jd.IsInt )
                {
                    // Any int converts to the enum, including numbers the enum does not name,
                    // because no range check is done.
                    chg_type_id = (EItemChangeType)((int)jd);
                }
            }
            if( jsonData.ContainsKey("p") )
            {
                JsonData jd = jsonData["p"];
                if( jd.IsInt )
                {
                    chg_type_param = (int)jd;
                }
            }
            if( jsonData.ContainsKey("i") )
            {
                JsonData jd = jsonData["i"];
                if( jd.IsInt )
                {
                    log_time = (int)jd;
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
        /// Logs and returns false on a parse exception; otherwise returns DecodeFromJson's result.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills the ten int fields with random numbers and does not assign chg_type_id, so it
        /// keeps its current value.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            agent_id = ProtocolHelper.GetRandNumber();
            item_id = ProtocolHelper.GetRandNumber();
            item_type = ProtocolHelper.GetRandNumber();
            expired_time = ProtocolHelper.GetRandNumber();
            begin_num = ProtocolHelper.GetRandNumber();
            chg_num = ProtocolHelper.GetRandNumber();
            end_num = ProtocolHelper.GetRandNumber();
            chg_type_param = ProtocolHelper.GetRandNumber();
            log_time = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Resets the ints to 0 and chg_type_id to Invalid, matching the constructor.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;
            agent_id = 0;
            item_id = 0;
            item_type = 0;
            expired_time = 0;
            begin_num = 0;
            chg_num = 0;
            end_num = 0;
            chg_type_id = EItemChangeType.Invalid;
            chg_type_param = 0;
            log_time = 0;
        }

        /// <summary>
        /// Empty because the record holds no strings or lists; ItemChangeLogArray still calls it
        /// per entry.
        /// </summary>
        public void VerifyFieldLength()
        {
        }

        public int user_id;
        public int agent_id;
        public int item_id;
        public int item_type;
        public int expired_time;
        public int begin_num;
        public int chg_num;
        public int end_num;
        public EItemChangeType chg_type_id;
        public int chg_type_param;
        public int log_time;
    }

    /// <summary>
    /// Wrapper for ItemChangeLog records, with server_id under "n" and the records under "d".
    /// </summary>
    public class ItemChangeLogArray
    {
        public ItemChangeLogArray()
        {
              server_id = 0;
              data_array = new List<ItemChangeLog>();
        }

        /// <summary>
        /// Caps the list at 100, then writes server_id and, only if any exist, the record array.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if( server_id != 0 )
            {
                writer.WritePropertyName("n");
                writer.Write(server_id);
            }
            if( data_array.Count > 0 )
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach( ItemChangeLog vv in data_array )
                {
                    vv.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Appends each decoded element to the existing list; a non-object element becomes an
        /// ItemChangeLog with default fields.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if( !jsonData.IsObject )
            {
                return false;
            }
            if( jsonData.ContainsKey("n") )
            {
                JsonData jd = jsonData["n"];
                if( jd.IsInt )
                {
                    server_id = (int)jd;
                }
            }
            if( jsonData.ContainsKey("d") )
            {
                JsonData jd = jsonData["d"];
                if( jd.IsArray )
                {
                    for( int i=0; i<jd.Count; ++i )
                    {
                        ItemChangeLog vv = new ItemChangeLog();
                        vv.DecodeFromJson(jd[i]);
                        data_array.Add(vv);
                    }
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

        public bool DecodeFromString(string msg)
        {
            try{
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }catch(Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 100 random records after any already present and sets a random server_id.
        /// </summary>
        public void RandFillSelf()
        {
            server_id = ProtocolHelper.GetRandNumber();
            for( int i=0; i<100; ++i )
            {
                ItemChangeLog vv = new ItemChangeLog();
                vv.RandFillSelf();
                data_array.Add(vv);
            }
        }

        public void ResetMsg()
        {
            server_id = 0;
            data_array.Clear();
        }

        /// <summary>
        /// Keeps the first 100 entries when there are more, logs once with this type's full name,
        /// then runs each entry's empty check.
        /// </summary>
        public void VerifyFieldLength()
        {
            if( data_array.Count > data_array_max_len )
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                data_array.RemoveRange(100, data_array.Count - 100);
            }
            foreach( ItemChangeLog vv in data_array )
            {
                vv.VerifyFieldLength();
            }
        }

        public int server_id;
        public List<ItemChangeLog> data_array;
        /// <summary>
        /// Public static list cap read by VerifyFieldLength above.
        /// </summary>
        public static int data_array_max_len = 100;
    }
}
