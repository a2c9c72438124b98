/*
 * Client-to-fight messages that turn a payload into one text line and back. Each class writes its
 * constant header, then the serial and signature in lowercase hex joined by "-", then "=", then a
 * JSON object with the payload under key "d", then a newline. Decoding checks the header, skips
 * the prefix that the base ParseMsgHeader measures, parses the rest as JSON and passes it to
 * DecodeFromJson. Encoding always runs VerifyFieldLength first, so any length clamp changes the
 * message before it is written. Three classes nest the payload's own JSON, ActorStop writes it as
 * one compressed string, and GMCmd writes Base64 text.
 */
using System;
using System.Text;

namespace NetIOLayer {

/// <summary>
/// Carries a SkillBeginMsg payload; the SkillEnd and SkillHitTarget classes below follow the same
/// pattern with their own id, header and payload type.
/// </summary>
public class CF_PVP_SyncSkillBegin_Cmd:Message
{
 	public const int MSG_ID = 8208;
	public const string CONST_MSG_HEADER = "#2010-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToFight; }    

	public static CF_PVP_SyncSkillBegin_Cmd AllocateMessage()
	{
		return new CF_PVP_SyncSkillBegin_Cmd();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	/// <summary>
 	/// Set in the constructor, and EncodeToJson, VerifyFieldLength, RandFillSelf and ResetMsg all
 	/// dereference it without a null check, so assigning null makes them throw.
 	/// </summary>
 	public SkillBeginMsg data;




	public CF_PVP_SyncSkillBegin_Cmd()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = new SkillBeginMsg();
	}
	public void EncodeToJson(LitJson.JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
 		writer.WritePropertyName ("d");
		data.EncodeToJson (writer);
		writer.WriteObjectEnd ();
	}
	/// <summary>
	/// Fills the existing data object in place rather than creating a new one.
	/// </summary>
	public bool DecodeFromJson(LitJson.JsonData jsonData)
	{
		if (!jsonData.IsObject) {
			return false;
		}
 		// A non-object root fails, but a missing "d" still returns true and leaves data as it was,
 		// so a reused instance keeps its old payload unless ResetMsg ran first.
 		if (jsonData.ContainsKey ("d")) {
			var item = jsonData ["d"];
			data.DecodeFromJson (item);
		}
		return true;
	}
	public override string EncodeToString()
	{
		LitJson.JsonWriter sw = new LitJson.JsonWriter ();
		this.EncodeToJson (sw);
		// The 2048 is only the builder's starting capacity; longer lines still grow it. Example:
		// msg_sn 255 and msg_sign 16 give a line starting "#2010-ff-10=" followed by the JSON and
		// "\n".
		StringBuilder sb = new StringBuilder (CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append (sw.ToString ()).Append("\n");
		return sb.ToString ();
	}
	/// <summary>
	/// A line with another header returns false without touching the message; a null string, bad
	/// JSON or a throwing payload decoder is caught, logged and also returns false, possibly after
	/// msg_id and part of data were already set.
	/// </summary>
	public override bool DecodeFromString(string msg)
	{
		try{
			bool bRet = false;
			if( msg.StartsWith (CONST_MSG_HEADER) )
			{
				// The returned length is used as the start index of the JSON text, so it must
				// cover the header, both hex fields and the "=".
				var msg_header_len = ParseMsgHeader (msg);
				msg_id = MSG_ID;
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject (msg.Substring (msg_header_len));
				bRet = DecodeFromJson (jd);
			}
			return bRet;
		}catch(Exception ex)
		{
			MyLogger.LogError(ex.ToString());
		}
		return false;
	}
	
	/// <summary>
	/// Serial, signature and payload all get random values; ResetMsg below zeroes the first two and
	/// resets the payload through its own ResetMsg.
	/// </summary>
	public override void RandFillSelf()
	{
		msg_sn = ProtocolHelper.GetRandNumber ();
		msg_sign = ProtocolHelper.GetRandNumber ();
 		data.RandFillSelf ();
	}
	public override void ResetMsg()
	{
		msg_sn = 0;
		msg_sign = 0;
 		data.ResetMsg ();
	}
	public override bool GetShortFlag()
	{
		return false;
	}
 	/// <summary>
 	/// Clamps nothing itself and defers to the payload's own VerifyFieldLength.
 	/// </summary>
 	public void VerifyFieldLength()

	{

		this.data.VerifyFieldLength ();

	}


};

/// <summary>
/// Same framing as the skill-begin command, carrying a SkillEndMsg instead.
/// </summary>
public class CF_PVP_SyncSkillEnd_Cmd:Message
{
 	public const int MSG_ID = 8210;
	public const string CONST_MSG_HEADER = "#2012-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToFight; }    

