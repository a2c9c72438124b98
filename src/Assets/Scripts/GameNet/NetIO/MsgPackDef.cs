/*
 * Defines the wire messages passed between a client and a gate, each a subclass of Message with a
 * fixed MSG_ID and a text header. A message is sent through EncodeToString. That method runs
 * EncodeToJson, which first calls VerifyFieldLength and so may shorten over-long strings in place,
 * and then frames the JSON as header, hex serial, hyphen, hex sign, equals sign, JSON body and
 * newline. Receiving runs the other way: DecodeFromString checks the header, lets the inherited
 * ParseMsgHeader find where the JSON starts, parses it with LitJson and passes the object to
 * DecodeFromJson. Zero or empty fields are left out when encoding, and decoding only overwrites
 * fields whose keys are present with the expected JSON type, so a reused instance should go
 * through ResetMsg before it decodes again. RandFillSelf and ResetMsg each set the inherited
 * serial and sign plus every payload field.
 */
using System;
using System.Text;
using UnityEngine;

namespace NetIOLayer {
/// <summary>
/// Gate-to-client message carrying one integer under the JSON key "d". Its header text is MSG_ID
/// written in hex (4111 is 0x100f, giving "#100f-"), and the other classes below follow the same
/// pattern, for example 4098 and "#1002-".
/// </summary>
public class GC_ADTransform_Msg : Message {

	public const int MSG_ID = 4111;
	public const string CONST_MSG_HEADER = "#100f-";

	/// <summary>
	/// Payload value. Zero also means "not sent": EncodeToJson skips it, and DecodeFromJson leaves
	/// the field unchanged when "d" is missing.
	/// </summary>
	public int data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.GateToClient;
	}

	public static GC_ADTransform_Msg AllocateMessage() {
		GC_ADTransform_Msg newMsg = new GC_ADTransform_Msg();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	/// <summary>
	/// Sets msg_id so that a freshly built instance already carries this class's id before anything
	/// is encoded.
	/// </summary>
	public GC_ADTransform_Msg() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		data = 0;
	}

	/// <summary>
	/// Produces {"d":value}, or {} when data is 0. A receiver that finds no key keeps its current
	/// value, so a 0 is only read as 0 if the receiving field was already 0, as it is after
	/// construction or ResetMsg.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		if (data != 0) {
			writer.WritePropertyName("d");
			writer.Write(data);
		}
		writer.WriteObjectEnd();
	}

	/// <summary>
	/// Returns false only when the root is not a JSON object. A missing "d" is skipped silently and
	/// the method still returns true. So is a "d" that LitJson does not type as int, such as the
	/// string "5" or a number too large for int, which LitJson reads as long.
	/// </summary>
	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			if (subData.IsInt) {
				data = (int)subData;
			}
		}
		return true;
	}

	/// <summary>
	/// Frames the message. For example, msg_sn 26, msg_sign 255 and data 5 give
	/// "#100f-1a-ff={"d":5}" followed by a newline. The hex comes from ToString("x"), so a negative
	/// serial appears in two's-complement form, with -1 written as "ffffffff". The 2048 is only the
	/// builder's starting capacity, and longer bodies still fit.
	/// </summary>
	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	/// <summary>
	/// Every exception is logged and turned into false, whether it is a null msg reaching
	/// StartsWith or malformed JSON rejected by LitJson. A header that belongs to a different
	/// message type returns false without logging anything.
	/// </summary>
	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			// The returned index marks where the JSON body begins, and everything from there to
			// the end of the string goes to LitJson.
			int pos = ParseMsgHeader(msg);
			// msg_id is set after ParseMsgHeader has run, so the instance ends up with this
			// class's id whatever the header parse did.
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	/// <summary>
	/// Fills the message with random values for the inherited serial, the sign and the payload.
	/// </summary>
	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		data = ProtocolHelper.GetRandNumber();
	}

	/// <summary>
	/// Restores the constructor's state. This matters before reusing an instance for decoding,
	/// because DecodeFromJson only overwrites keys that are present.
	/// </summary>
	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		data = 0;
	}

	public override bool GetShortFlag() {
		return true;
	}

	public void VerifyFieldLength() {
		
	}

}

