/*
 * Defines LitJson-based message types that share one set of members: EncodeToJson writes
 * non-default fields under single-letter keys, DecodeFromJson reads them back, and EncodeToString
 * and DecodeFromString wrap these around a fresh JsonWriter or JsonMapper.ToObject. Encoding first
 * calls VerifyFieldLength, which truncates lists and strings in place to their static maximum
 * lengths, so encoding can change the object it is called on. Container types hand each entry to
 * the element type's own methods: ItemList drives ItemUnit, ShopList drives ShopUnit and
 * RedPointGroup drives IntVector. Decoding only overwrites fields whose key is present with the
 * expected JSON type, and it appends to lists, so ResetMsg should run before an instance is reused
 * for a new message.
 */
using System;
using System.Collections.Generic;
using LitJson;
using NetIOLayer;

namespace NetIOLayer
{
	/// <summary>
	/// Holds three int fields keyed i, t and n. The keys, not the field names, are what goes into
	/// the JSON, so renaming a key breaks compatibility with the peer.
	/// </summary>
	public class ItemUnit
	{
		public int item_id;
		public int expired_time;
		public int item_num;
		public ItemUnit()
		{
			item_id = 0;
			expired_time = 0;
			item_num = 0;
		}
		/// <summary>
		/// Zero-valued fields are omitted, so item_id=5, expired_time=0, item_num=2 encodes as
		/// {"i":5,"n":2}, and an all-zero unit encodes as {}. The decoder leaves a field unchanged
		/// when its key is absent, so absent means zero only on a fresh or reset instance.
		/// </summary>
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (item_id != 0)
			{
				writer.WritePropertyName("i"); writer.Write(item_id);
			}
			if (expired_time != 0)
			{
				writer.WritePropertyName("t"); writer.Write(expired_time);
			}
			if (item_num != 0)
			{
				writer.WritePropertyName("n"); writer.Write(item_num);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// Returns false only when the input is not a JSON object; a key holding the wrong type is
		/// skipped without any report. LitJson stores integers too large for int as long, so IsInt
		/// is false for a value such as 3000000000 and the field keeps its prior value.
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
					item_id =  (int)value;
				}
			}
			if (jsonData.ContainsKey("t"))
			{
				JsonData value = jsonData["t"];
				if (value.IsInt)
				{
					expired_time =  (int)value;
				}
			}
			if (jsonData.ContainsKey("n"))
			{
				JsonData value = jsonData["n"];
				if (value.IsInt)
				{
					item_num =  (int)value;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		/// <summary>
		/// Malformed text makes JsonMapper.ToObject throw. The exception text goes to
		/// MyLogger.LogError and the method returns false, so callers get the same false for
		/// unparsable text and for a root that is not an object.
		/// </summary>
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		public void RandFillSelf()
		{
			item_id = ProtocolHelper.GetRandNumber();
			expired_time = ProtocolHelper.GetRandNumber();
			item_num = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			item_id = 0;
			expired_time = 0;
			item_num = 0;
		}
		/// <summary>
		/// Empty because the type has no list or string fields to bound; containers still call it
		/// for each element.
		/// </summary>
		public void VerifyFieldLength()
		{
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// A page of ItemUnit entries: page_index under p, page_count under c and the entries as an
	/// array under i, capped at data_array_max_len when encoded.
	/// </summary>
	public class ItemList
	{
		public int page_index;
		public int page_count;
		public List<ItemUnit> data_array;
		/// <summary>
		/// Bound enforced by VerifyFieldLength; it is static and writable, so changing it affects
		/// every ItemList.
		/// </summary>
		public static int data_array_max_len = 100;
		public ItemList()
		{
			page_index = 0;
			page_count = 0;
			data_array = new List<ItemUnit>();
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (page_index != 0)
			{
				writer.WritePropertyName("p"); writer.Write(page_index);
			}
			if (page_count != 0)
			{
				writer.WritePropertyName("c"); writer.Write(page_count);
			}
			// An empty list writes no i key, so decoding that output leaves the receiver's
			// data_array as it was.
			if (data_array.Count > 0)
			{
				writer.WritePropertyName("i");
				writer.WriteArrayStart();
				foreach (var item in data_array)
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
			if (jsonData.ContainsKey("p"))
			{
				JsonData value = jsonData["p"];
				if (value.IsInt)
				{
					page_index =  (int)value;
				}
			}
			if (jsonData.ContainsKey("c"))
			{
				JsonData value = jsonData["c"];
				if (value.IsInt)
				{
					page_count =  (int)value;
				}
			}
			if (jsonData.ContainsKey("i"))
			{
				JsonData array_value = jsonData["i"];
				if (array_value.IsArray)
				{
					// Each element goes into a new ItemUnit whose false return is discarded, so an
					// element that is not an object is still appended as an all-zero unit. Entries
					// are added after any already held, and no length limit is applied on decode.
					for (int i = 0; i < array_value.Count; ++i)
					{
						ItemUnit v = new ItemUnit();
						v.DecodeFromJson(array_value[i]);
						data_array.Add(v);
					}
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// Appends exactly 100 random units, the value of data_array_max_len. Calling it twice
		/// without ResetMsg gives 200 entries, which the next encode trims back to 100.
		/// </summary>
		public void RandFillSelf()
		{
			page_index = ProtocolHelper.GetRandNumber();
			page_count = ProtocolHelper.GetRandNumber();
			for (var i=0;i<100;i++)
			{
				ItemUnit v = new ItemUnit();
				v.RandFillSelf();
				data_array.Add(v);
			}
		}
		public void ResetMsg()
		{
			page_index = 0;
			page_count = 0;
			data_array.Clear();
		}
		/// <summary>
		/// Keeps the first data_array_max_len entries: with 130 entries, RemoveRange(100, 30) drops
		/// indices 100 to 129. ToString is not overridden, so the logged prefix is the type name
		/// NetIOLayer.ItemList.
		/// </summary>
		public void VerifyFieldLength()
		{
			if (data_array.Count > data_array_max_len)
			{
				MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
				data_array.RemoveRange(data_array_max_len, data_array.Count - data_array_max_len);
			}
			// Each remaining element is checked as well, although ItemUnit's check is empty.
			foreach (var item in data_array)
			{
				item.VerifyFieldLength();
			}
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// Pairs a list of int ids, written as an array under i, with one layer value under t. At most
	/// buff_id_list_max_len (40) ids are encoded.
	/// </summary>
	public class BuffLayerUnit
	{
		public List<int> buff_id_list;
		public int buff_layer;
		public static int buff_id_list_max_len = 40;
		public BuffLayerUnit()
		{
			buff_id_list = new List<int>();
			buff_layer = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			// The id array is written before t, but DecodeFromJson looks keys up by name, so key
			// order does not matter.
			if (buff_id_list.Count > 0)
			{
				writer.WritePropertyName("i");
				writer.WriteArrayStart();
				foreach (var item in buff_id_list)
				{
					writer.Write(item);
				}
				writer.WriteArrayEnd();
			}
			if (buff_layer != 0)
			{
				writer.WritePropertyName("t"); writer.Write(buff_layer);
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
				JsonData array_value = jsonData["i"];
				if (array_value.IsArray)
				{
					// Elements are cast to int without an IsInt check. LitJson throws
					// InvalidCastException for a non-int element; ids added before it stay in the
					// list, buff_layer is not read, and DecodeFromString returns false.
					for (int i = 0; i < array_value.Count; ++i)
					{
						buff_id_list.Add( (int)array_value[i]);
					}
				}
			}
			if (jsonData.ContainsKey("t"))
			{
				JsonData value = jsonData["t"];
				if (value.IsInt)
				{
					buff_layer =  (int)value;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// Appends 40 ids, exactly the limit, so one fill on an empty instance encodes without
		/// truncation.
		/// </summary>
		public void RandFillSelf()
		{
			for (var i=0;i<40;i++)
			{
				buff_id_list.Add(ProtocolHelper.GetRandNumber());
			}
			buff_layer = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			buff_id_list.Clear();
			buff_layer = 0;
		}
		/// <summary>
		/// Keeps the first 40 ids; for example, 45 ids become 40 through RemoveRange(40, 5).
		/// </summary>
		public void VerifyFieldLength()
		{
			if (buff_id_list.Count > buff_id_list_max_len)
			{
				MyLogger.LogError(ToString() + ".buff_id_list LengthOverFlow");
				buff_id_list.RemoveRange(buff_id_list_max_len, buff_id_list.Count - buff_id_list_max_len);
			}
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// Uses the same layout and keys as ItemUnit (i, t, n) with different field meanings, so the
	/// two encode identically and the JSON alone cannot tell them apart.
	/// </summary>
	public class ShopUnit
	{
		public int goods_id;
		public int already_buy_times;
		public int refresh_time;
		public ShopUnit()
		{
			goods_id = 0;
			already_buy_times = 0;
			refresh_time = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (goods_id != 0)
			{
				writer.WritePropertyName("i"); writer.Write(goods_id);
			}
			if (already_buy_times != 0)
			{
				writer.WritePropertyName("t"); writer.Write(already_buy_times);
			}
			if (refresh_time != 0)
			{
				writer.WritePropertyName("n"); writer.Write(refresh_time);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// As with ItemUnit, an absent or non-int key leaves the field untouched, so absent means
		/// zero only on a fresh or reset instance.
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
					goods_id =  (int)value;
				}
			}
			if (jsonData.ContainsKey("t"))
			{
				JsonData value = jsonData["t"];
				if (value.IsInt)
				{
					already_buy_times =  (int)value;
				}
			}
			if (jsonData.ContainsKey("n"))
			{
				JsonData value = jsonData["n"];
				if (value.IsInt)
				{
					refresh_time =  (int)value;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		public void RandFillSelf()
		{
			goods_id = ProtocolHelper.GetRandNumber();
			already_buy_times = ProtocolHelper.GetRandNumber();
			refresh_time = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			goods_id = 0;
			already_buy_times = 0;
			refresh_time = 0;
		}
		public void VerifyFieldLength()
		{
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// Wraps ShopUnit entries in an object with a single array key i; an empty list encodes as {}.
	/// </summary>
	public class ShopList
	{
		public List<ShopUnit> data;
		public static int data_max_len = 100;
		public ShopList()
		{
			data = new List<ShopUnit>();
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (data.Count > 0)
			{
				writer.WritePropertyName("i");
				writer.WriteArrayStart();
				foreach (var item in data)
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
				JsonData array_value = jsonData["i"];
				if (array_value.IsArray)
				{
					// Each ShopUnit's return value is discarded, so elements that are not objects
					// become all-zero units. Entries are added to whatever data already holds.
					for (int i = 0; i < array_value.Count; ++i)
					{
						ShopUnit v = new ShopUnit();
						v.DecodeFromJson(array_value[i]);
						data.Add(v);
					}
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// Adds 100 random units, matching data_max_len.
		/// </summary>
		public void RandFillSelf()
		{
			for (var i=0;i<100;i++)
			{
				ShopUnit v = new ShopUnit();
				v.RandFillSelf();
				data.Add(v);
			}
		}
		public void ResetMsg()
		{
			data.Clear();
		}
		/// <summary>
		/// Trims in place to the first data_max_len entries, then has each unit run its own check.
		/// </summary>
		public void VerifyFieldLength()
		{
			if (data.Count > data_max_len)
			{
				MyLogger.LogError(ToString() + ".data LengthOverFlow");
				data.RemoveRange(data_max_len, data.Count - data_max_len);
			}
			foreach (var item in data)
			{
				item.VerifyFieldLength();
			}
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// Two int coordinates under x and y. The origin encodes as {} because both zero fields are
	/// omitted, and decoding {} leaves the existing coordinates in place.
	/// </summary>
	public class Position
	{
		public int x;
		public int y;
		public Position()
		{
			x = 0;
			y = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (x != 0)
			{
				writer.WritePropertyName("x"); writer.Write(x);
			}
			if (y != 0)
			{
				writer.WritePropertyName("y"); writer.Write(y);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("x"))
			{
				JsonData value = jsonData["x"];
				if (value.IsInt)
				{
					x =  (int)value;
				}
			}
			if (jsonData.ContainsKey("y"))
			{
				JsonData value = jsonData["y"];
				if (value.IsInt)
				{
					y =  (int)value;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		public void RandFillSelf()
		{
			x = ProtocolHelper.GetRandNumber();
			y = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			x = 0;
			y = 0;
		}
		public void VerifyFieldLength()
		{
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// Seven fields under keys d, f, v, b, i, k and c; VerifyFieldLength caps the three strings at
	/// 16, 16 and 32 characters.
	/// </summary>
	public class ServerIsUpFSToBS
	{
		public int fight_id;
		public string public_ip;
		public string private_ip;
		public int fight_port;
		public int balance_id;
		public string public_key;
		public int max_seat_count;
		public static int public_ip_max_len = 16;
		public static int private_ip_max_len = 16;
		public static int public_key_max_len = 32;
		public ServerIsUpFSToBS()
		{
			fight_id = 0;
			public_ip = "";
			private_ip = "";
			fight_port = 0;
			balance_id = 0;
			public_key = "";
			max_seat_count = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (fight_id != 0)
			{
				writer.WritePropertyName("d"); writer.Write(fight_id);
			}
			// Null and empty strings are both omitted. A null field is therefore not transmitted,
			// and the receiver keeps its own value, which is "" on a fresh instance.
			if (public_ip != null && public_ip.Length > 0)
			{
				writer.WritePropertyName("f"); writer.Write(public_ip);
			}
			if (private_ip != null && private_ip.Length > 0)
			{
				writer.WritePropertyName("v"); writer.Write(private_ip);
			}
			if (fight_port != 0)
			{
				writer.WritePropertyName("b"); writer.Write(fight_port);
			}
			if (balance_id != 0)
			{
				writer.WritePropertyName("i"); writer.Write(balance_id);
			}
			if (public_key != null && public_key.Length > 0)
			{
				writer.WritePropertyName("k"); writer.Write(public_key);
			}
			if (max_seat_count != 0)
			{
				writer.WritePropertyName("c"); writer.Write(max_seat_count);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				JsonData value = jsonData["d"];
				if (value.IsInt)
				{
					fight_id =  (int)value;
				}
			}
			if (jsonData.ContainsKey("f"))
			{
				JsonData value = jsonData["f"];
				// A string field is set only when the JSON value is a string; a number under f,
				// for example, is ignored rather than converted.
				if (value.IsString)
				{
					public_ip =  (string)value;
				}
			}
			if (jsonData.ContainsKey("v"))
			{
				JsonData value = jsonData["v"];
				if (value.IsString)
				{
					private_ip =  (string)value;
				}
			}
			if (jsonData.ContainsKey("b"))
			{
				JsonData value = jsonData["b"];
				if (value.IsInt)
				{
					fight_port =  (int)value;
				}
			}
			if (jsonData.ContainsKey("i"))
			{
				JsonData value = jsonData["i"];
				if (value.IsInt)
				{
					balance_id =  (int)value;
				}
			}
			if (jsonData.ContainsKey("k"))
			{
				JsonData value = jsonData["k"];
				if (value.IsString)
				{
					public_key =  (string)value;
				}
			}
			if (jsonData.ContainsKey("c"))
			{
				JsonData value = jsonData["c"];
				if (value.IsInt)
				{
					max_seat_count =  (int)value;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// Random strings are generated at exactly each field's maximum length, so a fill on its
		/// own never triggers truncation in VerifyFieldLength.
		/// </summary>
		public void RandFillSelf()
		{
			fight_id = ProtocolHelper.GetRandNumber();
			public_ip = ProtocolHelper.GenerateRandStr(16);
			private_ip = ProtocolHelper.GenerateRandStr(16);
			fight_port = ProtocolHelper.GetRandNumber();
			balance_id = ProtocolHelper.GetRandNumber();
			public_key = ProtocolHelper.GenerateRandStr(32);
			max_seat_count = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			fight_id = 0;
			public_ip = "";
			private_ip = "";
			fight_port = 0;
			balance_id = 0;
			public_key = "";
			max_seat_count = 0;
		}
		/// <summary>
		/// Cuts each overlong string to its first max_len characters with Substring; a 20-character
		/// public_ip keeps characters 0 to 15. Null strings are skipped.
		/// </summary>
		public void VerifyFieldLength()
		{
			if (public_ip != null && public_ip.Length > public_ip_max_len)
			{
				MyLogger.LogError(ToString() + ".public_ip LengthOverFlow");
				public_ip = public_ip.Substring(0, public_ip_max_len);
			}
			if (private_ip != null && private_ip.Length > private_ip_max_len)
			{
				MyLogger.LogError(ToString() + ".private_ip LengthOverFlow");
				private_ip = private_ip.Substring(0, private_ip_max_len);
			}
			if (public_key != null && public_key.Length > public_key_max_len)
			{
				MyLogger.LogError(ToString() + ".public_key LengthOverFlow");
				public_key = public_key.Substring(0, public_key_max_len);
			}
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// Combines an int under b with an IntVector under d; IntVector's own methods handle the
	/// encoding and decoding of d.
	/// </summary>
	public class RedPointGroup
	{
		public int bitset0031;
		public IntVector achievement_sub_type_list;
		public RedPointGroup()
		{
			bitset0031 = 0;
			achievement_sub_type_list = new IntVector();
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (bitset0031 != 0)
			{
				writer.WritePropertyName("b"); writer.Write(bitset0031);
			}
			// Unlike every other field here, d is written unconditionally, so the encoded object
			// always has a d key, whatever IntVector writes for it.
			writer.WritePropertyName("d");
			achievement_sub_type_list.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("b"))
			{
				JsonData value = jsonData["b"];
				if (value.IsInt)
				{
					bitset0031 =  (int)value;
				}
			}
			// The value is passed on without a type check and IntVector's return value is
			// discarded, so this method returns true whatever d holds.
			if (jsonData.ContainsKey("d"))
			{
				JsonData value = jsonData["d"];
				achievement_sub_type_list.DecodeFromJson(value);
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		public void RandFillSelf()
		{
			bitset0031 = ProtocolHelper.GetRandNumber();
			achievement_sub_type_list.RandFillSelf();
		}
		public void ResetMsg()
		{
			bitset0031 = 0;
			achievement_sub_type_list.ResetMsg();
		}
		public void VerifyFieldLength()
		{
			achievement_sub_type_list.VerifyFieldLength();
		}
	}
}

namespace NetIOLayer
{
	/// <summary>
	/// Carries device and client details under eight single-letter keys. Brand and model pass
	/// through ProtocolHelper's base64 helpers; the other strings are sent as plain text.
	/// </summary>
	public class DeviceEnterMsg
	{
		public string device_id;
		public int agent_id;
		public DevicePlatformType platform_type;
		public string device_brand;
		public string device_model;
		public string client_ip;
		public string client_version;
		public int login_time;
		public static int device_id_max_len = 64;
		public static int device_brand_max_len = 64;
		public static int device_model_max_len = 64;
		public static int client_ip_max_len = 32;
		public static int client_version_max_len = 16;
		public DeviceEnterMsg()
		{
			device_id = "";
			agent_id = 0;
			platform_type = DevicePlatformType.Invalid;
			device_brand = "";
			device_model = "";
			client_ip = "";
			client_version = "";
			login_time = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (device_id != null && device_id.Length > 0)
			{
				writer.WritePropertyName("d"); writer.Write(device_id);
			}
			if (agent_id != 0)
			{
				writer.WritePropertyName("a"); writer.Write(agent_id);
			}
			// The enum is compared with 0 and written as its int value. Decoding casts the int
			// back without checking that it names a defined DevicePlatformType member.
			if (platform_type != 0)
			{
				writer.WritePropertyName("p"); writer.Write((int)platform_type);
			}
			if (device_brand != null && device_brand.Length > 0)
			{
				// The length limits apply to the text before EncodeStringToBase64, not to the
				// encoded string that is written. The receiver must apply DecodeBase64ToString to
				// recover it, as DecodeFromJson does.
				writer.WritePropertyName("b"); writer.Write(ProtocolHelper.EncodeStringToBase64(device_brand));
			}
			if (device_model != null && device_model.Length > 0)
			{
				writer.WritePropertyName("m"); writer.Write(ProtocolHelper.EncodeStringToBase64(device_model));
			}
			if (client_ip != null && client_ip.Length > 0)
			{
				writer.WritePropertyName("c"); writer.Write(client_ip);
			}
			if (client_version != null && client_version.Length > 0)
			{
				writer.WritePropertyName("v"); writer.Write(client_version);
			}
			if (login_time != 0)
			{
				writer.WritePropertyName("t"); writer.Write(login_time);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				JsonData value = jsonData["d"];
				if (value.IsString)
				{
					device_id =  (string)value;
				}
			}
			if (jsonData.ContainsKey("a"))
			{
				JsonData value = jsonData["a"];
				if (value.IsInt)
				{
					agent_id =  (int)value;
				}
			}
			if (jsonData.ContainsKey("p"))
			{
				JsonData value = jsonData["p"];
				if (value.IsInt)
				{
					platform_type = (DevicePlatformType) (int)value;
				}
			}
			if (jsonData.ContainsKey("b"))
			{
				JsonData value = jsonData["b"];
				if (value.IsString)
				{
					// Only b and m go through DecodeBase64ToString; the other strings are copied
					// as-is, so the peer must base64-encode exactly these two keys.
					device_brand = ProtocolHelper.DecodeBase64ToString((string)value);
				}
			}
			if (jsonData.ContainsKey("m"))
			{
				JsonData value = jsonData["m"];
				if (value.IsString)
				{
					device_model = ProtocolHelper.DecodeBase64ToString((string)value);
				}
			}
			if (jsonData.ContainsKey("c"))
			{
				JsonData value = jsonData["c"];
				if (value.IsString)
				{
					client_ip =  (string)value;
				}
			}
			if (jsonData.ContainsKey("v"))
			{
				JsonData value = jsonData["v"];
				if (value.IsString)
				{
					client_version =  (string)value;
				}
			}
			if (jsonData.ContainsKey("t"))
			{
				JsonData value = jsonData["t"];
				if (value.IsInt)
				{
					login_time =  (int)value;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			var writer = new JsonWriter();
			EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				var jsonData = JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (System.Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// Sets every field except platform_type, which keeps its current value. Each string is
		/// generated at its field's maximum length.
		/// </summary>
		public void RandFillSelf()
		{
			device_id = ProtocolHelper.GenerateRandStr(64);
			agent_id = ProtocolHelper.GetRandNumber();
			device_brand = ProtocolHelper.GenerateRandStr(64);
			device_model = ProtocolHelper.GenerateRandStr(64);
			client_ip = ProtocolHelper.GenerateRandStr(32);
			client_version = ProtocolHelper.GenerateRandStr(16);
			login_time = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			device_id = "";
			agent_id = 0;
			platform_type = DevicePlatformType.Invalid;
			device_brand = "";
			device_model = "";
			client_ip = "";
			client_version = "";
			login_time = 0;
		}
		/// <summary>
		/// Runs at the start of EncodeToJson, so an overlong device_id of, say, 70 characters is
		/// logged and permanently shortened to 64 on this object. agent_id, platform_type and
		/// login_time have no bound.
		/// </summary>
		public void VerifyFieldLength()
		{
			if (device_id != null && device_id.Length > device_id_max_len)
			{
				MyLogger.LogError(ToString() + ".device_id LengthOverFlow");
				device_id = device_id.Substring(0, device_id_max_len);
			}
			if (device_brand != null && device_brand.Length > device_brand_max_len)
			{
				MyLogger.LogError(ToString() + ".device_brand LengthOverFlow");
				device_brand = device_brand.Substring(0, device_brand_max_len);
			}
			if (device_model != null && device_model.Length > device_model_max_len)
			{
				MyLogger.LogError(ToString() + ".device_model LengthOverFlow");
				device_model = device_model.Substring(0, device_model_max_len);
			}
			if (client_ip != null && client_ip.Length > client_ip_max_len)
			{
				MyLogger.LogError(ToString() + ".client_ip LengthOverFlow");
				client_ip = client_ip.Substring(0, client_ip_max_len);
			}
			if (client_version != null && client_version.Length > client_version_max_len)
			{
				MyLogger.LogError(ToString() + ".client_version LengthOverFlow");
				client_version = client_version.Substring(0, client_version_max_len);
			}
		}
	}
}
