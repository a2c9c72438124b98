/*
 * Converts two achievement messages and a capped list of progress units to and from compact JSON
 * objects with one-letter keys, using LitJson. Every class follows the same cycle. EncodeToJson
 * first runs VerifyFieldLength, which trims lists to their static caps, and then writes only
 * non-zero or non-empty fields. DecodeFromJson copies only keys that are present with the expected
 * JSON type and leaves every other field as it was. The string wrappers create a JsonWriter or
 * parse with JsonMapper and then call these two methods. AchievementProgressList nests
 * AchievementProgressUnit by calling the unit's own encode, decode and verify methods for each
 * element.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    public class PlayerAchievementPointMsg
    {
        public int total_achievement_point;
        public int prize_achievement_bitset;

        public PlayerAchievementPointMsg()
        {
            total_achievement_point = 0;
            prize_achievement_bitset = 0;
        }

        /// <summary>
        /// Zero fields are skipped, so an all-zero message encodes as {}. A fresh instance decodes
        /// both an absent key and a written 0 to the same value.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (total_achievement_point != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(total_achievement_point);
            }

            if (prize_achievement_bitset != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(prize_achievement_bitset);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object. A present key that holds a
        /// non-int, such as "i":"5", is ignored without error. Missing keys keep whatever the
        /// instance already held, so decoding into a reused instance without calling ResetMsg mixes
        /// old and new values.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("i"))
            {
                var localJsonData_total_achievement_point = jsonData["i"];
                if (localJsonData_total_achievement_point.IsInt)
                {
                    total_achievement_point = (int)localJsonData_total_achievement_point;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                var localJsonData_prize_achievement_bitset = jsonData["c"];
                if (localJsonData_prize_achievement_bitset.IsInt)
                {
                    prize_achievement_bitset = (int)localJsonData_prize_achievement_bitset;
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

        /// <summary>
        /// Malformed text makes JsonMapper throw; the exception is logged and the method returns
        /// false. For well-formed text the result is whatever DecodeFromJson returns.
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

        public void RandFillSelf()
        {
            total_achievement_point = ProtocolHelper.GetRandNumber();
            prize_achievement_bitset = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            total_achievement_point = 0;
            prize_achievement_bitset = 0;
        }

        /// <summary>
        /// The body is empty because neither int field has a cap. EncodeToJson still calls it, as
        /// callers of every message class do.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// One entry of AchievementProgressList. It reuses the keys "i" and "c" from
    /// PlayerAchievementPointMsg, which does not clash because keys are looked up only within the
    /// object being decoded.
    /// </summary>
    public class AchievementProgressUnit
    {
        public int sub_type;
        public int done_count;

        public AchievementProgressUnit()
        {
            sub_type = 0;
            done_count = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (sub_type != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(sub_type);
            }

            if (done_count != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(done_count);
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
                var localJsonData_sub_type = jsonData["i"];
                if (localJsonData_sub_type.IsInt)
                {
                    sub_type = (int)localJsonData_sub_type;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                var localJsonData_done_count = jsonData["c"];
                if (localJsonData_done_count.IsInt)
                {
                    done_count = (int)localJsonData_done_count;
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

        public void RandFillSelf()
        {
            sub_type = ProtocolHelper.GetRandNumber();
            done_count = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            sub_type = 0;
            done_count = 0;
        }

        public void VerifyFieldLength()
        {
        }
    }

    public class AchievementProgressList
    {
        public List<AchievementProgressUnit> data_array;
        /// <summary>
        /// The cap is static and shared by every instance. Changing it affects trimming for all
        /// lists and the count that RandFillSelf adds.
        /// </summary>
        public static int data_array_max_len = 50;

        public AchievementProgressList()
        {
            data_array = new List<AchievementProgressUnit>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (data_array.Count > 0)
            {
                writer.WritePropertyName("u");
                writer.WriteArrayStart();
                foreach (var item in data_array)
                {
                    item.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Elements are appended to the existing data_array, so decoding twice into one instance
        /// repeats entries unless ResetMsg runs first. Each element's DecodeFromJson result is
        /// ignored: an array item that is not an object still adds a unit with both fields 0, and
        /// the method returns true.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("u"))
            {
                var localJsonData_data_array = jsonData["u"];
                if (localJsonData_data_array.IsArray)
                {
                    for (int i = 0; i < localJsonData_data_array.Count; ++i)
                    {
                        AchievementProgressUnit element = new AchievementProgressUnit();
                        element.DecodeFromJson(localJsonData_data_array[i]);
                        data_array.Add(element);
                    }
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
        /// Adds exactly data_array_max_len random units without clearing the list first. Two calls
        /// give 100 units, which the next VerifyFieldLength cuts back to the first 50.
        /// </summary>
        public void RandFillSelf()
        {
            for (int i = 0; i < data_array_max_len; ++i)
            {
                AchievementProgressUnit val = new AchievementProgressUnit();
                val.RandFillSelf();
                data_array.Add(val);
            }
        }

        public void ResetMsg()
        {
            data_array.Clear();
        }

        public void VerifyFieldLength()
        {
            // The log text starts with ToString(), which for this class is the type's full name
            // because it has no override. Trimming keeps the first items: with 53 units,
            // RemoveRange(50, 3) drops indices 50 to 52.
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + @".data_array LengthOverFlow");
                data_array.RemoveRange(data_array_max_len,
                    data_array.Count - data_array_max_len);
            }

            // Runs after the trim, so only the kept units are checked.
            foreach (var item in data_array)
            {
                item.VerifyFieldLength();
            }
        }
    }
}
