/*
 * Converts a set of game network messages between their public fields and compact JSON objects
 * through LitJson. Each type uses its own single-letter keys. Every type follows one pattern:
 * EncodeToJson first trims over-long strings and lists through VerifyFieldLength, then writes only
 * non-zero numbers and non-empty strings, while nested messages are always written as objects.
 * DecodeFromJson reads a key back only when its JSON type matches and leaves every other field as
 * it was. The string wrappers parse or produce whole JSON text. Container types forward encoding,
 * decoding, random filling, resetting and length checks to their children, so one call on the
 * outer object covers the whole tree.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// Flat save record for one map level: two length-limited strings and five integers, written
    /// under keys i, c, t, m, e, a and l. Its strings are written exactly as stored; no base64
    /// helper is applied here, unlike PlayerInfoCard and QueryPlayerInfoCard.
    /// </summary>
    public class MapArchiveRecord
    {
        // base64 encoded msg, max-len: 640
        public static int buff_layer_list_max_len = 640;

        // base64 encoded msg, max-len: 256
        public static int copy_item_list_max_len = 256;

        // user_id, var_type: u32, rand_range: [0, 4294967296)
        public int user_id;

        // ( i_map_id * 100 + i_map_type * 10 + idx), var_type: u32, rand_range: [0, 4294967296)
        public int map_level_id;

        // 关卡中的buff记录, max-len: 640
        public string buff_layer_list;

        // 已经获得的关卡奖励, max-len: 256
        public string copy_item_list;

        // 关卡怪物增强系数，万分比, var_type: u32, rand_range: [0, 4294967296)
        public int hp_factor;

        // 关卡Id, var_type: u32, rand_range: [0, 4294967296)
        public int level_part_id;

        // 当前关卡剩余时间, var_type: u32, rand_range: [0, 4294967296)
        public int copy_left_seconds;

        /// <summary>
        /// Sets every number to zero and every string to empty rather than null. ResetMsg restores
        /// the same state, and in it EncodeToJson writes an empty object {}.
        /// </summary>
        public MapArchiveRecord()
        {
            user_id = 0;
            map_level_id = 0;
            buff_layer_list = "";
            copy_item_list = "";
            hp_factor = 0;
            level_part_id = 0;
            copy_left_seconds = 0;
        }

        /// <summary>
        /// Writes this record as one JSON object into a writer the caller owns; nothing is
        /// returned. A field is emitted only when it differs from its default, so a record with
        /// only user_id = 7 and copy_left_seconds = 30 becomes {"i":7,"l":30}. A decoder that
        /// starts from defaults then recovers the same values.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Trimming happens before anything is written and changes this object's own fields. An
            // over-long buff_layer_list therefore stays shortened after the call, not just in the
            // output.
            VerifyFieldLength();

            writer.WriteObjectStart();
            // Zero is treated as absent, so a real value of 0 is never sent. The receiver still
            // ends up with 0 only because its own default is also 0.
            if (user_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(user_id);
            }

            if (map_level_id != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(map_level_id);
            }

            // Null and empty both skip the key. After a round trip, a null string comes back as
            // whatever the decoding object already held, which is empty for a freshly built
            // record.
            if (buff_layer_list != null && buff_layer_list.Length > 0)
            {
                writer.WritePropertyName("t");
                writer.Write(buff_layer_list);
            }

            if (copy_item_list != null && copy_item_list.Length > 0)
            {
                writer.WritePropertyName("m");
                writer.Write(copy_item_list);
            }

            // hp_factor follows the same rule, so a factor of 0 is not distinguishable on the wire
            // from one that was never set.
            if (hp_factor != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(hp_factor);
            }

            if (level_part_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(level_part_id);
            }

            if (copy_left_seconds != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(copy_left_seconds);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Fills fields from a parsed JSON object and returns false only when the input is not an
        /// object. Keys that are missing or carry the wrong JSON type are skipped without error and
        /// keep the current value. Decoding into a reused record can therefore mix old and new
        /// values unless ResetMsg is called first.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("i"))
                {
                    var jd_field = jsonData["i"];
                    // Only int-typed JSON values are taken. A quoted number such as "7" or a
                    // fractional value leaves user_id unchanged.
                    if (jd_field.IsInt)
                    {
                        user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("c"))
                {
                    var jd_field = jsonData["c"];
                    if (jd_field.IsInt)
                    {
                        map_level_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("t"))
                {
                    var jd_field = jsonData["t"];
                    // The string is stored exactly as received, with no length check. The 640
                    // limit is applied only when this record is encoded again.
                    if (jd_field.IsString)
                    {
                        buff_layer_list = (string) jd_field;
                    }
                }

                if (jsonData.ContainsKey("m"))
                {
                    var jd_field = jsonData["m"];
                    if (jd_field.IsString)
                    {
                        copy_item_list = (string) jd_field;
                    }
                }

                if (jsonData.ContainsKey("e"))
                {
                    var jd_field = jsonData["e"];
                    if (jd_field.IsInt)
                    {
                        hp_factor = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        level_part_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("l"))
                {
                    var jd_field = jsonData["l"];
                    if (jd_field.IsInt)
                    {
                        copy_left_seconds = (int) jd_field;
                    }
                }

                // True means only that the input was an object, not that any key matched. Input {}
                // succeeds and changes nothing.
                return true;
            }

            return false;
        }

        /// <summary>
        /// A new writer is made on each call, so the returned text holds just this one object.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Parsing and decoding are wrapped together. Malformed text makes JsonMapper.ToObject
        /// throw; the exception text goes to MyLogger.LogError and the method returns false instead
        /// of rethrowing. An exception raised inside DecodeFromJson is handled the same way.
        /// </summary>
        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Replaces every field with generated values and asks for strings of exactly 640 and 256
        /// characters, the maximum lengths VerifyFieldLength allows.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            map_level_id = ProtocolHelper.GetRandNumber();
            buff_layer_list = ProtocolHelper.GenerateRandStr(640);
            copy_item_list = ProtocolHelper.GenerateRandStr(256);
            hp_factor = ProtocolHelper.GetRandNumber();
            level_part_id = ProtocolHelper.GetRandNumber();
            copy_left_seconds = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Restores the constructor's defaults. This matters before reusing a record for
        /// DecodeFromJson, because that method leaves absent keys untouched.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;
            map_level_id = 0;
            buff_layer_list = "";
            copy_item_list = "";
            hp_factor = 0;
            level_part_id = 0;
            copy_left_seconds = 0;
        }

        /// <summary>
        /// Cuts each string down to its limit and logs the overflow; it never rejects or throws.
        /// The log text starts with ToString(), which without an override gives the type's full
        /// name. A 700-character buff_layer_list therefore logs
        /// NetIOLayer.MapArchiveRecord.buff_layer_list LengthOverFlow and keeps characters 0 to
        /// 639.
        /// </summary>
        public void VerifyFieldLength()
        {
            // A string of exactly 640 characters passes unchanged; only longer ones are cut, and
            // null is skipped.
            if (buff_layer_list != null && buff_layer_list.Length > buff_layer_list_max_len)
            {
                MyLogger.LogError(ToString() + ".buff_layer_list LengthOverFlow");
                buff_layer_list = buff_layer_list.Substring(0, buff_layer_list_max_len);
            }

            // Same rule for copy_item_list with limit 256: a 300-character value keeps its first
            // 256 characters.
            if (copy_item_list != null && copy_item_list.Length > copy_item_list_max_len)
            {
                MyLogger.LogError(ToString() + ".copy_item_list LengthOverFlow");
                copy_item_list = copy_item_list.Substring(0, copy_item_list_max_len);
            }

        }

    }

    /// <summary>
    /// Envelope that carries one MapArchiveRecord under key i. Key letters belong to each type, so
    /// i here means the nested record, while inside that record i means user_id.
    /// </summary>
    public class SaveMapArchiveRecord
    {
        // 存档数据
        public MapArchiveRecord data;

        /// <summary>
        /// data is created here and every method below dereferences it, so it must not be replaced
        /// with null.
        /// </summary>
        public SaveMapArchiveRecord()
        {
            data = new MapArchiveRecord();

        }

        /// <summary>
        /// Unlike scalar fields, the nested record is always written, even when it holds only
        /// defaults; in that case the output is {"i":{}}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Runs the nested check first. data.EncodeToJson then calls its own VerifyFieldLength
            // again, which finds nothing left to trim.
            VerifyFieldLength();

            writer.WriteObjectStart();
            writer.WritePropertyName("i");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Decodes into the existing data instance rather than a new one and ignores the nested
        /// return value. A non-object under i still returns true here, with data unchanged.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("i"))
                {
                    var jd_field = jsonData["i"];
                    data.DecodeFromJson(jd_field);
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Same wrapper as on MapArchiveRecord: parse or decode failures are logged and reported as
        /// false.
        /// </summary>
        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Forwards to the nested record, since this type has no fields of its own to fill.
        /// </summary>
        public void RandFillSelf()
        {
            data.RandFillSelf();

        }

        /// <summary>
        /// Resets the nested record in place; the data reference itself is kept.
        /// </summary>
        public void ResetMsg()
        {
            data.ResetMsg();
        }

        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();

        }

    }

    /// <summary>
    /// Names one player's map level using the same i and c keys that MapArchiveRecord uses for
    /// user_id and map_level_id, and carries nothing else.
    /// </summary>
    public class DisableMapArchiveRecord
    {
        // 用户Id
        public int user_id;

        // (i_map_id * 100 + i_map_type * 10 + idx), var_type: u32, rand_range: [0, 4294967296)
        public int map_level_id;

        public DisableMapArchiveRecord()
        {
            user_id = 0;
            map_level_id = 0;
        }

        /// <summary>
        /// With both fields zero the output is {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(user_id);
            }

            if (map_level_id != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(map_level_id);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// As in MapArchiveRecord, a missing or wrong-typed key leaves the field as it was, and
        /// only a non-object input returns false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("i"))
                {
                    var jd_field = jsonData["i"];
                    if (jd_field.IsInt)
                    {
                        user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("c"))
                {
                    var jd_field = jsonData["c"];
                    if (jd_field.IsInt)
                    {
                        map_level_id = (int) jd_field;
                    }
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Logs and returns false on malformed text instead of throwing.
        /// </summary>
        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Fills both ids with generated numbers; there is nothing to cap.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            map_level_id = ProtocolHelper.GetRandNumber();

        }

        public void ResetMsg()
        {
            user_id = 0;
            map_level_id = 0;
        }

        /// <summary>
        /// Has nothing to check because this type holds no strings or lists; EncodeToJson still
        /// calls it as its first step.
        /// </summary>
        public void VerifyFieldLength()
        {

        }

    }

    /// <summary>
    /// Public summary of a player: avatar, user id, nickname, level and top combat value, under
    /// keys a, u, n, l and c. The nickname passes through ProtocolHelper's base64 helpers on the
    /// way out and on the way back. QueryPlayerInfoCard and FriendApplyRecord nest this type.
    /// </summary>
    public class PlayerInfoCard
    {
        // base64编码字符串，最大长度为64
        public static int nick_name_max_len = 64;

        // 头像ID, var_type: u32, rand_range: [0, 4294967296)
        public int avatar_id;

        // userId, var_type: u32, rand_range: [0, 4294967296)
        public int user_id;

        // 昵称, base64编码后传输
        public string nick_name;

        // 玩家等级, var_type: u32, rand_range: [0, 4294967296)
        public int player_level;

        // 最大战力, var_type: u32, rand_range: [0, 4294967296)
        public int max_combat_value;

        /// <summary>
        /// All numbers start at zero and the nickname starts empty, which encodes as {}.
        /// </summary>
        public PlayerInfoCard()
        {
            avatar_id = 0;
            user_id = 0;
            nick_name = "";
            player_level = 0;
            max_combat_value = 0;
        }

        /// <summary>
        /// The length check runs on the raw nickname before conversion. The 64-character limit
        /// therefore applies to the unencoded text, and the written value is whatever
        /// EncodeStringToBase64 returns for it.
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

            // A null or empty nickname writes no n key and skips the conversion entirely.
            if (nick_name != null && nick_name.Length > 0)
            {
                writer.WritePropertyName("n");
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }

            if (player_level != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(player_level);
            }

            if (max_combat_value != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(max_combat_value);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Same decode rules as the other types: missing or wrong-typed keys are skipped, and only
        /// a non-object returns false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        avatar_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("u"))
                {
                    var jd_field = jsonData["u"];
                    if (jd_field.IsInt)
                    {
                        user_id = (int) jd_field;
                    }
                }

                // The field keeps the text returned by DecodeBase64ToString, the same raw form
                // EncodeToJson starts from. No length check is made here.
                if (jsonData.ContainsKey("n"))
                {
                    var jd_field = jsonData["n"];
                    if (jd_field.IsString)
                    {
                        nick_name = ProtocolHelper.DecodeBase64ToString((string) jd_field);
                    }
                }

                if (jsonData.ContainsKey("l"))
                {
                    var jd_field = jsonData["l"];
                    if (jd_field.IsInt)
                    {
                        player_level = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("c"))
                {
                    var jd_field = jsonData["c"];
                    if (jd_field.IsInt)
                    {
                        max_combat_value = (int) jd_field;
                    }
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Requests a 64-character nickname, exactly nick_name_max_len, so VerifyFieldLength leaves
        /// it untouched.
        /// </summary>
        public void RandFillSelf()
        {
            avatar_id = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
            nick_name = ProtocolHelper.GenerateRandStr(64);
            player_level = ProtocolHelper.GetRandNumber();
            max_combat_value = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Back to constructor defaults; needed before decoding into a reused card.
        /// </summary>
        public void ResetMsg()
        {
            avatar_id = 0;
            user_id = 0;
            nick_name = "";
            player_level = 0;
            max_combat_value = 0;
        }

        /// <summary>
        /// An 80-character nickname keeps its first 64 characters and logs
        /// NetIOLayer.PlayerInfoCard.nick_name LengthOverFlow.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (nick_name != null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }

        }

    }

    /// <summary>
    /// Lookup message carrying routing numbers, a query string and the PlayerInfoCard answer nested
    /// under s. Query fields and answer travel in one object, and result is written as {} when it
    /// holds only defaults.
    /// </summary>
    public class QueryPlayerInfoCard
    {
        // base64编码字符串，最大长度为64
        public static int query_string_max_len = 64;

        // 来自那个gate, var_type: u32, rand_range: [0, 4294967296)
        public int gate_id;

        // 发起请求的玩家UserID, var_type: u32, rand_range: [0, 4294967296)
        public int user_id;

        // client session id, var_type: u32, rand_range: [0, 4294967296)
        public int client_session_id;

        // base64编码字符串，最大长度为64
        public string query_string;

        // 请求的返回值
        public PlayerInfoCard result;

        /// <summary>
        /// result is created here and is dereferenced by every method below, so it must stay
        /// non-null.
        /// </summary>
        public QueryPlayerInfoCard()
        {
            gate_id = 0;
            user_id = 0;
            client_session_id = 0;
            query_string = "";
            result = new PlayerInfoCard();
        }

        /// <summary>
        /// Here key a is user_id, r is client_session_id, p is the base64 form of query_string and
        /// s is the nested card. These letters are separate from the ones PlayerInfoCard uses
        /// inside s.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (gate_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(gate_id);
            }

            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

            if (client_session_id != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(client_session_id);
            }

            // As with the nickname, the 64-character limit is checked on the raw query_string
            // before it is converted.
            if (query_string != null && query_string.Length > 0)
            {
                writer.WritePropertyName("p");
                writer.Write(ProtocolHelper.EncodeStringToBase64(query_string));
            }

            // The card is always written, so even a bare query carries s with at least {}.
            writer.WritePropertyName("s");
            result.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("g"))
                {
                    var jd_field = jsonData["g"];
                    if (jd_field.IsInt)
                    {
                        gate_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("r"))
                {
                    var jd_field = jsonData["r"];
                    if (jd_field.IsInt)
                    {
                        client_session_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("p"))
                {
                    var jd_field = jsonData["p"];
                    if (jd_field.IsString)
                    {
                        query_string = ProtocolHelper.DecodeBase64ToString((string) jd_field);
                    }
                }

                // The nested decode writes into the existing result and its return value is
                // ignored. A non-object under s leaves the previous result in place while this
                // method still returns true.
                if (jsonData.ContainsKey("s"))
                {
                    var jd_field = jsonData["s"];
                    result.DecodeFromJson(jd_field);
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Also fills the nested card, so the whole tree is populated in one call.
        /// </summary>
        public void RandFillSelf()
        {
            gate_id = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
            client_session_id = ProtocolHelper.GetRandNumber();
            query_string = ProtocolHelper.GenerateRandStr(64);
            result.RandFillSelf();
        }

        /// <summary>
        /// Clears the nested card in place rather than replacing it.
        /// </summary>
        public void ResetMsg()
        {
            gate_id = 0;
            user_id = 0;
            client_session_id = 0;
            query_string = "";
            result.ResetMsg();
        }

        /// <summary>
        /// Checks its own string, then the card's nickname; either may be truncated, and each
        /// overflow is logged separately.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (query_string != null && query_string.Length > query_string_max_len)
            {
                MyLogger.LogError(ToString() + ".query_string LengthOverFlow");
                query_string = query_string.Substring(0, query_string_max_len);
            }

            result.VerifyFieldLength();
        }

    }

    /// <summary>
    /// Uses the same routing fields and key letters as QueryPlayerInfoCard. The target here is a
    /// numeric taget_user_id under p instead of a string, and the reply is a PlayerDataCard under
    /// s, reached through the same five calls the other nested types offer.
    /// </summary>
    public class QueryPlayerDataCard
    {
        // 来自那个gate, var_type: u32, rand_range: [0, 4294967296)
        public int gate_id;

        // 发起请求的玩家UserID, var_type: u32, rand_range: [0, 4294967296)
        public int user_id;

        // client session id, var_type: u32, rand_range: [0, 4294967296)
        public int client_session_id;

        // 请求用户的UserID
        public int taget_user_id;

        // 请求的返回值
        public PlayerDataCard result;

        /// <summary>
        /// result is built here and every method below calls into it, so it must not be null.
        /// </summary>
        public QueryPlayerDataCard()
        {
            gate_id = 0;
            user_id = 0;
            client_session_id = 0;
            taget_user_id = 0;
            result = new PlayerDataCard();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (gate_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(gate_id);
            }

            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }

            if (client_session_id != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(client_session_id);
            }

            // p holds a number here, whereas in QueryPlayerInfoCard p holds a base64 string.
            // Sender and receiver must agree on which of the two messages is in use.
            if (taget_user_id != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(taget_user_id);
            }

            writer.WritePropertyName("s");
            result.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("g"))
                {
                    var jd_field = jsonData["g"];
                    if (jd_field.IsInt)
                    {
                        gate_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("r"))
                {
                    var jd_field = jsonData["r"];
                    if (jd_field.IsInt)
                    {
                        client_session_id = (int) jd_field;
                    }
                }

                // Read with an IsInt check, so a string under p, as QueryPlayerInfoCard would
                // send, is skipped rather than misread.
                if (jsonData.ContainsKey("p"))
                {
                    var jd_field = jsonData["p"];
                    if (jd_field.IsInt)
                    {
                        taget_user_id = (int) jd_field;
                    }
                }

                // Decodes into the existing reply object and ignores its return value, as the
                // other nested fields do.
                if (jsonData.ContainsKey("s"))
                {
                    var jd_field = jsonData["s"];
                    result.DecodeFromJson(jd_field);
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Fills the routing numbers and then the nested reply.
        /// </summary>
        public void RandFillSelf()
        {
            gate_id = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
            client_session_id = ProtocolHelper.GetRandNumber();
            taget_user_id = ProtocolHelper.GetRandNumber();
            result.RandFillSelf();
        }

        public void ResetMsg()
        {
            gate_id = 0;
            user_id = 0;
            client_session_id = 0;
            taget_user_id = 0;
            result.ResetMsg();
        }

        /// <summary>
        /// This type has no limited fields of its own, so only the nested reply is checked.
        /// </summary>
        public void VerifyFieldLength()
        {
            result.VerifyFieldLength();

        }

    }

    /// <summary>
    /// One friend request: the time it was made and the applicant's PlayerInfoCard nested under s.
    /// </summary>
    public class FriendApplyRecord
    {
        // 发起时间戳, var_type: u32, rand_range: [0, 4294967296)
        public int apply_time;

        // 申请人详细信息
        public PlayerInfoCard player_info;

        /// <summary>
        /// player_info is created here and is always dereferenced below, so it must stay non-null.
        /// </summary>
        public FriendApplyRecord()
        {
            apply_time = 0;
            player_info = new PlayerInfoCard();

        }

        /// <summary>
        /// An apply_time of 0 omits key a, but s is always present, so a default record encodes as
        /// {"s":{}}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (apply_time != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(apply_time);
            }

            writer.WritePropertyName("s");
            player_info.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Decodes the card in place and ignores its result; returns false only when this level is
        /// not an object.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        apply_time = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("s"))
                {
                    var jd_field = jsonData["s"];
                    player_info.DecodeFromJson(jd_field);
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Fills the timestamp and the nested card together.
        /// </summary>
        public void RandFillSelf()
        {
            apply_time = ProtocolHelper.GetRandNumber();
            player_info.RandFillSelf();

        }

        public void ResetMsg()
        {
            apply_time = 0;
            player_info.ResetMsg();
        }

        /// <summary>
        /// Only the applicant's nickname can be over-long, so this defers to the card.
        /// </summary>
        public void VerifyFieldLength()
        {
            player_info.VerifyFieldLength();

        }

    }

    /// <summary>
    /// Holds friend requests written as a JSON array under s. The five-entry cap is applied on
    /// encode by cutting the list, not on decode, so a decoded list may hold more entries than
    /// encoding would keep.
    /// </summary>
    public class FriendApplyList
    {
        // 申请记录的最大长度
        public static int data_array_max_len = 5;

        /// <summary>
        /// Created empty in the constructor; no method in this class sets it to null.
        /// </summary>
        public List<FriendApplyRecord> data_array; // max-len: 5

        public FriendApplyList()
        {
            data_array = new List<FriendApplyRecord>();

        }

        /// <summary>
        /// Encoding trims this list in place to five entries and trims each kept applicant's
        /// nickname before any output.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            // An empty list writes no s key at all, giving {} rather than an empty array.
            if (data_array.Count > 0)
            {
                // begin compose array
                writer.WritePropertyName("s");
                writer.WriteArrayStart();

                // Each entry writes its own object straight into the open array, so the output
                // order is the list order.
                foreach (var field in data_array)
                {
                    field.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// New entries are appended to data_array without clearing it first, so decoding the same
        /// text twice into one object doubles the list. Call ResetMsg before reusing an instance.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("s"))
                {
                    var jd_field = jsonData["s"];
                    // If s is not an array, nothing is added and the method still returns true.
                    if (jd_field.IsArray)
                    {
                        for (int i = 0; i < jd_field.Count; i++)
                        {
                            var field = new FriendApplyRecord();
                            // Each element is decoded into a fresh record. An element that is not
                            // an object leaves that record at its defaults, but the record is
                            // still added.
                            field.DecodeFromJson(jd_field[i]);
                            data_array.Add(field);
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Parse failures are logged and give false; entries appended before a failure stay in the
        /// list.
        /// </summary>
        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Appends five generated records on top of any already present, so the list can exceed
        /// five until the next VerifyFieldLength.
        /// </summary>
        public void RandFillSelf()
        {
            for (int i = 0; i < 5; i++)
            {
                var field = new FriendApplyRecord();
                field.RandFillSelf();
                data_array.Add(field);
            }
        }

        /// <summary>
        /// Clearing the list is the whole reset; this type has no other fields.
        /// </summary>
        public void ResetMsg()
        {
            data_array.Clear();
        }

        public void VerifyFieldLength()
        {
            // Example: with 8 entries, RemoveRange(5, 3) removes indices 5 to 7 and keeps the
            // first five in order.
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // The index and count use the literal 5, which equals data_array_max_len, so the
                // two must change together.
                data_array.RemoveRange(5, data_array.Count - (5));
            }

            // Only entries that survive the cut are checked, so nicknames are trimmed just for
            // kept records.
            foreach (var field in data_array)
            {
                field.VerifyFieldLength();
            }
        }

    }

    /// <summary>
    /// Carries one FriendApplyRecord for storage, with gate_id, friend_user_id and master_agent_id
    /// under a, m and s and the record itself under i.
    /// </summary>
    public class SaveFriendApplyRecord
    {
        // 网关Id, var_type: u32, rand_range: [0, 4294967296)
        public int gate_id;

        // 好友Id, var_type: u32, rand_range: [0, 4294967296)
        public int friend_user_id;

        // var_type: u32, rand_range: [0, 4294967296)
        public int master_agent_id;

        // 申请战友的记录
        public FriendApplyRecord apply_record;

        /// <summary>
        /// apply_record is created here and is dereferenced by every method below.
        /// </summary>
        public SaveFriendApplyRecord()
        {
            gate_id = 0;
            friend_user_id = 0;
            master_agent_id = 0;
            apply_record = new FriendApplyRecord();

        }

        /// <summary>
        /// s is a plain number here, while inside the nested FriendApplyRecord s is the applicant
        /// card; each level reads only its own keys.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (gate_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(gate_id);
            }

            if (friend_user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(friend_user_id);
            }

            if (master_agent_id != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(master_agent_id);
            }

            // The record is always written, even when it holds only defaults.
            writer.WritePropertyName("i");
            apply_record.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        gate_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("m"))
                {
                    var jd_field = jsonData["m"];
                    if (jd_field.IsInt)
                    {
                        friend_user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("s"))
                {
                    var jd_field = jsonData["s"];
                    if (jd_field.IsInt)
                    {
                        master_agent_id = (int) jd_field;
                    }
                }

                // The nested decode fills the existing apply_record and its own result is ignored.
                if (jsonData.ContainsKey("i"))
                {
                    var jd_field = jsonData["i"];
                    apply_record.DecodeFromJson(jd_field);
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Fills the three numbers and the nested record, including its applicant card.
        /// </summary>
        public void RandFillSelf()
        {
            gate_id = ProtocolHelper.GetRandNumber();
            friend_user_id = ProtocolHelper.GetRandNumber();
            master_agent_id = ProtocolHelper.GetRandNumber();
            apply_record.RandFillSelf();

        }

        public void ResetMsg()
        {
            gate_id = 0;
            friend_user_id = 0;
            master_agent_id = 0;
            apply_record.ResetMsg();
        }

        /// <summary>
        /// This type's own fields are numbers, so only the nested record's nickname can need
        /// trimming.
        /// </summary>
        public void VerifyFieldLength()
        {
            apply_record.VerifyFieldLength();

        }

    }

    /// <summary>
    /// Command with a gate, a master user, one applicant id and a list of applicant ids, plus
    /// close_flag under i. The list holds plain integers and is written as a JSON array of numbers
    /// under s.
    /// </summary>
    public class CloseFriendApplyCmd
    {
        // 申请战友列表的最大长度
        public static int apply_user_id_list_max_len = 10;

        // 关闭战友的gateId, var_type: u32, rand_range: [0, 4294967296)
        public int gate_id;

        // 房主的UserID, var_type: u32, rand_range: [0, 4294967296)
        public int master_user_id;

        // 邀请战友的UserID, var_type: u32, rand_range: [0, 4294967296)
        public int apply_user_id;

        // 邀请战友的UserID数组, var_type: u32, 列表长度最大: 10, rand_range: [0, 4294967296)
        public List<int> apply_user_id_list;

        // var_type: u32, rand_range: [0, 4294967296)
        public int close_flag;

        /// <summary>
        /// The id list starts empty and is never set to null by this class.
        /// </summary>
        public CloseFriendApplyCmd()
        {
            gate_id = 0;
            master_user_id = 0;
            apply_user_id = 0;
            apply_user_id_list = new List<int>();
            close_flag = 0;
        }

        /// <summary>
        /// Trims the id list to ten entries in place before writing any keys.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (gate_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(gate_id);
            }

            if (master_user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(master_user_id);
            }

            if (apply_user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(apply_user_id);
            }

            // An empty id list writes no s key.
            if (apply_user_id_list.Count > 0)
            {
                // begin compose array
                writer.WritePropertyName("s");
                writer.WriteArrayStart();

                // Each id is written as a bare number in list order, including zeros, because the
                // zero-skipping rule applies only to the scalar fields.
                foreach (var field in apply_user_id_list)
                {
                    writer.Write(field);
                }

                writer.WriteArrayEnd();
            }

            if (close_flag != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(close_flag);
            }

            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("g"))
                {
                    var jd_field = jsonData["g"];
                    if (jd_field.IsInt)
                    {
                        gate_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        master_user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("m"))
                {
                    var jd_field = jsonData["m"];
                    if (jd_field.IsInt)
                    {
                        apply_user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("s"))
                {
                    var jd_field = jsonData["s"];
                    if (jd_field.IsArray)
                    {
                        // Unlike the scalar keys, array elements are cast with no IsInt check. An
                        // element that is not an int makes the cast throw; DecodeFromJson does not
                        // catch it, but DecodeFromString logs it and returns false. Fields and
                        // elements decoded before the failure are kept.
                        for (int i = 0; i < jd_field.Count; i++)
                        {
                            var field = (int) jd_field[i];
                            // Ids are appended to the existing contents, so decode into a cleared
                            // command to avoid mixing lists.
                            apply_user_id_list.Add(field);
                        }
                    }
                }

                if (jsonData.ContainsKey("i"))
                {
                    var jd_field = jsonData["i"];
                    if (jd_field.IsInt)
                    {
                        close_flag = (int) jd_field;
                    }
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public void RandFillSelf()
        {
            gate_id = ProtocolHelper.GetRandNumber();
            master_user_id = ProtocolHelper.GetRandNumber();
            apply_user_id = ProtocolHelper.GetRandNumber();
            // Adds ten ids, exactly apply_user_id_list_max_len, on top of any already present.
            for (int i = 0; i < 10; i++)
            {
                var field = ProtocolHelper.GetRandNumber();
                apply_user_id_list.Add(field);
            }

            close_flag = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Clears the list in place and zeroes the scalars.
        /// </summary>
        public void ResetMsg()
        {
            gate_id = 0;
            master_user_id = 0;
            apply_user_id = 0;
            apply_user_id_list.Clear();
            close_flag = 0;
        }

        public void VerifyFieldLength()
        {
            // Example: with 13 ids, RemoveRange(10, 3) drops the last three and keeps the first
            // ten.
            if (apply_user_id_list.Count > apply_user_id_list_max_len)
            {
                MyLogger.LogError(ToString() + ".apply_user_id_list LengthOverFlow");
                // The literal 10 equals apply_user_id_list_max_len; the two must stay in step.
                apply_user_id_list.RemoveRange(10, apply_user_id_list.Count - (10));
            }


        }

    }

    /// <summary>
    /// Pairs a master user id with a friend id under keys a and m; default values encode as {}.
    /// </summary>
    public class InsertFriendUserIdCmd
    {
        // 房主的UserID, var_type: u32, rand_range: [0, 4294967296)
        public int master_user_id;

        // 战友的UserID, var_type: u32, rand_range: [0, 4294967296)
        public int friend_user_id;

        public InsertFriendUserIdCmd()
        {
            master_user_id = 0;
            friend_user_id = 0;
        }

        /// <summary>
        /// Either id that is zero is left out of the output.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (master_user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(master_user_id);
            }

            if (friend_user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(friend_user_id);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Missing or non-int keys keep the current values; only a non-object returns false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        master_user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("m"))
                {
                    var jd_field = jsonData["m"];
                    if (jd_field.IsInt)
                    {
                        friend_user_id = (int) jd_field;
                    }
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public void RandFillSelf()
        {
            master_user_id = ProtocolHelper.GetRandNumber();
            friend_user_id = ProtocolHelper.GetRandNumber();

        }

        public void ResetMsg()
        {
            master_user_id = 0;
            friend_user_id = 0;
        }

        /// <summary>
        /// Has nothing to trim, since both fields are numbers.
        /// </summary>
        public void VerifyFieldLength()
        {

        }

    }

    /// <summary>
    /// Has the same two fields and keys as InsertFriendUserIdCmd, so the JSON text alone does not
    /// show which command it is. The receiver must already know the message type.
    /// </summary>
    public class DeleteFriendUserIdCmd
    {
        // 房主的UserID, var_type: u32, rand_range: [0, 4294967296)
        public int master_user_id;

        // 战友的UserID, var_type: u32, rand_range: [0, 4294967296)
        public int friend_user_id;

        public DeleteFriendUserIdCmd()
        {
            master_user_id = 0;
            friend_user_id = 0;
        }

        /// <summary>
        /// Writes the same shape as InsertFriendUserIdCmd: a for the master, m for the friend,
        /// zeros omitted.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();

            writer.WriteObjectStart();
            if (master_user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(master_user_id);
            }

            if (friend_user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(friend_user_id);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Follows the shared decode rules: absent or wrong-typed keys are skipped.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (jsonData.IsObject)
            {
                if (jsonData.ContainsKey("a"))
                {
                    var jd_field = jsonData["a"];
                    if (jd_field.IsInt)
                    {
                        master_user_id = (int) jd_field;
                    }
                }

                if (jsonData.ContainsKey("m"))
                {
                    var jd_field = jsonData["m"];
                    if (jd_field.IsInt)
                    {
                        friend_user_id = (int) jd_field;
                    }
                }

                return true;
            }

            return false;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(String msg)
        {
            try
            {
                var jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }

        public void RandFillSelf()
        {
            master_user_id = ProtocolHelper.GetRandNumber();
            friend_user_id = ProtocolHelper.GetRandNumber();

        }

        public void ResetMsg()
        {
            master_user_id = 0;
            friend_user_id = 0;
        }

        /// <summary>
        /// Empty for the same reason as in InsertFriendUserIdCmd: there are no strings or lists to
        /// cap.
        /// </summary>
        public void VerifyFieldLength()
        {

        }

    }

}