/// <summary>
/// Client-to-gate request carrying an auth token ("t"), a user id ("a") and an integer ("d").
/// CG_PullPassMapList_Cmd, CG_SetCtrlSkin_Cmd and CG_PullSkinList_Cmd use the same three-field
/// layout and code paths and differ only in id and header.
/// </summary>
public class CG_PullPlayerFrontData_Cmd : Message {

	public const int MSG_ID = 4100;
	public const string CONST_MSG_HEADER = "#1004-";

	/// <summary>
	/// Static and writable, so changing it changes the limit for every instance of this class. Each
	/// other class keeps its own separate copy of the limit.
	/// </summary>
	public static int auth_token_max_len = 16;
	public string auth_token;
	public int user_id;
	public int data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.ClientToGate;
	}

	public static CG_PullPlayerFrontData_Cmd AllocateMessage() {
		CG_PullPlayerFrontData_Cmd newMsg = new CG_PullPlayerFrontData_Cmd();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public CG_PullPlayerFrontData_Cmd() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	/// <summary>
	/// VerifyFieldLength runs first, so encoding can shorten auth_token on the object itself and
	/// not just in the output text.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		// A null token and an empty token both produce no "t" key, and the receiver then keeps
		// whatever token it already held.
		if (auth_token != null && auth_token.Length > 0) {
			writer.WritePropertyName("t");
			writer.Write(auth_token);
		}
		if (user_id != 0) {
			writer.WritePropertyName("a");
			writer.Write(user_id);
		}
		if (data != 0) {
			writer.WritePropertyName("d");
			writer.Write(data);
		}
		writer.WriteObjectEnd();
	}

	/// <summary>
	/// Each key is read on its own. A body of {"a":7} sets user_id to 7 and leaves auth_token and
	/// data as they were.
	/// </summary>
	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("t")) {
			LitJson.JsonData subData = jsonData["t"];
			if (subData.IsString) {
				auth_token = (string)subData;
			}
		}
		if (jsonData.ContainsKey("a")) {
			LitJson.JsonData subData = jsonData["a"];
			if (subData.IsInt) {
				user_id = (int)subData;
			}
		}
		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			if (subData.IsInt) {
				data = (int)subData;
			}
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			// The header check above has already ruled out other message types, so from here on
			// any failure comes from the serial/sign part or the JSON body.
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		// The 16 passed here equals auth_token_max_len.
		auth_token = ProtocolHelper.GenerateRandStr(16);
		user_id = ProtocolHelper.GetRandNumber();
		data = ProtocolHelper.GetRandNumber();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	public override bool GetShortFlag() {
		return true;
	}

	/// <summary>
	/// Shortens the token instead of rejecting it. A 20-character token is logged as an overflow
	/// and cut to its first 16 characters, and the shortened value stays in the field after
	/// encoding. A null token is left as it is.
	/// </summary>
	public void VerifyFieldLength() {
		if (auth_token != null && auth_token.Length > auth_token_max_len) {
			MyLogger.LogError(ToString() + ".auth_token" + " LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
		}
	}

}

/// <summary>
/// Gate-to-client message wrapping a PlayerFrontData object under "d". Encoding, decoding, random
/// fill, reset and length checks are all handed to that nested object.
/// </summary>
public class GC_NoticePlayerFrontData_Msg : Message {

	public const int MSG_ID = 4101;
	public const string CONST_MSG_HEADER = "#1005-";

	public PlayerFrontData data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.GateToClient;
	}

	public static GC_NoticePlayerFrontData_Msg AllocateMessage() {
		GC_NoticePlayerFrontData_Msg newMsg = new GC_NoticePlayerFrontData_Msg();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public GC_NoticePlayerFrontData_Msg() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		// The nested object is created here, and none of this class's methods assign a new one. A
		// caller holding a reference to data therefore sees the values that later decodes write
		// into it.
		data = new PlayerFrontData();
	}

	/// <summary>
	/// "d" is always written, even when the nested object holds only defaults, because there is no
	/// emptiness check here.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		writer.WritePropertyName("d");
		data.EncodeToJson(writer);
		writer.WriteObjectEnd();
	}

	/// <summary>
	/// Decoding fills the existing nested object in place. This method's return value depends only
	/// on whether the outer JSON is an object.
	/// </summary>
	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			data.DecodeFromJson(subData);
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	/// <summary>
	/// Leaves the random choices for the payload to the nested object and only sets the serial and
	/// sign itself.
	/// </summary>
	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		data.RandFillSelf();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		data.ResetMsg();
	}

	public override bool GetShortFlag() {
		return true;
	}

	/// <summary>
	/// Hands the check to the nested object, so any length rules it has run before encoding.
	/// </summary>
	public void VerifyFieldLength() {
		data.VerifyFieldLength();
	}

}