	public static CF_PVP_SyncSkillEnd_Cmd AllocateMessage()
	{
		return new CF_PVP_SyncSkillEnd_Cmd();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	public SkillEndMsg data;




	public CF_PVP_SyncSkillEnd_Cmd()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = new SkillEndMsg();
	}
	public void EncodeToJson(LitJson.JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
 		writer.WritePropertyName ("d");
		data.EncodeToJson (writer);
		writer.WriteObjectEnd ();
	}
	public bool DecodeFromJson(LitJson.JsonData jsonData)
	{
		if (!jsonData.IsObject) {
			return false;
		}
 		if (jsonData.ContainsKey ("d")) {
			var item = jsonData ["d"];
			data.DecodeFromJson (item);
		}
		return true;
	}
	public override string EncodeToString()
	{
		LitJson.JsonWriter sw = new LitJson.JsonWriter ();
		this.EncodeToJson (sw);
		StringBuilder sb = new StringBuilder (CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append (sw.ToString ()).Append("\n");
		return sb.ToString ();
	}
	public override bool DecodeFromString(string msg)
	{
		try{
			bool bRet = false;
			if( msg.StartsWith (CONST_MSG_HEADER) )
			{
				var msg_header_len = ParseMsgHeader (msg);
				msg_id = MSG_ID;
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject (msg.Substring (msg_header_len));
				bRet = DecodeFromJson (jd);
			}
			return bRet;
		}catch(Exception ex)
		{
			MyLogger.LogError(ex.ToString());
		}
		return false;
	}
	
	public override void RandFillSelf()
	{
		msg_sn = ProtocolHelper.GetRandNumber ();
		msg_sign = ProtocolHelper.GetRandNumber ();
 		data.RandFillSelf ();
	}
	public override void ResetMsg()
	{
		msg_sn = 0;
		msg_sign = 0;
 		data.ResetMsg ();
	}
	public override bool GetShortFlag()
	{
		return false;
	}
 	public void VerifyFieldLength()

	{

		this.data.VerifyFieldLength ();

	}


};

/// <summary>
/// Same framing again, with a SkillHitTargetCmd as the nested payload.
/// </summary>
public class CF_PVP_SyncSkillHitTarget_Cmd:Message
{
 	public const int MSG_ID = 8212;
	public const string CONST_MSG_HEADER = "#2014-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToFight; }    

	public static CF_PVP_SyncSkillHitTarget_Cmd AllocateMessage()
	{
		return new CF_PVP_SyncSkillHitTarget_Cmd();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	public SkillHitTargetCmd data;




	public CF_PVP_SyncSkillHitTarget_Cmd()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = new SkillHitTargetCmd();
	}
	public void EncodeToJson(LitJson.JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
 		writer.WritePropertyName ("d");
		data.EncodeToJson (writer);
		writer.WriteObjectEnd ();
	}
	public bool DecodeFromJson(LitJson.JsonData jsonData)
	{
		if (!jsonData.IsObject) {
			return false;
		}
 		if (jsonData.ContainsKey ("d")) {
			var item = jsonData ["d"];
			data.DecodeFromJson (item);
		}
		return true;
	}
	public override string EncodeToString()
	{
		LitJson.JsonWriter sw = new LitJson.JsonWriter ();
		this.EncodeToJson (sw);
		StringBuilder sb = new StringBuilder (CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append (sw.ToString ()).Append("\n");
		return sb.ToString ();
	}
	public override bool DecodeFromString(string msg)
	{
		try{
			bool bRet = false;
			if( msg.StartsWith (CONST_MSG_HEADER) )
			{
				var msg_header_len = ParseMsgHeader (msg);
				msg_id = MSG_ID;
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject (msg.Substring (msg_header_len));
				bRet = DecodeFromJson (jd);
			}
			return bRet;
		}catch(Exception ex)
		{
			MyLogger.LogError(ex.ToString());
		}
		return false;
	}
	
	public override void RandFillSelf()
	{
		msg_sn = ProtocolHelper.GetRandNumber ();
		msg_sign = ProtocolHelper.GetRandNumber ();
 		data.RandFillSelf ();
	}
	public override void ResetMsg()
	{
		msg_sn = 0;
		msg_sign = 0;
 		data.ResetMsg ();
	}
	public override bool GetShortFlag()
	{
		return false;
	}
 	public void VerifyFieldLength()

	{

		this.data.VerifyFieldLength ();

	}


};

/// <summary>
/// Same framing, but the payload is sent as one string built by MsgCompress instead of a nested
/// JSON object.
/// </summary>
public class CF_PVP_SyncActorStop_Cmd:Message
{
 	public const int MSG_ID = 8213;
	public const string CONST_MSG_HEADER = "#2015-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToFight; }    

