/*
 * Defines the player, role, skin, pet and achievement message types that are exchanged as compact
 * JSON through LitJson, each keyed by one-letter property names. Each class follows the same
 * cycle. EncodeToJson first calls VerifyFieldLength to trim overlong lists or strings, then writes
 * only fields that differ from their defaults. DecodeFromJson reads whichever keys are present
 * with the expected JSON type and leaves every other field as it was. EncodeToString and
 * DecodeFromString wrap these with a fresh JsonWriter or JsonMapper.ToObject, while nested types
 * pass the same writer or sub-node to their children. Decoding appends to lists, so a reused
 * object needs ResetMsg before it decodes again.
 */
using System;
using System.Collections.Generic;
using LitJson;

#region 各种类型定义
namespace NetIOLayer
{
    /// <summary>
    /// Role loadout: an id plus equip and skill slot ids, written under keys "i", "e" and "s".
    /// </summary>
    public class RoleInfo
    {
        /// <summary>
        /// Static and not readonly, so the cap is shared by every instance. It sets the check in
        /// VerifyFieldLength and the number of entries RandFillSelf adds.
        /// </summary>
        public static int equip_slot_list_max_len = 6;
        public static int skill_slot_list_max_len = 6;
        public int role_id;
        public List<int> equip_slot_list;
        public List<int> skill_slot_list;

        public RoleInfo()
        {
            role_id = 0;
            equip_slot_list = new List<int>();
            skill_slot_list = new List<int>();
        }

        /// <summary>
        /// Trims the lists before writing, so encoding can shorten this object's own lists as a
        /// side effect. Zero and empty fields are left out. For example, role_id 5, equips [1,2]
        /// and no skills produce {"i":5,"e":[1,2]}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Must run before WriteObjectStart, because the trim can log but it never writes
            // anything to the writer.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // A zero id is not written at all, so the receiver keeps whatever role_id it already
            // held, which is 0 on a fresh object.
            if (role_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(role_id);
            }

            // An empty list is dropped rather than written as [], and decoding treats the missing
            // key the same way.
            if (equip_slot_list.Count > 0)
            {
                writer.WritePropertyName("e");
                writer.WriteArrayStart();
                foreach (int item in equip_slot_list)
                {
                    writer.Write(item);
                }

                writer.WriteArrayEnd();
            }

            if (skill_slot_list.Count > 0)
            {
                writer.WritePropertyName("s");
                writer.WriteArrayStart();
                foreach (int item in skill_slot_list)
                {
                    writer.Write(item);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the node is not a JSON object. Unknown keys, missing keys and
        /// values of the wrong type are ignored, and the result is still true. Lists are appended
        /// to and never cleared here.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("i"))
            {
                JsonData value = jsonData["i"];
                // A non-int value is skipped and role_id keeps its prior value. That covers a
                // string, a fraction, or a number LitJson reads as a long because it is outside
                // int range.
                if (value.IsInt)
                {
                    role_id = (int) value;
                }
            }

            if (jsonData.ContainsKey("e"))
            {
                JsonData value = jsonData["e"];
                // A non-array "e" is ignored. Array elements are cast without an IsInt check, so a
                // non-integer element makes the cast throw, and that is caught only when the call
                // came through DecodeFromString.
                if (value.IsArray)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        // Appends after any slots already present. Decoding into an object that
                        // already holds 6 equips and receiving 6 more gives 12, which the next
                        // VerifyFieldLength trims back to the first 6.
                        equip_slot_list.Add((int) value[i]);
                    }
                }
            }

            if (jsonData.ContainsKey("s"))
            {
                JsonData value = jsonData["s"];
                if (value.IsArray)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        skill_slot_list.Add((int) value[i]);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Uses a new writer, so the string holds this object alone, in the same compact form
        /// EncodeToJson produces.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Returns false when the text does not parse, after logging the exception. If the
        /// exception is raised partway through DecodeFromJson, fields set before it stay changed.
        /// </summary>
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
        /// Appends exactly the maximum number of random entries without clearing first. On a fresh
        /// object the lists end at length 6 and pass VerifyFieldLength untouched.
        /// </summary>
        public void RandFillSelf()
        {
            role_id = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < equip_slot_list_max_len; i++)
            {
                equip_slot_list.Add(ProtocolHelper.GetRandNumber());
            }

            for (int i = 0; i < skill_slot_list_max_len; i++)
            {
                skill_slot_list.Add(ProtocolHelper.GetRandNumber());
            }
        }