/// <summary>
/// Client-to-gate command carrying an auth token, a user id and a free-text string. The text is
/// carried in Base64 through ProtocolHelper.
/// </summary>
public class CG_GMCmd_Msg : Message {

	public const int MSG_ID = 4102;
	public const string CONST_MSG_HEADER = "#1006-";

	public static int auth_token_max_len = 16;
	/// <summary>
	/// This limit counts characters of data before Base64 encoding; the Base64 form written to JSON
	/// is longer.
	/// </summary>
	public static int data_max_len = 64;
	public string auth_token;
	public int user_id;
	public string data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.ClientToGate;
	}

	public static CG_GMCmd_Msg AllocateMessage() {
		CG_GMCmd_Msg newMsg = new CG_GMCmd_Msg();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public CG_GMCmd_Msg() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = "";
	}

	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		if (auth_token != null && auth_token.Length > 0) {
			writer.WritePropertyName("t");
			writer.Write(auth_token);
		}
		if (user_id != 0) {
			writer.WritePropertyName("a");
			writer.Write(user_id);
		}
		// The JSON holds the Base64 form of data, not the text itself, and the receiver must
		// reverse it, as DecodeFromJson does below. Empty or null text writes no "d".
		if (data != null && data.Length > 0) {
			writer.WritePropertyName("d");
			writer.Write(ProtocolHelper.EncodeStringToBase64(data));
		}
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("t")) {
			LitJson.JsonData subData = jsonData["t"];
			if (subData.IsString) {
				auth_token = (string)subData;
			}
		}
		if (jsonData.ContainsKey("a")) {
			LitJson.JsonData subData = jsonData["a"];
			if (subData.IsInt) {
				user_id = (int)subData;
			}
		}
		// Only a JSON string is accepted. Its content goes through DecodeBase64ToString and the
		// result replaces data. Any exception thrown there reaches the catch in DecodeFromString.
		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			if (subData.IsString) {
				data = ProtocolHelper.DecodeBase64ToString((string)subData);
			}
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		auth_token = ProtocolHelper.GenerateRandStr(16);
		user_id = ProtocolHelper.GetRandNumber();
		// The 64 passed here equals data_max_len, and the 16 passed above equals
		// auth_token_max_len.
		data = ProtocolHelper.GenerateRandStr(64);
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = "";
	}

	public override bool GetShortFlag() {
		return true;
	}

	/// <summary>
	/// Checks the two strings independently, logging and cutting each overflow on its own. A
	/// 70-character data becomes its first 64 characters, while a token of 16 or fewer characters
	/// is left alone.
	/// </summary>
	public void VerifyFieldLength() {
		if (auth_token != null && auth_token.Length > auth_token_max_len) {
			MyLogger.LogError(ToString() + ".auth_token" + " LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
		}
		if (data != null && data.Length > data_max_len) {
			MyLogger.LogError(ToString() + ".data" + " LengthOverFlow");
			data = data.Substring(0, data_max_len);
		}
	}

}

/// <summary>
/// Client-to-gate request with the same token, user id and integer layout as
/// CG_PullPlayerFrontData_Cmd, under its own id and header. All three fields are left out of the
/// JSON when they are zero or empty.
/// </summary>
public class CG_PullPassMapList_Cmd : Message {

	public const int MSG_ID = 4103;
	public const string CONST_MSG_HEADER = "#1007-";