	public static CF_PVP_SyncActorStop_Cmd AllocateMessage()
	{
		return new CF_PVP_SyncActorStop_Cmd();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	public ActorStopMsg data;




	public CF_PVP_SyncActorStop_Cmd()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = new ActorStopMsg();
	}
	public void EncodeToJson(LitJson.JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
		writer.WritePropertyName ("d");
 		// Written as a JSON string value, so the reader has to take "d" as a string and decompress
 		// it.
 		writer.Write( MsgCompress.CompressActorStopMsg(data) );
		writer.WriteObjectEnd ();
	}
	public bool DecodeFromJson(LitJson.JsonData jsonData)
	{
		if (!jsonData.IsObject) {
			return false;
		}
 		if (jsonData.ContainsKey ("d")) {
			var item = jsonData ["d"];
 			// A non-string "d" is skipped and the call still returns true with the old data; a
 			// string replaces data with the object DecompressActorStopMsg returns instead of
 			// filling the existing one.
 			if(item.IsString)
			{
				data = MsgCompress.DecompressActorStopMsg((string)item) ;
			}
		}
		return true;
	}
	public override string EncodeToString()
	{
		LitJson.JsonWriter sw = new LitJson.JsonWriter ();
		this.EncodeToJson (sw);
		StringBuilder sb = new StringBuilder (CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append (sw.ToString ()).Append("\n");
		return sb.ToString ();
	}
	public override bool DecodeFromString(string msg)
	{
		try{
			bool bRet = false;
			if( msg.StartsWith (CONST_MSG_HEADER) )
			{
				var msg_header_len = ParseMsgHeader (msg);
				msg_id = MSG_ID;
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject (msg.Substring (msg_header_len));
				bRet = DecodeFromJson (jd);
			}
			return bRet;
		}catch(Exception ex)
		{
			MyLogger.LogError(ex.ToString());
		}
		return false;
	}
	
	public override void RandFillSelf()
	{
		msg_sn = ProtocolHelper.GetRandNumber ();
		msg_sign = ProtocolHelper.GetRandNumber ();
 		data.RandFillSelf ();
	}
	public override void ResetMsg()
	{
		msg_sn = 0;
		msg_sign = 0;
 		data.ResetMsg ();
	}
	public override bool GetShortFlag()
	{
		return false;
	}
 	public void VerifyFieldLength()

	{

		this.data.VerifyFieldLength ();

	}


};

/// <summary>
/// Carries plain text, Base64-encoded on the wire and capped at data_max_len characters.
/// </summary>
public class CF_GMCmd_Msg:Message
{
 	public const int MSG_ID = 8244;
	public const string CONST_MSG_HEADER = "#2034-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToFight; }    

	public static CF_GMCmd_Msg AllocateMessage()
	{
		return new CF_GMCmd_Msg();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

	public string data;





	/// <summary>
	/// Static and writable, so changing it changes the cap for every instance at once.
	/// </summary>
	public static int data_max_len = 48;



	public CF_GMCmd_Msg()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = "";
	}
	public void EncodeToJson(LitJson.JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
 		// Null or empty text leaves out "d" entirely and produces "{}"; a decoder then keeps
 		// whatever data it already held.
 		if(data != null && data.Length > 0) { 
	 		writer.WritePropertyName ("d");
 			writer.Write( ProtocolHelper.EncodeStringToBase64(data) );
		}
		writer.WriteObjectEnd ();
	}
	public bool DecodeFromJson(LitJson.JsonData jsonData)
	{
		if (!jsonData.IsObject) {
			return false;
		}
 		if (jsonData.ContainsKey ("d")) {
			var item = jsonData ["d"];
 			if(item.IsString)
			{
				// Non-string values under "d" are skipped; if DecodeBase64ToString throws,
				// DecodeFromString's catch logs it and returns false.
				data = ProtocolHelper.DecodeBase64ToString((string)item) ;
			}
		}
		return true;
	}
	public override string EncodeToString()
	{
		LitJson.JsonWriter sw = new LitJson.JsonWriter ();
		this.EncodeToJson (sw);
		StringBuilder sb = new StringBuilder (CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append (sw.ToString ()).Append("\n");
		return sb.ToString ();
	}
	public override bool DecodeFromString(string msg)
	{
		try{
			bool bRet = false;
			if( msg.StartsWith (CONST_MSG_HEADER) )
			{
				var msg_header_len = ParseMsgHeader (msg);
				msg_id = MSG_ID;
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject (msg.Substring (msg_header_len));
				bRet = DecodeFromJson (jd);
			}
			return bRet;
		}catch(Exception ex)
		{
			MyLogger.LogError(ex.ToString());
		}
		return false;
	}
	
	public override void RandFillSelf()
	{
		msg_sn = ProtocolHelper.GetRandNumber ();
		msg_sign = ProtocolHelper.GetRandNumber ();
 		// The 48 matches the starting value of data_max_len.
 		data = ProtocolHelper.GenerateRandStr(48);
	}
	public override void ResetMsg()
	{
		msg_sn = 0;
		msg_sign = 0;
 		data = "";
	}
	public override bool GetShortFlag()
	{
		return false;
	}
 	public void VerifyFieldLength()

	{

		// Example: 60 characters are logged as an overflow and cut to the first 48, while 48 or
		// fewer pass untouched. The cut changes the field itself, so the caller's message is
		// altered, and it runs on every EncodeToJson.
		if(this.data != null && this.data.Length > data_max_len)
		{
			MyLogger.LogError(ToString() + ".data LengthOverFlow");
			this.data = this.data.Substring(0,data_max_len);
		}

	}


};

}
