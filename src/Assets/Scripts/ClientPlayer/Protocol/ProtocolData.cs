/*
 * Defines message types that carry a few integer, enum, nested or list fields and turn them into
 * compact JSON and back through LitJson. Every type follows one pattern. EncodeToString makes a
 * JsonWriter and calls EncodeToJson, which first calls VerifyFieldLength to cap lists, then writes
 * an object with single-letter keys; it leaves out integers equal to zero, an enum equal to
 * Invalid and empty lists. DecodeFromString parses text with JsonMapper and passes the tree to
 * DecodeFromJson, which reads only keys that are present and hold the expected JSON kind. ResetMsg
 * returns an instance to its constructed state, and RandFillSelf fills it with values from
 * ProtocolHelper.GetRandNumber.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Scripting;

namespace NetIOLayer
{
    /// <summary>
    /// Holds two actor ids and a list of ItemUnit entries, written under keys "a", "o" and "v".
    /// </summary>
    public class PVPGroundItemSummary
    {
        /// <summary>
        /// Cap on drop_summary that VerifyFieldLength checks before each encode. It is static, so
        /// one value applies to every instance.
        /// </summary>
        public static int drop_summary_max_len = 20;
        public int drop_actor_id;
        public int owner_actor_id;
        /// <summary>
        /// The constructor creates it empty and the class never replaces it. Decoding and
        /// RandFillSelf both append to whatever it already holds.
        /// </summary>
        public List<ItemUnit> drop_summary;
        public PVPGroundItemSummary()
        {
            drop_actor_id = 0;
            owner_actor_id = 0;
            drop_summary = new List<ItemUnit>();
        }
        /// <summary>
        /// Writes one JSON object into the caller's writer. VerifyFieldLength runs first, so
        /// encoding can shorten drop_summary in place. Zero ids are left out: ids 7 and 0 with no
        /// items encode as {"a":7}, and a receiver decoding into a fresh instance reads the missing
        /// "o" back as 0.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Every branch between this start and the matching WriteObjectEnd only adds
            // properties. The output is therefore a valid object even when every field is omitted,
            // in which case it is {}.
            if (drop_actor_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(drop_actor_id);
            }
            if (owner_actor_id != 0)
            {
                writer.WritePropertyName("o");
                writer.Write(owner_actor_id);
            }
            // An empty list writes no "v" key at all rather than an empty array.
            if(drop_summary.Count > 0)
            {
                writer.WritePropertyName("v");
                writer.WriteArrayStart();
                foreach(ItemUnit item in drop_summary)
                {
                    // Each ItemUnit writes its own object as the next element of the open array.
                    item.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// Returns false only when the input is not a JSON object. A missing key, or a key whose
        /// value is not an integer, leaves the current field untouched. Decoding into a reused
        /// instance therefore keeps old values unless ResetMsg was called first.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData drop_actor_idData = jsonData["a"];
                // A value of any other JSON kind, such as a string or a double, is skipped without
                // an error and the method still returns true.
                if (drop_actor_idData.IsInt)
                {
                    drop_actor_id = (int)drop_actor_idData;
                }
            }
            if (jsonData.ContainsKey("o"))
            {
                JsonData owner_actor_idData = jsonData["o"];
                if (owner_actor_idData.IsInt)
                {
                    owner_actor_id = (int)owner_actor_idData;
                }
            }
            if (jsonData.ContainsKey("v"))
            {
                JsonData drop_summaryData = jsonData["v"];
                // Items are appended to what the list already holds. No length limit is applied
                // here; the cap is enforced only when the message is next encoded.
                if(drop_summaryData.IsArray)
                {
                    for(int idx = 0; idx < drop_summaryData.Count; ++idx)
                    {
                        ItemUnit item_ins = new ItemUnit();
                        // The return value is ignored. An array element that ItemUnit cannot
                        // decode still adds an instance, in whatever state its decode left it.
                        item_ins.DecodeFromJson(drop_summaryData[idx]);
                        drop_summary.Add(item_ins);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Wraps EncodeToJson with a new writer and returns the accumulated JSON text. Nothing
        /// carries over between calls.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }
        /// <summary>
        /// Any exception from parsing or decoding is logged and turned into false. On success it
        /// returns DecodeFromJson's result, so text that parses to an array or a number also gives
        /// false.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                // Malformed text makes ToObject throw, and the catch below turns that into a
                // logged error.
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Appends 20 random ItemUnit entries to the current list. On a new or reset instance this
        /// fills drop_summary exactly to the default cap of 20, so a following encode drops
        /// nothing.
        /// </summary>
        public void RandFillSelf()
        {
            drop_actor_id = ProtocolHelper.GetRandNumber();
            owner_actor_id = ProtocolHelper.GetRandNumber();
            for(int idx = 0; idx < 20; ++idx)
            {
                ItemUnit item_ins = new ItemUnit();
                item_ins.RandFillSelf();
                drop_summary.Add(item_ins);
            }
        }
        /// <summary>
        /// Restores constructor state. The list is cleared rather than replaced, so any other
        /// holder of a reference to drop_summary sees it empty too.
        /// </summary>
        public void ResetMsg()
        {
            drop_actor_id = 0;
            owner_actor_id = 0;
            drop_summary.Clear();
        }
        /// <summary>
        /// When drop_summary exceeds drop_summary_max_len, logs an error and keeps only the first
        /// 20 entries. It then has every remaining ItemUnit check its own fields. For 23 entries,
        /// RemoveRange(20, 3) removes the last three.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(drop_summary.Count > drop_summary_max_len)
            {
                // ToString is not overridden in this class, so the message starts with the full
                // type name, NetIOLayer.PVPGroundItemSummary.
                MyLogger.LogError(ToString() + ".drop_summary LengthOverFlow");
                drop_summary.RemoveRange(20, drop_summary.Count - 20);
            }
            foreach(ItemUnit item_it in drop_summary)
            {
                item_it.VerifyFieldLength();
            }
        }
    }
    /// <summary>
    /// Pairs an actor id with a nested Position object, under keys "a" and "p".
    /// </summary>
    public class ActorPositionMsg
    {
        public int actor_id;
        public Position position;
        public ActorPositionMsg()
        {
            actor_id = 0;
            position = new Position();
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (actor_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(actor_id);
            }
            // Unlike the id, the position is always written, even when it holds default values.
            // Every encoded message therefore contains "p".
            writer.WritePropertyName("p");
            position.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData actor_idData = jsonData["a"];
                if (actor_idData.IsInt)
                {
                    actor_id = (int)actor_idData;
                }
            }
            // Decodes into the existing Position instance rather than a new one, so any field
            // Position does not find keeps its earlier value. The nested return value is not
            // checked.
            if (jsonData.ContainsKey("p"))
            {
                JsonData positionData = jsonData["p"];
                position.DecodeFromJson(positionData);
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Randomizes the id and lets Position fill its own nested values.
        /// </summary>
        public void RandFillSelf()
        {
            actor_id = ProtocolHelper.GetRandNumber();
            position.RandFillSelf();
        }
        /// <summary>
        /// Resets the nested Position in place instead of creating a new one.
        /// </summary>
        public void ResetMsg()
        {
            actor_id = 0;
            position.ResetMsg();
        }
        /// <summary>
        /// Only the nested Position can need checking, because this type has no lists of its own.
        /// </summary>
        public void VerifyFieldLength()
        {
            position.VerifyFieldLength();
        }
    }
    /// <summary>
    /// Wraps a list of ActorPositionMsg under the single key "a". An empty list encodes as {}.
    /// </summary>
    public class ActorPositionList
    {
        /// <summary>
        /// Cap on data_array, checked by VerifyFieldLength each time the list is encoded.
        /// </summary>
        public static int data_array_max_len = 20;
        public List<ActorPositionMsg> data_array;
        public ActorPositionList()
        {
            data_array = new List<ActorPositionMsg>();
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if(data_array.Count > 0)
            {
                writer.WritePropertyName("a");
                writer.WriteArrayStart();
                foreach(ActorPositionMsg item in data_array)
                {
                    // Each element writes its own object, including its always-present "p"
                    // position.
                    item.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// Each array element becomes a new ActorPositionMsg appended to data_array. Decoding the
        /// same text twice into one instance therefore doubles the list.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData data_arrayData = jsonData["a"];
                // A value under "a" that is not an array is ignored, and the method still returns
                // true.
                if(data_arrayData.IsArray)
                {
                    for(int i = 0; i < data_arrayData.Count; ++i)
                    {
                        ActorPositionMsg pos_msg = new ActorPositionMsg();
                        pos_msg.DecodeFromJson(data_arrayData[i]);
                        data_array.Add(pos_msg);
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Appends 20 random messages. From an empty list this reaches the default cap exactly.
        /// </summary>
        public void RandFillSelf()
        {
            for(int idx = 0; idx < 20; ++idx)
            {
                ActorPositionMsg pos_msg = new ActorPositionMsg();
                pos_msg.RandFillSelf();
                data_array.Add(pos_msg);
            }
        }
        /// <summary>
        /// Empties the list. Messages already removed are not reset, but they are no longer
        /// referenced from here.
        /// </summary>
        public void ResetMsg()
        {
            data_array.Clear();
        }
        /// <summary>
        /// Uses the same truncation rule as PVPGroundItemSummary. For 25 entries, RemoveRange(20,
        /// 5) keeps indices 0 to 19, then each kept message checks its Position.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                data_array.RemoveRange(20, data_array.Count - 20);
            }
            foreach(ActorPositionMsg item_it in data_array)
            {
                item_it.VerifyFieldLength();
            }
        }
    }
    /// <summary>
    /// Two actor ids under keys "r" and "t". Both are left out when zero, so a default instance
    /// encodes as {}.
    /// </summary>
    public class PVPPullCloseMsg
    {
        public int attacker_actor_id;
        public int target_actor_id;
        public PVPPullCloseMsg()
        {
            attacker_actor_id = 0;
            target_actor_id = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (attacker_actor_id != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(attacker_actor_id);
            }
            if (target_actor_id != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(target_actor_id);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// Each key is read on its own. {"t":4} sets only target_actor_id and leaves
        /// attacker_actor_id as it was.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData attacker_actor_idData = jsonData["r"];
                if (attacker_actor_idData.IsInt)
                {
                    attacker_actor_id = (int)attacker_actor_idData;
                }
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData target_actor_idData = jsonData["t"];
                if (target_actor_idData.IsInt)
                {
                    target_actor_id = (int)target_actor_idData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            attacker_actor_id = ProtocolHelper.GetRandNumber();
            target_actor_id = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            attacker_actor_id = 0;
            target_actor_id = 0;
        }
        /// <summary>
        /// Empty, because with only integer fields there is nothing to cap. EncodeToJson still
        /// calls it first, as every type here does.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// Three integers under keys "m", "r" and "p". Key letters are local to each type: "r" here
    /// holds rand_sequence_id, while in PVPPullCloseMsg it holds attacker_actor_id. A reader must
    /// know the message type before it can interpret the keys.
    /// </summary>
    public class NoticeActorNextRandIndex
    {
        public int actor_id;
        public int rand_sequence_id;
        public int next_rand_index;
        public NoticeActorNextRandIndex()
        {
            actor_id = 0;
            rand_sequence_id = 0;
            next_rand_index = 0;
        }
        /// <summary>
        /// Each field is checked against zero on its own. An instance with actor_id 2,
        /// rand_sequence_id 0 and next_rand_index 5 encodes as {"m":2,"p":5}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (actor_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(actor_id);
            }
            if (rand_sequence_id != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(rand_sequence_id);
            }
            if (next_rand_index != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(next_rand_index);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// On a fresh instance, {"m":5,"p":9} sets actor_id to 5 and next_rand_index to 9, and
        /// rand_sequence_id stays 0.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("m"))
            {
                JsonData actor_idData = jsonData["m"];
                if (actor_idData.IsInt)
                {
                    actor_id = (int)actor_idData;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData rand_sequence_idData = jsonData["r"];
                if (rand_sequence_idData.IsInt)
                {
                    rand_sequence_id = (int)rand_sequence_idData;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData next_rand_indexData = jsonData["p"];
                if (next_rand_indexData.IsInt)
                {
                    next_rand_index = (int)next_rand_indexData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// All three fields get independent random values, so no relation between them is kept.
        /// </summary>
        public void RandFillSelf()
        {
            actor_id = ProtocolHelper.GetRandNumber();
            rand_sequence_id = ProtocolHelper.GetRandNumber();
            next_rand_index = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            actor_id = 0;
            rand_sequence_id = 0;
            next_rand_index = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// An NPC actor id and an integer parameter under keys "m" and "r".
    /// </summary>
    public class PVPNPCInteractiveCmd
    {
        public int npc_actor_id;
        public int interactive_param;
        public PVPNPCInteractiveCmd()
        {
            npc_actor_id = 0;
            interactive_param = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (npc_actor_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(npc_actor_id);
            }
            // A parameter of 0 is omitted. The receiver reads it back as 0 only if it decodes into
            // a fresh or reset instance.
            if (interactive_param != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(interactive_param);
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
                JsonData npc_actor_idData = jsonData["m"];
                if (npc_actor_idData.IsInt)
                {
                    npc_actor_id = (int)npc_actor_idData;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData interactive_paramData = jsonData["r"];
                if (interactive_paramData.IsInt)
                {
                    interactive_param = (int)interactive_paramData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            npc_actor_id = ProtocolHelper.GetRandNumber();
            interactive_param = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            npc_actor_id = 0;
            interactive_param = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// An NPC actor id and an EResponseCode result under keys "m" and "r"; the enum travels as its
    /// integer value.
    /// </summary>
    public class PVPNPCInteractiveMsg
    {
        public int npc_actor_id;
        public EResponseCode response_code;
        public PVPNPCInteractiveMsg()
        {
            npc_actor_id = 0;
            // Invalid is both the default and the value that encoding leaves out.
            response_code = EResponseCode.Invalid;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (npc_actor_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(npc_actor_id);
            }
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                // The enum is cast to int for the writer, so a member whose value is 3 is written
                // as "r":3.
                writer.Write((int)response_code);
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
                JsonData npc_actor_idData = jsonData["m"];
                if (npc_actor_idData.IsInt)
                {
                    npc_actor_id = (int)npc_actor_idData;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData response_codeData = jsonData["r"];
                if (response_codeData.IsInt)
                {
                    // Any integer is cast without checking that EResponseCode names it. An unknown
                    // code from the wire is stored as an unnamed enum value.
                    response_code = (EResponseCode)(int)response_codeData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Only npc_actor_id is randomized; response_code keeps whatever value it already had.
        /// </summary>
        public void RandFillSelf()
        {
            npc_actor_id = ProtocolHelper.GetRandNumber();
        }
        /// <summary>
        /// Puts the enum back to Invalid, so the next encode leaves "r" out.
        /// </summary>
        public void ResetMsg()
        {
            npc_actor_id = 0;
            response_code = EResponseCode.Invalid;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// An NPC actor id with a remaining interaction count and a cooldown in seconds, under keys
    /// "m", "l" and "c".
    /// </summary>
    public class PVPNPCInteractiveAttribute
    {
        public int npc_actor_id;
        public int interactive_left_count;
        public int interactive_cd_seconds;
        public PVPNPCInteractiveAttribute()
        {
            npc_actor_id = 0;
            interactive_left_count = 0;
            interactive_cd_seconds = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (npc_actor_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(npc_actor_id);
            }
            // A count or cooldown of 0 is omitted, so on the wire a zero value and a missing field
            // look the same.
            if (interactive_left_count != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(interactive_left_count);
            }
            if (interactive_cd_seconds != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(interactive_cd_seconds);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// Keys that are absent leave their fields unchanged. Sending {"m":3} into a reused
        /// instance keeps its previous count and cooldown.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("m"))
            {
                JsonData npc_actor_idData = jsonData["m"];
                if (npc_actor_idData.IsInt)
                {
                    npc_actor_id = (int)npc_actor_idData;
                }
            }
            if (jsonData.ContainsKey("l"))
            {
                JsonData interactive_left_countData = jsonData["l"];
                if (interactive_left_countData.IsInt)
                {
                    interactive_left_count = (int)interactive_left_countData;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData interactive_cd_secondsData = jsonData["c"];
                if (interactive_cd_secondsData.IsInt)
                {
                    interactive_cd_seconds = (int)interactive_cd_secondsData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            npc_actor_id = ProtocolHelper.GetRandNumber();
            interactive_left_count = ProtocolHelper.GetRandNumber();
            interactive_cd_seconds = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            npc_actor_id = 0;
            interactive_left_count = 0;
            interactive_cd_seconds = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// One sale slot: the goods as an ItemUnit, an integer state, and the price as another
    /// ItemUnit, under keys "m", "s" and "r".
    /// </summary>
    public class NPCSellItemGrid
    {
        public ItemUnit item_goods;
        public int grid_state;
        public ItemUnit item_price;
        public NPCSellItemGrid()
        {
            item_goods = new ItemUnit();
            grid_state = 0;
            item_price = new ItemUnit();
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Both ItemUnit fields are always written, so every encoded grid has "m" and "r" even
            // when they hold defaults. Only grid_state can be omitted.
            writer.WritePropertyName("m");
            item_goods.EncodeToJson(writer);
            if (grid_state != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(grid_state);
            }
            writer.WritePropertyName("r");
            item_price.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            // The nested items decode into the existing instances, and their return values are not
            // checked.
            if (jsonData.ContainsKey("m"))
            {
                JsonData item_goodsData = jsonData["m"];
                item_goods.DecodeFromJson(item_goodsData);
            }
            if (jsonData.ContainsKey("s"))
            {
                JsonData grid_stateData = jsonData["s"];
                if (grid_stateData.IsInt)
                {
                    grid_state = (int)grid_stateData;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData item_priceData = jsonData["r"];
                item_price.DecodeFromJson(item_priceData);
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonDecoder);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// Randomizes both nested items through their own RandFillSelf and gives grid_state a
        /// random integer.
        /// </summary>
        public void RandFillSelf()
        {
            item_goods.RandFillSelf();
            grid_state = ProtocolHelper.GetRandNumber();
            item_price.RandFillSelf();
        }
        /// <summary>
        /// Resets the nested items in place, keeping the same ItemUnit objects.
        /// </summary>
        public void ResetMsg()
        {
            item_goods.ResetMsg();
            grid_state = 0;
            item_price.ResetMsg();
        }
        /// <summary>
        /// Has no list of its own and only lets both nested ItemUnit instances check their fields.
        /// </summary>
        public void VerifyFieldLength()
        {
            item_goods.VerifyFieldLength();
            item_price.VerifyFieldLength();
        }
    }
    /// <summary>
    /// An NPC type and actor id with a list of NPCSellItemGrid entries, under keys "i", "p" and
    /// "r". The list is capped at item_list_max_len entries when encoded.
    /// </summary>
    public class NPCSellItemList
    {
        public static int item_list_max_len = 20;
        public int npc_type;
        public int npc_actor_id;
        public List<NPCSellItemGrid> item_list;
        public NPCSellItemList()
        {
            npc_type = 0;
            npc_actor_id = 0;
            item_list = new List<NPCSellItemGrid>();
        }
        /// <summary>
        /// Checking runs at each level. VerifyFieldLength here caps the list and asks each grid to
        /// check its items, and each grid's own EncodeToJson then calls its VerifyFieldLength again
        /// before writing.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (npc_type != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(npc_type);
            }
            if (npc_actor_id != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(npc_actor_id);
            }
            // As in the other list types, no items means no "r" key.
            if(item_list.Count > 0)
            {
                writer.WritePropertyName("r");
                writer.WriteArrayStart();
                foreach(NPCSellItemGrid item in item_list)
                {
                    item.EncodeToJson(writer);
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
            if (jsonData.ContainsKey("i"))
            {
                JsonData npc_typeData = jsonData["i"];
                if (npc_typeData.IsInt)
                {
                    npc_type = (int)npc_typeData;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData npc_actor_idData = jsonData["p"];
                if (npc_actor_idData.IsInt)
                {
                    npc_actor_id = (int)npc_actor_idData;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                JsonData item_listData = jsonData["r"];
                if(item_listData.IsArray)
                {
                    // Elements are appended to item_list and decode does not cap it. A list of 30
                    // grids is kept in full until the next encode cuts it to 20.
                    for(int i = 0; i < item_listData.Count; ++i)
                    {
                        NPCSellItemGrid item = new NPCSellItemGrid();
                        item.DecodeFromJson(item_listData[i]);
                        item_list.Add(item);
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            npc_type = ProtocolHelper.GetRandNumber();
            npc_actor_id = ProtocolHelper.GetRandNumber();
            // Appends 20 random grids, each with two random ItemUnit values.
            for(int idx = 0; idx < 20; ++idx)
            {
                NPCSellItemGrid item = new NPCSellItemGrid();
                item.RandFillSelf();
                item_list.Add(item);
            }
        }
        public void ResetMsg()
        {
            npc_type = 0;
            npc_actor_id = 0;
            item_list.Clear();
        }
        /// <summary>
        /// When item_list exceeds item_list_max_len, logs an error and removes everything from
        /// index 20 on. For 22 grids, RemoveRange(20, 2) drops the last two, and each remaining
        /// grid then checks its items.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (item_list.Count > item_list_max_len)
            {
                MyLogger.LogError(ToString() + ".item_list LengthOverFlow");
                item_list.RemoveRange(20, item_list.Count - 20);
            }
            foreach (NPCSellItemGrid item_it in item_list)
            {
                item_it.VerifyFieldLength();
            }
        }
    }
    /// <summary>
    /// A gear group id and its state value under keys "i" and "p".
    /// </summary>
    public class NPCGearStateMsg
    {
        public int gear_group_id;
        public int gear_state_value;
        public NPCGearStateMsg()
        {
            gear_group_id = 0;
            gear_state_value = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (gear_group_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(gear_group_id);
            }
            if (gear_state_value != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(gear_state_value);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// A state value that arrives as a double or a string is ignored, so gear_state_value keeps
        /// its previous value.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData gear_group_idData = jsonData["i"];
                if (gear_group_idData.IsInt)
                {
                    gear_group_id = (int)gear_group_idData;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData gear_state_valueData = jsonData["p"];
                if (gear_state_valueData.IsInt)
                {
                    gear_state_value = (int)gear_state_valueData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            gear_group_id = ProtocolHelper.GetRandNumber();
            gear_state_value = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            gear_group_id = 0;
            gear_state_value = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// A user id and an avatar id under keys "a" and "d". SavePlayerMaxCombatValue,
    /// SavePlayerCtrlSkin and SavePlayerCtrlPet use the same two keys for their own second field.
    /// Their JSON has the same shape, and only the type used to decode decides what "d" means.
    /// </summary>
    public class SavePlayerCurAvatar
    {
        public int user_id;
        public int avatar_id;
        public SavePlayerCurAvatar()
        {
            user_id = 0;
            avatar_id = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            if (avatar_id != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(avatar_id);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// Returns true for any object, even {} with neither key, in which case both fields keep
        /// their current values.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData user_idData = jsonData["a"];
                if (user_idData.IsInt)
                {
                    user_id = (int)user_idData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData avatar_idData = jsonData["d"];
                if (avatar_idData.IsInt)
                {
                    avatar_id = (int)avatar_idData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            user_id = ProtocolHelper.GetRandNumber();
            avatar_id = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            user_id = 0;
            avatar_id = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// Same layout as SavePlayerCurAvatar, with "d" holding max_combat_value. A value of 0 is left
    /// out of the JSON.
    /// </summary>
    public class SavePlayerMaxCombatValue
    {
        public int user_id;
        public int max_combat_value;
        public SavePlayerMaxCombatValue()
        {
            user_id = 0;
            max_combat_value = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            if (max_combat_value != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(max_combat_value);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// A max_combat_value larger than an int fits in JSON but fails IsInt, so it is skipped and
        /// the field keeps its earlier value.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData user_idData = jsonData["a"];
                if (user_idData.IsInt)
                {
                    user_id = (int)user_idData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData max_combat_valueData = jsonData["d"];
                if (max_combat_valueData.IsInt)
                {
                    max_combat_value = (int)max_combat_valueData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            user_id = ProtocolHelper.GetRandNumber();
            max_combat_value = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            user_id = 0;
            max_combat_value = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// Same layout as SavePlayerCurAvatar, with "d" holding ctrl_skin_id.
    /// </summary>
    public class SavePlayerCtrlSkin
    {
        public int user_id;
        public int ctrl_skin_id;
        public SavePlayerCtrlSkin()
        {
            user_id = 0;
            ctrl_skin_id = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            if (ctrl_skin_id != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(ctrl_skin_id);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// Decoding text written by another SavePlayer type succeeds, because the keys match; its
        /// second value simply lands in ctrl_skin_id.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData user_idData = jsonData["a"];
                if (user_idData.IsInt)
                {
                    user_id = (int)user_idData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData ctrl_skin_idData = jsonData["d"];
                if (ctrl_skin_idData.IsInt)
                {
                    ctrl_skin_id = (int)ctrl_skin_idData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            user_id = ProtocolHelper.GetRandNumber();
            ctrl_skin_id = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            user_id = 0;
            ctrl_skin_id = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
    /// <summary>
    /// Same layout as SavePlayerCurAvatar, with "d" holding ctrl_pet_id.
    /// </summary>
    public class SavePlayerCtrlPet
    {
        public int user_id;
        public int ctrl_pet_id;
        public SavePlayerCtrlPet()
        {
            user_id = 0;
            ctrl_pet_id = 0;
        }
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            if (ctrl_pet_id != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(ctrl_pet_id);
            }
            writer.WriteObjectEnd();
        }
        /// <summary>
        /// Reads "a" into user_id and "d" into ctrl_pet_id when each is an integer, and otherwise
        /// leaves them as they are.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData user_idData = jsonData["a"];
                if (user_idData.IsInt)
                {
                    user_id = (int)user_idData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData ctrl_pet_idData = jsonData["d"];
                if (ctrl_pet_idData.IsInt)
                {
                    ctrl_pet_id = (int)ctrl_pet_idData;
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
                JsonData jsonDecoder = JsonMapper.ToObject(msg);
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
            user_id = ProtocolHelper.GetRandNumber();
            ctrl_pet_id = ProtocolHelper.GetRandNumber();
        }
        /// <summary>
        /// Zeroing both fields means a following encode writes {}.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;
            ctrl_pet_id = 0;
        }
        public void VerifyFieldLength()
        {
        }
    }
}
