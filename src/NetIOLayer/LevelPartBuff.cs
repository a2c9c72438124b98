/*
 * Converts level-part buff log records to and from compact JSON, either one record or a batch
 * tagged with a server id. Each field maps to a one-letter property key. Encoding writes only
 * nonzero fields, and decoding reads only keys whose values are integers, leaving every other
 * field as it was. The batch type writes its records as a nested array of the same per-record
 * objects, and before encoding it trims itself to a fixed record limit. RandFillSelf and ResetMsg
 * set or clear the same fields the codec reads and writes.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace NetIOLayer {
public class LevelPartBuffLog {
	public int level_scene_id;
	public int user_id;
	public int agent_id;
	public int chose_buff;
	public int reward_buff1;
	public int reward_buff2;
	public int reward_buff3;
	public int reward_buff4;
	public int log_time;

	public LevelPartBuffLog() {
		level_scene_id = 0;
		user_id = 0;
		agent_id = 0;
		chose_buff = 0;
		reward_buff1 = 0;
		reward_buff2 = 0;
		reward_buff3 = 0;
		reward_buff4 = 0;
		log_time = 0;
	}
	/// <summary>
	/// VerifyFieldLength runs first so any field limits apply before output, though for this record
	/// it checks nothing. A zero field is skipped, so a record whose only nonzero field is user_id
	/// 5 encodes as {"m":5}.
	/// </summary>
	public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();
		
		writer.WriteObjectStart();
		
		if (level_scene_id != 0) {
			writer.WritePropertyName("d");
			writer.Write(level_scene_id);
		}
		if (user_id != 0) {
			writer.WritePropertyName("m");
			writer.Write(user_id);
		}
		if (agent_id != 0) {
			writer.WritePropertyName("g");
			writer.Write(agent_id);
		}
		if (chose_buff != 0) {
			writer.WritePropertyName("t");
			writer.Write(chose_buff);
		}
		if (reward_buff1 != 0) {
			writer.WritePropertyName("b");
			writer.Write(reward_buff1);
		}
		if (reward_buff2 != 0) {
			writer.WritePropertyName("a");
			writer.Write(reward_buff2);
		}
		if (reward_buff3 != 0) {
			writer.WritePropertyName("c");
			writer.Write(reward_buff3);
		}
		if (reward_buff4 != 0) {
			writer.WritePropertyName("e");
			writer.Write(reward_buff4);
		}
		if (log_time != 0) {
			writer.WritePropertyName("i");
			writer.Write(log_time);
		}
		
		writer.WriteObjectEnd();
	}
	/// <summary>
	/// Returns false only when the input is not a JSON object. Absent or wrong-typed keys are
	/// skipped silently and the result is still true. A missing key leaves the current value in
	/// place, so an omitted key reads back as zero only when decoding into a fresh or reset object.
	/// </summary>
	public bool DecodeFromJson(JsonData jsonData) {
		if (!jsonData.IsObject) { return false; }
		if (jsonData.ContainsKey("d")) {
			JsonData fieldData = jsonData["d"];
			if (fieldData.IsInt) {
				level_scene_id = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("m")) {
			JsonData fieldData = jsonData["m"];
			if (fieldData.IsInt) {
				user_id = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("g")) {
			JsonData fieldData = jsonData["g"];
			if (fieldData.IsInt) {
				agent_id = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("t")) {
			JsonData fieldData = jsonData["t"];
			if (fieldData.IsInt) {
				chose_buff = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("b")) {
			JsonData fieldData = jsonData["b"];
			if (fieldData.IsInt) {
				reward_buff1 = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("a")) {
			JsonData fieldData = jsonData["a"];
			if (fieldData.IsInt) {
				reward_buff2 = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("c")) {
			JsonData fieldData = jsonData["c"];
			if (fieldData.IsInt) {
				reward_buff3 = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("e")) {
			JsonData fieldData = jsonData["e"];
			if (fieldData.IsInt) {
				reward_buff4 = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("i")) {
			JsonData fieldData = jsonData["i"];
			if (fieldData.IsInt) {
				log_time = (int)fieldData;
			}
		}
		return true;
	}
	public string EncodeToString() {
		JsonWriter writer = new JsonWriter();
		EncodeToJson(writer);
		return writer.ToString();
	}
	/// <summary>
	/// Parse failures from JsonMapper are logged and reported as false instead of being thrown to
	/// the caller.
	/// </summary>
	public bool DecodeFromString(string msg) {
		try {
			JsonData jsonObj = JsonMapper.ToObject(msg);
			return DecodeFromJson(jsonObj);
		} catch (Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}
	public void RandFillSelf() {
		level_scene_id = ProtocolHelper.GetRandNumber();
		user_id = ProtocolHelper.GetRandNumber();
		agent_id = ProtocolHelper.GetRandNumber();
		chose_buff = ProtocolHelper.GetRandNumber();
		reward_buff1 = ProtocolHelper.GetRandNumber();
		reward_buff2 = ProtocolHelper.GetRandNumber();
		reward_buff3 = ProtocolHelper.GetRandNumber();
		reward_buff4 = ProtocolHelper.GetRandNumber();
		log_time = ProtocolHelper.GetRandNumber();
	}
	public void ResetMsg() {
		level_scene_id = 0;
		user_id = 0;
		agent_id = 0;
		chose_buff = 0;
		reward_buff1 = 0;
		reward_buff2 = 0;
		reward_buff3 = 0;
		reward_buff4 = 0;
		log_time = 0;
	}
	/// <summary>
	/// Has nothing to check because every field is an integer with no length limit. The batch type
	/// still calls it on each record.
	/// </summary>
	public void VerifyFieldLength() {
	}
}
public class LevelPartBuffLogArray {
	/// <summary>
	/// Static, so one limit is shared by every batch instance. It sets both the trim point on
	/// encode and the number of records RandFillSelf adds.
	/// </summary>
	public static int data_array_max_len = 100;
	public int server_id;
	public List<LevelPartBuffLog> data_array;

	public LevelPartBuffLogArray() {
		server_id = 0;
		data_array = new List<LevelPartBuffLog>();
	}
	public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();
		
		writer.WriteObjectStart();
		
		if (server_id != 0) {
			writer.WritePropertyName("n");
			writer.Write(server_id);
		}
		// An empty list writes no "d" key at all, and decoding such output yields an empty list.
		if (data_array.Count > 0) {
			writer.WritePropertyName("d");
			writer.WriteArrayStart();
			foreach(LevelPartBuffLog id in data_array) {
				id.EncodeToJson(writer);
			}
			writer.WriteArrayEnd();
		}
		
		writer.WriteObjectEnd();
	}
	/// <summary>
	/// Appends decoded records to data_array without clearing it, so decoding twice into one object
	/// doubles the list unless ResetMsg runs in between. Each element's own decode result is
	/// ignored, so a non-object element still adds a record with all fields zero. No length limit
	/// is applied here; only encoding trims.
	/// </summary>
	public bool DecodeFromJson(JsonData jsonData) {
		if (!jsonData.IsObject) { return false; }
		if (jsonData.ContainsKey("n")) {
			JsonData fieldData = jsonData["n"];
			if (fieldData.IsInt) {
				server_id = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("d")) {
			JsonData fieldData = jsonData["d"];
			if (fieldData.IsArray) {
				for (int i = 0; i < fieldData.Count; i++) {
					LevelPartBuffLog temp = new LevelPartBuffLog();
					temp.DecodeFromJson(fieldData[i]);
					data_array.Add(temp);
				}
			}
		}
		return true;
	}
	public string EncodeToString() {
		JsonWriter writer = new JsonWriter();
		EncodeToJson(writer);
		return writer.ToString();
	}
	public bool DecodeFromString(string msg) {
		try {
			JsonData jsonObj = JsonMapper.ToObject(msg);
			return DecodeFromJson(jsonObj);
		} catch (Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}
	/// <summary>
	/// Adds 100 random records to whatever data_array already holds. A list that already has 10
	/// records reaches 110, and the next encode logs an overflow and trims it back to 100.
	/// </summary>
	public void RandFillSelf() {
		server_id = ProtocolHelper.GetRandNumber();
		for (int i = 0; i < data_array_max_len; i++) {
			LevelPartBuffLog item = new LevelPartBuffLog();
			item.RandFillSelf();
			data_array.Add(item);
		}
	}
	public void ResetMsg() {
		server_id = 0;
		data_array.Clear();
	}
	/// <summary>
	/// Trims in place and keeps the first entries: with 130 records, RemoveRange(100, 30) drops the
	/// last 30 and logs an error naming this object. It then asks each kept record to check its own
	/// fields.
	/// </summary>
	public void VerifyFieldLength() {
		if (data_array.Count > data_array_max_len) {
			MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
			data_array.RemoveRange(data_array_max_len, data_array.Count - data_array_max_len);
		}
		foreach(var item in data_array) {
			item.VerifyFieldLength();
		}
	}
}
}
