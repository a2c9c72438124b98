/*
 * Defines one JSON message class per protocol exchange: payment orders and their results, SMS
 * requests, phone binding, user tokens, gift codes and fighter diamond or item sync. Every class
 * has public fields and the same set of methods. Encoding runs EncodeToString, then EncodeToJson,
 * then VerifyFieldLength, which shortens oversized strings or lists in place; after that each
 * field is written under a one-letter key only when it differs from its zero, empty or Invalid
 * default. Decoding runs DecodeFromString, then DecodeFromJson, which copies a key only when it is
 * present and has the expected JSON type, and leaves every other field unchanged. ResetMsg
 * restores the constructor defaults, and RandFillSelf fills fields with ProtocolHelper random
 * data.
 */
using System;
using System.Collections.Generic;

namespace NetIOLayer
{
	/// <summary>
	/// Pay order request or reply. The keys r, m, p, g and a carry response_code, game_order_id,
	/// pay_type, goods_id and paycenter_return_data.
	/// </summary>
	public class CreatePayOrderMsg
	{
		/// <summary>
		/// These are the same values ResetMsg assigns. Keep the two in step when a field is added,
		/// or a reset instance will differ from a new one.
		/// </summary>
		public CreatePayOrderMsg()
		{
			response_code = EResponseCode.Invalid;
			game_order_id = "";
			pay_type = EPayType.Invalid;
			goods_id = 0;
			paycenter_return_data = "";
		}
		/// <summary>
		/// VerifyFieldLength runs first, so encoding can change the instance itself: an over-long
		/// string on this object is shortened for good, not only in the output. Each field is then
		/// written only when it is not at its default, so a receiver must read a missing key as
		/// that default.
		/// </summary>
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			// Invalid is never sent. A decoder that finds no r key keeps whatever response_code it
			// already held.
			if (response_code != EResponseCode.Invalid)
			{
				writer.WritePropertyName("r");
				writer.Write((int)response_code);
			}
			if (game_order_id != null && game_order_id.Length > 0)
			{
				writer.WritePropertyName("m");
				writer.Write(game_order_id);
			}
			if (pay_type != 0)
			{
				writer.WritePropertyName("p");
				writer.Write((int)pay_type);
			}
			// A goods_id of 0 is never written, so on the wire 0 cannot be told apart from a
			// goods_id that was never set.
			if (goods_id != 0)
			{
				writer.WritePropertyName("g");
				writer.Write(goods_id);
			}
			if (paycenter_return_data != null && paycenter_return_data.Length > 0)
			{
				writer.WritePropertyName("a");
				writer.Write(paycenter_return_data);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// Returns false only when the root is not a JSON object. Missing keys and values of the
		/// wrong JSON type are skipped without error and the field keeps its current value. For
		/// example, {"m":"A1","g":"5"} sets game_order_id to A1 and leaves goods_id unchanged,
		/// because "5" is a string. Call ResetMsg before reusing an instance, or old and new data
		/// mix.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("r"))
			{
				LitJson.JsonData jsonData_r = jsonData["r"];
				if (jsonData_r.IsInt)
				{
					// An int cast to an enum stores any integer, including one that matches no
					// EResponseCode member.
					response_code = (EResponseCode)(int)jsonData_r;
				}
			}
			if (jsonData.ContainsKey("m"))
			{
				LitJson.JsonData jsonData_m = jsonData["m"];
				if (jsonData_m.IsString)
				{
					game_order_id = (string)jsonData_m;
				}
			}
			if (jsonData.ContainsKey("p"))
			{
				LitJson.JsonData jsonData_p = jsonData["p"];
				if (jsonData_p.IsInt)
				{
					pay_type = (EPayType)(int)jsonData_p;
				}
			}
			if (jsonData.ContainsKey("g"))
			{
				LitJson.JsonData jsonData_g = jsonData["g"];
				if (jsonData_g.IsInt)
				{
					goods_id = (int)jsonData_g;
				}
			}
			if (jsonData.ContainsKey("a"))
			{
				LitJson.JsonData jsonData_a = jsonData["a"];
				if (jsonData_a.IsString)
				{
					paycenter_return_data = (string)jsonData_a;
				}
			}
			return true;
		}
		/// <summary>
		/// Uses a new writer on each call. Because this goes through EncodeToJson, turning the
		/// message into a string can also shorten its fields.
		/// </summary>
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		/// <summary>
		/// Parse errors thrown by JsonMapper.ToObject are caught, logged and returned as false.
		/// Text that parses but is not an object also gives false, through DecodeFromJson.
		/// </summary>
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// Test filler. The strings are requested at the same lengths as their static limits (64
		/// and 96). response_code and pay_type are not touched.
		/// </summary>
		public void RandFillSelf()
		{
			game_order_id = ProtocolHelper.GenerateRandStr(64);
			goods_id = ProtocolHelper.GetRandNumber();
			paycenter_return_data = ProtocolHelper.GenerateRandStr(96);
		}

