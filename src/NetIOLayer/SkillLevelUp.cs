/*
 * Converts skill level-up log records to and from compact JSON, one record or a batch with a
 * server id. The integer fields and the consumed item list string are written under one-letter
 * keys only when nonzero or nonempty. They are read back only when the JSON value has the matching
 * type. Before any encode, VerifyFieldLength cuts the item list string to 64 characters and the
 * batch to 100 records, changing the objects in place and logging each cut. The batch nests its
 * records under "d", while inside a record "d" holds role_id.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace NetIOLayer {
public class SkillLevelUpLog {
	/// <summary>
	/// Character limit for consume_item_list, enforced by VerifyFieldLength. It is static, so all
	/// instances share it.
	/// </summary>
	public static int consume_item_list_max_len = 64;
	public int user_id;
	public int agent_id;
	public int role_id;
	public int skill_index;
	public int rst_level;
	public int consume_magic_crystal;
	public string consume_item_list; //消耗的物品列表
	public int log_time;

	public SkillLevelUpLog() {
		user_id = 0;
		agent_id = 0;
		role_id = 0;
		skill_index = 0;
		rst_level = 0;
		consume_magic_crystal = 0;
		consume_item_list = "";
		log_time = 0;
	}
	public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();
		
		writer.WriteObjectStart();
		
		if (user_id != 0) {
			writer.WritePropertyName("m");
			writer.Write(user_id);
		}
		if (agent_id != 0) {
			writer.WritePropertyName("g");
			writer.Write(agent_id);
		}
		if (role_id != 0) {
			writer.WritePropertyName("d");
			writer.Write(role_id);
		}
		if (skill_index != 0) {
			writer.WritePropertyName("t");
			writer.Write(skill_index);
		}
		if (rst_level != 0) {
			writer.WritePropertyName("b");
			writer.Write(rst_level);
		}
		if (consume_magic_crystal != 0) {
			writer.WritePropertyName("a");
			writer.Write(consume_magic_crystal);
		}
		// A null or empty list is omitted, so a fresh object decodes either case as the empty
		// string the constructor sets.
		if (consume_item_list != null && consume_item_list.Length > 0) {
			writer.WritePropertyName("c");
			writer.Write(consume_item_list);
		}
		if (log_time != 0) {
			writer.WritePropertyName("i");
			writer.Write(log_time);
		}
		
		writer.WriteObjectEnd();
	}
	public bool DecodeFromJson(JsonData jsonData) {
		if (!jsonData.IsObject) { return false; }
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
		if (jsonData.ContainsKey("d")) {
			JsonData fieldData = jsonData["d"];
			if (fieldData.IsInt) {
				role_id = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("t")) {
			JsonData fieldData = jsonData["t"];
			if (fieldData.IsInt) {
				skill_index = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("b")) {
			JsonData fieldData = jsonData["b"];
			if (fieldData.IsInt) {
				rst_level = (int)fieldData;
			}
		}
		if (jsonData.ContainsKey("a")) {
			JsonData fieldData = jsonData["a"];
			if (fieldData.IsInt) {
				consume_magic_crystal = (int)fieldData;
			}
		}
		// Only a JSON string is accepted, so a list sent as an array or number leaves
		// consume_item_list unchanged. The decoder applies no length limit, so an incoming string
		// longer than 64 characters is kept until the next encode.
		if (jsonData.ContainsKey("c")) {
			JsonData fieldData = jsonData["c"];
			if (fieldData.IsString) {
				consume_item_list = (string)fieldData;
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
		user_id = ProtocolHelper.GetRandNumber();
		agent_id = ProtocolHelper.GetRandNumber();
		role_id = ProtocolHelper.GetRandNumber();
		skill_index = ProtocolHelper.GetRandNumber();
		rst_level = ProtocolHelper.GetRandNumber();
		consume_magic_crystal = ProtocolHelper.GetRandNumber();
		consume_item_list = ProtocolHelper.GenerateRandStr(64);
		log_time = ProtocolHelper.GetRandNumber();
	}
	public void ResetMsg() {
		user_id = 0;
		agent_id = 0;
		role_id = 0;
		skill_index = 0;
		rst_level = 0;
		consume_magic_crystal = 0;
		consume_item_list = "";
		log_time = 0;
	}
	/// <summary>
	/// Counts length in string characters: a 70-character list keeps characters 0 to 63 and loses
	/// the last 6, while a list of exactly 64 passes unchanged. A null list is left alone.
	/// </summary>
	public void VerifyFieldLength() {
		if (consume_item_list != null && consume_item_list.Length > consume_item_list_max_len) {
			MyLogger.LogError(this.ToString() + ".consume_item_list LengthOverFlow");
			consume_item_list = consume_item_list.Substring(0, consume_item_list_max_len);
		}
	}
}
public class SkillLevelUpLogArray {
	public static int data_array_max_len = 100;
	public int server_id;
	public List<SkillLevelUpLog> data_array;

	public SkillLevelUpLogArray() {
		server_id = 0;
		data_array = new List<SkillLevelUpLog>();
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
			foreach(SkillLevelUpLog id in data_array) {
				id.EncodeToJson(writer);
			}
			writer.WriteArrayEnd();
		}
		
		writer.WriteObjectEnd();
	}
	/// <summary>
	/// Appends rather than replaces, and each record keeps whatever fields it managed to decode,
	/// even when its element is not an object.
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
					SkillLevelUpLog temp = new SkillLevelUpLog();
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
	/// Each of the 100 random records also carries a random item list string.
	/// </summary>
	public void RandFillSelf() {
		server_id = ProtocolHelper.GetRandNumber();
		for (int i = 0; i < data_array_max_len; i++) {
			SkillLevelUpLog item = new SkillLevelUpLog();
			item.RandFillSelf();
			data_array.Add(item);
		}
	}
	public void ResetMsg() {
		server_id = 0;
		data_array.Clear();
	}
	/// <summary>
	/// Runs before every batch encode. A 150-record list drops its last 50, then each remaining
	/// record trims its own item list, so one encode can log several overflow errors.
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
