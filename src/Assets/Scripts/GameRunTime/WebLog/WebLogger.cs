/*
 * Defines a fight-result record of thirty-four fields and a batch type that wraps a list of those
 * records with a server id, both serialized to compact JSON through LitJson. Encoding trims the
 * record's three strings and the batch list to their limits on the objects themselves. It then
 * writes only non-zero numbers and non-empty strings under one-character keys. Decoding copies
 * back keys present with the expected JSON type and leaves the rest untouched. The batch encodes
 * and decodes each entry through FightResultLog, so records appear as objects in the batch's "d"
 * array. Decoding appends and never clears, so a reused instance needs ResetMsg before it is
 * filled again.
 */
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// A single record of 31 integer fields and 3 string fields, keyed one field per character
    /// across the letters "a" to "x" and the digits "0" to "9"; it is encoded alone or inside
    /// FightResultLogArray.
    /// </summary>
    public class FightResultLog
    {
        public int user_id;
        public int agent_id;
        public int map_id;
        public int fighter_count;
        public int player_level;
        public int combat_value;
        public int fight_result;
        public int first_enter;
        public int first_pass;
        public int max_sp_map_id;
        public int hold_magic_crystal;
        public int hold_magic_diamond;
        public int fight_begin_time;
        public int fight_seconds;
        public int last_dead_part_index;
        public int carry_skin_id;
        /// <summary>
        /// Sent under key "k" and cut to carry_skill_list_max_len characters on encode.
        /// </summary>
        public string carry_skill_list;
        public int reward_magic_crystal;
        /// <summary>
        /// Sent under key "n" and cut to reward_item_list_max_len characters on encode.
        /// </summary>
        public string reward_item_list;
        public int consume_magic_diamond;
        public int ctrl_pet_id;
        public int archive_part_id;
        public int end_part_id;
        public int total_output_hurt;
        public int total_recv_hurt;
        public int ctrb_percent;
        public int timeout_touch_port;
        public int timeout_chose_buff;
        /// <summary>
        /// Sent under key "6" and cut to other_user_id_list_max_len characters on encode.
        /// </summary>
        public string other_user_id_list;
        public int use_skill_count;
        public int copy_map_id;
        public int team_id;
        public int level_stat_type;
        /// <summary>
        /// Sent under key "i", which is written last although its letter falls among the earlier
        /// keys.
        /// </summary>
        public int log_time;

        /// <summary>
        /// Zeroes every number and sets the three strings to "", so a fresh record encodes as {}
        /// and sparse JSON decoded into it leaves missing fields at these defaults.
        /// </summary>
        public FightResultLog()
        {
            this.user_id = 0;
            this.agent_id = 0;
            this.map_id = 0;
            this.fighter_count = 0;
            this.player_level = 0;
            this.combat_value = 0;
            this.fight_result = 0;
            this.first_enter = 0;
            this.first_pass = 0;
            this.max_sp_map_id = 0;
            this.hold_magic_crystal = 0;
            this.hold_magic_diamond = 0;
            this.fight_begin_time = 0;
            this.fight_seconds = 0;
            this.last_dead_part_index = 0;
            this.carry_skin_id = 0;
            this.carry_skill_list = "";
            this.reward_magic_crystal = 0;
            this.reward_item_list = "";
            this.consume_magic_diamond = 0;
            this.ctrl_pet_id = 0;
            this.archive_part_id = 0;
            this.end_part_id = 0;
            this.total_output_hurt = 0;
            this.total_recv_hurt = 0;
            this.ctrb_percent = 0;
            this.timeout_touch_port = 0;
            this.timeout_chose_buff = 0;
            this.other_user_id_list = "";
            this.use_skill_count = 0;
            this.copy_map_id = 0;
            this.team_id = 0;
            this.level_stat_type = 0;
            this.log_time = 0;
        }

        /// <summary>
        /// Writes the record as one object onto writer in field order, not key order, which is why
        /// "0" and then "i" come at the end.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Cuts the three strings on this object before writing; the integer fields have no
            // limit.
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            // Every integer is written only when non-zero, so a fight_result or first_pass of 0
            // arrives as an absent key and cannot be told apart from unset.
            if (this.user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.user_id);
            }
            if (this.agent_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(this.agent_id);
            }
            if (this.map_id != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(this.map_id);
            }
            if (this.fighter_count != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(this.fighter_count);
            }
            if (this.player_level != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(this.player_level);
            }
            if (this.combat_value != 0)
            {
                writer.WritePropertyName("b");
                writer.Write(this.combat_value);
            }
            if (this.fight_result != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.fight_result);
            }
            if (this.first_enter != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(this.first_enter);
            }
            if (this.first_pass != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(this.first_pass);
            }
            if (this.max_sp_map_id != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(this.max_sp_map_id);
            }
            if (this.hold_magic_crystal != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(this.hold_magic_crystal);
            }
            if (this.hold_magic_diamond != 0)
            {
                writer.WritePropertyName("o");
                writer.Write(this.hold_magic_diamond);
            }
            if (this.fight_begin_time != 0)
            {
                writer.WritePropertyName("q");
                writer.Write(this.fight_begin_time);
            }
            if (this.fight_seconds != 0)
            {
                writer.WritePropertyName("f");
                writer.Write(this.fight_seconds);
            }
            if (this.last_dead_part_index != 0)
            {
                writer.WritePropertyName("h");
                writer.Write(this.last_dead_part_index);
            }
            if (this.carry_skin_id != 0)
            {
                writer.WritePropertyName("j");
                writer.Write(this.carry_skin_id);
            }
            // Null and empty strings are both omitted; after the check above this string is at
            // most carry_skill_list_max_len characters.
            if ((this.carry_skill_list != null) && (this.carry_skill_list.Length != 0))
            {
                writer.WritePropertyName("k");
                writer.Write(this.carry_skill_list);
            }
            if (this.reward_magic_crystal != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(this.reward_magic_crystal);
            }
            if ((this.reward_item_list != null) && (this.reward_item_list.Length != 0))
            {
                writer.WritePropertyName("n");
                writer.Write(this.reward_item_list);
            }
            if (this.consume_magic_diamond != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(this.consume_magic_diamond);
            }
            if (this.ctrl_pet_id != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(this.ctrl_pet_id);
            }
            if (this.archive_part_id != 0)
            {
                writer.WritePropertyName("w");
                writer.Write(this.archive_part_id);
            }
            if (this.end_part_id != 0)
            {
                writer.WritePropertyName("x");
                writer.Write(this.end_part_id);
            }
            if (this.total_output_hurt != 0)
            {
                // Keys continue with the digits "1" through "9" and then "0"; they are still JSON
                // string keys, and the decoder looks them up as strings.
                writer.WritePropertyName("1");
                writer.Write(this.total_output_hurt);
            }
            if (this.total_recv_hurt != 0)
            {
                writer.WritePropertyName("2");
                writer.Write(this.total_recv_hurt);
            }
            if (this.ctrb_percent != 0)
            {
                writer.WritePropertyName("3");
                writer.Write(this.ctrb_percent);
            }
            if (this.timeout_touch_port != 0)
            {
                writer.WritePropertyName("4");
                writer.Write(this.timeout_touch_port);
            }
            if (this.timeout_chose_buff != 0)
            {
                writer.WritePropertyName("5");
                writer.Write(this.timeout_chose_buff);
            }
            if ((this.other_user_id_list != null) && (this.other_user_id_list.Length != 0))
            {
                writer.WritePropertyName("6");
                writer.Write(this.other_user_id_list);
            }
            if (this.use_skill_count != 0)
            {
                writer.WritePropertyName("7");
                writer.Write(this.use_skill_count);
            }
            if (this.copy_map_id != 0)
            {
                writer.WritePropertyName("8");
                writer.Write(this.copy_map_id);
            }
            if (this.team_id != 0)
            {
                writer.WritePropertyName("9");
                writer.Write(this.team_id);
            }
            if (this.level_stat_type != 0)
            {
                // level_stat_type goes under "0", and log_time follows under "i".
                writer.WritePropertyName("0");
                writer.Write(this.level_stat_type);
            }
            if (this.log_time != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(this.log_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Copies back each key present with the expected type; returns false only for a
        /// non-object, and then no field is changed.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            // Each block stands alone: an absent key or a wrong JSON type keeps the field's
            // current value, so one bad value does not stop the others from loading.
            if (jsonData.ContainsKey("m"))
            {
                JsonData subObject = jsonData["m"];
                if (subObject.IsInt)
                {
                    this.user_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                JsonData subObject = jsonData["g"];
                if (subObject.IsInt)
                {
                    this.agent_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData subObject = jsonData["d"];
                if (subObject.IsInt)
                {
                    this.map_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("u"))
            {
                JsonData subObject = jsonData["u"];
                if (subObject.IsInt)
                {
                    this.fighter_count = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData subObject = jsonData["t"];
                if (subObject.IsInt)
                {
                    this.player_level = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("b"))
            {
                JsonData subObject = jsonData["b"];
                if (subObject.IsInt)
                {
                    this.combat_value = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData subObject = jsonData["a"];
                if (subObject.IsInt)
                {
                    this.fight_result = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData subObject = jsonData["c"];
                if (subObject.IsInt)
                {
                    this.first_enter = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("e"))
            {
                JsonData subObject = jsonData["e"];
                if (subObject.IsInt)
                {
                    this.first_pass = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("s"))
            {
                JsonData subObject = jsonData["s"];
                if (subObject.IsInt)
                {
                    this.max_sp_map_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData subObject = jsonData["r"];
                if (subObject.IsInt)
                {
                    this.hold_magic_crystal = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("o"))
            {
                JsonData subObject = jsonData["o"];
                if (subObject.IsInt)
                {
                    this.hold_magic_diamond = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("q"))
            {
                JsonData subObject = jsonData["q"];
                if (subObject.IsInt)
                {
                    this.fight_begin_time = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("f"))
            {
                JsonData subObject = jsonData["f"];
                if (subObject.IsInt)
                {
                    this.fight_seconds = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("h"))
            {
                JsonData subObject = jsonData["h"];
                if (subObject.IsInt)
                {
                    this.last_dead_part_index = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("j"))
            {
                JsonData subObject = jsonData["j"];
                if (subObject.IsInt)
                {
                    this.carry_skin_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("k"))
            {
                JsonData subObject = jsonData["k"];
                // String keys need a JSON string; a number sent under "k" is ignored rather than
                // converted.
                if (subObject.IsString)
                {
                    this.carry_skill_list = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("l"))
            {
                JsonData subObject = jsonData["l"];
                if (subObject.IsInt)
                {
                    this.reward_magic_crystal = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("n"))
            {
                JsonData subObject = jsonData["n"];
                if (subObject.IsString)
                {
                    this.reward_item_list = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData subObject = jsonData["p"];
                if (subObject.IsInt)
                {
                    this.consume_magic_diamond = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("v"))
            {
                JsonData subObject = jsonData["v"];
                if (subObject.IsInt)
                {
                    this.ctrl_pet_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("w"))
            {
                JsonData subObject = jsonData["w"];
                if (subObject.IsInt)
                {
                    this.archive_part_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("x"))
            {
                JsonData subObject = jsonData["x"];
                if (subObject.IsInt)
                {
                    this.end_part_id = (int)subObject;
                }
            }
            // Digit keys are looked up as ordinary strings, the same as the letter keys.
            if (jsonData.ContainsKey("1"))
            {
                JsonData subObject = jsonData["1"];
                if (subObject.IsInt)
                {
                    this.total_output_hurt = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("2"))
            {
                JsonData subObject = jsonData["2"];
                if (subObject.IsInt)
                {
                    this.total_recv_hurt = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("3"))
            {
                JsonData subObject = jsonData["3"];
                if (subObject.IsInt)
                {
                    this.ctrb_percent = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("4"))
            {
                JsonData subObject = jsonData["4"];
                if (subObject.IsInt)
                {
                    this.timeout_touch_port = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("5"))
            {
                JsonData subObject = jsonData["5"];
                if (subObject.IsInt)
                {
                    this.timeout_chose_buff = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("6"))
            {
                JsonData subObject = jsonData["6"];
                if (subObject.IsString)
                {
                    this.other_user_id_list = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("7"))
            {
                JsonData subObject = jsonData["7"];
                if (subObject.IsInt)
                {
                    this.use_skill_count = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("8"))
            {
                JsonData subObject = jsonData["8"];
                if (subObject.IsInt)
                {
                    this.copy_map_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("9"))
            {
                JsonData subObject = jsonData["9"];
                if (subObject.IsInt)
                {
                    this.team_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("0"))
            {
                JsonData subObject = jsonData["0"];
                if (subObject.IsInt)
                {
                    this.level_stat_type = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData subObject = jsonData["i"];
                if (subObject.IsInt)
                {
                    this.log_time = (int)subObject;
                }
            }
            // Reached after all 34 keys are tried, whether or not any matched; string lengths are
            // not enforced until the next encode.
            return true;
        }

        /// <summary>
        /// Encodes through a private JsonWriter and returns its text; this also shortens any of the
        /// three strings that were too long.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            string result = writer.ToString();

            return result;
        }

        /// <summary>
        /// Wraps parsing and decoding so malformed text yields false plus a logged exception
        /// instead of a throw to the caller.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Gives every field a generated value; the string lengths requested, 64, 128 and 128,
        /// equal the three limits.
        /// </summary>
        public void RandFillSelf()
        {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.agent_id = ProtocolHelper.GetRandNumber();
            this.map_id = ProtocolHelper.GetRandNumber();
            this.fighter_count = ProtocolHelper.GetRandNumber();
            this.player_level = ProtocolHelper.GetRandNumber();
            this.combat_value = ProtocolHelper.GetRandNumber();
            this.fight_result = ProtocolHelper.GetRandNumber();
            this.first_enter = ProtocolHelper.GetRandNumber();
            this.first_pass = ProtocolHelper.GetRandNumber();
            this.max_sp_map_id = ProtocolHelper.GetRandNumber();
            this.hold_magic_crystal = ProtocolHelper.GetRandNumber();
            this.hold_magic_diamond = ProtocolHelper.GetRandNumber();
            this.fight_begin_time = ProtocolHelper.GetRandNumber();
            this.fight_seconds = ProtocolHelper.GetRandNumber();
            this.last_dead_part_index = ProtocolHelper.GetRandNumber();
            this.carry_skin_id = ProtocolHelper.GetRandNumber();
            this.carry_skill_list = ProtocolHelper.GenerateRandStr(64);
            this.reward_magic_crystal = ProtocolHelper.GetRandNumber();
            this.reward_item_list = ProtocolHelper.GenerateRandStr(128);
            this.consume_magic_diamond = ProtocolHelper.GetRandNumber();
            this.ctrl_pet_id = ProtocolHelper.GetRandNumber();
            this.archive_part_id = ProtocolHelper.GetRandNumber();
            this.end_part_id = ProtocolHelper.GetRandNumber();
            this.total_output_hurt = ProtocolHelper.GetRandNumber();
            this.total_recv_hurt = ProtocolHelper.GetRandNumber();
            this.ctrb_percent = ProtocolHelper.GetRandNumber();
            this.timeout_touch_port = ProtocolHelper.GetRandNumber();
            this.timeout_chose_buff = ProtocolHelper.GetRandNumber();
            this.other_user_id_list = ProtocolHelper.GenerateRandStr(128);
            this.use_skill_count = ProtocolHelper.GetRandNumber();
            this.copy_map_id = ProtocolHelper.GetRandNumber();
            this.team_id = ProtocolHelper.GetRandNumber();
            this.level_stat_type = ProtocolHelper.GetRandNumber();
            this.log_time = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Restores the constructor's defaults so the instance can be decoded into again without
        /// carrying old values.
        /// </summary>
        public void ResetMsg()
        {
            this.user_id = 0;
            this.agent_id = 0;
            this.map_id = 0;
            this.fighter_count = 0;
            this.player_level = 0;
            this.combat_value = 0;
            this.fight_result = 0;
            this.first_enter = 0;
            this.first_pass = 0;
            this.max_sp_map_id = 0;
            this.hold_magic_crystal = 0;
            this.hold_magic_diamond = 0;
            this.fight_begin_time = 0;
            this.fight_seconds = 0;
            this.last_dead_part_index = 0;
            this.carry_skin_id = 0;
            this.carry_skill_list = "";
            this.reward_magic_crystal = 0;
            this.reward_item_list = "";
            this.consume_magic_diamond = 0;
            this.ctrl_pet_id = 0;
            this.archive_part_id = 0;
            this.end_part_id = 0;
            this.total_output_hurt = 0;
            this.total_recv_hurt = 0;
            this.ctrb_percent = 0;
            this.timeout_touch_port = 0;
            this.timeout_chose_buff = 0;
            this.other_user_id_list = "";
            this.use_skill_count = 0;
            this.copy_map_id = 0;
            this.team_id = 0;
            this.level_stat_type = 0;
            this.log_time = 0;
        }

        /// <summary>
        /// Cuts each over-long string to its first max_len characters and logs it; a 200-character
        /// reward_item_list keeps its first 128.
        /// </summary>
        public void VerifyFieldLength()
        {
            if ((this.carry_skill_list != null) && (this.carry_skill_list.Length > FightResultLog.carry_skill_list_max_len))
            {
                // ToString is not overridden here, so the logged text reads
                // "NetIOLayer.FightResultLog.carry_skill_list LengthOverFlow".
                MyLogger.LogError(this.ToString() + ".carry_skill_list LengthOverFlow");
                this.carry_skill_list = this.carry_skill_list.Substring(0, FightResultLog.carry_skill_list_max_len);
            }
            if ((this.reward_item_list != null) && (this.reward_item_list.Length > FightResultLog.reward_item_list_max_len))
            {
                MyLogger.LogError(this.ToString() + ".reward_item_list LengthOverFlow");
                this.reward_item_list = this.reward_item_list.Substring(0, FightResultLog.reward_item_list_max_len);
            }
            if ((this.other_user_id_list != null) && (this.other_user_id_list.Length > FightResultLog.other_user_id_list_max_len))
            {
                MyLogger.LogError(this.ToString() + ".other_user_id_list LengthOverFlow");
                this.other_user_id_list = this.other_user_id_list.Substring(0, FightResultLog.other_user_id_list_max_len);
            }
        }


        /// <summary>
        /// Writable static limits shared by every FightResultLog; changing one moves both the check
        /// and the cut point.
        /// </summary>
        public static int carry_skill_list_max_len = 64;
        public static int reward_item_list_max_len = 128;
        public static int other_user_id_list_max_len = 128;
    }
    /// <summary>
    /// Batch of FightResultLog records tagged with a server id; the id goes under "n" and the
    /// records under "d".
    /// </summary>
    public class FightResultLogArray
    {
        public int server_id;
        /// <summary>
        /// Must not be null, because encoding and the length check read Count directly; capped at
        /// data_array_max_len entries on encode.
        /// </summary>
        public System.Collections.Generic.List<FightResultLog> data_array;

        /// <summary>
        /// Creates the list so a new batch is ready to fill or decode.
        /// </summary>
        public FightResultLogArray()
        {
            this.server_id = 0;
            this.data_array = new System.Collections.Generic.List<FightResultLog>();
        }

        /// <summary>
        /// Writes the batch as one object with its records nested as an array of objects.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Drops records past the cap and trims each kept record's strings before writing, so
            // the output never holds more than data_array_max_len records.
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.server_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(this.server_id);
            }
            // An empty list writes no "d" key rather than [].
            if (this.data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach(FightResultLog subData in this.data_array)
                {
                    // Each record checks its own lengths again and writes one object inside the
                    // open array.
                    subData.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when jsonData is not an object, leaving the batch untouched.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("n"))
            {
                JsonData subObject = jsonData["n"];
                if (subObject.IsInt)
                {
                    this.server_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData subObject = jsonData["d"];
                // Anything other than an array under "d" is skipped and the list is left as it is.
                if (subObject.IsArray)
                {
                    for (int i = 0; i < subObject.Count; i++)
                    {
                        FightResultLog subData = new FightResultLog();
                        // The record's own result is ignored, so a non-object element still
                        // becomes a record with all defaults and the list grows by exactly the
                        // array's length.
                        subData.DecodeFromJson(subObject[i]);
                        // Appends, so decoding into a non-empty batch keeps the older records in
                        // front of the new ones.
                        this.data_array.Add(subData);
                    }
                }
            }
            // Returns true without checking the list against data_array_max_len; a decoded batch
            // of 150 records stays at 150 until it is encoded.
            return true;
        }

        /// <summary>
        /// Serializes the batch, records included, into one JSON string.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            string result = writer.ToString();

            return result;
        }

        /// <summary>
        /// Logs and returns false when msg is not valid JSON; otherwise returns the DecodeFromJson
        /// result.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Adds 100 generated records on top of any existing ones; a batch already holding 20 grows
        /// to 120, and the next encode cuts it back to 100.
        /// </summary>
        public void RandFillSelf()
        {
            this.server_id = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < 100; i++)
            {
                FightResultLog subData = new FightResultLog();
                subData.RandFillSelf();
                this.data_array.Add(subData);
            }
        }

        /// <summary>
        /// Clears the list in place rather than swapping in a new one, so other holders of it see
        /// it emptied.
        /// </summary>
        public void ResetMsg()
        {
            this.server_id = 0;
            this.data_array.Clear();
        }

        /// <summary>
        /// Trims the list first and then each remaining record, so records beyond the cap are
        /// dropped without their strings being checked.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (this.data_array.Count > FightResultLogArray.data_array_max_len)
            {
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                // Keeps the leading records: 130 entries with a cap of 100 call RemoveRange(100,
                // 30).
                this.data_array.RemoveRange(FightResultLogArray.data_array_max_len, this.data_array.Count - FightResultLogArray.data_array_max_len);
            }
            foreach(FightResultLog subData in this.data_array)
            {
                subData.VerifyFieldLength();
            }
        }


        /// <summary>
        /// Static and writable; RandFillSelf adds the same count of 100 records.
        /// </summary>
        public static int data_array_max_len = 100;
    }
}