		/// <summary>
		/// Restores the constructor values. Call it before decoding into a reused instance, because
		/// DecodeFromJson overwrites only the keys it finds.
		/// </summary>
		public void ResetMsg()
		{
			response_code = EResponseCode.Invalid;
			game_order_id = "";
			pay_type = EPayType.Invalid;
			goods_id = 0;
			paycenter_return_data = "";
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			// A string longer than its limit is logged and then cut to its first max_len
			// characters. For example, a 70-character game_order_id keeps characters 0 to 63. A
			// null string passes and is later skipped by EncodeToJson.
			if (game_order_id != null && game_order_id.Length > CreatePayOrderMsg.game_order_id_max_len)
			{
				// No ToString override appears in this class, so the logged prefix is the object's
				// type name.
				MyLogger.LogError(this.ToString() + ".game_order_id LengthOverFlow");
				game_order_id = game_order_id.Substring(0, CreatePayOrderMsg.game_order_id_max_len);
			}
			if (paycenter_return_data != null && paycenter_return_data.Length > CreatePayOrderMsg.paycenter_return_data_max_len)
			{
				MyLogger.LogError(this.ToString() + ".paycenter_return_data LengthOverFlow");
				paycenter_return_data = paycenter_return_data.Substring(0, CreatePayOrderMsg.paycenter_return_data_max_len);
			}
		}
		public EResponseCode response_code;
		public string game_order_id;
		/// <summary>
		/// Static and writable, so the limit is shared by every CreatePayOrderMsg. Changing it
		/// changes truncation for all instances from the next encode on.
		/// </summary>
		public static int game_order_id_max_len = 64;
		public EPayType pay_type;
		public int goods_id;
		public string paycenter_return_data;
		public static int paycenter_return_data_max_len = 96;
	}
	/// <summary>
	/// Poll request with one field, game_order_id, under key m. When that field is empty or null,
	/// it encodes as an empty object.
	/// </summary>
	public class PollPayOrderCmd
	{
		public PollPayOrderCmd()
		{
			game_order_id = "";
		}
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (game_order_id != null && game_order_id.Length > 0)
			{
				writer.WritePropertyName("m");
				writer.Write(game_order_id);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// Any JSON object decodes successfully, even {}. The only failure is a root that is not an
		/// object.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("m"))
			{
				LitJson.JsonData jsonData_m = jsonData["m"];
				if (jsonData_m.IsString)
				{
					game_order_id = (string)jsonData_m;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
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
			// Requests 64 characters, which matches game_order_id_max_len, so VerifyFieldLength
			// leaves the value as it is.
			game_order_id = ProtocolHelper.GenerateRandStr(64);
		}

		public void ResetMsg()
		{
			game_order_id = "";
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			if (game_order_id != null && game_order_id.Length > PollPayOrderCmd.game_order_id_max_len)
			{
				MyLogger.LogError(this.ToString() + ".game_order_id LengthOverFlow");
				game_order_id = game_order_id.Substring(0, PollPayOrderCmd.game_order_id_max_len);
			}
		}
		public string game_order_id;
		public static int game_order_id_max_len = 64;
	}
	/// <summary>
	/// Poll reply. It uses the same m key as PollPayOrderCmd and adds r for response_code. Decoding
	/// looks keys up by name, so the order of m and r in the text does not matter.
	/// </summary>
	public class PollPayOrderMsg
	{
		public PollPayOrderMsg()
		{
			game_order_id = "";
			response_code = EResponseCode.Invalid;
		}
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (game_order_id != null && game_order_id.Length > 0)
			{
				writer.WritePropertyName("m");
				writer.Write(game_order_id);
			}
			if (response_code != EResponseCode.Invalid)
			{
				writer.WritePropertyName("r");
				writer.Write((int)response_code);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// Same rules as the other decoders: an absent or wrongly typed key leaves the field as it
		/// was.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("m"))
			{
				LitJson.JsonData jsonData_m = jsonData["m"];
				if (jsonData_m.IsString)
				{
					game_order_id = (string)jsonData_m;
				}
			}
			if (jsonData.ContainsKey("r"))
			{
				LitJson.JsonData jsonData_r = jsonData["r"];
				if (jsonData_r.IsInt)
				{
					response_code = (EResponseCode)(int)jsonData_r;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// response_code is not randomized. It keeps its current value, and that value is sent only
		/// if it is not Invalid.
		/// </summary>
		public void RandFillSelf()
		{
			game_order_id = ProtocolHelper.GenerateRandStr(64);
		}

		public void ResetMsg()
		{
			game_order_id = "";
			response_code = EResponseCode.Invalid;
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			if (game_order_id != null && game_order_id.Length > PollPayOrderMsg.game_order_id_max_len)
			{
				MyLogger.LogError(this.ToString() + ".game_order_id LengthOverFlow");
				game_order_id = game_order_id.Substring(0, PollPayOrderMsg.game_order_id_max_len);
			}
		}
		public string game_order_id;
		public static int game_order_id_max_len = 64;
		public EResponseCode response_code;
	}
	/// <summary>
	/// Payment result notice. The keys are m (order id), p (real_pay_amount), i (report_ip), c
	/// (notify_result_code), v (pay_order_status) and s (http_session_id).
	/// </summary>
	public class NotifyPayResult
	{
		public NotifyPayResult()
		{
			game_order_id = "";
			real_pay_amount = 0;
			report_ip = "";
			notify_result_code = "";
			pay_order_status = 0;
			http_session_id = 0;
		}
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (game_order_id != null && game_order_id.Length > 0)
			{
				writer.WritePropertyName("m");
				writer.Write(game_order_id);
			}
			// real_pay_amount, pay_order_status and http_session_id are all left out when 0, so a
			// receiver reads their absence as 0.
			if (real_pay_amount != 0)
			{
				writer.WritePropertyName("p");
				writer.Write(real_pay_amount);
			}
			if (report_ip != null && report_ip.Length > 0)
			{
				writer.WritePropertyName("i");
				writer.Write(report_ip);
			}
			if (notify_result_code != null && notify_result_code.Length > 0)
			{
				writer.WritePropertyName("c");
				writer.Write(notify_result_code);
			}
			if (pay_order_status != 0)
			{
				writer.WritePropertyName("v");
				writer.Write(pay_order_status);
			}
			if (http_session_id != 0)
			{
				writer.WritePropertyName("s");
				writer.Write(http_session_id);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// The string fields need JSON strings and the int fields need JSON integers. A number sent
		/// as text, such as "100" under p, is ignored.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("m"))
			{
				LitJson.JsonData jsonData_m = jsonData["m"];
				if (jsonData_m.IsString)
				{
					game_order_id = (string)jsonData_m;
				}
			}
			if (jsonData.ContainsKey("p"))
			{
				LitJson.JsonData jsonData_p = jsonData["p"];
				if (jsonData_p.IsInt)
				{
					real_pay_amount = (int)jsonData_p;
				}
			}
			if (jsonData.ContainsKey("i"))
			{
				LitJson.JsonData jsonData_i = jsonData["i"];
				if (jsonData_i.IsString)
				{
					report_ip = (string)jsonData_i;
				}
			}
			if (jsonData.ContainsKey("c"))
			{
				LitJson.JsonData jsonData_c = jsonData["c"];
				if (jsonData_c.IsString)
				{
					notify_result_code = (string)jsonData_c;
				}
			}
			if (jsonData.ContainsKey("v"))
			{
				LitJson.JsonData jsonData_v = jsonData["v"];
				if (jsonData_v.IsInt)
				{
					pay_order_status = (int)jsonData_v;
				}
			}
			if (jsonData.ContainsKey("s"))
			{
				LitJson.JsonData jsonData_s = jsonData["s"];
				if (jsonData_s.IsInt)
				{
					http_session_id = (int)jsonData_s;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// String lengths match the static limits of 64, 48 and 48. The int fields take whatever
		/// GetRandNumber returns.
		/// </summary>
		public void RandFillSelf()
		{
			game_order_id = ProtocolHelper.GenerateRandStr(64);
			real_pay_amount = ProtocolHelper.GetRandNumber();
			report_ip = ProtocolHelper.GenerateRandStr(48);
			notify_result_code = ProtocolHelper.GenerateRandStr(48);
			pay_order_status = ProtocolHelper.GetRandNumber();
			http_session_id = ProtocolHelper.GetRandNumber();
		}

		/// <summary>
		/// Mirrors the constructor, so a reset instance encodes the same way as a new one.
		/// </summary>
		public void ResetMsg()
		{
			game_order_id = "";
			real_pay_amount = 0;
			report_ip = "";
			notify_result_code = "";
			pay_order_status = 0;
			http_session_id = 0;
		}
		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			// Each of the three string fields is checked on its own, so one overflow does not
			// affect the others. The int fields have no limit.
			if (game_order_id != null && game_order_id.Length > NotifyPayResult.game_order_id_max_len)
			{
				MyLogger.LogError(this.ToString() + ".game_order_id LengthOverFlow");
				game_order_id = game_order_id.Substring(0, NotifyPayResult.game_order_id_max_len);
			}
			if (report_ip != null && report_ip.Length > NotifyPayResult.report_ip_max_len)
			{
				MyLogger.LogError(this.ToString() + ".report_ip LengthOverFlow");
				report_ip = report_ip.Substring(0, NotifyPayResult.report_ip_max_len);
			}
			if (notify_result_code != null && notify_result_code.Length > NotifyPayResult.notify_result_code_max_len)
			{
				MyLogger.LogError(this.ToString() + ".notify_result_code LengthOverFlow");
				notify_result_code = notify_result_code.Substring(0, NotifyPayResult.notify_result_code_max_len);
			}
		}
		public string game_order_id;
		public static int game_order_id_max_len = 64;
		public int real_pay_amount;
		public string report_ip;
		public static int report_ip_max_len = 48;
		public string notify_result_code;
		public static int notify_result_code_max_len = 48;
		public int pay_order_status;
		public int http_session_id;
	}
	// 同步用户宝石
	public class SyncFighterDiamond
	{
		public SyncFighterDiamond()
		{
			user_id = 0;
			magic_diamond = 0;
			fight_id = 0;
		}
		/// <summary>
		/// With every field at 0 the output is an empty object.
		/// </summary>
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (user_id != 0)
			{
				writer.WritePropertyName("m");
				writer.Write(user_id);
			}
			if (magic_diamond != 0)
			{
				writer.WritePropertyName("p");
				writer.Write(magic_diamond);
			}
			if (fight_id != 0)
			{
				writer.WritePropertyName("f");
				writer.Write(fight_id);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// A value that is not an int, such as 1.5 or "7", leaves the matching field unchanged.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("m"))
			{
				LitJson.JsonData jsonData_m = jsonData["m"];
				if (jsonData_m.IsInt)
				{
					user_id = (int)jsonData_m;
				}
			}
			if (jsonData.ContainsKey("p"))
			{
				LitJson.JsonData jsonData_p = jsonData["p"];
				if (jsonData_p.IsInt)
				{
					magic_diamond = (int)jsonData_p;
				}
			}
			if (jsonData.ContainsKey("f"))
			{
				LitJson.JsonData jsonData_f = jsonData["f"];
				if (jsonData_f.IsInt)
				{
					fight_id = (int)jsonData_f;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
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
			user_id = ProtocolHelper.GetRandNumber();
			magic_diamond = ProtocolHelper.GetRandNumber();
			fight_id = ProtocolHelper.GetRandNumber();
		}

		public void ResetMsg()
		{
			user_id = 0;
			magic_diamond = 0;
			fight_id = 0;
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
		}
		/// <summary>
		/// The int fields have no length limit, which leaves the VerifyFieldLength above with
		/// nothing to do. A field is written only when it is not 0.
		/// </summary>
		public int user_id;
		public int magic_diamond;
		public int fight_id;
	}
	// 同步用户道具列表
	public class SyncFighterItemList
	{
		public SyncFighterItemList()
		{
			user_id = 0;
			item_list = new List<ItemUnit>();
			fight_id = 0;
		}
		/// <summary>
		/// item_list must not be null. VerifyFieldLength and the Count check below both read it, so
		/// a null list throws before anything is written.
		/// </summary>
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (user_id != 0)
			{
				writer.WritePropertyName("m");
				writer.Write(user_id);
			}
			// An empty list is left out altogether, so a receiver sees no p key rather than an
			// empty array.
			if (item_list.Count > 0)
			{
				writer.WritePropertyName("p");
				writer.WriteArrayStart();
				foreach (ItemUnit itemRet in item_list)
				{
					itemRet.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			if (fight_id != 0)
			{
				writer.WritePropertyName("f");
				writer.Write(fight_id);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("m"))
			{
				LitJson.JsonData jsonData_m = jsonData["m"];
				if (jsonData_m.IsInt)
				{
					user_id = (int)jsonData_m;
				}
			}
			// Decoded items are added after whatever item_list already holds. Decoding twice into
			// one instance without ResetMsg doubles the entries.
			if (jsonData.ContainsKey("p"))
			{
				LitJson.JsonData jsonData_p = jsonData["p"];
				if (jsonData_p.IsArray)
				{
					for (int index = 0; index < jsonData_p.Count; index++)
					{
						ItemUnit itemRet = new ItemUnit();
						// The result of ItemUnit.DecodeFromJson is not checked, so an array
						// element that fails to decode still adds a new ItemUnit to the list.
						itemRet.DecodeFromJson(jsonData_p[index]);
						item_list.Add(itemRet);
					}
				}
			}
			if (jsonData.ContainsKey("f"))
			{
				LitJson.JsonData jsonData_f = jsonData["f"];
				if (jsonData_f.IsInt)
				{
					fight_id = (int)jsonData_f;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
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
			user_id = ProtocolHelper.GetRandNumber();
			// Adds ten items, the same count as item_list_max_len, after any items already in the
			// list.
			for ( int index = 0; index < 10; index++)
			{
				ItemUnit itemRet = new ItemUnit();
				itemRet.RandFillSelf();
				item_list.Add(itemRet);
			}
			fight_id = ProtocolHelper.GetRandNumber();
		}

		public void ResetMsg()
		{
			user_id = 0;
			// Clear empties the existing list object rather than replacing it, so outside
			// references to item_list see the change.
			item_list.Clear();
			fight_id = 0;
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			// A list longer than the limit is cut back to its first 10 entries. For example, 13
			// items give RemoveRange(10, 3), which drops indexes 10 to 12.
			if (item_list.Count > SyncFighterItemList.item_list_max_len)
			{
				MyLogger.LogError(this.ToString() + ".item_list LengthOverFlow");
				item_list.RemoveRange(10, item_list.Count - 10);
			}
			// Runs after the list is shortened, so only the kept items trim their own fields,
			// before EncodeToJson writes the array.
			foreach (ItemUnit itemRet in item_list)
			{
				itemRet.VerifyFieldLength();
			}
		}
		public int user_id;
		public List<ItemUnit> item_list;
		public static int item_list_max_len = 10;
		public int fight_id;
	}
	/// <summary>
	/// SMS request with phone_number under p and sms_type under t.
	/// </summary>
	public class SendSMSCmd
	{
		// 发送随机短信验证码功能
		public SendSMSCmd()
		{
			phone_number = "";
			sms_type = ESMSType.Invalid;
		}
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (phone_number != null && phone_number.Length > 0)
			{
				writer.WritePropertyName("p");
				writer.Write(phone_number);
			}
			// A sms_type whose integer value is 0 is never written, so a receiver that finds no t
			// key keeps its current sms_type.
			if (sms_type != 0)
			{
				writer.WritePropertyName("t");
				writer.Write((int)sms_type);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("p"))
			{
				LitJson.JsonData jsonData_p = jsonData["p"];
				if (jsonData_p.IsString)
				{
					phone_number = (string)jsonData_p;
				}
			}
			if (jsonData.ContainsKey("t"))
			{
				LitJson.JsonData jsonData_t = jsonData["t"];
				if (jsonData_t.IsInt)
				{
					sms_type = (ESMSType)(int)jsonData_t;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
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
			// Only phone_number is randomized, at its 16-character limit. sms_type keeps its
			// current value.
			phone_number = ProtocolHelper.GenerateRandStr(16);
		}

		public void ResetMsg()
		{
			phone_number = "";
			sms_type = ESMSType.Invalid;
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			// The phone number is capped at 16 characters. Longer input is logged and cut, not
			// rejected.
			if (phone_number != null && phone_number.Length > SendSMSCmd.phone_number_max_len)
			{
				MyLogger.LogError(this.ToString() + ".phone_number LengthOverFlow");
				phone_number = phone_number.Substring(0, SendSMSCmd.phone_number_max_len);
			}
		}
		public string phone_number;
		public static int phone_number_max_len = 16;
		public ESMSType sms_type; //短信类型
	}
	/// <summary>
	/// Phone binding request or reply. Key e carries real_name as Base64; every other string is
	/// sent as it is.
	/// </summary>
	public class BindPhoneNumberMsg
	{
		public BindPhoneNumberMsg()
		{
			response_code = EResponseCode.Invalid;
			bind_phone_number = "";
			verify_code = "";
			id_card_number = "";
			real_name = "";
		}
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (response_code != EResponseCode.Invalid)
			{
				writer.WritePropertyName("r");
				writer.Write((int)response_code);
			}
			if (bind_phone_number != null && bind_phone_number.Length > 0)
			{
				writer.WritePropertyName("b");
				writer.Write(bind_phone_number);
			}
			if (verify_code != null && verify_code.Length > 0)
			{
				writer.WritePropertyName("v");
				writer.Write(verify_code);
			}
			if (id_card_number != null && id_card_number.Length > 0)
			{
				writer.WritePropertyName("c");
				writer.Write(id_card_number);
			}
			// The field holds plain text, and the JSON carries the result of
			// ProtocolHelper.EncodeStringToBase64. The 32-character limit is applied to the plain
			// text before encoding, not to the Base64 form.
			if (real_name != null && real_name.Length > 0)
			{
				writer.WritePropertyName("e");
				writer.Write(ProtocolHelper.EncodeStringToBase64(real_name));
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("r"))
			{
				LitJson.JsonData jsonData_r = jsonData["r"];
				if (jsonData_r.IsInt)
				{
					response_code = (EResponseCode)(int)jsonData_r;
				}
			}
			if (jsonData.ContainsKey("b"))
			{
				LitJson.JsonData jsonData_b = jsonData["b"];
				if (jsonData_b.IsString)
				{
					bind_phone_number = (string)jsonData_b;
				}
			}
			if (jsonData.ContainsKey("v"))
			{
				LitJson.JsonData jsonData_v = jsonData["v"];
				if (jsonData_v.IsString)
				{
					verify_code = (string)jsonData_v;
				}
			}
			if (jsonData.ContainsKey("c"))
			{
				LitJson.JsonData jsonData_c = jsonData["c"];
				if (jsonData_c.IsString)
				{
					id_card_number = (string)jsonData_c;
				}
			}
			if (jsonData.ContainsKey("e"))
			{
				LitJson.JsonData jsonData_e = jsonData["e"];
				if (jsonData_e.IsString)
				{
					// Converted back to plain text as it is read. If DecodeBase64ToString throws,
					// DecodeFromJson does not catch it; only DecodeFromString's handler does.
					real_name = ProtocolHelper.DecodeBase64ToString((string)jsonData_e);
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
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
			bind_phone_number = ProtocolHelper.GenerateRandStr(16);
			verify_code = ProtocolHelper.GenerateRandStr(16);
			id_card_number = ProtocolHelper.GenerateRandStr(24);
			// Random test data is generated as plain text, so the Base64 step in EncodeToJson runs
			// on it the same way as on real input.
			real_name = ProtocolHelper.GenerateRandStr(32);
		}

		public void ResetMsg()
		{
			response_code = EResponseCode.Invalid;
			bind_phone_number = "";
			verify_code = "";
			id_card_number = "";
			real_name = "";
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			// Four separate limits: 16, 16, 24 and 32 characters. Each over-long field is logged
			// and cut on its own.
			if (bind_phone_number != null && bind_phone_number.Length > BindPhoneNumberMsg.bind_phone_number_max_len)
			{
				MyLogger.LogError(this.ToString() + ".bind_phone_number LengthOverFlow");
				bind_phone_number = bind_phone_number.Substring(0, BindPhoneNumberMsg.bind_phone_number_max_len);
			}
			if (verify_code != null && verify_code.Length > BindPhoneNumberMsg.verify_code_max_len)
			{
				MyLogger.LogError(this.ToString() + ".verify_code LengthOverFlow");
				verify_code = verify_code.Substring(0, BindPhoneNumberMsg.verify_code_max_len);
			}
			if (id_card_number != null && id_card_number.Length > BindPhoneNumberMsg.id_card_number_max_len)
			{
				MyLogger.LogError(this.ToString() + ".id_card_number LengthOverFlow");
				id_card_number = id_card_number.Substring(0, BindPhoneNumberMsg.id_card_number_max_len);
			}
			if (real_name != null && real_name.Length > BindPhoneNumberMsg.real_name_max_len)
			{
				MyLogger.LogError(this.ToString() + ".real_name LengthOverFlow");
				real_name = real_name.Substring(0, BindPhoneNumberMsg.real_name_max_len);
			}
		}
		public EResponseCode response_code;
		public string bind_phone_number;
		public static int bind_phone_number_max_len = 16;
		public string verify_code;
		public static int verify_code_max_len = 16;
		public string id_card_number;
		public static int id_card_number_max_len = 24;
		public string real_name;
		public static int real_name_max_len = 32;
	}
	/// <summary>
	/// Token reply. In this class key b carries user_token, so a key letter means something only
	/// within its own class.
	/// </summary>
	public class GetUserTokenMsg
	{
		public GetUserTokenMsg()
		{
			response_code = EResponseCode.Invalid;
			user_token = "";
		}
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (response_code != EResponseCode.Invalid)
			{
				writer.WritePropertyName("r");
				writer.Write((int)response_code);
			}
			if (user_token != null && user_token.Length > 0)
			{
				writer.WritePropertyName("b");
				writer.Write(user_token);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("r"))
			{
				LitJson.JsonData jsonData_r = jsonData["r"];
				if (jsonData_r.IsInt)
				{
					response_code = (EResponseCode)(int)jsonData_r;
				}
			}
			if (jsonData.ContainsKey("b"))
			{
				LitJson.JsonData jsonData_b = jsonData["b"];
				if (jsonData_b.IsString)
				{
					user_token = (string)jsonData_b;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// Only the token is filled, at its 64-character limit. response_code is left as it is.
		/// </summary>
		public void RandFillSelf()
		{
			user_token = ProtocolHelper.GenerateRandStr(64);
		}

		public void ResetMsg()
		{
			response_code = EResponseCode.Invalid;
			user_token = "";
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			// A token longer than 64 characters is logged and shortened before it is sent, so the
			// receiver gets only its first 64 characters.
			if (user_token != null && user_token.Length > GetUserTokenMsg.user_token_max_len)
			{
				MyLogger.LogError(this.ToString() + ".user_token LengthOverFlow");
				user_token = user_token.Substring(0, GetUserTokenMsg.user_token_max_len);
			}
		}
		public EResponseCode response_code;
		public string user_token;
		public static int user_token_max_len = 64;
	}
	/// <summary>
	/// Gift code request or reply. Here r is user_id and d is response_code, unlike other classes
	/// where r is response_code, so the text must be decoded with this class.
	/// </summary>
	public class UseGiftCodeCmd
	{
		public UseGiftCodeCmd()
		{
			user_id = 0;
			gate_id = 0;
			agent_id = 0;
			client_session_id = 0;
			code_value = "";
			// item_list is a single string here, capped at 128 characters, not a list of items.
			item_list = "";
			use_ip = "";
			use_mac = "";
			response_code = EResponseCode.Invalid;
		}
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			// The four int ids are sent only when they are not 0. A receiver cannot tell an id of
			// 0 from a missing one.
			if (user_id != 0)
			{
				writer.WritePropertyName("r");
				writer.Write(user_id);
			}
			if (gate_id != 0)
			{
				writer.WritePropertyName("b");
				writer.Write(gate_id);
			}
			if (agent_id != 0)
			{
				writer.WritePropertyName("g");
				writer.Write(agent_id);
			}
			if (client_session_id != 0)
			{
				writer.WritePropertyName("v");
				writer.Write(client_session_id);
			}
			if (code_value != null && code_value.Length > 0)
			{
				writer.WritePropertyName("c");
				writer.Write(code_value);
			}
			if (item_list != null && item_list.Length > 0)
			{
				writer.WritePropertyName("i");
				writer.Write(item_list);
			}
			if (use_ip != null && use_ip.Length > 0)
			{
				writer.WritePropertyName("u");
				writer.Write(use_ip);
			}
			if (use_mac != null && use_mac.Length > 0)
			{
				writer.WritePropertyName("a");
				writer.Write(use_mac);
			}
			if (response_code != EResponseCode.Invalid)
			{
				writer.WritePropertyName("d");
				writer.Write((int)response_code);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// Wrong JSON types are skipped field by field. For example, {"r":"12","c":"X"} sets
		/// code_value and leaves user_id unchanged.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}

			if (jsonData.ContainsKey("r"))
			{
				LitJson.JsonData jsonData_r = jsonData["r"];
				if (jsonData_r.IsInt)
				{
					user_id = (int)jsonData_r;
				}
			}
			if (jsonData.ContainsKey("b"))
			{
				LitJson.JsonData jsonData_b = jsonData["b"];
				if (jsonData_b.IsInt)
				{
					gate_id = (int)jsonData_b;
				}
			}
			if (jsonData.ContainsKey("g"))
			{
				LitJson.JsonData jsonData_g = jsonData["g"];
				if (jsonData_g.IsInt)
				{
					agent_id = (int)jsonData_g;
				}
			}
			if (jsonData.ContainsKey("v"))
			{
				LitJson.JsonData jsonData_v = jsonData["v"];
				if (jsonData_v.IsInt)
				{
					client_session_id = (int)jsonData_v;
				}
			}
			if (jsonData.ContainsKey("c"))
			{
				LitJson.JsonData jsonData_c = jsonData["c"];
				if (jsonData_c.IsString)
				{
					code_value = (string)jsonData_c;
				}
			}
			if (jsonData.ContainsKey("i"))
			{
				LitJson.JsonData jsonData_i = jsonData["i"];
				if (jsonData_i.IsString)
				{
					item_list = (string)jsonData_i;
				}
			}
			if (jsonData.ContainsKey("u"))
			{
				LitJson.JsonData jsonData_u = jsonData["u"];
				if (jsonData_u.IsString)
				{
					use_ip = (string)jsonData_u;
				}
			}
			if (jsonData.ContainsKey("a"))
			{
				LitJson.JsonData jsonData_a = jsonData["a"];
				if (jsonData_a.IsString)
				{
					use_mac = (string)jsonData_a;
				}
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jsonData_d = jsonData["d"];
				if (jsonData_d.IsInt)
				{
					response_code = (EResponseCode)(int)jsonData_d;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			EncodeToJson(jsonWriter);
			return jsonWriter.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try
			{
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
				return DecodeFromJson(jsonData);
			}
			catch (Exception e)
			{
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		/// <summary>
		/// String lengths match the static limits of 24, 128, 24 and 48. response_code is not
		/// randomized.
		/// </summary>
		public void RandFillSelf()
		{
			user_id = ProtocolHelper.GetRandNumber();
			gate_id = ProtocolHelper.GetRandNumber();
			agent_id = ProtocolHelper.GetRandNumber();
			client_session_id = ProtocolHelper.GetRandNumber();
			code_value = ProtocolHelper.GenerateRandStr(24);
			item_list = ProtocolHelper.GenerateRandStr(128);
			use_ip = ProtocolHelper.GenerateRandStr(24);
			use_mac = ProtocolHelper.GenerateRandStr(48);
		}

		public void ResetMsg()
		{
			user_id = 0;
			gate_id = 0;
			agent_id = 0;
			client_session_id = 0;
			code_value = "";
			item_list = "";
			use_ip = "";
			use_mac = "";
			response_code = EResponseCode.Invalid;
		}

		//定长防溢出处理函数
		public void VerifyFieldLength()
		{
			// Each of the four string fields is checked separately against its static limit. A
			// null field passes and is later skipped when writing.
			if (code_value != null && code_value.Length > UseGiftCodeCmd.code_value_max_len)
			{
				MyLogger.LogError(this.ToString() + ".code_value LengthOverFlow");
				code_value = code_value.Substring(0, UseGiftCodeCmd.code_value_max_len);
			}
			if (item_list != null && item_list.Length > UseGiftCodeCmd.item_list_max_len)
			{
				MyLogger.LogError(this.ToString() + ".item_list LengthOverFlow");
				item_list = item_list.Substring(0, UseGiftCodeCmd.item_list_max_len);
			}
			if (use_ip != null && use_ip.Length > UseGiftCodeCmd.use_ip_max_len)
			{
				MyLogger.LogError(this.ToString() + ".use_ip LengthOverFlow");
				use_ip = use_ip.Substring(0, UseGiftCodeCmd.use_ip_max_len);
			}
			if (use_mac != null && use_mac.Length > UseGiftCodeCmd.use_mac_max_len)
			{
				MyLogger.LogError(this.ToString() + ".use_mac LengthOverFlow");
				use_mac = use_mac.Substring(0, UseGiftCodeCmd.use_mac_max_len);
			}
		}
		public int user_id;
		public int gate_id;
		public int agent_id;
		public int client_session_id;
		public string code_value;
		public static int code_value_max_len = 24;
		public string item_list;
		public static int item_list_max_len = 128;
		public string use_ip;
		public static int use_ip_max_len = 24;
		public string use_mac;
		public static int use_mac_max_len = 48;
		public EResponseCode response_code;
	}
};
