/*
 * Carries mission progress as JSON. MissionData holds one mission's id, completion value and
 * state, and MissionList groups entries into four capped lists under the keys "n", "z", "d" and
 * "c". Both classes encode by first running VerifyFieldLength, which trims each list to its static
 * cap, and then writing only non-zero scalars and non-empty lists. Decoding reads only keys
 * present with the expected JSON type and appends list items to the existing lists, so ResetMsg
 * should precede reuse. For ongoing_normal_list, MissionList calls IntKeyValuePair's own encode,
 * decode, random-fill and verify methods on each entry.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    public class MissionData
    {
        public int mission_id;
        public int complete_value;
        public EMissionState mission_state;

        public MissionData()
        {
            mission_id = 0;
            complete_value = 0;
            // The constructor and ResetMsg set Invalid, but EncodeToJson compares the state with
            // 0. Whether the default state is written therefore depends on Invalid's underlying
            // value.
            mission_state = EMissionState.Invalid;
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (mission_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(mission_id);
            }

            if (complete_value != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(complete_value);
            }

            if (mission_state != 0)
            {
                writer.WritePropertyName("u");
                // The state goes on the wire as its int value under key "u".
                writer.Write((int)mission_state);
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
                var localJsonData_mission_id = jsonData["i"];
                if (localJsonData_mission_id.IsInt)
                {
                    mission_id = (int)localJsonData_mission_id;
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                var localJsonData_complete_value = jsonData["c"];
                if (localJsonData_complete_value.IsInt)
                {
                    complete_value = (int)localJsonData_complete_value;
                }
            }

            if (jsonData.ContainsKey("u"))
            {
                var localJsonData_mission_state = jsonData["u"];
                if (localJsonData_mission_state.IsInt)
                {
                    // Any int is cast to EMissionState without a range check. A number that
                    // matches no named member is kept as is in the enum field.
                    mission_state = (EMissionState)(int)localJsonData_mission_state;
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
        /// Only mission_id and complete_value are randomized; mission_state keeps its current
        /// value.
        /// </summary>
        public void RandFillSelf()
        {
            mission_id = ProtocolHelper.GetRandNumber();
            complete_value = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            mission_id = 0;
            complete_value = 0;
            mission_state = EMissionState.Invalid;
        }

        public void VerifyFieldLength()
        {
        }
    }

    public class MissionList
    {
        /// <summary>
        /// Entries are IntKeyValuePair objects, written as nested JSON objects. The other three
        /// lists hold bare ints.
        /// </summary>
        public List<IntKeyValuePair> ongoing_normal_list;
        /// <summary>
        /// All four caps are static and shared by every MissionList instance.
        /// </summary>
        public static int ongoing_normal_list_max_len = 30;
        public List<int> ongoing_zero_list;
        public static int ongoing_zero_list_max_len = 30;
        public List<int> done_list;
        public static int done_list_max_len = 30;
        public List<int> closed_list;
        public static int closed_list_max_len = 30;

        public MissionList()
        {
            ongoing_normal_list = new List<IntKeyValuePair>();
            ongoing_zero_list = new List<int>();
            done_list = new List<int>();
            closed_list = new List<int>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (ongoing_normal_list.Count > 0)
            {
                writer.WritePropertyName("n");
                writer.WriteArrayStart();
                foreach (var item in ongoing_normal_list)
                {
                    item.EncodeToJson(writer);
                }

                writer.WriteArrayEnd();
            }

            if (ongoing_zero_list.Count > 0)
            {
                writer.WritePropertyName("z");
                writer.WriteArrayStart();
                foreach (var item in ongoing_zero_list)
                {
                    writer.Write(item);
                }

                writer.WriteArrayEnd();
            }

            if (done_list.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (var item in done_list)
                {
                    writer.Write(item);
                }

                writer.WriteArrayEnd();
            }

            if (closed_list.Count > 0)
            {
                writer.WritePropertyName("c");
                writer.WriteArrayStart();
                foreach (var item in closed_list)
                {
                    writer.Write(item);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Each list is appended in input order. For ongoing_normal_list, each element's decode
        /// result is ignored, so a non-object item adds a default pair. The three int lists cast
        /// items directly, so a non-int item throws: lists decoded earlier stay filled, the current
        /// one is partly filled, and DecodeFromString logs the error and returns false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }

            if (jsonData.ContainsKey("n"))
            {
                var localJsonData_ongoing_normal_list = jsonData["n"];
                if (localJsonData_ongoing_normal_list.IsArray)
                {
                    for (int i = 0; i < localJsonData_ongoing_normal_list.Count; ++i)
                    {
                        IntKeyValuePair element = new IntKeyValuePair();
                        element.DecodeFromJson(localJsonData_ongoing_normal_list[i]);
                        ongoing_normal_list.Add(element);
                    }
                }
            }

            if (jsonData.ContainsKey("z"))
            {
                var localJsonData_ongoing_zero_list = jsonData["z"];
                if (localJsonData_ongoing_zero_list.IsArray)
                {
                    for (int i = 0; i < localJsonData_ongoing_zero_list.Count; ++i)
                    {
                        int element = (int)localJsonData_ongoing_zero_list[i];
                        ongoing_zero_list.Add(element);
                    }
                }
            }

            if (jsonData.ContainsKey("d"))
            {
                var localJsonData_done_list = jsonData["d"];
                if (localJsonData_done_list.IsArray)
                {
                    for (int i = 0; i < localJsonData_done_list.Count; ++i)
                    {
                        int element = (int)localJsonData_done_list[i];
                        done_list.Add(element);
                    }
                }
            }

            if (jsonData.ContainsKey("c"))
            {
                var localJsonData_closed_list = jsonData["c"];
                if (localJsonData_closed_list.IsArray)
                {
                    for (int i = 0; i < localJsonData_closed_list.Count; ++i)
                    {
                        int element = (int)localJsonData_closed_list[i];
                        closed_list.Add(element);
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
        /// With the current caps this adds 30 items to each of the four lists, 120 in all, without
        /// clearing. On an instance that already has items, each list goes over its cap until the
        /// next VerifyFieldLength.
        /// </summary>
        public void RandFillSelf()
        {
            for (int i = 0; i < ongoing_normal_list_max_len; ++i)
            {
                IntKeyValuePair val = new IntKeyValuePair();
                val.RandFillSelf();
                ongoing_normal_list.Add(val);
            }

            for (int i = 0; i < ongoing_zero_list_max_len; ++i)
            {
                int val = ProtocolHelper.GetRandNumber();
                ongoing_zero_list.Add(val);
            }

            for (int i = 0; i < done_list_max_len; ++i)
            {
                int val = ProtocolHelper.GetRandNumber();
                done_list.Add(val);
            }

            for (int i = 0; i < closed_list_max_len; ++i)
            {
                int val = ProtocolHelper.GetRandNumber();
                closed_list.Add(val);
            }
        }

        public void ResetMsg()
        {
            ongoing_normal_list.Clear();
            ongoing_zero_list.Clear();
            done_list.Clear();
            closed_list.Clear();
        }

        /// <summary>
        /// Each list is trimmed on its own to its first max_len items and logs its own overflow
        /// message, headed by the type's full name. For example, 34 done ids become 30 through
        /// RemoveRange(30, 4).
        /// </summary>
        public void VerifyFieldLength()
        {
            if (ongoing_normal_list.Count > ongoing_normal_list_max_len)
            {
                MyLogger.LogError(ToString() + @".ongoing_normal_list LengthOverFlow");
                ongoing_normal_list.RemoveRange(ongoing_normal_list_max_len,
                    ongoing_normal_list.Count - ongoing_normal_list_max_len);
            }

            // Runs after the trim, so only the kept pairs are verified. The int lists have no
            // per-item check.
            foreach (var item in ongoing_normal_list)
            {
                item.VerifyFieldLength();
            }

            if (ongoing_zero_list.Count > ongoing_zero_list_max_len)
            {
                MyLogger.LogError(ToString() + @".ongoing_zero_list LengthOverFlow");
                ongoing_zero_list.RemoveRange(ongoing_zero_list_max_len,
                    ongoing_zero_list.Count - ongoing_zero_list_max_len);
            }

            if (done_list.Count > done_list_max_len)
            {
                MyLogger.LogError(ToString() + @".done_list LengthOverFlow");
                done_list.RemoveRange(done_list_max_len, done_list.Count - done_list_max_len);
            }

            if (closed_list.Count > closed_list_max_len)
            {
                MyLogger.LogError(ToString() + @".closed_list LengthOverFlow");
                closed_list.RemoveRange(closed_list_max_len, closed_list.Count - closed_list_max_len);
            }
        }
    }
}
