/*
 * Fight-to-client messages that use the same line format as the client-to-fight set: a constant
 * header, the hex serial and signature, "=", a JSON object with the payload under "d", and a
 * newline. EncodeToString builds that line after EncodeToJson has run VerifyFieldLength.
 * DecodeFromString checks the header, skips the part ParseMsgHeader measures, parses the JSON and
 * hands it to DecodeFromJson, logging any exception and returning false. Skill begin/end and
 * max-HP payloads are nested JSON objects, actor-stop and current-HP payloads are single
 * MsgCompress strings, and the AI attach command carries one integer that is left out when zero.
 */
using System;
using System.Text;

namespace NetIOLayer {

/// <summary>
/// FightToClient counterpart of the skill-begin command with the same SkillBeginMsg payload; its
/// header differs, so each class's DecodeFromString rejects the other's lines.
/// </summary>
public class FC_PVP_SyncSkillBegin_Msg:Message
{
 	public const int MSG_ID = 8209;
	public const string CONST_MSG_HEADER = "#2011-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.FightToClient; }    

	public static FC_PVP_SyncSkillBegin_Msg AllocateMessage()
	{
		return new FC_PVP_SyncSkillBegin_Msg();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	/// <summary>
 	/// Created by the constructor and used without null checks by every method that touches it.
 	/// </summary>
 	public SkillBeginMsg data;




	public FC_PVP_SyncSkillBegin_Msg()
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
	public bool DecodeFromJson(LitJson.JsonData jsonData)
	{
		if (!jsonData.IsObject) {
			return false;
		}
 		// When "d" is absent the call still succeeds and the previous payload stays, which matters
 		// when an instance is decoded more than once.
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
		// A freshly built message has serial and signature 0, so its line starts "#2011-0-0=".
		StringBuilder sb = new StringBuilder (CONST_MSG_HEADER, 2048);
		sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		sb.Append (sw.ToString ()).Append("\n");
		return sb.ToString ();
	}
	/// <summary>
	/// Returns false both for another message's header and, after logging, for any exception such
	/// as a null string or malformed JSON.
	/// </summary>
	public override bool DecodeFromString(string msg)
	{
		try{
			bool bRet = false;
			if( msg.StartsWith (CONST_MSG_HEADER) )
			{
				// The returned length marks where the JSON starts, so it has to reach past the
				// "=".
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
	/// Random serial, signature and payload; ResetMsg reverses this by zeroing the two numbers and
	/// resetting the payload.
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
 	public void VerifyFieldLength()

	{

		this.data.VerifyFieldLength ();

	}


};

/// <summary>
/// Counterpart of the skill-end command, carrying a SkillEndMsg with its own id and header.
/// </summary>
public class FC_PVP_SyncSkillEnd_Msg:Message
{
 	public const int MSG_ID = 8211;
	public const string CONST_MSG_HEADER = "#2013-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.FightToClient; }    

	public static FC_PVP_SyncSkillEnd_Msg AllocateMessage()
	{
		return new FC_PVP_SyncSkillEnd_Msg();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	public SkillEndMsg data;




	public FC_PVP_SyncSkillEnd_Msg()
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
/// Actor-stop payload sent as one compressed string rather than nested JSON.
/// </summary>
public class FC_PVP_SyncActorStop_Msg:Message
{
 	public const int MSG_ID = 8214;
	public const string CONST_MSG_HEADER = "#2016-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.FightToClient; }    

	public static FC_PVP_SyncActorStop_Msg AllocateMessage()
	{
		return new FC_PVP_SyncActorStop_Msg();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	public ActorStopMsg data;




	public FC_PVP_SyncActorStop_Msg()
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
 		// The compressed result is written as a JSON string value under "d".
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
 			// Only a string "d" is accepted; it replaces data with a new object from
 			// DecompressActorStopMsg, while any other JSON type is ignored and the call still
 			// returns true.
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
/// Current-HP payload, compressed into one string like the actor-stop message; the max-HP message
/// below nests its payload as JSON instead.
/// </summary>
public class FC_PVP_ActorCurHP_Msg:Message
{
 	public const int MSG_ID = 8224;
	public const string CONST_MSG_HEADER = "#2020-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.FightToClient; }    

	public static FC_PVP_ActorCurHP_Msg AllocateMessage()
	{
		return new FC_PVP_ActorCurHP_Msg();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	public ActorCurHP data;




	public FC_PVP_ActorCurHP_Msg()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = new ActorCurHP();
	}
	public void EncodeToJson(LitJson.JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
		writer.WritePropertyName ("d");
 		// MsgCompress.CompressActorCurHP turns data into the string stored under "d".
 		writer.Write( MsgCompress.CompressActorCurHP(data) );
		writer.WriteObjectEnd ();
	}
	public bool DecodeFromJson(LitJson.JsonData jsonData)
	{
		if (!jsonData.IsObject) {
			return false;
		}
 		if (jsonData.ContainsKey ("d")) {
			var item = jsonData ["d"];
 			// A non-string "d" leaves the previous data in place; a string swaps data for the
 			// freshly decompressed object.
 			if(item.IsString)
			{
				data = MsgCompress.DecompressActorCurHP((string)item) ;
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
/// Max-HP payload sent as a nested JSON object through ActorMaxHP's own encoder and decoder.
/// </summary>
public class FC_PVP_ActorMaxHP_Msg:Message
{
 	public const int MSG_ID = 8225;
	public const string CONST_MSG_HEADER = "#2021-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.FightToClient; }    

	public static FC_PVP_ActorMaxHP_Msg AllocateMessage()
	{
		return new FC_PVP_ActorMaxHP_Msg();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

 	public ActorMaxHP data;




	public FC_PVP_ActorMaxHP_Msg()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = new ActorMaxHP();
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
			// Fills the existing ActorMaxHP in place; whatever the item holds is up to that
			// decoder.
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
/// Carries a single integer with no nested object and no length rule.
/// </summary>
public class FC_PVP_AIAttach_Cmd:Message
{
 	public const int MSG_ID = 8256;
	public const string CONST_MSG_HEADER = "#2040-";

	public override string GetMsgHeader() { return CONST_MSG_HEADER; }
	public override MessageCategory GetMsgCategory() { return MessageCategory.FightToClient; }    

	public static FC_PVP_AIAttach_Cmd AllocateMessage()
	{
		return new FC_PVP_AIAttach_Cmd();
	}
	public static void RecycleMessage(Message msg)
	{
		return;
	}

	/// <summary>
	/// Zero doubles as "not set": encoding drops it and decoding an absent "d" leaves it as it was.
	/// </summary>
	public int data;




	public FC_PVP_AIAttach_Cmd()
	{
		msg_id = MSG_ID;
		msg_sn = 0;
		msg_sign = 0;
 		data = 0;
	}
	public void EncodeToJson(LitJson.JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
 		// Example: data 7 encodes as {"d":7}, while data 0 encodes as {}.
 		if(data != 0) { 
	 		writer.WritePropertyName ("d");
 			writer.Write( data );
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
 			// Only values LitJson types as int are taken; a string or any other number type is
 			// skipped, data stays unchanged and the call still returns true.
 			if(item.IsInt)
			{
				data = (int)item ;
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
 		// No payload object to fill, so the random number goes straight into data.
 		data = ProtocolHelper.GetRandNumber();
	}
	public override void ResetMsg()
	{
		msg_sn = 0;
		msg_sign = 0;
 		data = 0;
	}
	public override bool GetShortFlag()
	{
		return false;
	}
 	/// <summary>
 	/// Empty because an int has nothing to clamp, though EncodeToJson still calls it as in the
 	/// other classes.
 	/// </summary>
 	public void VerifyFieldLength()

	{

	}


};

}
