/*
 * Converts level-part pass log records to and from compact JSON, one record or a batch with a
 * server id. Nonzero fields are written under one-letter keys and read back only when the value is
 * an integer. In a freshly built object, a zero field and an absent key therefore both end up as
 * zero. The batch nests its records as a JSON array under "d" and caps the count at
 * data_array_max_len, but only when encoding.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace NetIOLayer {
public class LevelPartPassLog {
	public int level_scene_id;
	public int user_id;
	public int agent_id;
	public int event_type;
	public int log_time;

	public LevelPartPassLog() {
		level_scene_id = 0;
		user_id = 0;
		agent_id = 0;
		event_type = 0;
		log_time = 0;
	}
	/// <summary>
	/// Writes at most five properties: with event_type 3, log_time 100 and the rest zero, the
	/// output is {"t":3,"i":100}.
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
		if (event_type != 0) {
			writer.WritePropertyName("t");
			writer.Write(event_type);
		}
		if (log_time != 0) {
			writer.WritePropertyName("i");
			writer.Write(log_time);
		}
		
		writer.WriteObjectEnd();
	}
	/// <summary>
	/// A key holding a non-integer, such as "t":"3", is ignored: event_type keeps its earlier value
	/// and the method still returns true.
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
				event_type = (int)fieldData;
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
	/// On malformed text, logs the exception and returns false, so no exception reaches the caller.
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
		event_type = ProtocolHelper.GetRandNumber();
		log_time = ProtocolHelper.GetRandNumber();
	}
	public void ResetMsg() {
		level_scene_id = 0;
		user_id = 0;
		agent_id = 0;
		event_type = 0;
		log_time = 0;
	}
	public void VerifyFieldLength() {
	}
}
public class LevelPartPassLogArray {
	public static int data_array_max_len = 100;
	public int server_id;
	public List<LevelPartPassLog> data_array;

	public LevelPartPassLogArray() {
		server_id = 0;
		data_array = new List<LevelPartPassLog>();
	}
	public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();
		
		writer.WriteObjectStart();
		
		if (server_id != 0) {
			writer.WritePropertyName("n");
			writer.Write(server_id);
		}
		if (data_array.Count > 0) {
			writer.WritePropertyName("d");
			writer.WriteArrayStart();
			foreach(LevelPartPassLog id in data_array) {
				id.EncodeToJson(writer);
			}
			writer.WriteArrayEnd();
		}
		
		writer.WriteObjectEnd();
	}
	/// <summary>
	/// Adds records on top of the current list and skips "d" when it is not an array, so ResetMsg
	/// must run before an instance is reused for decoding.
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
					LevelPartPassLog temp = new LevelPartPassLog();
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
	/// Appends exactly data_array_max_len random records. Starting from an empty list, the batch
	/// sits exactly at the limit and encodes without trimming.
	/// </summary>
	public void RandFillSelf() {
		server_id = ProtocolHelper.GetRandNumber();
		for (int i = 0; i < data_array_max_len; i++) {
			LevelPartPassLog item = new LevelPartPassLog();
			item.RandFillSelf();
			data_array.Add(item);
		}
	}
	public void ResetMsg() {
		server_id = 0;
		data_array.Clear();
	}
	/// <summary>
	/// Records at index data_array_max_len and beyond are removed from the live list, not just from
	/// the output, so the object stays shortened after encoding.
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
