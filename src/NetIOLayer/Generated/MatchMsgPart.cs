/*
 * Converts the command a player sends to enter a match to and from a JSON object with one-letter
 * keys. The command holds map, user, profile and combat ints, a nickname and a capped skill list.
 * EncodeToJson calls VerifyFieldLength first, which may truncate nick_name and skill_list in
 * place, so encoding can change the object. The nickname passes through ProtocolHelper's Base64
 * helpers in both directions. DecodeFromJson copies only present keys of the right JSON type and
 * appends to skill_list, while DecodeFromString turns any exception into a logged false.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    public class PlayerEnterMatchCmd
    {
        public int map_level_id;
        public int user_id;
        public string nick_name;
        /// <summary>
        /// The cap is measured in chars as String.Length counts them, on the plain nickname before
        /// Base64 encoding, so the text on the wire is longer than this.
        /// </summary>
        public static int nick_name_max_len = 64;
        public int avatar_id;
        public int skin_id;
        public int combat_value;
        public List<int> skill_list;
        public static int skill_list_max_len = 3;
        public int use_map_archive_flag;

        public PlayerEnterMatchCmd()
        {
            map_level_id = 0;
            user_id = 0;
            nick_name = "";
            avatar_id = 0;
            skin_id = 0;
            combat_value = 0;
            skill_list = new List<int>();
            use_map_archive_flag = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(map_level_id);
            }

            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

            // A null name and an empty name are both omitted. Decoding into a fresh instance then
            // yields the empty string set by the constructor.
            if (nick_name != null && nick_name.Length != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }

            if (avatar_id != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(avatar_id);
            }

            if (skin_id != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(skin_id);
            }

            if (combat_value != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(combat_value);
            }

            // Skill ids are written as a bare int array in list order. No more than
            // skill_list_max_len of them reach this point, because VerifyFieldLength has already
            // trimmed the list.
            if (skill_list.Count > 0)
            {
                writer.WritePropertyName("e");
                writer.WriteArrayStart();
                foreach (var item in skill_list)
                {
                    writer.Write(item);
                }

                writer.WriteArrayEnd();
            }

            if (use_map_archive_flag != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(use_map_archive_flag);
            }

            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("m"))
            {
                var localJsonData_map_level_id = jsonData["m"];
                if (localJsonData_map_level_id.IsInt)
                {
                    map_level_id = (int)localJsonData_map_level_id;
                }
            }

            if (jsonData.ContainsKey("a"))
            {
                var localJsonData_user_id = jsonData["a"];
                if (localJsonData_user_id.IsInt)
                {
                    user_id = (int)localJsonData_user_id;
                }
            }

            // Only a JSON string is accepted, and ProtocolHelper decodes it. If that helper
            // throws, the exception passes up to DecodeFromString's catch when decoding goes
            // through that method.
            if (jsonData.ContainsKey("n"))
            {
                var localJsonData_nick_name = jsonData["n"];
                if (localJsonData_nick_name.IsString)
                {
                    nick_name = ProtocolHelper.DecodeBase64ToString((string)localJsonData_nick_name);
                }
            }

            if (jsonData.ContainsKey("t"))
            {
                var localJsonData_avatar_id = jsonData["t"];
                if (localJsonData_avatar_id.IsInt)
                {
                    avatar_id = (int)localJsonData_avatar_id;
                }
            }

            if (jsonData.ContainsKey("s"))
            {
                var localJsonData_skin_id = jsonData["s"];
                if (localJsonData_skin_id.IsInt)
                {
                    skin_id = (int)localJsonData_skin_id;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                var localJsonData_combat_value = jsonData["c"];
                if (localJsonData_combat_value.IsInt)
                {
                    combat_value = (int)localJsonData_combat_value;
                }
            }

            if (jsonData.ContainsKey("e"))
            {
                var localJsonData_skill_list = jsonData["e"];
                if (localJsonData_skill_list.IsArray)
                {
                    // Items are cast without an IsInt check. LitJson's explicit int conversion
                    // throws on a non-int item, which stops decoding with earlier fields already
                    // assigned; through DecodeFromString that yields false. Items are appended, so
                    // call ResetMsg before reusing an instance.
                    for (int i = 0; i < localJsonData_skill_list.Count; ++i)
                    {
                        int element = (int)localJsonData_skill_list[i];
                        skill_list.Add(element);
                    }
                }
            }

            if (jsonData.ContainsKey("u"))
            {
                var localJsonData_use_map_archive_flag = jsonData["u"];
                if (localJsonData_use_map_archive_flag.IsInt)
                {
                    use_map_archive_flag = (int)localJsonData_use_map_archive_flag;
                }
            }

            return true;
        }


        public string EncodeToString()
        {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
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
        /// Passes the nickname cap to GenerateRandStr and appends skill_list_max_len random skills
        /// without clearing. A second call leaves 6 skills until VerifyFieldLength trims them to 3.
        /// </summary>
        public void RandFillSelf()
        {
            map_level_id = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
            nick_name = ProtocolHelper.GenerateRandStr(nick_name_max_len);
            avatar_id = ProtocolHelper.GetRandNumber();
            skin_id = ProtocolHelper.GetRandNumber();
            combat_value = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < skill_list_max_len; ++i)
            {
                int val = ProtocolHelper.GetRandNumber();
                skill_list.Add(val);
            }

            use_map_archive_flag = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            map_level_id = 0;
            user_id = 0;
            nick_name = "";
            avatar_id = 0;
            skin_id = 0;
            combat_value = 0;
            skill_list.Clear();
            use_map_archive_flag = 0;
        }

        /// <summary>
        /// Both checks keep the leading part. A 70-char name becomes its first 64 through
        /// Substring(0, 64), and a 5-item skill list loses indices 3 and 4. A null nick_name skips
        /// its check, and each overflow is logged under the type's full name.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (nick_name != null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(ToString() + @".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }

            if (skill_list.Count > skill_list_max_len)
            {
                MyLogger.LogError(ToString() + @".skill_list LengthOverFlow");
                skill_list.RemoveRange(skill_list_max_len, skill_list.Count - skill_list_max_len);
            }
        }
    }
}