	public static int auth_token_max_len = 16;
	public string auth_token;
	public int user_id;
	public int data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.ClientToGate;
	}

	public static CG_PullPassMapList_Cmd AllocateMessage() {
		CG_PullPassMapList_Cmd newMsg = new CG_PullPassMapList_Cmd();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public CG_PullPassMapList_Cmd() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		if (auth_token != null && auth_token.Length > 0) {
			writer.WritePropertyName("t");
			writer.Write(auth_token);
		}
		if (user_id != 0) {
			writer.WritePropertyName("a");
			writer.Write(user_id);
		}
		if (data != 0) {
			writer.WritePropertyName("d");
			writer.Write(data);
		}
		writer.WriteObjectEnd();
	}

	/// <summary>
	/// As in the other three-field commands, an absent or wrongly typed key keeps the field's
	/// earlier value, and only a non-object root returns false.
	/// </summary>
	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("t")) {
			LitJson.JsonData subData = jsonData["t"];
			if (subData.IsString) {
				auth_token = (string)subData;
			}
		}
		if (jsonData.ContainsKey("a")) {
			LitJson.JsonData subData = jsonData["a"];
			if (subData.IsInt) {
				user_id = (int)subData;
			}
		}
		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			if (subData.IsInt) {
				data = (int)subData;
			}
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		auth_token = ProtocolHelper.GenerateRandStr(16);
		user_id = ProtocolHelper.GetRandNumber();
		data = ProtocolHelper.GetRandNumber();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	public override bool GetShortFlag() {
		return true;
	}

	public void VerifyFieldLength() {
		if (auth_token != null && auth_token.Length > auth_token_max_len) {
			MyLogger.LogError(ToString() + ".auth_token" + " LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
		}
	}

}

/// <summary>
/// Gate-to-client message carrying an IntMap that MsgCompress packs into one string under the key
/// "e". GC_NoticeMapArchiveList_Msg is built the same way but uses "d", so the key each one reads
/// must match what the sender writes.
/// </summary>
public class GC_NoticePassMapList_Msg : Message {

	public const int MSG_ID = 4098;
	public const string CONST_MSG_HEADER = "#1002-";

	public IntMap data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.GateToClient;
	}

	public static GC_NoticePassMapList_Msg AllocateMessage() {
		GC_NoticePassMapList_Msg newMsg = new GC_NoticePassMapList_Msg();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public GC_NoticePassMapList_Msg() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		data = new IntMap();
	}

	/// <summary>
	/// The map is compressed and written every time, even when it is empty.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		writer.WritePropertyName("e");
		writer.Write(MsgCompress.CompressIntMap(data));
		writer.WriteObjectEnd();
	}

	/// <summary>
	/// Decoding replaces data with the map that DecompressIntMap returns instead of filling the old
	/// one. A reference to the previous IntMap taken before decoding no longer reflects the
	/// message. A missing or non-string "e" leaves the old map in place.
	/// </summary>
	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("e")) {
			LitJson.JsonData subData = jsonData["e"];
			if (subData.IsString) {
				data = MsgCompress.DecompressIntMap((string)subData);
			}
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	/// <summary>
	/// Random fill and reset act on the current map object, although DecodeFromJson may already
	/// have swapped that object for a new one.
	/// </summary>
	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		data.RandFillSelf();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		data.ResetMsg();
	}

	public override bool GetShortFlag() {
		return true;
	}

	public void VerifyFieldLength() {
		data.VerifyFieldLength();
	}

}

/// <summary>
/// Gate-to-client message carrying a compressed IntMap under "d", built the same way as
/// GC_NoticePassMapList_Msg apart from that key, its id and its header.
/// </summary>
public class GC_NoticeMapArchiveList_Msg : Message {

	public const int MSG_ID = 4149;
	public const string CONST_MSG_HEADER = "#1035-";

