/*
 * Defines six message types for a player-versus-player mode that are converted to and from compact
 * JSON through LitJson, and every type offers the same set of operations. Encoding runs
 * EncodeToString into EncodeToJson. That first calls VerifyFieldLength, which trims oversize lists
 * and strings in place, then writes only fields that are non-zero or non-empty, each under a
 * one-character key. Decoding runs DecodeFromString, which parses with JsonMapper.ToObject and
 * hands the tree to DecodeFromJson. DecodeFromJson copies only keys that are present with the
 * expected JSON type, and appends array elements to the lists the object already holds. Nested
 * values such as positions, reward pairs and summon units encode and decode themselves on the same
 * writer or parsed tree. ResetMsg returns an object to its constructor state before reuse, and
 * RandFillSelf fills every field for generated test data.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// Result record of one fight, made of 24 scalar fields, four integer or object lists and one
    /// string. Its wire form uses single-character keys, and those keys must stay identical in
    /// EncodeToJson and DecodeFromJson for a round trip to work.
    /// </summary>
    public class PVPFightResult
    {
        /// <summary>
        /// All lists are created here rather than left null, because EncodeToJson reads Count and
        /// DecodeFromJson calls Add on them without null checks. The string starts empty so that
        /// encoding skips it.
        /// </summary>
        public PVPFightResult()
        {
            hall_id = 0;
            user_id = 0;
            map_level_id = 0;
            copy_map_id = 0;
            team_id = 0;
            victory_flag = 0;
            reward_player_exp = 0;
            reward_item_list = new List<IntKeyValuePair>();
            consume_magic_diamond = 0;
            consume_magic_crystal = 0;
            fight_begin_time = 0;
            fight_seconds = 0;
            last_dead_part_id = 0;
            carry_skin_id = 0;
            carry_skill_list = new List<int>();
            ctrl_pet_id = 0;
            goal_kill_monster_id = new List<KillMonsterIdUnit>();
            goal_kill_monster_tag = new List<KillMonsterTagUnit>();
            goal_hold_buff = new List<int>();
            goal_use_skill_count = 0;
            archive_part_id = 0;
            end_part_id = 0;
            total_output_hurt = 0;
            total_recv_hurt = 0;
            ctrb_percent = 0;
            timeout_touch_port = 0;
            timeout_chose_buff = 0;
            other_user_id_list = "";
        }


        /// <summary>
        /// Writes one JSON object onto the caller's writer, so the result can be a whole message or
        /// an element nested inside a parent's array. VerifyFieldLength runs first and can remove
        /// list items or shorten the string on this instance. Encoding therefore changes the object
        /// itself, not only its output.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();

            // Zero is the default, so it is left off the wire to save space. For example, an
            // object with only user_id = 5 encodes as {"a":5}, and the decoder then keeps hall_id
            // at whatever value it already holds, which is 0 after construction or ResetMsg.
            if (0 != hall_id)
            {
                writer.WritePropertyName("h");
                writer.Write(hall_id);
            }

            if (0 != user_id)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

            if (0 != map_level_id)
            {
                writer.WritePropertyName("i");
                writer.Write(map_level_id);
            }

            if (0 != copy_map_id)
            {
                writer.WritePropertyName("o");
                writer.Write(copy_map_id);
            }

            if (0 != team_id)
            {
                writer.WritePropertyName("7");
                writer.Write(team_id);
            }

            if (0 != victory_flag)
            {
                writer.WritePropertyName("v");
                writer.Write(victory_flag);
            }

            if (0 != reward_player_exp)
            {
                writer.WritePropertyName("p");
                writer.Write(reward_player_exp);
            }

            // An empty list writes no key at all. The decoder cannot tell an empty list from a
            // missing one, and both leave the list as it was.
            if (reward_item_list.Count > 0)
            {
                writer.WritePropertyName("l");
                writer.WriteArrayStart();
                foreach (var elem in reward_item_list)
                {
                    // Each element writes its own complete JSON object into the open array and
                    // runs its own VerifyFieldLength on the way.
                    elem.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            if (0 != consume_magic_diamond)
            {
                writer.WritePropertyName("d");
                writer.Write(consume_magic_diamond);
            }

            if (0 != consume_magic_crystal)
            {
                writer.WritePropertyName("e");
                writer.Write(consume_magic_crystal);
            }

            if (0 != fight_begin_time)
            {
                writer.WritePropertyName("b");
                writer.Write(fight_begin_time);
            }

            if (0 != fight_seconds)
            {
                writer.WritePropertyName("f");
                writer.Write(fight_seconds);
            }

            if (0 != last_dead_part_id)
            {
                writer.WritePropertyName("r");
                writer.Write(last_dead_part_id);
            }

            if (0 != carry_skin_id)
            {
                writer.WritePropertyName("g");
                writer.Write(carry_skin_id);
            }

            if (carry_skill_list.Count > 0)
            {
                writer.WritePropertyName("c");
                writer.WriteArrayStart();
                foreach (var elem in carry_skill_list)
                {
                    // Skill ids go out as a bare integer array, for example "c":[11,12,13], and
                    // are not wrapped in objects.
                    writer.Write(elem);
                }

                writer.WriteArrayEnd();
            }

            if (0 != ctrl_pet_id)
            {
                writer.WritePropertyName("t");
                writer.Write(ctrl_pet_id);
            }

            // The two goal lists under "j" and "k" hold object elements, while "m" further down
            // holds plain integers. The decoder mirrors this by building KillMonsterIdUnit and
            // KillMonsterTagUnit objects for the first two and casting ints for the third.
            if (goal_kill_monster_id.Count > 0)
            {
                writer.WritePropertyName("j");
                writer.WriteArrayStart();
                foreach (var elem in goal_kill_monster_id)
                {
                    elem.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            if (goal_kill_monster_tag.Count > 0)
            {
                writer.WritePropertyName("k");
                writer.WriteArrayStart();
                foreach (var elem in goal_kill_monster_tag)
                {
                    elem.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            if (goal_hold_buff.Count > 0)
            {
                writer.WritePropertyName("m");
                writer.WriteArrayStart();
                foreach (var elem in goal_hold_buff)
                {
                    writer.Write(elem);
                }

                writer.WriteArrayEnd();
            }

            if (0 != goal_use_skill_count)
            {
                writer.WritePropertyName("n");
                writer.Write(goal_use_skill_count);
            }

            if (0 != archive_part_id)
            {
                writer.WritePropertyName("w");
                writer.Write(archive_part_id);
            }

            if (0 != end_part_id)
            {
                writer.WritePropertyName("x");
                writer.Write(end_part_id);
            }

            if (0 != total_output_hurt)
            {
                writer.WritePropertyName("1");
                writer.Write(total_output_hurt);
            }

            if (0 != total_recv_hurt)
            {
                writer.WritePropertyName("2");
                writer.Write(total_recv_hurt);
            }

            if (0 != ctrb_percent)
            {
                writer.WritePropertyName("3");
                writer.Write(ctrb_percent);
            }

            if (0 != timeout_touch_port)
            {
                writer.WritePropertyName("4");
                writer.Write(timeout_touch_port);
            }

            if (0 != timeout_chose_buff)
            {
                writer.WritePropertyName("5");
                writer.Write(timeout_chose_buff);
            }

            // A null string and an empty string are both left out, so after decoding the receiver
            // keeps its own value, which is "" for a fresh or reset object.
            if (!string.IsNullOrEmpty(other_user_id_list))
            {
                writer.WritePropertyName("6");
                writer.Write(other_user_id_list);
            }


            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Fills this instance from an already parsed LitJson tree and returns false only when the
        /// tree is not a JSON object. Missing keys and values of the wrong type are skipped
        /// silently, so a true result does not mean every field was present.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            // The object check comes before any field is touched. A JSON array or a bare number
            // therefore leaves the instance unchanged and returns false.
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("h"))
                {
                    var js_elem = jsonData["h"];
                    // Only values LitJson holds as int are accepted. A string such as "7", a
                    // floating-point number, or an integer too large for int that LitJson stores
                    // as a long are all ignored, and the field keeps its previous value.
                    if (js_elem.IsInt)
                    {
                        this.hall_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("a"))
                {
                    var js_elem = jsonData["a"];
                    if (js_elem.IsInt)
                    {
                        this.user_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("i"))
                {
                    var js_elem = jsonData["i"];
                    if (js_elem.IsInt)
                    {
                        this.map_level_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("o"))
                {
                    var js_elem = jsonData["o"];
                    if (js_elem.IsInt)
                    {
                        this.copy_map_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("7"))
                {
                    var js_elem = jsonData["7"];
                    if (js_elem.IsInt)
                    {
                        this.team_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("v"))
                {
                    var js_elem = jsonData["v"];
                    if (js_elem.IsInt)
                    {
                        this.victory_flag = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("p"))
                {
                    var js_elem = jsonData["p"];
                    if (js_elem.IsInt)
                    {
                        this.reward_player_exp = (System.Int32) js_elem;
                    }
                }

                // Array keys are read only when the value is really a JSON array. A non-array
                // value under "l" is skipped like a mistyped scalar.
                if (jsonData.ContainsKey("l"))
                {
                    var js_elem = jsonData["l"];
                    if (js_elem.IsArray)
                    {
                        // Elements are appended, not assigned. Decoding twice into the same
                        // instance without ResetMsg doubles the lists, for example 3 reward items
                        // become 6, and the next EncodeToJson trims anything beyond the limit.
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            var elem = new IntKeyValuePair();
                            // The element's own success flag is not checked, so a non-object entry
                            // still adds a default-constructed IntKeyValuePair to the list.
                            elem.DecodeFromJson(js_elem[i]);
                            this.reward_item_list.Add(elem);
                        }
                    }
                }

                if (jsonData.ContainsKey("d"))
                {
                    var js_elem = jsonData["d"];
                    if (js_elem.IsInt)
                    {
                        this.consume_magic_diamond = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("e"))
                {
                    var js_elem = jsonData["e"];
                    if (js_elem.IsInt)
                    {
                        this.consume_magic_crystal = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("b"))
                {
                    var js_elem = jsonData["b"];
                    if (js_elem.IsInt)
                    {
                        this.fight_begin_time = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("f"))
                {
                    var js_elem = jsonData["f"];
                    if (js_elem.IsInt)
                    {
                        this.fight_seconds = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("r"))
                {
                    var js_elem = jsonData["r"];
                    if (js_elem.IsInt)
                    {
                        this.last_dead_part_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("g"))
                {
                    var js_elem = jsonData["g"];
                    if (js_elem.IsInt)
                    {
                        this.carry_skin_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("c"))
                {
                    var js_elem = jsonData["c"];
                    if (js_elem.IsArray)
                    {
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            // Unlike scalar fields, array elements are cast without an IsInt
                            // check. An element that is not an int makes the cast throw, and when
                            // called through DecodeFromString that becomes a logged error and a
                            // false result, with earlier fields already filled in.
                            this.carry_skill_list.Add((System.Int32) js_elem[i]);
                        }
                    }
                }

                if (jsonData.ContainsKey("t"))
                {
                    var js_elem = jsonData["t"];
                    if (js_elem.IsInt)
                    {
                        this.ctrl_pet_id = (System.Int32) js_elem;
                    }
                }

                // Same append-and-delegate pattern as "l": every entry becomes a new
                // KillMonsterIdUnit that parses itself from that entry.
                if (jsonData.ContainsKey("j"))
                {
                    var js_elem = jsonData["j"];
                    if (js_elem.IsArray)
                    {
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            var elem = new KillMonsterIdUnit();
                            elem.DecodeFromJson(js_elem[i]);
                            this.goal_kill_monster_id.Add(elem);
                        }
                    }
                }

                if (jsonData.ContainsKey("k"))
                {
                    var js_elem = jsonData["k"];
                    if (js_elem.IsArray)
                    {
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            var elem = new KillMonsterTagUnit();
                            elem.DecodeFromJson(js_elem[i]);
                            this.goal_kill_monster_tag.Add(elem);
                        }
                    }
                }

                if (jsonData.ContainsKey("m"))
                {
                    var js_elem = jsonData["m"];
                    if (js_elem.IsArray)
                    {
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            this.goal_hold_buff.Add((System.Int32) js_elem[i]);
                        }
                    }
                }

                if (jsonData.ContainsKey("n"))
                {
                    var js_elem = jsonData["n"];
                    if (js_elem.IsInt)
                    {
                        this.goal_use_skill_count = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("w"))
                {
                    var js_elem = jsonData["w"];
                    if (js_elem.IsInt)
                    {
                        this.archive_part_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("x"))
                {
                    var js_elem = jsonData["x"];
                    if (js_elem.IsInt)
                    {
                        this.end_part_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("1"))
                {
                    var js_elem = jsonData["1"];
                    if (js_elem.IsInt)
                    {
                        this.total_output_hurt = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("2"))
                {
                    var js_elem = jsonData["2"];
                    if (js_elem.IsInt)
                    {
                        this.total_recv_hurt = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("3"))
                {
                    var js_elem = jsonData["3"];
                    if (js_elem.IsInt)
                    {
                        this.ctrb_percent = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("4"))
                {
                    var js_elem = jsonData["4"];
                    if (js_elem.IsInt)
                    {
                        this.timeout_touch_port = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("5"))
                {
                    var js_elem = jsonData["5"];
                    if (js_elem.IsInt)
                    {
                        this.timeout_chose_buff = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("6"))
                {
                    var js_elem = jsonData["6"];
                    // The last field is the only text value, so here the check is IsString rather
                    // than IsInt, and a numeric value under "6" is ignored.
                    if (js_elem.IsString)
                    {
                        this.other_user_id_list = (System.String) js_elem;
                    }
                }
            }
            else
            {
                // Reached only for a non-object root. Every other path through the method ends at
                // the true below.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes a fresh writer so each call yields one standalone JSON text, and returns the
        /// writer's accumulated text. It shares EncodeToJson's side effect of trimming oversize
        /// fields.
        /// </summary>
        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Parses the text and decodes it in one step. A parse error or a failed cast during
        /// decoding is caught, logged through MyLogger, and reported as false instead of being
        /// thrown to the caller.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                // A malformed or truncated text throws inside ToObject before this instance is
                // touched. Failures in DecodeFromJson, by contrast, can leave it partly filled.
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                var result = DecodeFromJson(jsonData);
                return result;
            }
            catch (Exception e)
            {
                // Logs the exception's full text, then falls through to return false. The caller
                // sees only the boolean.
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Produces test data: every scalar gets a value from ProtocolHelper.GetRandNumber and
        /// every list is filled to exactly its limit. Lists are appended to, not cleared, so
        /// calling this on a non-empty object pushes them past the limit until the next encode
        /// trims them.
        /// </summary>
        public void RandFillSelf()
        {
            hall_id = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
            map_level_id = ProtocolHelper.GetRandNumber();
            copy_map_id = ProtocolHelper.GetRandNumber();
            team_id = ProtocolHelper.GetRandNumber();
            victory_flag = ProtocolHelper.GetRandNumber();
            reward_player_exp = ProtocolHelper.GetRandNumber();

            {
                // 20 matches reward_item_list_max_len, so a freshly constructed object filled here
                // passes VerifyFieldLength without any trimming.
                for (int i = 0; i < 20; ++i)
                {
                    var elem = new IntKeyValuePair();
                    elem.RandFillSelf();
                    reward_item_list.Add(elem);
                }
            }

            consume_magic_diamond = ProtocolHelper.GetRandNumber();
            consume_magic_crystal = ProtocolHelper.GetRandNumber();
            fight_begin_time = ProtocolHelper.GetRandNumber();
            fight_seconds = ProtocolHelper.GetRandNumber();
            last_dead_part_id = ProtocolHelper.GetRandNumber();
            carry_skin_id = ProtocolHelper.GetRandNumber();

            {
                // Three skills and then 30 entries in each goal list below, all equal to the
                // limits declared at the bottom of the class.
                for (int i = 0; i < 3; ++i)
                {
                    carry_skill_list.Add(ProtocolHelper.GetRandNumber());
                }
            }

            ctrl_pet_id = ProtocolHelper.GetRandNumber();

            {
                for (int i = 0; i < 30; ++i)
                {
                    var elem = new KillMonsterIdUnit();
                    elem.RandFillSelf();
                    goal_kill_monster_id.Add(elem);
                }
            }

            {
                for (int i = 0; i < 30; ++i)
                {
                    var elem = new KillMonsterTagUnit();
                    elem.RandFillSelf();
                    goal_kill_monster_tag.Add(elem);
                }
            }

            {
                for (int i = 0; i < 30; ++i)
                {
                    goal_hold_buff.Add(ProtocolHelper.GetRandNumber());
                }
            }

            goal_use_skill_count = ProtocolHelper.GetRandNumber();
            archive_part_id = ProtocolHelper.GetRandNumber();
            end_part_id = ProtocolHelper.GetRandNumber();
            total_output_hurt = ProtocolHelper.GetRandNumber();
            total_recv_hurt = ProtocolHelper.GetRandNumber();
            ctrb_percent = ProtocolHelper.GetRandNumber();
            timeout_touch_port = ProtocolHelper.GetRandNumber();
            timeout_chose_buff = ProtocolHelper.GetRandNumber();
            // 128 is the same number as other_user_id_list_max_len.
            other_user_id_list = ProtocolHelper.GenerateRandStr(128);
        }

        /// <summary>
        /// Restores the constructor state without reallocating the lists. The lists are cleared in
        /// place, so code that keeps a reference to one of them sees it emptied.
        /// </summary>
        public void ResetMsg()
        {
            hall_id = 0;
            user_id = 0;
            map_level_id = 0;
            copy_map_id = 0;
            team_id = 0;
            victory_flag = 0;
            reward_player_exp = 0;
            reward_item_list.Clear();
            consume_magic_diamond = 0;
            consume_magic_crystal = 0;
            fight_begin_time = 0;
            fight_seconds = 0;
            last_dead_part_id = 0;
            carry_skin_id = 0;
            carry_skill_list.Clear();
            ctrl_pet_id = 0;
            goal_kill_monster_id.Clear();
            goal_kill_monster_tag.Clear();
            goal_hold_buff.Clear();
            goal_use_skill_count = 0;
            archive_part_id = 0;
            end_part_id = 0;
            total_output_hurt = 0;
            total_recv_hurt = 0;
            ctrb_percent = 0;
            timeout_touch_port = 0;
            timeout_chose_buff = 0;
            other_user_id_list = "";
        }

        /// <summary>
        /// Enforces the declared size limits by cutting off the tail of each list or string,
        /// keeping the first items. It logs an error for each field cut, then recurses into nested
        /// elements so their own limits also hold.
        /// </summary>
        public void VerifyFieldLength()
        {
            // The log text starts with object.ToString, which here is the type name since the
            // class does not override it. For example, 25 reward items log
            // "NetIOLayer.PVPFightResult.reward_item_list LengthOverFlow" and then items 20 to 24
            // are removed, leaving 20.
            if (reward_item_list.Count > reward_item_list_max_len)
            {
                MyLogger.LogError(ToString() + ".reward_item_list LengthOverFlow");
                // The cut is made at the literal 20, which matches the current static limit, and
                // removes Count - 20 items from that index.
                reward_item_list.RemoveRange(20,
                    reward_item_list.Count - 20);
            }

            // This runs after trimming, so only the items that remain are checked, and each nested
            // element applies its own limits.
            foreach (var elem in reward_item_list)
            {
                elem.VerifyFieldLength();
            }

            if (carry_skill_list.Count > carry_skill_list_max_len)
            {
                MyLogger.LogError(ToString() + ".carry_skill_list LengthOverFlow");
                // Same pattern with limit 3: a five-skill list loses the items at indexes 3 and 4.
                carry_skill_list.RemoveRange(3,
                    carry_skill_list.Count - 3);
            }

            if (goal_kill_monster_id.Count > goal_kill_monster_id_max_len)
            {
                MyLogger.LogError(ToString() + ".goal_kill_monster_id LengthOverFlow");
                goal_kill_monster_id.RemoveRange(30,
                    goal_kill_monster_id.Count - 30);
            }

            foreach (var elem in goal_kill_monster_id)
            {
                elem.VerifyFieldLength();
            }

            if (goal_kill_monster_tag.Count > goal_kill_monster_tag_max_len)
            {
                MyLogger.LogError(ToString() + ".goal_kill_monster_tag LengthOverFlow");
                goal_kill_monster_tag.RemoveRange(30,
                    goal_kill_monster_tag.Count - 30);
            }

            foreach (var elem in goal_kill_monster_tag)
            {
                elem.VerifyFieldLength();
            }

            if (goal_hold_buff.Count > goal_hold_buff_max_len)
            {
                MyLogger.LogError(ToString() + ".goal_hold_buff LengthOverFlow");
                goal_hold_buff.RemoveRange(30,
                    goal_hold_buff.Count - 30);
            }

            // The string is the only field checked for null, since it is the only one a caller can
            // set to null and still encode, because the encoder uses IsNullOrEmpty. A
            // 200-character value is cut to its first 128 characters.
            if (other_user_id_list != null && other_user_id_list.Length > other_user_id_list_max_len)
            {
                MyLogger.LogError(ToString() + ".other_user_id_list LengthOverFlow");
                other_user_id_list = other_user_id_list.Substring(0, other_user_id_list_max_len);
            }
        }


        /// <summary>
        /// Limits are public static and not readonly, so they are shared by every instance and can
        /// be changed at run time. The RemoveRange calls above use fixed numbers that equal these
        /// starting values.
        /// </summary>
        public static int reward_item_list_max_len = 20;
        public static int carry_skill_list_max_len = 3;
        public static int goal_kill_monster_id_max_len = 30;
        public static int goal_kill_monster_tag_max_len = 30;
        public static int goal_hold_buff_max_len = 30;
        public static int other_user_id_list_max_len = 128;

        public Int32 hall_id;

        public Int32 user_id;

        public Int32 map_level_id;

        public Int32 copy_map_id;

        public Int32 team_id;

        public Int32 victory_flag;

        public Int32 reward_player_exp;

        /// <summary>
        /// List order is kept on the wire: items are written and read back in index order.
        /// </summary>
        public List<IntKeyValuePair> reward_item_list;

        public Int32 consume_magic_diamond;

        public Int32 consume_magic_crystal;

        public Int32 fight_begin_time;

        public Int32 fight_seconds;

        public Int32 last_dead_part_id;

        public Int32 carry_skin_id;

        public List<Int32> carry_skill_list;

        public Int32 ctrl_pet_id;

        public List<KillMonsterIdUnit> goal_kill_monster_id;

        public List<KillMonsterTagUnit> goal_kill_monster_tag;

        public List<Int32> goal_hold_buff;

        public Int32 goal_use_skill_count;

        public Int32 archive_part_id;

        public Int32 end_part_id;

        public Int32 total_output_hurt;

        public Int32 total_recv_hurt;

        public Int32 ctrb_percent;

        public Int32 timeout_touch_port;

        public Int32 timeout_chose_buff;

        public string other_user_id_list;
    }

    /// <summary>
    /// Carries a single scene id. When that id is 0 the message encodes as the empty object {}, and
    /// decoding {} leaves the receiver's id unchanged.
    /// </summary>
    public class PVPSwitchMapScene
    {
        public PVPSwitchMapScene()
        {
            scene_id = 0;
        }


        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();

            if (0 != scene_id)
            {
                writer.WritePropertyName("s");
                writer.Write(scene_id);
            }


            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Same rules as the other decoders: a non-object root returns false, and a non-int "s" is
        /// ignored.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("s"))
                {
                    var js_elem = jsonData["s"];
                    if (js_elem.IsInt)
                    {
                        this.scene_id = (System.Int32) js_elem;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Wraps parse and decode, and turns any exception into a logged error and a false result.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                var result = DecodeFromJson(jsonData);
                return result;
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public void RandFillSelf()
        {
            scene_id = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            scene_id = 0;
        }

        /// <summary>
        /// Empty because this type has neither lists nor strings. It still exists so that
        /// EncodeToJson can call it like the other types do.
        /// </summary>
        public void VerifyFieldLength()
        {
        }


        public Int32 scene_id;
    }

    /// <summary>
    /// Progress message with two counters and two integer lists, each list capped at 10 entries.
    /// </summary>
    public class PVPHatchMonsterProgress
    {
        public PVPHatchMonsterProgress()
        {
            total = 0;
            progress = 0;
            big_star_list = new List<int>();
            small_star_list = new List<int>();
        }


        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();

            if (0 != total)
            {
                writer.WritePropertyName("t");
                writer.Write(total);
            }

            if (0 != progress)
            {
                writer.WritePropertyName("p");
                writer.Write(progress);
            }

            // The two lists use keys "b" and "s" and are written only when non-empty, as bare
            // integer arrays.
            if (big_star_list.Count > 0)
            {
                writer.WritePropertyName("b");
                writer.WriteArrayStart();
                foreach (var elem in big_star_list)
                {
                    writer.Write(elem);
                }

                writer.WriteArrayEnd();
            }

            if (small_star_list.Count > 0)
            {
                writer.WritePropertyName("s");
                writer.WriteArrayStart();
                foreach (var elem in small_star_list)
                {
                    writer.Write(elem);
                }

                writer.WriteArrayEnd();
            }


            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Fills total and progress from "t" and "p" and appends the star lists from "b" and "s".
        /// Reusing an instance without ResetMsg grows the lists.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("t"))
                {
                    var js_elem = jsonData["t"];
                    if (js_elem.IsInt)
                    {
                        this.total = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("p"))
                {
                    var js_elem = jsonData["p"];
                    if (js_elem.IsInt)
                    {
                        this.progress = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("b"))
                {
                    var js_elem = jsonData["b"];
                    if (js_elem.IsArray)
                    {
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            // Cast without a type check, so a non-int array element throws, and
                            // DecodeFromString catches that and returns false.
                            this.big_star_list.Add((System.Int32) js_elem[i]);
                        }
                    }
                }

                if (jsonData.ContainsKey("s"))
                {
                    var js_elem = jsonData["s"];
                    if (js_elem.IsArray)
                    {
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            this.small_star_list.Add((System.Int32) js_elem[i]);
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                var result = DecodeFromJson(jsonData);
                return result;
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Fills both lists to exactly 10, their limit, appending to whatever is already there.
        /// </summary>
        public void RandFillSelf()
        {
            total = ProtocolHelper.GetRandNumber();
            progress = ProtocolHelper.GetRandNumber();

            {
                for (int i = 0; i < 10; ++i)
                {
                    big_star_list.Add(ProtocolHelper.GetRandNumber());
                }
            }

            {
                for (int i = 0; i < 10; ++i)
                {
                    small_star_list.Add(ProtocolHelper.GetRandNumber());
                }
            }
        }

        public void ResetMsg()
        {
            total = 0;
            progress = 0;
            big_star_list.Clear();
            small_star_list.Clear();
        }

        /// <summary>
        /// Example: a big_star_list of 14 entries logs an overflow error and keeps only the first
        /// 10, removing 4 from index 10.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (big_star_list.Count > big_star_list_max_len)
            {
                MyLogger.LogError(ToString() + ".big_star_list LengthOverFlow");
                big_star_list.RemoveRange(10, big_star_list.Count - 10);
            }

            if (small_star_list.Count > small_star_list_max_len)
            {
                MyLogger.LogError(ToString() + ".small_star_list LengthOverFlow");
                small_star_list.RemoveRange(10, small_star_list.Count - 10);
            }
        }


        /// <summary>
        /// Shared, writable limits, used the same way as in PVPFightResult.
        /// </summary>
        public static int big_star_list_max_len = 10;
        public static int small_star_list_max_len = 10;

        public Int32 total;

        public Int32 progress;

        public List<Int32> big_star_list;

        public List<Int32> small_star_list;
    }

    /// <summary>
    /// Pairs a target actor id with a destination Position nested under "p".
    /// </summary>
    public class PVPBeakBackMsg
    {
        public PVPBeakBackMsg()
        {
            target_actor_id = 0;
            // The position is created here and is never replaced by the shown code. Encode,
            // decode, reset and random fill all call into it directly without a null check.
            dst_position = new Position();
        }


        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();

            if (0 != target_actor_id)
            {
                writer.WritePropertyName("t");
                writer.Write(target_actor_id);
            }

            // Unlike the scalar fields, the position is always written, even when it holds
            // defaults. Its own EncodeToJson decides which of its fields appear.
            writer.WritePropertyName("p");
            dst_position.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("t"))
                {
                    var js_elem = jsonData["t"];
                    if (js_elem.IsInt)
                    {
                        this.target_actor_id = (System.Int32) js_elem;
                    }
                }

                // The value under "p" is passed to Position.DecodeFromJson without a type check
                // here, and its result is ignored. Whatever that method does with a non-object is
                // the only handling such a value gets.
                if (jsonData.ContainsKey("p"))
                {
                    var js_elem = jsonData["p"];
                    dst_position.DecodeFromJson(js_elem);
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                var result = DecodeFromJson(jsonData);
                return result;
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Randomizes the id and lets the position randomize itself. No list is involved, so
        /// repeated calls do not grow anything.
        /// </summary>
        public void RandFillSelf()
        {
            target_actor_id = ProtocolHelper.GetRandNumber();
            dst_position.RandFillSelf();
        }

        public void ResetMsg()
        {
            target_actor_id = 0;
            dst_position.ResetMsg();
        }

        /// <summary>
        /// Has no limits of its own and only forwards to the nested position.
        /// </summary>
        public void VerifyFieldLength()
        {
            dst_position.VerifyFieldLength();
        }


        public Int32 target_actor_id;

        public Position dst_position;
    }

    /// <summary>
    /// One summon entry, made of a skin id and a position. It is used as an element of
    /// PVPSummonMonsterCmd.data_array and can also be encoded alone.
    /// </summary>
    public class PVPSummonMonsterUnit
    {
        public PVPSummonMonsterUnit()
        {
            skin_id = 0;
            position = new Position();
        }


        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();

            if (0 != skin_id)
            {
                writer.WritePropertyName("t");
                writer.Write(skin_id);
            }

            // As in PVPBeakBackMsg, "p" is always written, so even a default entry encodes as
            // {"p":{...}}.
            writer.WritePropertyName("p");
            position.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("t"))
                {
                    var js_elem = jsonData["t"];
                    if (js_elem.IsInt)
                    {
                        this.skin_id = (System.Int32) js_elem;
                    }
                }

                // The nested position parses itself from the "p" value, and any failure there does
                // not change this method's result.
                if (jsonData.ContainsKey("p"))
                {
                    var js_elem = jsonData["p"];
                    position.DecodeFromJson(js_elem);
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                var result = DecodeFromJson(jsonData);
                return result;
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public void RandFillSelf()
        {
            skin_id = ProtocolHelper.GetRandNumber();
            position.RandFillSelf();
        }

        public void ResetMsg()
        {
            skin_id = 0;
            position.ResetMsg();
        }

        public void VerifyFieldLength()
        {
            position.VerifyFieldLength();
        }


        public Int32 skin_id;

        public Position position;
    }

    /// <summary>
    /// Command carrying an actor id and up to 15 summon entries. Each entry is encoded as an object
    /// inside the "t" array.
    /// </summary>
    public class PVPSummonMonsterCmd
    {
        public PVPSummonMonsterCmd()
        {
            actor_id = 0;
            data_array = new List<PVPSummonMonsterUnit>();
        }


        /// <summary>
        /// VerifyFieldLength first trims data_array and then each entry's position. Only after that
        /// are the id and the array written.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();

            if (0 != actor_id)
            {
                writer.WritePropertyName("a");
                writer.Write(actor_id);
            }

            if (data_array.Count > 0)
            {
                writer.WritePropertyName("t");
                writer.WriteArrayStart();
                foreach (var elem in data_array)
                {
                    elem.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }


            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("a"))
                {
                    var js_elem = jsonData["a"];
                    if (js_elem.IsInt)
                    {
                        this.actor_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("t"))
                {
                    var js_elem = jsonData["t"];
                    if (js_elem.IsArray)
                    {
                        // Each array item becomes a new PVPSummonMonsterUnit that is appended to
                        // data_array, even if that unit's own decode returned false.
                        for (int i = 0; i < js_elem.Count; ++i)
                        {
                            var elem = new PVPSummonMonsterUnit();
                            elem.DecodeFromJson(js_elem[i]);
                            this.data_array.Add(elem);
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                var result = DecodeFromJson(jsonData);
                return result;
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Creates 15 random entries, equal to data_array_max_len, and appends them after any
        /// entries already present.
        /// </summary>
        public void RandFillSelf()
        {
            actor_id = ProtocolHelper.GetRandNumber();

            {
                for (int i = 0; i < 15; ++i)
                {
                    var elem = new PVPSummonMonsterUnit();
                    elem.RandFillSelf();
                    data_array.Add(elem);
                }
            }
        }

        public void ResetMsg()
        {
            actor_id = 0;
            data_array.Clear();
        }

        /// <summary>
        /// Example: 18 entries log "NetIOLayer.PVPSummonMonsterCmd.data_array LengthOverFlow" and
        /// keep the first 15. Then each of the 15 checks its position.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                data_array.RemoveRange(15, data_array.Count - 15);
            }

            foreach (var elem in data_array)
            {
                elem.VerifyFieldLength();
            }
        }


        /// <summary>
        /// Shared, writable limit that the trimming above compares against.
        /// </summary>
        public static int data_array_max_len = 15;

        public Int32 actor_id;

        public List<PVPSummonMonsterUnit> data_array;
    }

    /// <summary>
    /// Three integer fields sent under "s", "a" and "v". Each is written only when non-zero, so an
    /// all-zero message encodes as {}.
    /// </summary>
    public class PVPVisibilityActor
    {
        public PVPVisibilityActor()
        {
            self_actor_id = 0;
            target_actor_id = 0;
            visibility = 0;
        }


        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();

            if (0 != self_actor_id)
            {
                writer.WritePropertyName("s");
                writer.Write(self_actor_id);
            }

            if (0 != target_actor_id)
            {
                writer.WritePropertyName("a");
                writer.Write(target_actor_id);
            }

            if (0 != visibility)
            {
                writer.WritePropertyName("v");
                writer.Write(visibility);
            }


            writer.WriteObjectEnd();
        }


        /// <summary>
        /// A key is copied only when present and held as an int, and a non-object root returns
        /// false.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("s"))
                {
                    var js_elem = jsonData["s"];
                    if (js_elem.IsInt)
                    {
                        this.self_actor_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("a"))
                {
                    var js_elem = jsonData["a"];
                    if (js_elem.IsInt)
                    {
                        this.target_actor_id = (System.Int32) js_elem;
                    }
                }

                if (jsonData.ContainsKey("v"))
                {
                    var js_elem = jsonData["v"];
                    if (js_elem.IsInt)
                    {
                        this.visibility = (System.Int32) js_elem;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Same wrapper as the other types: parse, decode, and on any exception log it and return
        /// false.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                var result = DecodeFromJson(jsonData);
                return result;
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public void RandFillSelf()
        {
            self_actor_id = ProtocolHelper.GetRandNumber();
            target_actor_id = ProtocolHelper.GetRandNumber();
            visibility = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            self_actor_id = 0;
            target_actor_id = 0;
            visibility = 0;
        }

        /// <summary>
        /// Empty because the type has only integer fields and nothing with a length to cap.
        /// </summary>
        public void VerifyFieldLength()
        {
        }


        public Int32 self_actor_id;

        public Int32 target_actor_id;

        public Int32 visibility;
    }
}
