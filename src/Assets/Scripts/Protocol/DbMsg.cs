/*
 * Holds the record types that carry player data to be saved in the database: fight stats, guide
 * and recharge bitsets, item, skin, role and shop lists, player properties, map completion, avatar
 * ids, recharge orders and online time. Each class follows the same cycle: EncodeToString builds a
 * LitJson writer and calls EncodeToJson, which first calls VerifyFieldLength to trim over-long
 * lists or strings in place and then writes only non-zero or non-empty fields under one-letter
 * keys. DecodeFromString parses text and hands it to DecodeFromJson, which copies each present,
 * correctly typed key back into the fields. ResetMsg returns an instance to its constructor state,
 * and RandFillSelf fills it with random values.
 */
using UnityEngine.Networking;
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer /// 游戏服务器写入数据库字段协议
{
	///  保存用户战斗信息
	public class SavePlayerFightInfo
	{
		/// <summary>
		/// All six fields start at 0, and 0 also means "not sent": EncodeToJson skips zero fields,
		/// so the receiver cannot tell a real 0 from an absent key. Keys on the wire are a, m, t,
		/// d, o and f, in declaration order.
		/// </summary>
		public Int32 user_id;  /// 用户ID
		public Int32 max_sp_map_id;  /// 用户历史最高SP级关卡ID
		public Int32 max_sp_reach_time;  /// 到达历史最高SP级关卡时间
		public Int32 last_fight_time;  /// 最后战斗时间
		public Int32 total_fight_seconds;  /// 总参战时长
		public Int32 today_fight_seconds;  /// 今日参战时长

		public SavePlayerFightInfo()
		{
			// Leaves the instance in the same state ResetMsg produces, so a new object and a reset
			// one encode identically, as "{}".
			user_id = 0; /// 用户ID
			max_sp_map_id = 0; /// 用户历史最高SP级关卡ID
			max_sp_reach_time = 0; /// 到达历史最高SP级关卡时间
			last_fight_time = 0; /// 最后战斗时间
			total_fight_seconds = 0; /// 总参战时长
			today_fight_seconds = 0; /// 今日参战时长
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			// Called before anything is written so any trimming lands on the instance itself; this
			// class has no lists or strings, so the call does nothing here.
			VerifyFieldLength();
			// Each field gets a key only when it is non-zero; negative values are still written.
			// Example: user_id 7, max_sp_map_id 0, last_fight_time 100 and the rest 0 give
			// {"a":7,"d":100}.
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (max_sp_map_id != 0) ///用户历史最高SP级关卡ID
			{
				writer.WritePropertyName("m");
				writer.Write(this.max_sp_map_id);
			}
			if (max_sp_reach_time != 0) ///到达历史最高SP级关卡时间
			{
				writer.WritePropertyName("t");
				writer.Write(this.max_sp_reach_time);
			}
			if (last_fight_time != 0) ///最后战斗时间
			{
				writer.WritePropertyName("d");
				writer.Write(this.last_fight_time);
			}
			if (total_fight_seconds != 0) ///总参战时长
			{
				writer.WritePropertyName("o");
				writer.Write(this.total_fight_seconds);
			}
			if (today_fight_seconds != 0) ///今日参战时长
			{
				writer.WritePropertyName("f");
				writer.Write(this.today_fight_seconds);
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			// Any non-object root, such as an array, number or string, returns false before a
			// field is touched, so the instance keeps whatever it held.
			if (! jsonData.IsObject) {
				return false;
			}

			// A missing key or a value of the wrong type is skipped rather than zeroed, so
			// decoding into a reused instance keeps old values for those fields; call ResetMsg
			// first when a clean read is needed.
			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				// IsInt is true only for values LitJson stored as int; a number it read as long or
				// double fails the test, and the field keeps its previous value.
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("m"))///用户历史最高SP级关卡ID
			{
				LitJson.JsonData field_j = jsonData["m"];
				if (field_j.IsInt)
				{
					this.max_sp_map_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("t"))///到达历史最高SP级关卡时间
			{
				LitJson.JsonData field_j = jsonData["t"];
				if (field_j.IsInt)
				{
					this.max_sp_reach_time = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///最后战斗时间
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsInt)
				{
					this.last_fight_time = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("o"))///总参战时长
			{
				LitJson.JsonData field_j = jsonData["o"];
				if (field_j.IsInt)
				{
					this.total_fight_seconds = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("f"))///今日参战时长
			{
				LitJson.JsonData field_j = jsonData["f"];
				if (field_j.IsInt)
				{
					this.today_fight_seconds = (int)field_j;
				}
			}
			// Returns true whenever the root was an object, even if no key matched: "{}" succeeds
			// and changes nothing.
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			// A fresh writer per call, so each string holds exactly one JSON object and nothing is
			// left over from earlier calls.
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			// JsonMapper.ToObject throws on malformed text; that exception and any thrown inside
			// DecodeFromJson are caught here, logged through MyLogger, and turned into a false
			// result.
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			// Overwrites every field; any value that comes out as 0 is still left out by
			// EncodeToJson.
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			this.max_sp_map_id = ProtocolHelper.GetRandNumber(); ///用户历史最高SP级关卡ID
			this.max_sp_reach_time = ProtocolHelper.GetRandNumber(); ///到达历史最高SP级关卡时间
			this.last_fight_time = ProtocolHelper.GetRandNumber(); ///最后战斗时间
			this.total_fight_seconds = ProtocolHelper.GetRandNumber(); ///总参战时长
			this.today_fight_seconds = ProtocolHelper.GetRandNumber(); ///今日参战时长
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			// Same values as the constructor; no other state needs clearing because this class has
			// no lists.
			this.user_id = 0; /// 用户ID
			this.max_sp_map_id = 0; /// 用户历史最高SP级关卡ID
			this.max_sp_reach_time = 0; /// 到达历史最高SP级关卡时间
			this.last_fight_time = 0; /// 最后战斗时间
			this.total_fight_seconds = 0; /// 总参战时长
			this.today_fight_seconds = 0; /// 今日参战时长
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
		}
	}
	///  保存用户玩家引导进度位集
	public class SavePlayerGuideBitset
	{
		/// <summary>
		/// Keys are a for user_id and d for guide_bitset; both default to 0 and are omitted from
		/// the JSON while 0.
		/// </summary>
		public Int32 user_id;  /// 用户ID
		public Int32 guide_bitset;  /// 引导位集配置

		public SavePlayerGuideBitset()
		{
			user_id = 0; /// 用户ID
			guide_bitset = 0; /// 引导位集配置
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			// The bitset is written as one plain integer; with both fields 0 the output is "{}".
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (guide_bitset != 0) ///引导位集配置
			{
				writer.WritePropertyName("d");
				writer.Write(this.guide_bitset);
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			// Only int-typed values are taken; a missing or non-int key leaves the field untouched
			// and the method still returns true.
			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///引导位集配置
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsInt)
				{
					this.guide_bitset = (int)field_j;
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			// Encodes through a fresh writer, so the returned text is just this one object.
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			// Parse or decode exceptions are logged and reported as false instead of propagating
			// to the caller.
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			// Both fields take random values; a zero still drops its key on encode.
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			this.guide_bitset = ProtocolHelper.GetRandNumber(); ///引导位集配置
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			// Clears both fields so a later DecodeFromJson cannot leave stale values behind.
			this.user_id = 0; /// 用户ID
			this.guide_bitset = 0; /// 引导位集配置
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
		}
	}
	///  保存用户充值内容位集
	public class SavePlayerRechargeBitset
	{
		/// <summary>
		/// Same layout and keys as SavePlayerGuideBitset: a for user_id, d for recharge_bitset, and
		/// zero values are never written.
		/// </summary>
		public Int32 user_id;  /// 用户ID
		public Int32 recharge_bitset;  /// 充值内容位集配置

		public SavePlayerRechargeBitset()
		{
			user_id = 0; /// 用户ID
			recharge_bitset = 0; /// 充值内容位集配置
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			// Writes the object; a recharge_bitset of 0 is omitted, so an empty bitset cannot be
			// sent explicitly.
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (recharge_bitset != 0) ///充值内容位集配置
			{
				writer.WritePropertyName("d");
				writer.Write(this.recharge_bitset);
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			// Missing or non-int keys are skipped and the old values stay; the return value only
			// says whether the root was an object.
			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///充值内容位集配置
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsInt)
				{
					this.recharge_bitset = (int)field_j;
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			// Failed parsing is logged and yields false; a successful parse returns whatever
			// DecodeFromJson reports.
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			// Random fill of both fields; the result is only as valid as the random numbers.
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			this.recharge_bitset = ProtocolHelper.GetRandNumber(); ///充值内容位集配置
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			// Restores the constructor defaults.
			this.user_id = 0; /// 用户ID
			this.recharge_bitset = 0; /// 充值内容位集配置
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
		}
	}
	///  道具清单保存
	public class SaveItemList
	{
		/// <summary>
		/// Static and public, so the limit is shared by every SaveItemList and a change to it
		/// affects all instances; it sets both how many items RandFillSelf adds and where
		/// VerifyFieldLength cuts the list.
		/// </summary>
		public static Int32 data_array_max_len = 40;
		public Int32 user_id;  /// 用户ID
		/// <summary>
		/// Created empty in the constructor; EncodeToJson and VerifyFieldLength read Count, so the
		/// list must not be set to null before encoding.
		/// </summary>
		public List<ItemUnit> data_array;  /// 数据

		public SaveItemList()
		{
			user_id = 0; /// 用户ID
			data_array = new List<ItemUnit>();
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			// Trims the list to 40 and checks every element before writing, so an encode also
			// changes the instance.
			VerifyFieldLength();
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			// An empty list is left out entirely instead of being written as [], so decode cannot
			// tell an empty list from a missing one.
			if (data_array.Count > 0) ///数据
			{
				writer.WritePropertyName("d");
				writer.WriteArrayStart();
				// Each element writes its own nested object into the same writer, between the
				// array brackets.
				foreach (ItemUnit i in data_array) {
					i.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///数据
			{
				LitJson.JsonData field_j = jsonData["d"];
				// A "d" value that is not an array is ignored and the list is left as it was.
				if (field_j.IsArray)
				{
					// Decoded elements are appended, not substituted: decoding the same 3-item
					// message twice without ResetMsg leaves 6 items. No length limit applies here,
					// so a 60-element array yields 60 items until the next encode trims them to
					// 40.
					for (int i = 0; i < field_j.Count; ++i) {
						ItemUnit m = new ItemUnit();
						// The element's return value is not checked, so a non-object entry still
						// adds an ItemUnit holding its default values.
						m.DecodeFromJson(field_j[i]);
						this.data_array.Add(m);
					}
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			// Appends 40 random items to whatever is already there; with 5 existing items Count
			// becomes 45, and the next encode drops the last 5 random ones.
			for (int i = 0; i < data_array_max_len; ++i) {
				ItemUnit m = new ItemUnit();
				m.RandFillSelf();
				this.data_array.Add(m);
			}
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			this.user_id = 0; /// 用户ID
			// Clear is what makes a following DecodeFromJson start from an empty list instead of
			// appending to old items.
			this.data_array.Clear(); /// 数据, 列表重置
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
			// Over the limit the tail is cut: Count 45 gives RemoveRange(40, 5), keeping items 0
			// to 39. The log text uses the default ToString, which gives the type name.
			if (this.data_array.Count > data_array_max_len) {
				MyLogger.LogError (this.ToString () + ".data_array LengthOverFlow");
				this.data_array.RemoveRange (data_array_max_len, this.data_array.Count -  data_array_max_len); // LengthOverFlow, TRUNCATE
			}
			// Runs after the trim, so only the kept items check their own limits.
			foreach (ItemUnit m in data_array) {
				m.VerifyFieldLength ();
			}
		}

	};
	///  用户资料
	public class SaveSkinList
	{
		/// <summary>
		/// Same limit rules as in SaveItemList: static, shared by all SaveSkinList instances, used
		/// by RandFillSelf and VerifyFieldLength.
		/// </summary>
		public static Int32 data_array_max_len = 40;
		public Int32 user_id;  /// 用户ID
		public List<SkinInfo> data_array;  /// 数据

		public SaveSkinList()
		{
			user_id = 0; /// 用户ID
			data_array = new List<SkinInfo>();
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			// Trims to 40 and lets each SkinInfo check itself before anything is written.
			VerifyFieldLength();
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			// An empty list produces no "d" key; only user_id, if non-zero, remains.
			if (data_array.Count > 0) ///数据
			{
				writer.WritePropertyName("d");
				writer.WriteArrayStart();
				foreach (SkinInfo i in data_array) {
					i.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///数据
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsArray)
				{
					// Appends each decoded SkinInfo to the current list, so call ResetMsg first to
					// avoid mixing old and new skins; no 40-item cap applies while decoding.
					for (int i = 0; i < field_j.Count; ++i) {
						SkinInfo m = new SkinInfo();
						m.DecodeFromJson(field_j[i]);
						this.data_array.Add(m);
					}
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			// Adds 40 random skins on top of existing ones; anything past 40 is cut at the next
			// encode.
			for (int i = 0; i < data_array_max_len; ++i) {
				SkinInfo m = new SkinInfo();
				m.RandFillSelf();
				this.data_array.Add(m);
			}
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			this.user_id = 0; /// 用户ID
			this.data_array.Clear(); /// 数据, 列表重置
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
			// Example: 41 skins become 40 after RemoveRange(40, 1); the error is logged once per
			// call, not once per removed item.
			if (this.data_array.Count > data_array_max_len) {
				MyLogger.LogError (this.ToString () + ".data_array LengthOverFlow");
				this.data_array.RemoveRange (data_array_max_len, this.data_array.Count -  data_array_max_len); // LengthOverFlow, TRUNCATE
			}
			foreach (SkinInfo m in data_array) {
				m.VerifyFieldLength ();
			}
		}

	};
	///  弓角色保存
	public class SaveRoleList
	{
		/// <summary>
		/// Limit shared by all SaveRoleList instances, same as the other list classes.
		/// </summary>
		public static Int32 data_array_max_len = 40;
		public Int32 user_id;  /// 用户ID
		public List<RoleInfo> data_array;  /// 数据

		public SaveRoleList()
		{
			user_id = 0; /// 用户ID
			data_array = new List<RoleInfo>();
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			// Trimming and per-element checks happen before the writer is touched.
			VerifyFieldLength();
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (data_array.Count > 0) ///数据
			{
				writer.WritePropertyName("d");
				writer.WriteArrayStart();
				// Each RoleInfo writes one nested object in list order; order is kept through a
				// decode.
				foreach (RoleInfo i in data_array) {
					i.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///数据
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsArray)
				{
					// Elements are appended, and a non-object entry still adds a default RoleInfo
					// because the element decode result is not checked.
					for (int i = 0; i < field_j.Count; ++i) {
						RoleInfo m = new RoleInfo();
						m.DecodeFromJson(field_j[i]);
						this.data_array.Add(m);
					}
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			// Appends 40 random roles; on a non-empty list the total passes 40 until the next
			// encode.
			for (int i = 0; i < data_array_max_len; ++i) {
				RoleInfo m = new RoleInfo();
				m.RandFillSelf();
				this.data_array.Add(m);
			}
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			this.user_id = 0; /// 用户ID
			this.data_array.Clear(); /// 数据, 列表重置
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
			// Keeps the first 40 roles and drops the rest, then checks each kept role.
			if (this.data_array.Count > data_array_max_len) {
				MyLogger.LogError (this.ToString () + ".data_array LengthOverFlow");
				this.data_array.RemoveRange (data_array_max_len, this.data_array.Count -  data_array_max_len); // LengthOverFlow, TRUNCATE
			}
			foreach (RoleInfo m in data_array) {
				m.VerifyFieldLength ();
			}
		}

	};
	///  保存玩家的属性信息
	public class SavePlayerProp
	{
		/// <summary>
		/// Keys are a, p, e, c and d; d here carries magic_diamond. Keys only have meaning within
		/// their own class, since other classes use d for different fields.
		/// </summary>
		public Int32 user_id;  /// 用户ID
		public Int32 player_level;  /// 玩家等级
		public Int32 player_exp;  /// 玩家经验
		public Int32 magic_crystal;  /// 神力晶石
		public Int32 magic_diamond;  /// 神力钻石

		public SavePlayerProp()
		{
			user_id = 0; /// 用户ID
			player_level = 0; /// 玩家等级
			player_exp = 0; /// 玩家经验
			magic_crystal = 0; /// 神力晶石
			magic_diamond = 0; /// 神力钻石
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			// Zero-valued counters such as a level of 0 or no crystals are omitted, so the
			// receiver sees them as absent.
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (player_level != 0) ///玩家等级
			{
				writer.WritePropertyName("p");
				writer.Write(this.player_level);
			}
			if (player_exp != 0) ///玩家经验
			{
				writer.WritePropertyName("e");
				writer.Write(this.player_exp);
			}
			if (magic_crystal != 0) ///神力晶石
			{
				writer.WritePropertyName("c");
				writer.Write(this.magic_crystal);
			}
			if (magic_diamond != 0) ///神力钻石
			{
				writer.WritePropertyName("d");
				writer.Write(this.magic_diamond);
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			// Each property is taken only when present and int-typed; an absent key keeps the
			// current value rather than becoming 0.
			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("p"))///玩家等级
			{
				LitJson.JsonData field_j = jsonData["p"];
				if (field_j.IsInt)
				{
					this.player_level = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("e"))///玩家经验
			{
				LitJson.JsonData field_j = jsonData["e"];
				if (field_j.IsInt)
				{
					this.player_exp = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("c"))///神力晶石
			{
				LitJson.JsonData field_j = jsonData["c"];
				if (field_j.IsInt)
				{
					this.magic_crystal = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///神力钻石
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsInt)
				{
					this.magic_diamond = (int)field_j;
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			// New writer each call, then one encoded object returned as text.
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			// Random values for every property; no range limits are applied.
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			this.player_level = ProtocolHelper.GetRandNumber(); ///玩家等级
			this.player_exp = ProtocolHelper.GetRandNumber(); ///玩家经验
			this.magic_crystal = ProtocolHelper.GetRandNumber(); ///神力晶石
			this.magic_diamond = ProtocolHelper.GetRandNumber(); ///神力钻石
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			// Restores the all-zero state of the constructor.
			this.user_id = 0; /// 用户ID
			this.player_level = 0; /// 玩家等级
			this.player_exp = 0; /// 玩家经验
			this.magic_crystal = 0; /// 神力晶石
			this.magic_diamond = 0; /// 神力钻石
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
		}
	}
	///  用户关卡完成状态
	public class SavePassMapList
	{
		/// <summary>
		/// One map completion per message; keys a, p and f. A pass_flag of 0 is omitted, so a
		/// receiver sees the same as when the key is missing.
		/// </summary>
		public Int32 user_id;  /// 用户ID
		public Int32 map_level_id;  /// 关卡ID
		public Int32 pass_flag;  /// 完成状态

		public SavePassMapList()
		{
			user_id = 0; /// 用户ID
			map_level_id = 0; /// 关卡ID
			pass_flag = 0; /// 完成状态
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			// Writes whichever of the three fields is non-zero.
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (map_level_id != 0) ///关卡ID
			{
				writer.WritePropertyName("p");
				writer.Write(this.map_level_id);
			}
			if (pass_flag != 0) ///完成状态
			{
				writer.WritePropertyName("f");
				writer.Write(this.pass_flag);
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			// Decoding has the same skip-on-missing behaviour, so the three fields can come from
			// two different messages if the instance is reused without ResetMsg.
			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("p"))///关卡ID
			{
				LitJson.JsonData field_j = jsonData["p"];
				if (field_j.IsInt)
				{
					this.map_level_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("f"))///完成状态
			{
				LitJson.JsonData field_j = jsonData["f"];
				if (field_j.IsInt)
				{
					this.pass_flag = (int)field_j;
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			// All three fields get random values.
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			this.map_level_id = ProtocolHelper.GetRandNumber(); ///关卡ID
			this.pass_flag = ProtocolHelper.GetRandNumber(); ///完成状态
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			this.user_id = 0; /// 用户ID
			this.map_level_id = 0; /// 关卡ID
			this.pass_flag = 0; /// 完成状态
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
		}
	}
	///  商店信息
	public class SaveShopList
	{
		/// <summary>
		/// Limit shared by all SaveShopList instances, same rules as the other list classes.
		/// </summary>
		public static Int32 data_array_max_len = 40;
		public Int32 user_id;  /// 用户ID
		public List<ShopUnit> data_array;  /// 数据

		public SaveShopList()
		{
			user_id = 0; /// 用户ID
			data_array = new List<ShopUnit>();
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			// Trims to 40 shop units and checks each before writing.
			VerifyFieldLength();
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			// An empty shop list writes no "d" key at all.
			if (data_array.Count > 0) ///数据
			{
				writer.WritePropertyName("d");
				writer.WriteArrayStart();
				foreach (ShopUnit i in data_array) {
					i.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///数据
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsArray)
				{
					// Appends one ShopUnit per array entry with no count check; the cap is applied
					// only when encoding.
					for (int i = 0; i < field_j.Count; ++i) {
						ShopUnit m = new ShopUnit();
						m.DecodeFromJson(field_j[i]);
						this.data_array.Add(m);
					}
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			// Appends 40 random shop units to the existing list.
			for (int i = 0; i < data_array_max_len; ++i) {
				ShopUnit m = new ShopUnit();
				m.RandFillSelf();
				this.data_array.Add(m);
			}
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			this.user_id = 0; /// 用户ID
			this.data_array.Clear(); /// 数据, 列表重置
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
			// Cuts the list back to 40, then lets each remaining ShopUnit check its own fields.
			if (this.data_array.Count > data_array_max_len) {
				MyLogger.LogError (this.ToString () + ".data_array LengthOverFlow");
				this.data_array.RemoveRange (data_array_max_len, this.data_array.Count -  data_array_max_len); // LengthOverFlow, TRUNCATE
			}
			foreach (ShopUnit m in data_array) {
				m.VerifyFieldLength ();
			}
		}

	};
	//  用户形象资料
	public class SaveAvatarList
	{
		/// <summary>
		/// Same cap of 40, shared by all SaveAvatarList instances; here the list holds plain
		/// integers instead of nested objects.
		/// </summary>
		public static Int32 data_array_max_len = 40;
		public Int32 user_id;  /// 用户ID
		public List<Int32> data_array;  /// 数据

		public SaveAvatarList()
		{
			user_id = 0; /// 用户ID
			data_array = new List<Int32>();
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (data_array.Count > 0) ///数据
			{
				writer.WritePropertyName("d");
				writer.WriteArrayStart();
				// Elements are written as bare numbers, and unlike the scalar fields a 0 element
				// is still written, so list positions are kept.
				foreach (int i in data_array) {
					writer.Write(i);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("d"))///数据
			{
				LitJson.JsonData field_j = jsonData["d"];
				if (field_j.IsArray)
				{
					// Unlike the scalar fields, elements get no IsInt check before the cast;
					// called through DecodeFromString, any exception the cast raises is caught and
					// logged, with the elements added so far left in the list.
					for (int i = 0; i < field_j.Count; ++i) {
						this.data_array.Add((int)field_j[i]);
					}
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			for (int i = 0; i < data_array_max_len; ++i) {
				// Appends 40 random integers to the list.
				this.data_array.Add(ProtocolHelper.GetRandNumber()); ///数据
			}
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			this.user_id = 0; /// 用户ID
			// Clear empties the list so a following decode does not append to old ids.
			this.data_array.Clear(); /// 数据, 列表重置
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
			// Only a length cut is needed here because plain integers have no nested limits; 50
			// ids become 40.
			if (this.data_array.Count > data_array_max_len) {
				MyLogger.LogError (this.ToString () + ".data_array LengthOverFlow");
				this.data_array.RemoveRange (data_array_max_len, this.data_array.Count -  data_array_max_len); // LengthOverFlow, TRUNCATE
			}
		}

	};
	///  充值信息
	public class SaveRechargeInfo
	{
		/// <summary>
		/// Maximum order_sn length, counted in C# string characters; static and shared by all
		/// instances.
		/// </summary>
		public static Int32 order_sn_max_len = 128;
		public Int32 user_id;  /// 用户ID
		public Int32 recharge_money;  /// 充值金额
		/// <summary>
		/// The only string field in this file; it starts as "" and is omitted from the JSON while
		/// null or empty.
		/// </summary>
		public string order_sn;  /// 订单单号
		public Int32 month_total_pay;  /// 30天累计充值

		public SaveRechargeInfo()
		{
			user_id = 0; /// 用户ID
			recharge_money = 0; /// 充值金额
			order_sn = "";
			month_total_pay = 0; /// 30天累计充值
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			// Cuts order_sn to 128 characters before writing.
			VerifyFieldLength();
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (recharge_money != 0) ///充值金额
			{
				writer.WritePropertyName("r");
				writer.Write(this.recharge_money);
			}
			// Both null and "" suppress the "o" key, so neither can be told apart from a missing
			// order number.
			if (null != order_sn && order_sn.Length > 0) ///订单单号
			{
				writer.WritePropertyName("o");
				writer.Write(this.order_sn);
			}
			if (month_total_pay != 0) ///30天累计充值
			{
				writer.WritePropertyName("p");
				writer.Write(this.month_total_pay);
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("r"))///充值金额
			{
				LitJson.JsonData field_j = jsonData["r"];
				if (field_j.IsInt)
				{
					this.recharge_money = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("o"))///订单单号
			{
				LitJson.JsonData field_j = jsonData["o"];
				// Only a JSON string is accepted for "o"; a number there is ignored and order_sn
				// keeps its previous value.
				if (field_j.IsString)
				{
					this.order_sn = (string)field_j;
				}
			}
			if (jsonData.ContainsKey("p"))///30天累计充值
			{
				LitJson.JsonData field_j = jsonData["p"];
				if (field_j.IsInt)
				{
					this.month_total_pay = (int)field_j;
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			this.recharge_money = ProtocolHelper.GetRandNumber(); ///充值金额
			// Asks for a random string of 128 characters, the same as order_sn_max_len.
			this.order_sn = ProtocolHelper.GenerateRandStr(128); ///订单单号
			this.month_total_pay = ProtocolHelper.GetRandNumber(); ///30天累计充值
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			this.user_id = 0; /// 用户ID
			this.recharge_money = 0; /// 充值金额
			// Reset to "" rather than null, matching the constructor.
			this.order_sn = ""; /// 订单单号
			this.month_total_pay = 0; /// 30天累计充值
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
			// Example: a 130-character order_sn becomes its first 128 characters via Substring(0,
			// 128); null is skipped by the first test.
			if (this.order_sn != null && this.order_sn.Length > order_sn_max_len) {
				MyLogger.LogError (this.ToString () + ".order_sn LengthOverFlow");
				this.order_sn = this.order_sn.Substring (0, order_sn_max_len); // LengthOverFlow, TRUNCATE
			}
		}
	}
	///  保存玩家的在线秒数
	public class SavePlayerOnlineSeconds
	{
		/// <summary>
		/// Keys are a, r, o and p; zero values are never written, so a today_online_seconds of 0 is
		/// not distinguished from an absent key.
		/// </summary>
		public Int32 user_id;  /// 用户ID
		public Int32 online_refresh_time;  /// 上线刷新时间
		public Int32 today_online_seconds;  /// 今日在线秒数
		public Int32 global_online_seconds;  /// 全局累计在线秒数

		public SavePlayerOnlineSeconds()
		{
			user_id = 0; /// 用户ID
			online_refresh_time = 0; /// 上线刷新时间
			today_online_seconds = 0; /// 今日在线秒数
			global_online_seconds = 0; /// 全局累计在线秒数
		}

		///////////////////////////////////////////
		// 设置结构体数据到JSON字符串的实例对象中
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			// Writes the non-zero fields in declaration order.
			writer.WriteObjectStart();

			if (user_id != 0) ///用户ID
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (online_refresh_time != 0) ///上线刷新时间
			{
				writer.WritePropertyName("r");
				writer.Write(this.online_refresh_time);
			}
			if (today_online_seconds != 0) ///今日在线秒数
			{
				writer.WritePropertyName("o");
				writer.Write(this.today_online_seconds);
			}
			if (global_online_seconds != 0) ///全局累计在线秒数
			{
				writer.WritePropertyName("p");
				writer.Write(this.global_online_seconds);
			}
			writer.WriteObjectEnd();
		}
		/// 通过JsonData对象设置结构体数据
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (! jsonData.IsObject) {
				return false;
			}

			// Fields missing from the message keep their current values; ResetMsg first if the
			// instance is reused.
			if (jsonData.ContainsKey("a"))///用户ID
			{
				LitJson.JsonData field_j = jsonData["a"];
				if (field_j.IsInt)
				{
					this.user_id = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("r"))///上线刷新时间
			{
				LitJson.JsonData field_j = jsonData["r"];
				if (field_j.IsInt)
				{
					this.online_refresh_time = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("o"))///今日在线秒数
			{
				LitJson.JsonData field_j = jsonData["o"];
				if (field_j.IsInt)
				{
					this.today_online_seconds = (int)field_j;
				}
			}
			if (jsonData.ContainsKey("p"))///全局累计在线秒数
			{
				LitJson.JsonData field_j = jsonData["p"];
				if (field_j.IsInt)
				{
					this.global_online_seconds = (int)field_j;
				}
			}
			return true;
		}
		/// 编码成为JSON字符串
		public string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		/// 从JSON字符串解码构造Protocol实例
		public bool DecodeFromString(string msg)
		{
			try {
				LitJson.JsonData jsonData = JsonMapper.ToObject (msg);
				return this.DecodeFromJson (jsonData);
			} catch (Exception ex) {
				MyLogger.LogError (ex.ToString ());
			}
			return false;
		}
		/// 随机填满结构体内部字段
		public void RandFillSelf()
		{
			// Random values for all four fields, with no relation enforced between today's and the
			// total seconds.
			this.user_id = ProtocolHelper.GetRandNumber(); ///用户ID
			this.online_refresh_time = ProtocolHelper.GetRandNumber(); ///上线刷新时间
			this.today_online_seconds = ProtocolHelper.GetRandNumber(); ///今日在线秒数
			this.global_online_seconds = ProtocolHelper.GetRandNumber(); ///全局累计在线秒数
		}
		/// 重置结构体内部字段
		public void ResetMsg()
		{
			// Clears all four counters back to 0.
			this.user_id = 0; /// 用户ID
			this.online_refresh_time = 0; /// 上线刷新时间
			this.today_online_seconds = 0; /// 今日在线秒数
			this.global_online_seconds = 0; /// 全局累计在线秒数
		}
		/// 检查整个结构范围内，字段数组是否已经超出协议定义最大长度
		public void VerifyFieldLength()
		{
		}
	}
}