	public IntMap data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.GateToClient;
	}

	public static GC_NoticeMapArchiveList_Msg AllocateMessage() {
		GC_NoticeMapArchiveList_Msg newMsg = new GC_NoticeMapArchiveList_Msg();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public GC_NoticeMapArchiveList_Msg() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		data = new IntMap();
	}

	/// <summary>
	/// Always writes a string value for "d", compressed by MsgCompress, whatever the map holds.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		writer.WritePropertyName("d");
		writer.Write(MsgCompress.CompressIntMap(data));
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		// A successful read swaps in a new IntMap object. A "d" that is not a string keeps the
		// current map and still returns true.
		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			if (subData.IsString) {
				data = MsgCompress.DecompressIntMap((string)subData);
			}
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		data.RandFillSelf();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		data.ResetMsg();
	}

	public override bool GetShortFlag() {
		return true;
	}

	public void VerifyFieldLength() {
		data.VerifyFieldLength();
	}

}

/// <summary>
/// Client-to-gate command with auth token, user id and integer data, using the same encode, decode
/// and truncation rules as the other three-field commands.
/// </summary>
public class CG_SetCtrlSkin_Cmd : Message {

	public const int MSG_ID = 4105;
	public const string CONST_MSG_HEADER = "#1009-";

	public static int auth_token_max_len = 16;
	public string auth_token;
	public int user_id;
	public int data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.ClientToGate;
	}

	public static CG_SetCtrlSkin_Cmd AllocateMessage() {
		CG_SetCtrlSkin_Cmd newMsg = new CG_SetCtrlSkin_Cmd();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public CG_SetCtrlSkin_Cmd() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	/// <summary>
	/// The order is fixed: the token check runs, then "t", "a" and "d" are each written only when
	/// non-empty or non-zero.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		if (auth_token != null && auth_token.Length > 0) {
			writer.WritePropertyName("t");
			writer.Write(auth_token);
		}
		if (user_id != 0) {
			writer.WritePropertyName("a");
			writer.Write(user_id);
		}
		if (data != 0) {
			writer.WritePropertyName("d");
			writer.Write(data);
		}
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("t")) {
			LitJson.JsonData subData = jsonData["t"];
			if (subData.IsString) {
				auth_token = (string)subData;
			}
		}
		if (jsonData.ContainsKey("a")) {
			LitJson.JsonData subData = jsonData["a"];
			if (subData.IsInt) {
				user_id = (int)subData;
			}
		}
		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			if (subData.IsInt) {
				data = (int)subData;
			}
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	/// <summary>
	/// Returns false both for a header of another type and for any exception during parsing, and
	/// logs only the exception case.
	/// </summary>
	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		auth_token = ProtocolHelper.GenerateRandStr(16);
		user_id = ProtocolHelper.GetRandNumber();
		data = ProtocolHelper.GetRandNumber();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	public override bool GetShortFlag() {
		return true;
	}

	/// <summary>
	/// Cuts an over-long token to auth_token_max_len characters and logs it. Integer fields have no
	/// limit to check.
	/// </summary>
	public void VerifyFieldLength() {
		if (auth_token != null && auth_token.Length > auth_token_max_len) {
			MyLogger.LogError(ToString() + ".auth_token" + " LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
		}
	}

}

/// <summary>
/// Gate-to-client message wrapping a SetCtrlSkinMsg under "d". As in GC_NoticePlayerFrontData_Msg,
/// the work is handed to the nested object, which is filled in place on decode.
/// </summary>
public class GC_SetCtrlSkin_Msg : Message {

	public const int MSG_ID = 4106;
	public const string CONST_MSG_HEADER = "#100a-";

	public SetCtrlSkinMsg data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.GateToClient;
	}

	public static GC_SetCtrlSkin_Msg AllocateMessage() {
		GC_SetCtrlSkin_Msg newMsg = new GC_SetCtrlSkin_Msg();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public GC_SetCtrlSkin_Msg() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		data = new SetCtrlSkinMsg();
	}

	/// <summary>
	/// The nested object writes its own JSON value directly after the "d" property name, inside
	/// this message's outer object.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		writer.WritePropertyName("d");
		data.EncodeToJson(writer);
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			data.DecodeFromJson(subData);
		}
		return true;
	}

	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	/// <summary>
	/// Header check, header parse and JSON parse happen in this order, and a failure at any stage
	/// leaves the fields decoded so far as they are.
	/// </summary>
	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		data.RandFillSelf();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		data.ResetMsg();
	}

	public override bool GetShortFlag() {
		return true;
	}

	public void VerifyFieldLength() {
		data.VerifyFieldLength();
	}

}

