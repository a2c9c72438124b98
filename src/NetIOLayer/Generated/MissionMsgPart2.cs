/*
 * Defines the JSON wire form of point messages. Two reply messages pair a mission or achievement
 * point total and bitset with an EResponseCode, and a status message carries the mission point
 * total and bitset. Each class calls an empty VerifyFieldLength and then writes only fields that
 * differ from their defaults, using one-letter keys. Decoding copies keys that are present with an
 * int value and leaves the others unchanged. The string wrappers build a JsonWriter or call
 * JsonMapper.ToObject and pass the result to these methods, logging the error and returning false
 * on any exception.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    public class PickMissionPointRewardMsg
    {
        public int total_mission_point;
        public int prize_mission_bitset;
        /// <summary>
        /// Only the default EResponseCode.Invalid is left off the wire. Any other value, including
        /// an unnamed int received earlier, is written as its number.
        /// </summary>
        public EResponseCode response_code;

        public PickMissionPointRewardMsg()
        {
            total_mission_point = 0;
            prize_mission_bitset = 0;
            response_code = EResponseCode.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (total_mission_point != 0)
            {
                writer.WritePropertyName("j");
                writer.Write(total_mission_point);
            }

            if (prize_mission_bitset != 0)
            {
                writer.WritePropertyName("k");
                writer.Write(prize_mission_bitset);
            }

            // Compared with the named Invalid member rather than 0, so the omitted value is
            // exactly Invalid, whatever number it has.
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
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

            if (jsonData.ContainsKey("j"))
            {
                var localJsonData_total_mission_point = jsonData["j"];
                if (localJsonData_total_mission_point.IsInt)
                {
                    total_mission_point = (int)localJsonData_total_mission_point;
                }
            }

            if (jsonData.ContainsKey("k"))
            {
                var localJsonData_prize_mission_bitset = jsonData["k"];
                if (localJsonData_prize_mission_bitset.IsInt)
                {
                    prize_mission_bitset = (int)localJsonData_prize_mission_bitset;
                }
            }

            if (jsonData.ContainsKey("r"))
            {
                var localJsonData_response_code = jsonData["r"];
                if (localJsonData_response_code.IsInt)
                {
                    // The int is cast without checking that it names a member. If "r" is absent,
                    // response_code keeps its previous value, which is Invalid on a fresh or reset
                    // instance.
                    response_code = (EResponseCode)(int)localJsonData_response_code;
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
        /// Randomizes only the point total and the bitset; response_code keeps its current value.
        /// </summary>
        public void RandFillSelf()
        {
            total_mission_point = ProtocolHelper.GetRandNumber();
            prize_mission_bitset = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            total_mission_point = 0;
            prize_mission_bitset = 0;
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Same keys "j", "k" and "r" as PickMissionPointRewardMsg. JSON written by one of the two
    /// classes decodes into the other without error.
    /// </summary>
    public class PickAchievementPointRewardMsg
    {
        public int total_achievement_point;
        public int prize_achievement_bitset;
        public EResponseCode response_code;

        public PickAchievementPointRewardMsg()
        {
            total_achievement_point = 0;
            prize_achievement_bitset = 0;
            response_code = EResponseCode.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (total_achievement_point != 0)
            {
                writer.WritePropertyName("j");
                writer.Write(total_achievement_point);
            }

            if (prize_achievement_bitset != 0)
            {
                writer.WritePropertyName("k");
                writer.Write(prize_achievement_bitset);
            }

            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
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

            if (jsonData.ContainsKey("j"))
            {
                var localJsonData_total_achievement_point = jsonData["j"];
                if (localJsonData_total_achievement_point.IsInt)
                {
                    total_achievement_point = (int)localJsonData_total_achievement_point;
                }
            }

            if (jsonData.ContainsKey("k"))
            {
                var localJsonData_prize_achievement_bitset = jsonData["k"];
                if (localJsonData_prize_achievement_bitset.IsInt)
                {
                    prize_achievement_bitset = (int)localJsonData_prize_achievement_bitset;
                }
            }

            if (jsonData.ContainsKey("r"))
            {
                var localJsonData_response_code = jsonData["r"];
                if (localJsonData_response_code.IsInt)
                {
                    response_code = (EResponseCode)(int)localJsonData_response_code;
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
            total_achievement_point = ProtocolHelper.GetRandNumber();
            prize_achievement_bitset = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            total_achievement_point = 0;
            prize_achievement_bitset = 0;
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Uses "i" and "c" like PlayerAchievementPointMsg, not the "j" and "k" of the reply messages,
    /// so the two payload shapes do not decode into each other's fields.
    /// </summary>
    public class PlayerMissionPointMsg
    {
        public int total_mission_point;
        public int prize_mission_bitset;

        public PlayerMissionPointMsg()
        {
            total_mission_point = 0;
            prize_mission_bitset = 0;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (total_mission_point != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(total_mission_point);
            }

            if (prize_mission_bitset != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(prize_mission_bitset);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only for a non-object root. Otherwise it returns true even when no key
        /// matched: {} or {"i":"5"} leaves both fields unchanged.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("i"))
            {
                var localJsonData_total_mission_point = jsonData["i"];
                if (localJsonData_total_mission_point.IsInt)
                {
                    total_mission_point = (int)localJsonData_total_mission_point;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                var localJsonData_prize_mission_bitset = jsonData["c"];
                if (localJsonData_prize_mission_bitset.IsInt)
                {
                    prize_mission_bitset = (int)localJsonData_prize_mission_bitset;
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
            total_mission_point = ProtocolHelper.GetRandNumber();
            prize_mission_bitset = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            total_mission_point = 0;
            prize_mission_bitset = 0;
        }

        /// <summary>
        /// Nothing to trim, since both fields are plain ints.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }
}