        /// <summary>
        /// Restores constructor defaults while keeping the same list instances. Call it before
        /// reusing the object for another decode, because decoding appends.
        /// </summary>
        public void ResetMsg()
        {
            role_id = 0;
            equip_slot_list.Clear();
            skill_slot_list.Clear();
        }

        /// <summary>
        /// Keeps the first entries and drops the tail, logging under the default ToString, which is
        /// the class's full type name. For example, 9 equip slots leads to RemoveRange(6, 3),
        /// keeping indices 0 to 5.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (equip_slot_list.Count > equip_slot_list_max_len)
            {
                MyLogger.LogError(ToString() + ".equip_slot_list LengthOverFlow");
                // The literal 6 here has to agree with equip_slot_list_max_len. Raising the static
                // cap without changing this literal would let RemoveRange start at a different
                // index than the check implies.
                equip_slot_list.RemoveRange(6, equip_slot_list.Count - 6);
            }

            if (skill_slot_list.Count > skill_slot_list_max_len)
            {
                MyLogger.LogError(ToString() + ".skill_slot_list LengthOverFlow");
                skill_slot_list.RemoveRange(6, skill_slot_list.Count - 6);
            }
        }
    }

    /// <summary>
    /// One skin entry, its id and expiry value, written under keys "i" and "e".
    /// </summary>
    public class SkinInfo
    {
        public SkinInfo()
        {
            skin_id = 0;
            expired_time = 0;
        }

        public int skin_id;
        public int expired_time;

        /// <summary>
        /// Both fields are ints and are omitted at 0, so a default SkinInfo encodes as {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (skin_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(skin_id);
            }

            if (expired_time != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(expired_time);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Scalar-only decode. A key whose value is not an int token leaves the field at its
        /// previous value.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("i"))
            {
                JsonData value = jsonData["i"];
                if (value.IsInt)
                {
                    skin_id = (int) value;
                }
            }

            if (jsonData.ContainsKey("e"))
            {
                JsonData value = jsonData["e"];
                if (value.IsInt)
                {
                    expired_time = (int) value;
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
        /// Sets both fields to random numbers. A random value of 0 would be omitted on encode like
        /// any other zero.
        /// </summary>
        public void RandFillSelf()
        {
            skin_id = ProtocolHelper.GetRandNumber();
            expired_time = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            skin_id = 0;
            expired_time = 0;
        }

        /// <summary>
        /// Empty because SkinInfo has no lists or strings to bound. PlayerSkinFullData still calls
        /// it for each skin, so the method has to exist.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// One page of integer entries, with page index and page count, written under "i", "c" and "d".
    /// </summary>
    public class PassMapList
    {
        /// <summary>
        /// Cap of 128 entries. RandFillSelf fills to it, and VerifyFieldLength trims to the
        /// matching literal 128.
        /// </summary>
        public static int data_array_max_len = 128;
        public int page_index;
        public int page_count;
        public List<int> data_array;

        public PassMapList()
        {
            page_index = 0;
            page_count = 0;
            data_array = new List<int>();
        }

        /// <summary>
        /// page_index 0 is omitted just like page_count 0, so a receiver cannot tell an explicit
        /// first page at index 0 from a missing field.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (page_index != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(page_index);
            }

            if (page_count != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(page_count);
            }

            if (data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (int item in data_array)
                {
                    writer.Write(item);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Same merge rules as the other types. "d" entries are appended to data_array after
        /// anything already in it.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("i"))
            {
                JsonData value = jsonData["i"];
                if (value.IsInt)
                {
                    page_index = (int) value;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                JsonData value = jsonData["c"];
                if (value.IsInt)
                {
                    page_count = (int) value;
                }
            }

            if (jsonData.ContainsKey("d"))
            {
                JsonData value = jsonData["d"];
                if (value.IsArray)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        // Each element is cast to int with no type check, unlike "i" and "c",
                        // which are guarded by IsInt.
                        data_array.Add((int) value[i]);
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
        /// Adds 128 random entries. Calling it twice without ResetMsg leaves 256, which encoding
        /// trims back to 128.
        /// </summary>
        public void RandFillSelf()
        {
            page_index = ProtocolHelper.GetRandNumber();
            page_count = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < data_array_max_len; i++)
            {
                data_array.Add(ProtocolHelper.GetRandNumber());
            }
        }

        public void ResetMsg()
        {
            page_index = 0;
            page_count = 0;
            data_array.Clear();
        }

        /// <summary>
        /// Keeps entries 0 to 127. For example, 130 entries gives RemoveRange(128, 2).
        /// </summary>
        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                data_array.RemoveRange(128, data_array.Count - 128);
            }
        }
    }

    /// <summary>
    /// Pairs one RoleInfo, under "r", with that role's skins, under "c".
    /// </summary>
    public class PlayerSkinFullData
    {
        public static int skin_list_max_len = 20;
        public RoleInfo role_info;
        public List<SkinInfo> skin_list;

        public PlayerSkinFullData()
        {
            role_info = new RoleInfo();
            skin_list = new List<SkinInfo>();
        }

        /// <summary>
        /// Trims first through VerifyFieldLength, which also reaches into role_info and every skin,
        /// so the nested EncodeToJson calls find nothing left to trim.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Written unconditionally, unlike every other field in this file, so even a default
            // role appears as "r":{}.
            writer.WritePropertyName("r");
            // The role writes its own object into the same writer, directly after the property
            // name.
            role_info.EncodeToJson(writer);

            if (skin_list.Count > 0)
            {
                writer.WritePropertyName("c");
                writer.WriteArrayStart();
                foreach (SkinInfo item in skin_list)
                {
                    item.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Nested objects are decoded in place into the existing role_info and skin_list, so their
        /// usual merge and append rules carry through.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("r"))
            {
                JsonData value = jsonData["r"];
                // The nested decode result is ignored. If "r" is not an object, role_info is left
                // unchanged and this method still returns true.
                role_info.DecodeFromJson(value);
            }

            if (jsonData.ContainsKey("c"))
            {
                JsonData value = jsonData["c"];
                if (value.IsArray)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        // A new SkinInfo per element, so skins from different messages never share
                        // an instance.
                        var item = new SkinInfo();
                        // The return value is ignored. A non-object element leaves the item at
                        // defaults, and it is still added to the list.
                        item.DecodeFromJson(value[i]);
                        skin_list.Add(item);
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
        /// One random role plus 20 random skins, appended to whatever is already held.
        /// </summary>
        public void RandFillSelf()
        {
            role_info.RandFillSelf();
            for (int i = 0; i < skin_list_max_len; i++)
            {
                var item = new SkinInfo();
                item.RandFillSelf();
                skin_list.Add(item);
            }
        }

        public void ResetMsg()
        {
            role_info.ResetMsg();
            skin_list.Clear();
        }

        /// <summary>
        /// Checks the role, then the skin count, then each remaining skin. Trimming the count first
        /// avoids verifying skins that are about to be dropped.
        /// </summary>
        public void VerifyFieldLength()
        {
            role_info.VerifyFieldLength();
            if (skin_list.Count > skin_list_max_len)
            {
                MyLogger.LogError(ToString() + ".skin_list LengthOverFlow");
                // Keeps skins 0 to 19. For example, 25 skins gives RemoveRange(20, 5).
                skin_list.RemoveRange(20, skin_list.Count - 20);
            }

            foreach (SkinInfo item in skin_list)
            {
                item.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// List of role-and-skins records under key "c". An empty list encodes as {}.
    /// </summary>
    public class PlayerSkinFullList
    {
        /// <summary>
        /// This class's own cap of 30, separate from the 20 used in PlayerSkinFullData, even though
        /// both fields are named skin_list.
        /// </summary>
        public static int skin_list_max_len = 30;
        public List<PlayerSkinFullData> skin_list;

        public PlayerSkinFullList()
        {
            skin_list = new List<PlayerSkinFullData>();
        }

        /// <summary>
        /// Encodes each record with the same writer. Because of the up-front trim, the output holds
        /// at most 30 records of at most 20 skins each.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (skin_list.Count > 0)
            {
                writer.WritePropertyName("c");
                writer.WriteArrayStart();
                foreach (PlayerSkinFullData item in skin_list)
                {
                    item.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Appends a fresh PlayerSkinFullData per array element. A record whose "c" is absent still
        /// yields an entry with an empty role.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("c"))
            {
                JsonData value = jsonData["c"];
                if (value.IsArray)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        var item = new PlayerSkinFullData();
                        // The result is ignored, so a malformed element still adds a default
                        // record to the list.
                        item.DecodeFromJson(value[i]);
                        skin_list.Add(item);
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
        /// Creates 30 random records, each with a full role and 20 skins, which is 600 SkinInfo
        /// objects in total.
        /// </summary>
        public void RandFillSelf()
        {
            for (int i = 0; i < skin_list_max_len; i++)
            {
                var item = new PlayerSkinFullData();
                item.RandFillSelf();
                skin_list.Add(item);
            }
        }

        /// <summary>
        /// Clears only this list. The discarded records are not reset themselves, which does not
        /// matter because they are no longer referenced here.
        /// </summary>
        public void ResetMsg()
        {
            skin_list.Clear();
        }

        /// <summary>
        /// Trims to 30 records, keeping indices 0 to 29, then lets each remaining record trim its
        /// own role and skins.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (skin_list.Count > skin_list_max_len)
            {
                MyLogger.LogError(ToString() + ".skin_list LengthOverFlow");
                skin_list.RemoveRange(30, skin_list.Count - 30);
            }

            foreach (PlayerSkinFullData item in skin_list)
            {
                item.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// Summary card of a player: ids, nickname, level, experience, best combat value, map id and
    /// counts. It uses ten one-letter keys, all distinct within this object.
    /// </summary>
    public class PlayerDataCard
    {
        public int avatar_id;
        public int user_id;
        public string nick_name;
        public int player_level;
        public int player_exp;
        public int max_combat_value;
        public int max_sp_map_id;
        public int role_count;
        public int avatar_count;
        public int pet_count;

        public PlayerDataCard()
        {
            avatar_id = 0;
            user_id = 0;
            nick_name = "";
            player_level = 0;
            player_exp = 0;
            max_combat_value = 0;
            max_sp_map_id = 0;
            role_count = 0;
            avatar_count = 0;
            pet_count = 0;
        }

        /// <summary>
        /// Every numeric field is omitted at 0. The nickname is omitted when it is null or empty,
        /// so an all-default card encodes as {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (avatar_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(avatar_id);
            }

            if (user_id != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(user_id);
            }

            // The null check lets a card whose nickname was set to null still encode, and the
            // missing "n" is then read as keep-current on decode.
            if (nick_name != null && nick_name.Length != 0)
            {
                writer.WritePropertyName("n");
                // The nickname goes through ProtocolHelper.EncodeStringToBase64 before writing.
                // The 64-character cap from VerifyFieldLength is applied to the plain text, not to
                // this encoded form.
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }

            if (player_level != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(player_level);
            }

            if (player_exp != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(player_exp);
            }

            if (max_combat_value != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(max_combat_value);
            }

            if (max_sp_map_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(max_sp_map_id);
            }

            if (role_count != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(role_count);
            }

            if (avatar_count != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(avatar_count);
            }

            if (pet_count != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(pet_count);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Reads up to ten keys independently, so a message can update a subset of the card and
        /// leave the rest as it was.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("a"))
            {
                JsonData value = jsonData["a"];
                if (value.IsInt)
                {
                    avatar_id = (int) value;
                }
            }

            if (jsonData.ContainsKey("u"))
            {
                JsonData value = jsonData["u"];
                if (value.IsInt)
                {
                    user_id = (int) value;
                }
            }

            if (jsonData.ContainsKey("n"))
            {
                JsonData value = jsonData["n"];
                // Only a JSON string is accepted for "n". It is passed through
                // ProtocolHelper.DecodeBase64ToString, the counterpart of the call used when
                // encoding.
                if (value.IsString)
                {
                    nick_name = ProtocolHelper.DecodeBase64ToString((string) value);
                }
            }

            if (jsonData.ContainsKey("l"))
            {
                JsonData value = jsonData["l"];
                if (value.IsInt)
                {
                    player_level = (int) value;
                }
            }

            if (jsonData.ContainsKey("e"))
            {
                JsonData value = jsonData["e"];
                if (value.IsInt)
                {
                    player_exp = (int) value;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                JsonData value = jsonData["c"];
                if (value.IsInt)
                {
                    max_combat_value = (int) value;
                }
            }

            if (jsonData.ContainsKey("m"))
            {
                JsonData value = jsonData["m"];
                if (value.IsInt)
                {
                    max_sp_map_id = (int) value;
                }
            }

            if (jsonData.ContainsKey("r"))
            {
                JsonData value = jsonData["r"];
                if (value.IsInt)
                {
                    role_count = (int) value;
                }
            }

            if (jsonData.ContainsKey("v"))
            {
                JsonData value = jsonData["v"];
                if (value.IsInt)
                {
                    avatar_count = (int) value;
                }
            }

            if (jsonData.ContainsKey("p"))
            {
                JsonData value = jsonData["p"];
                if (value.IsInt)
                {
                    pet_count = (int) value;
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
        /// Every field is randomized. The nickname is generated with length argument
        /// nick_name_max_len, which is 64.
        /// </summary>
        public void RandFillSelf()
        {
            avatar_id = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
            nick_name = ProtocolHelper.GenerateRandStr(nick_name_max_len);
            player_level = ProtocolHelper.GetRandNumber();
            player_exp = ProtocolHelper.GetRandNumber();
            max_combat_value = ProtocolHelper.GetRandNumber();
            max_sp_map_id = ProtocolHelper.GetRandNumber();
            role_count = ProtocolHelper.GetRandNumber();
            avatar_count = ProtocolHelper.GetRandNumber();
            pet_count = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Unlike the constructor path, this can run on a used object. It returns the card to the
        /// same defaults, including an empty rather than null nickname.
        /// </summary>
        public void ResetMsg()
        {
            avatar_id = 0;
            user_id = 0;
            nick_name = "";
            player_level = 0;
            player_exp = 0;
            max_combat_value = 0;
            max_sp_map_id = 0;
            role_count = 0;
            avatar_count = 0;
            pet_count = 0;
        }

        /// <summary>
        /// Cuts an overlong nickname to its first 64 characters, counted as UTF-16 code units by
        /// Substring, and logs the overflow.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (nick_name != null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }
        }

        /// <summary>
        /// Declared after the methods that use it. Static field initialization does not depend on
        /// member order, so the methods always see 64.
        /// </summary>
        public static int nick_name_max_len = 64;
    }

    /// <summary>
    /// One pet with id, nickname, level, experience, one active skill and three passive skills. The
    /// keys are p, n, l, e, c, a, s and i.
    /// </summary>
    public class PetData
    {
        /// <summary>
        /// Nickname cap of 64 characters, used for random generation and for truncation.
        /// </summary>
        public static int pet_nick_max_len = 64;
        public int pet_id;
        public string pet_nick;
        public int pet_level;
        public int pet_exp;
        public int proactive_skill1;
        public int passive_skill1;
        public int passive_skill2;
        public int passive_skill3;

        public PetData()
        {
            pet_id = 0;
            pet_nick = "";
            pet_level = 0;
            pet_exp = 0;
            proactive_skill1 = 0;
            passive_skill1 = 0;
            passive_skill2 = 0;
            passive_skill3 = 0;
        }

        /// <summary>
        /// Follows PlayerDataCard's pattern. Ints are dropped at 0 and the nickname is dropped when
        /// null or empty, otherwise it is written through EncodeStringToBase64.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (pet_id != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(pet_id);
            }

            if (pet_nick != null && pet_nick.Length != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(ProtocolHelper.EncodeStringToBase64(pet_nick));
            }

            if (pet_level != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(pet_level);
            }

            if (pet_exp != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(pet_exp);
            }

            // proactive_skill1 goes under "c", and "a", "s" and "i" hold the three passive skills.
            // These letters must stay matched with the decode keys below.
            if (proactive_skill1 != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(proactive_skill1);
            }

            if (passive_skill1 != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(passive_skill1);
            }

            if (passive_skill2 != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(passive_skill2);
            }

            if (passive_skill3 != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(passive_skill3);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Each key is decoded only when its value has the expected type. The nickname must be a
        /// JSON string and everything else an int.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("p"))
            {
                JsonData value = jsonData["p"];
                if (value.IsInt)
                {
                    pet_id = (int) value;
                }
            }

            if (jsonData.ContainsKey("n"))
            {
                JsonData value = jsonData["n"];
                if (value.IsString)
                {
                    // Reverses the encoding applied in EncodeToJson via
                    // ProtocolHelper.DecodeBase64ToString.
                    pet_nick = ProtocolHelper.DecodeBase64ToString((string) value);
                }
            }

            if (jsonData.ContainsKey("l"))
            {
                JsonData value = jsonData["l"];
                if (value.IsInt)
                {
                    pet_level = (int) value;
                }
            }

            if (jsonData.ContainsKey("e"))
            {
                JsonData value = jsonData["e"];
                if (value.IsInt)
                {
                    pet_exp = (int) value;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                JsonData value = jsonData["c"];
                if (value.IsInt)
                {
                    proactive_skill1 = (int) value;
                }
            }

            if (jsonData.ContainsKey("a"))
            {
                JsonData value = jsonData["a"];
                if (value.IsInt)
                {
                    passive_skill1 = (int) value;
                }
            }

            if (jsonData.ContainsKey("s"))
            {
                JsonData value = jsonData["s"];
                if (value.IsInt)
                {
                    passive_skill2 = (int) value;
                }
            }

            if (jsonData.ContainsKey("i"))
            {
                JsonData value = jsonData["i"];
                if (value.IsInt)
                {
                    passive_skill3 = (int) value;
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
        /// The nickname is generated with length argument pet_nick_max_len. All numeric fields get
        /// random numbers.
        /// </summary>
        public void RandFillSelf()
        {
            pet_id = ProtocolHelper.GetRandNumber();
            pet_nick = ProtocolHelper.GenerateRandStr(pet_nick_max_len);
            pet_level = ProtocolHelper.GetRandNumber();
            pet_exp = ProtocolHelper.GetRandNumber();
            proactive_skill1 = ProtocolHelper.GetRandNumber();
            passive_skill1 = ProtocolHelper.GetRandNumber();
            passive_skill2 = ProtocolHelper.GetRandNumber();
            passive_skill3 = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            pet_id = 0;
            pet_nick = "";
            pet_level = 0;
            pet_exp = 0;
            proactive_skill1 = 0;
            passive_skill1 = 0;
            passive_skill2 = 0;
            passive_skill3 = 0;
        }

        /// <summary>
        /// Cuts an overlong nickname to its first 64 characters and logs the overflow. A null
        /// nickname is left alone.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (pet_nick != null && pet_nick.Length > pet_nick_max_len)
            {
                MyLogger.LogError(ToString() + ".pet_nick LengthOverFlow");
                pet_nick = pet_nick.Substring(0, pet_nick_max_len);
            }
        }
    }

    /// <summary>
    /// Collection of pets under key "p". An empty list writes {}.
    /// </summary>
    public class PetList
    {
        /// <summary>
        /// Cap of 100 pets, matching the literal 100 in VerifyFieldLength.
        /// </summary>
        public static int data_array_max_len = 100;
        public List<PetData> data_array;

        public PetList()
        {
            data_array = new List<PetData>();
        }

        /// <summary>
        /// Trims the list and every pet's nickname before writing. Each pet then writes itself as
        /// an array element with the shared writer.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (data_array.Count > 0)
            {
                writer.WritePropertyName("p");
                writer.WriteArrayStart();
                foreach (PetData item in data_array)
                {
                    item.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Builds a new PetData per element and appends it. A non-object element still becomes a
        /// default pet in the list.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("p"))
            {
                JsonData value = jsonData["p"];
                if (value.IsArray)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        var item = new PetData();
                        item.DecodeFromJson(value[i]);
                        data_array.Add(item);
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
        /// Appends 100 random pets, each with a 64-character nickname request.
        /// </summary>
        public void RandFillSelf()
        {
            for (int i = 0; i < data_array_max_len; i++)
            {
                var item = new PetData();
                item.RandFillSelf();
                data_array.Add(item);
            }
        }

        public void ResetMsg()
        {
            data_array.Clear();
        }

        /// <summary>
        /// Keeps pets 0 to 99, then bounds each survivor's nickname. For example, 103 pets gives
        /// RemoveRange(100, 3).
        /// </summary>
        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                data_array.RemoveRange(100, data_array.Count - 100);
            }

            foreach (PetData item in data_array)
            {
                item.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// Carries a single integer named public_bitset under key "p".
    /// </summary>
    public class PlayerExtendData
    {
        public int public_bitset;

        public PlayerExtendData()
        {
            public_bitset = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // When the bitset is 0 the object encodes as {}, and a receiver keeps its current
            // value instead of clearing it.
            if (public_bitset != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(public_bitset);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Accepts only an int token for "p". Any other type leaves public_bitset unchanged.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("p"))
            {
                JsonData value = jsonData["p"];
                if (value.IsInt)
                {
                    public_bitset = (int) value;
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
        /// The whole bitset becomes one random number.
        /// </summary>
        public void RandFillSelf()
        {
            public_bitset = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            public_bitset = 0;
        }

        /// <summary>
        /// Empty because there is nothing here to bound. It keeps the same method set as the other
        /// message types.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// One achievement's id, progress value and state. The state is sent as its integer value under
    /// "u".
    /// </summary>
    public class AchievementData
    {
        public int achievement_id;
        public int complete_value;
        public EAchievementState achievement_state;

        public AchievementData()
        {
            achievement_id = 0;
            complete_value = 0;
            // Invalid is the default and is the value that encoding treats as absent.
            achievement_state = EAchievementState.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (achievement_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(achievement_id);
            }

            if (complete_value != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(complete_value);
            }

            // The state is omitted only when it is Invalid. Every other state, including one whose
            // integer value is 0 if such a member exists, is written as (int).
            if (achievement_state != EAchievementState.Invalid)
            {
                writer.WritePropertyName("u");
                writer.Write((int) achievement_state);
            }

            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("i"))
            {
                JsonData value = jsonData["i"];
                if (value.IsInt)
                {
                    achievement_id = (int) value;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                JsonData value = jsonData["c"];
                if (value.IsInt)
                {
                    complete_value = (int) value;
                }
            }

            if (jsonData.ContainsKey("u"))
            {
                JsonData value = jsonData["u"];
                // Any int is accepted and cast to the enum, and C# does not range-check that cast.
                // An integer with no matching member is stored as is.
                if (value.IsInt)
                {
                    achievement_state = (EAchievementState) (int) value;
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
        /// Only the id and progress are randomized. achievement_state stays at its current value,
        /// so on a fresh object it remains Invalid and "u" does not appear in the encoded output.
        /// </summary>
        public void RandFillSelf()
        {
            achievement_id = ProtocolHelper.GetRandNumber();
            complete_value = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Sets the state back to Invalid, so a reset object encodes with no "u" key.
        /// </summary>
        public void ResetMsg()
        {
            achievement_id = 0;
            complete_value = 0;
            achievement_state = EAchievementState.Invalid;
        }

        /// <summary>
        /// Empty because there are no strings or lists to trim.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }
}
#endregion
