/*
 * Holds the full description of one actor and converts it to and from JSON: identity, looks,
 * camps, hit points, name, level, equipment, skills, facing, random-sequence and NPC state, and
 * three positions. EncodeToJson first runs VerifyFieldLength, which trims oversized lists and the
 * nick name on the object itself. It then writes scalars only when nonzero, lists only when
 * non-empty and the three Position fields always, and lets Position and SkillInfo write their own
 * parts. DecodeFromJson reads the same one-letter keys back, skips values of the wrong type and
 * appends list elements to the existing lists, so ResetMsg should come before an instance is
 * reused.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    // Msg
    public class ActorData
    {
        /// <summary>
        /// Length caps that VerifyFieldLength enforces on encode. They are static, so a change
        /// applies to every ActorData instance at once. Decoding does not apply them.
        /// </summary>
        public static int enemy_camp_max_len = 30;
        public static int nick_name_max_len = 64;
        public static int equip_list_max_len = 6;
        public static int skill_list_max_len = 6;
        /// <summary>
        /// Sent as its underlying int and cast back on decode. The cast accepts any int, so
        /// actor_type may hold a value that matches no named EActorType member.
        /// </summary>
        public EActorType actor_type;
        public int actor_id;
        public int avatar_id;
        public int skin_id;
        /// <summary>
        /// position, towards and born_pos are allocated once in the constructor. ResetMsg and
        /// DecodeFromJson work on them in place, and no method here assigns a new Position.
        /// </summary>
        public Position position;
        public int self_camp;
        /// <summary>
        /// enemy_camp, equip_list and skill_list are also allocated once. Only ResetMsg empties
        /// them, and an empty list is left out of the JSON entirely.
        /// </summary>
        public List<int> enemy_camp;
        public int cur_hp;
        public int max_hp;
        /// <summary>
        /// Held as plain text. On the wire it is the output of ProtocolHelper.EncodeStringToBase64,
        /// and a null or empty name is omitted.
        /// </summary>
        public string nick_name;
        public int level;
        public List<int> equip_list;
        public List<SkillInfo> skill_list;
        /// <summary>
        /// is_self and attach_ai are plain ints sent under f and i; like every scalar here, they
        /// are omitted when 0.
        /// </summary>
        public int is_self;
        public int attach_ai;
        public Position towards;
        /// <summary>
        /// rand_sequence_id and next_rand_index travel as ordinary ints under r and d. A 0 in
        /// either is omitted, and the receiver keeps whatever value it already held.
        /// </summary>
        public int rand_sequence_id;
        public int next_rand_index;
        public int appearance_animation;
        public int interactive_left_count;
        public int interactive_cd_seconds;
        public int npc_activation_flag;
        public int npc_id;
        public int npc_state_value;
        public Position born_pos;
        
        // 构造函数
        public ActorData()
        {
            actor_type = EActorType.Invalid;
            actor_id = 0;
            avatar_id = 0;
            skin_id = 0;
            position = new Position();
            self_camp = 0;
            enemy_camp = new List<int>();
            cur_hp = 0;
            max_hp = 0;
            nick_name = "";
            level = 0;
            equip_list = new List<int>();
            skill_list = new List<SkillInfo>();
            is_self = 0;
            attach_ai = 0;
            towards = new Position();
            rand_sequence_id = 0;
            next_rand_index = 0;
            appearance_animation = 0;
            interactive_left_count = 0;
            interactive_cd_seconds = 0;
            npc_activation_flag = 0;
            npc_id = 0;
            npc_state_value = 0;
            born_pos = new Position();
        }
        
        // 编码数据到JSON
        public void EncodeToJson(JsonWriter writer)
        {
            // Trimming runs before anything is written and changes this object. After an encode,
            // the lists and name stay at their capped lengths, and a second encode gives the same
            // text.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // The test is against numeric zero, not against EActorType.Invalid, so the t key is
            // dropped exactly when the underlying value is 0.
            if (actor_type != 0) {
                writer.WritePropertyName("t");
                writer.Write((int)actor_type);
            }
            if (actor_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(actor_id);
            }
            if (avatar_id != 0) {
                writer.WritePropertyName("c");
                writer.Write(avatar_id);
            }
            if (skin_id != 0) {
                writer.WritePropertyName("h");
                writer.Write(skin_id);
            }
            // Nested positions get no emptiness test: p, and likewise w and y below, are written
            // even when they hold their constructor defaults.
            writer.WritePropertyName("p");
            position.EncodeToJson(writer);
            if (self_camp != 0) {
                writer.WritePropertyName("m");
                writer.Write(self_camp);
            }
            // Example: enemy_camp [2, 5] writes "b":[2,5]. An empty list writes no b key at all,
            // and a fresh receiver decodes that back to an empty list.
            if (enemy_camp.Count > 0) {
                writer.WritePropertyName("b");
                writer.WriteArrayStart();
                foreach (int e in enemy_camp) {
                    writer.Write(e);
                }
                writer.WriteArrayEnd();
            }
            if (cur_hp != 0) {
                writer.WritePropertyName("u");
                writer.Write(cur_hp);
            }
            if (max_hp != 0) {
                writer.WritePropertyName("x");
                writer.Write(max_hp);
            }
            // The null test lets a null nick_name encode as absent instead of failing on Length.
            if (nick_name != null && nick_name.Length > 0) {
                writer.WritePropertyName("n");
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }
            if (level != 0) {
                writer.WritePropertyName("l");
                writer.Write(level);
            }
            if (equip_list.Count > 0) {
                writer.WritePropertyName("e");
                writer.WriteArrayStart();
                foreach (int e in equip_list) {
                    writer.Write(e);
                }
                writer.WriteArrayEnd();
            }
            // Each SkillInfo writes itself as one element of the s array through its own
            // EncodeToJson.
            if (skill_list.Count > 0) {
                writer.WritePropertyName("s");
                writer.WriteArrayStart();
                foreach (SkillInfo e in skill_list) {
                    e.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            if (is_self != 0) {
                writer.WritePropertyName("f");
                writer.Write(is_self);
            }
            if (attach_ai != 0) {
                writer.WritePropertyName("i");
                writer.Write(attach_ai);
            }
            writer.WritePropertyName("w");
            towards.EncodeToJson(writer);
            if (rand_sequence_id != 0) {
                writer.WritePropertyName("r");
                writer.Write(rand_sequence_id);
            }
            if (next_rand_index != 0) {
                writer.WritePropertyName("d");
                writer.Write(next_rand_index);
            }
            if (appearance_animation != 0) {
                writer.WritePropertyName("g");
                writer.Write(appearance_animation);
            }
            if (interactive_left_count != 0) {
                writer.WritePropertyName("j");
                writer.Write(interactive_left_count);
            }
            if (interactive_cd_seconds != 0) {
                writer.WritePropertyName("k");
                writer.Write(interactive_cd_seconds);
            }
            if (npc_activation_flag != 0) {
                writer.WritePropertyName("o");
                writer.Write(npc_activation_flag);
            }
            if (npc_id != 0) {
                writer.WritePropertyName("q");
                writer.Write(npc_id);
            }
            if (npc_state_value != 0) {
                writer.WritePropertyName("v");
                writer.Write(npc_state_value);
            }
            writer.WritePropertyName("y");
            born_pos.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }
        
        // 从JSON解码数据
        public bool DecodeFromJson(JsonData jsonData)
        {
            // A non-object root returns false before any field changes. Every other input returns
            // true, even when no key matched or the values had the wrong type.
            if (!jsonData.IsObject) {
                return false;
            }
            if (jsonData.ContainsKey("t")) {
                JsonData data = jsonData["t"];
                if (data.IsInt) {
                    actor_type = (EActorType)(int)data;
                }
            }
            if (jsonData.ContainsKey("a")) {
                JsonData data = jsonData["a"];
                if (data.IsInt) {
                    actor_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("c")) {
                JsonData data = jsonData["c"];
                if (data.IsInt) {
                    avatar_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("h")) {
                JsonData data = jsonData["h"];
                if (data.IsInt) {
                    skin_id = (int)data;
                }
            }
            // The result of Position.DecodeFromJson is ignored, so a bad nested value still leaves
            // the actor decode reporting success.
            if (jsonData.ContainsKey("p")) {
                JsonData data = jsonData["p"];
                position.DecodeFromJson(data);
            }
            if (jsonData.ContainsKey("m")) {
                JsonData data = jsonData["m"];
                if (data.IsInt) {
                    self_camp = (int)data;
                }
            }
            // Elements are appended to enemy_camp as it stands, and no length cap applies on
            // decode. A 40-element array gives 40 entries, and decoding twice without ResetMsg
            // doubles the list.
            if (jsonData.ContainsKey("b")) {
                JsonData data = jsonData["b"];
                if (data.IsArray) {
                    for (int index = 0; index < data.Count; index++) {
                        enemy_camp.Add((int)data[index]);
                    }
                }
            }
            if (jsonData.ContainsKey("u")) {
                JsonData data = jsonData["u"];
                if (data.IsInt) {
                    cur_hp = (int)data;
                }
            }
            if (jsonData.ContainsKey("x")) {
                JsonData data = jsonData["x"];
                if (data.IsInt) {
                    max_hp = (int)data;
                }
            }
            if (jsonData.ContainsKey("n")) {
                JsonData data = jsonData["n"];
                // A non-string n leaves nick_name unchanged. A string is Base64-decoded by
                // ProtocolHelper before it is stored.
                if (data.IsString) {
                    nick_name = ProtocolHelper.DecodeBase64ToString((string)data);
                }
            }
            if (jsonData.ContainsKey("l")) {
                JsonData data = jsonData["l"];
                if (data.IsInt) {
                    level = (int)data;
                }
            }
            if (jsonData.ContainsKey("e")) {
                JsonData data = jsonData["e"];
                if (data.IsArray) {
                    for (int index = 0; index < data.Count; index++) {
                        equip_list.Add((int)data[index]);
                    }
                }
            }
            if (jsonData.ContainsKey("s")) {
                JsonData data = jsonData["s"];
                if (data.IsArray) {
                    // Each array element becomes a new SkillInfo, which is appended whether or not
                    // its own decode succeeds.
                    for (int index = 0; index < data.Count; index++) {
                        SkillInfo skill = new SkillInfo();
                        skill.DecodeFromJson(data[index]);
                        skill_list.Add(skill);
                    }
                }
            }
            if (jsonData.ContainsKey("f")) {
                JsonData data = jsonData["f"];
                if (data.IsInt) {
                    is_self = (int)data;
                }
            }
            if (jsonData.ContainsKey("i")) {
                JsonData data = jsonData["i"];
                if (data.IsInt) {
                    attach_ai = (int)data;
                }
            }
            if (jsonData.ContainsKey("w")) {
                JsonData data = jsonData["w"];
                towards.DecodeFromJson(data);
            }
            if (jsonData.ContainsKey("r")) {
                JsonData data = jsonData["r"];
                if (data.IsInt) {
                    rand_sequence_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("d")) {
                JsonData data = jsonData["d"];
                if (data.IsInt) {
                    next_rand_index = (int)data;
                }
            }
            if (jsonData.ContainsKey("g")) {
                JsonData data = jsonData["g"];
                if (data.IsInt) {
                    appearance_animation = (int)data;
                }
            }
            if (jsonData.ContainsKey("j")) {
                JsonData data = jsonData["j"];
                if (data.IsInt) {
                    interactive_left_count = (int)data;
                }
            }
            if (jsonData.ContainsKey("k")) {
                JsonData data = jsonData["k"];
                if (data.IsInt) {
                    interactive_cd_seconds = (int)data;
                }
            }
            if (jsonData.ContainsKey("o")) {
                JsonData data = jsonData["o"];
                if (data.IsInt) {
                    npc_activation_flag = (int)data;
                }
            }
            if (jsonData.ContainsKey("q")) {
                JsonData data = jsonData["q"];
                if (data.IsInt) {
                    npc_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("v")) {
                JsonData data = jsonData["v"];
                if (data.IsInt) {
                    npc_state_value = (int)data;
                }
            }
            // born_pos is the last key read. The order of reads has no effect, because each key is
            // looked up by name.
            if (jsonData.ContainsKey("y")) {
                JsonData data = jsonData["y"];
                born_pos.DecodeFromJson(data);
            }
            return true;
        }
        
        public string EncodeToString()
        {
            LitJson.JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                // Malformed text makes JsonMapper.ToObject throw. The exception is logged and
                // false is returned, and any fields already decoded before a later failure stay
                // changed.
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }

            return false;
        }
        
        // 生成用于测试的虚拟数据
        public void RandFillSelf()
        {
            // Test filler that sizes the collections and the name to their caps (30 camps, a
            // 64-length string request, 6 equips, 6 skills), so a fresh instance encodes at the
            // limit without trimming. actor_type is left as it is.
            actor_id = ProtocolHelper.GetRandNumber(); 
            avatar_id = ProtocolHelper.GetRandNumber(); 
            skin_id = ProtocolHelper.GetRandNumber(); 
            position.RandFillSelf();
            self_camp = ProtocolHelper.GetRandNumber(); 
            // Because elements are appended, calling RandFillSelf on a filled instance pushes the
            // lists past their caps, and the next encode trims them back.
            for (int i = 0; i < 30; ++i) {
                enemy_camp.Add(ProtocolHelper.GetRandNumber());
            }
            cur_hp = ProtocolHelper.GetRandNumber(); 
            max_hp = ProtocolHelper.GetRandNumber(); 
            nick_name = ProtocolHelper.GenerateRandStr(64); 
            level = ProtocolHelper.GetRandNumber(); 
            for (int i = 0; i < 6; ++i) {
                equip_list.Add(ProtocolHelper.GetRandNumber());
            }
            for (int i = 0; i < 6; ++i) {
                // Each random skill is a new SkillInfo filled by its own RandFillSelf.
                SkillInfo element = new SkillInfo();
                element.RandFillSelf();
                skill_list.Add(element);
            }
            is_self = ProtocolHelper.GetRandNumber(); 
            attach_ai = ProtocolHelper.GetRandNumber(); 
            towards.RandFillSelf();
            rand_sequence_id = ProtocolHelper.GetRandNumber(); 
            next_rand_index = ProtocolHelper.GetRandNumber(); 
            appearance_animation = ProtocolHelper.GetRandNumber(); 
            interactive_left_count = ProtocolHelper.GetRandNumber(); 
            interactive_cd_seconds = ProtocolHelper.GetRandNumber(); 
            npc_activation_flag = ProtocolHelper.GetRandNumber(); 
            npc_id = ProtocolHelper.GetRandNumber(); 
            npc_state_value = ProtocolHelper.GetRandNumber(); 
            born_pos.RandFillSelf();
        }
        
        public void ResetMsg()
        {
            // Lists and positions are cleared in place rather than replaced, so any outside
            // reference to them sees the reset too.
            actor_type = EActorType.Invalid;
            actor_id = 0;
            avatar_id = 0;
            skin_id = 0;
            position.ResetMsg();
            self_camp = 0;
            enemy_camp.Clear();
            cur_hp = 0;
            max_hp = 0;
            nick_name = "";
            level = 0;
            equip_list.Clear();
            skill_list.Clear();
            is_self = 0;
            attach_ai = 0;
            towards.ResetMsg();
            rand_sequence_id = 0;
            next_rand_index = 0;
            appearance_animation = 0;
            interactive_left_count = 0;
            interactive_cd_seconds = 0;
            npc_activation_flag = 0;
            npc_id = 0;
            npc_state_value = 0;
            born_pos.ResetMsg();
        }
        
        public void VerifyFieldLength()
        {
            // Besides enforcing its own caps, this method asks each Position and each remaining
            // SkillInfo to verify itself.
            position.VerifyFieldLength();
            // Example: with 35 camps the check fails. The log reads
            // "NetIOLayer.ActorData.enemy_camp LengthOverFlow", because ToString is the default
            // type name, and RemoveRange(30, 5) keeps the first 30 entries.
            if (enemy_camp.Count > enemy_camp_max_len) {
                MyLogger.LogError($"{ToString()}.enemy_camp LengthOverFlow");
                enemy_camp.RemoveRange(30, enemy_camp.Count - 30);
            }
            // A 70-character name keeps its first 64 chars. The cap counts UTF-16 chars of the
            // plain text before Base64, so the encoded form is longer.
            if (nick_name != null && nick_name.Length > nick_name_max_len) {
                MyLogger.LogError($"{ToString()}.nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }
            if (equip_list.Count > equip_list_max_len) {
                MyLogger.LogError($"{ToString()}.equip_list LengthOverFlow");
                equip_list.RemoveRange(6, equip_list.Count - 6);
            }
            // Skills past the sixth are dropped before the loop below runs, so the discarded
            // entries are never verified.
            if (skill_list.Count > skill_list_max_len) {
                MyLogger.LogError($"{ToString()}.skill_list LengthOverFlow");
                skill_list.RemoveRange(6, skill_list.Count - 6);
            }
            foreach (var element in skill_list) {
                element.VerifyFieldLength();
            }
            towards.VerifyFieldLength();
            born_pos.VerifyFieldLength();
        }
    }
}