/// <summary>
/// Client-to-gate request using the three-field token, user id and integer layout, with id 4107 and
/// header "#100b-".
/// </summary>
public class CG_PullSkinList_Cmd : Message {

	public const int MSG_ID = 4107;
	public const string CONST_MSG_HEADER = "#100b-";

	public static int auth_token_max_len = 16;
	public string auth_token;
	public int user_id;
	public int data;

	public override string GetMsgHeader() {
		return CONST_MSG_HEADER;
	}

	public override MessageCategory GetMsgCategory() {
		return MessageCategory.ClientToGate;
	}

	public static CG_PullSkinList_Cmd AllocateMessage() {
		CG_PullSkinList_Cmd newMsg = new CG_PullSkinList_Cmd();
		return newMsg;
	}

	public static void RecycleMessage(Message msg) {
		
	}

	public CG_PullSkinList_Cmd() {
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	/// <summary>
	/// An all-default instance encodes to {}, so the gate receives no token or user id unless they
	/// were set first.
	/// </summary>
	public void EncodeToJson(LitJson.JsonWriter writer) {
		VerifyFieldLength();
		writer.WriteObjectStart();
		if (auth_token != null && auth_token.Length > 0) {
			writer.WritePropertyName("t");
			writer.Write(auth_token);
		}
		if (user_id != 0) {
			writer.WritePropertyName("a");
			writer.Write(user_id);
		}
		if (data != 0) {
			writer.WritePropertyName("d");
			writer.Write(data);
		}
		writer.WriteObjectEnd();
	}

	/// <summary>
	/// Reads "t" only as a string and "a" and "d" only as ints, and silently skips any other JSON
	/// types.
	/// </summary>
	public bool DecodeFromJson(LitJson.JsonData jsonData) {
		if (jsonData.IsObject == false) {
			return false;
		}

		if (jsonData.ContainsKey("t")) {
			LitJson.JsonData subData = jsonData["t"];
			if (subData.IsString) {
				auth_token = (string)subData;
			}
		}
		if (jsonData.ContainsKey("a")) {
			LitJson.JsonData subData = jsonData["a"];
			if (subData.IsInt) {
				user_id = (int)subData;
			}
		}
		if (jsonData.ContainsKey("d")) {
			LitJson.JsonData subData = jsonData["d"];
			if (subData.IsInt) {
				data = (int)subData;
			}
		}
		return true;
	}

	/// <summary>
	/// Output example: msg_sn 1, msg_sign 2, token "abc", user_id 9 and data 0 give
	/// "#100b-1-2={"t":"abc","a":9}" followed by a newline.
	/// </summary>
	public override string EncodeToString() {
		LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
		EncodeToJson(jsonWriter);
		StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append(jsonWriter.ToString()).Append("\n");
		return sb.ToString();
	}

	public override bool DecodeFromString(string msg) {
		try {
			if (msg.StartsWith(CONST_MSG_HEADER) == false) {
				return false;
			}
			int pos = ParseMsgHeader(msg);
			msg_id = MSG_ID;
			LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(pos));
			return DecodeFromJson(jsonData);
		}
		catch (System.Exception e) {
			MyLogger.LogError(e.ToString());
		}
		return false;
	}

	public override void RandFillSelf() {
		msg_sn = ProtocolHelper.GetRandNumber();
		msg_sign = ProtocolHelper.GetRandNumber();
		auth_token = ProtocolHelper.GenerateRandStr(16);
		user_id = ProtocolHelper.GetRandNumber();
		data = ProtocolHelper.GetRandNumber();
	}

	public override void ResetMsg() {
		msg_sn = 0;
		msg_sign = 0;
		auth_token = "";
		user_id = 0;
		data = 0;
	}

	public override bool GetShortFlag() {
		return true;
	}

	/// <summary>
	/// As elsewhere, the limit is enforced by cutting the token in place, so the object's token may
	/// be shorter after EncodeToJson than it was before.
	/// </summary>
	public void VerifyFieldLength() {
		if (auth_token != null && auth_token.Length > auth_token_max_len) {
			MyLogger.LogError(ToString() + ".auth_token" + " LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
		}
	}

}

}
