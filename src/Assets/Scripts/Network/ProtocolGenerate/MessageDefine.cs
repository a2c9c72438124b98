/*
 * Client and gate messages, each a Message subclass with a fixed id and a text header. Outgoing
 * text comes from EncodeToString, which calls EncodeToJson (that runs VerifyFieldLength first) and
 * wraps the JSON in the header, the hex sequence and sign numbers, and a newline. Incoming text
 * goes through DecodeFromString, which checks the header, takes the body start index from
 * ParseMsgHeader and hands the parsed JSON to DecodeFromJson. Gate-to-client classes carry one
 * payload under key "d": an int, an enum or a nested object with its own encode, decode, reset and
 * random-fill methods. Client-to-gate classes add an auth token under "t" and a user id under "a".
 * Zero ints, empty tokens and Invalid codes are left out on encode, and absent keys leave fields
 * unchanged on decode, so ResetMsg is what brings an instance back to its defaults.
 */
namespace NetIOLayer
{
	// 设置玩家昵称
	public class GC_SetNickName_Msg : Message
	{
		/// <summary>
		/// The header digits are MSG_ID in hex: 4129 is 0x1021, which gives "#1021-".
		/// </summary>
		public const int MSG_ID = 4129;
		public const string CONST_MSG_HEADER = "#1021-";
		/// <summary>
		/// The constructor creates this object and decoding never replaces it, so incoming data is
		/// written into the same nested instance.
		/// </summary>
		public SetNickNameMsg data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		/// <summary>
		/// Each call builds a new instance through the constructor, with zeroed header numbers and
		/// a new payload.
		/// </summary>
		public static GC_SetNickName_Msg AllocateMessage()
		{
			return new GC_SetNickName_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_SetNickName_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			data = new SetNickNameMsg();
		}

		/// <summary>
		/// Unlike the int payloads, "d" is always written here, and the nested object decides its
		/// own contents. VerifyFieldLength runs first so the nested checks apply before anything is
		/// written.
		/// </summary>
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			writer.WritePropertyName("d");
			data.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}

		/// <summary>
		/// Returns false only when the root is not a JSON object. A missing "d" still returns true
		/// and leaves data as it was. Whatever the nested decode does, the result here is true.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];

				data.DecodeFromJson(jd);
			}

			return true;

		}

		/// <summary>
		/// The output is the header, msg_sn in lowercase hex, "-", msg_sign in hex, "=", the JSON
		/// and a newline. The 2048 capacity is only the builder's starting size, and longer text
		/// grows it.
		/// </summary>
		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		/// <summary>
		/// A null msg, a start index that Substring rejects and malformed JSON all throw inside
		/// this try. Each one is logged and returned as false.
		/// </summary>
		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				// This is set before the body is parsed, so msg_id holds this class's id even when
				// the JSON part then fails.
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		/// <summary>
		/// The header numbers get random values, and the payload's own RandFillSelf decides what
		/// goes inside it.
		/// </summary>
		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			data.RandFillSelf ( );
		}

		/// <summary>
		/// The header numbers are zeroed and the nested payload is reset in place, not replaced.
		/// </summary>
		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			data.ResetMsg ();
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		/// <summary>
		/// The only field is the nested payload, so the check is handed to it.
		/// </summary>
		public void VerifyFieldLength()
		{
			data.VerifyFieldLength();
		}
	}

	// 通知主UI界面数据同步完成
	public class GC_NoticeMainUIDataEnd_Msg : Message
	{
		public const int MSG_ID = 4130;
		public const string CONST_MSG_HEADER = "#1022-";
		/// <summary>
		/// A plain int payload. Its default is 0, and that value is never written.
		/// </summary>
		public int data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_NoticeMainUIDataEnd_Msg AllocateMessage()
		{
			return new GC_NoticeMainUIDataEnd_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_NoticeMainUIDataEnd_Msg()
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
			// A zero payload writes no "d" key, so a new instance encodes as {}. Decoding that
			// gives 0 only because the field already held 0.
			if( data != 0 )
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}


			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];
				// Only a JSON integer is taken. A string such as "7" or a fraction such as 1.5 is
				// skipped, and the call still returns true.
				if (jd.IsInt)
				{
					data = (int)jd;
				}		
			}

			return true;

		}

		/// <summary>
		/// With msg_sn 255, msg_sign 16 and data 7 this returns #1022-ff-10={"d":7} plus a newline.
		/// With all three at zero it returns #1022-0-0={} plus a newline.
		/// </summary>
		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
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
			return true;
		}

		/// <summary>
		/// Empty because the only field is an int, which has no length to check. EncodeToJson still
		/// calls it like the other classes do.
		/// </summary>
		public void VerifyFieldLength()
		{
		}
	}

	// 弹弹出获得物品列表
	public class GC_PopupObtainItemList_Msg : Message
	{
		public const int MSG_ID = 4131;
		public const string CONST_MSG_HEADER = "#1023-";
		/// <summary>
		/// A nested payload. ObtainItemList's own methods encode, decode, reset and fill it.
		/// </summary>
		public ObtainItemList data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_PopupObtainItemList_Msg AllocateMessage()
		{
			return new GC_PopupObtainItemList_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_PopupObtainItemList_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			data = new ObtainItemList();
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			writer.WritePropertyName("d");
			data.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}

		/// <summary>
		/// A "d" that is present but not an object is still passed to the nested decode, and that
		/// method decides how to handle it.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];

				data.DecodeFromJson(jd);
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				// Text for another id, such as one starting "#1022-", returns false here without
				// logging. A parse failure, by contrast, is logged.
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			data.RandFillSelf ( );
		}

		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			data.ResetMsg ();
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			data.VerifyFieldLength();
		}
	}

	// 单独物品通知
	public class GC_NoticeItemUnit_Msg : Message
	{
		public const int MSG_ID = 4132;
		public const string CONST_MSG_HEADER = "#1024-";
		/// <summary>
		/// The instance made in the constructor is the one that decoding fills.
		/// </summary>
		public ItemUnit data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_NoticeItemUnit_Msg AllocateMessage()
		{
			return new GC_NoticeItemUnit_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_NoticeItemUnit_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			data = new ItemUnit();
		}

		/// <summary>
		/// The JSON here is always an object with one "d" key, holding whatever ItemUnit's encoder
		/// writes.
		/// </summary>
		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			writer.WritePropertyName("d");
			data.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];

				data.DecodeFromJson(jd);
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		/// <summary>
		/// The header check, the body parse and the nested decode all run inside one try. An
		/// exception thrown by ItemUnit's own decode is therefore also logged and reported as
		/// false.
		/// </summary>
		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			data.RandFillSelf ( );
		}

		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			data.ResetMsg ();
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			data.VerifyFieldLength();
		}
	}

	// 玩家上报，表示玩家在线
	public class CG_ReportOnline_Msg : Message
	{
		public const int MSG_ID = 4133;
		public const string CONST_MSG_HEADER = "#1025-";
		/// <summary>
		/// Cut to auth_token_max_len characters on encode. A longer value is shortened, not
		/// rejected.
		/// </summary>
		public string auth_token;
		/// <summary>
		/// Static and writable, so every instance of this class shares it, and changing it changes
		/// the limit for all of them. The other command classes each have their own copy.
		/// </summary>
		public static int auth_token_max_len = 16;
		/// <summary>
		/// Written under "a" and left out when 0.
		/// </summary>
		public int user_id;
		public int data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.ClientToGate;
		}

		public static CG_ReportOnline_Msg AllocateMessage()
		{
			return new CG_ReportOnline_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public CG_ReportOnline_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			// A null or empty token leaves out "t". Keys are written in the order t, a, d, and
			// each zero int is skipped, so a new instance encodes as {}.
			if (auth_token != null && auth_token.Length > 0)
			{
				writer.WritePropertyName("t");
				writer.Write(auth_token);
			}
			if( user_id != 0 )
			{
				writer.WritePropertyName("a");
				writer.Write(user_id);
			}
			if( data != 0 )
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}


			writer.WriteObjectEnd();
		}

		/// <summary>
		/// Each key is read on its own. A wrong type for one key, such as a numeric "t", leaves
		/// that field unchanged while the other keys still decode.
		/// </summary>
		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("t"))
			{
				LitJson.JsonData jd = jsonData["t"];
				if (jd.IsString)
				{
					auth_token = (string)jd;
				}		
			}
			if (jsonData.ContainsKey("a"))
			{
				LitJson.JsonData jd = jsonData["a"];
				if (jd.IsInt)
				{
					user_id = (int)jd;
				}		
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];
				if (jd.IsInt)
				{
					data = (int)jd;
				}		
			}

			return true;

		}

		/// <summary>
		/// With auth_token "abc", user_id 42, data 1 and zero header numbers, the line is
		/// #1025-0-0={"t":"abc","a":42,"d":1} plus a newline.
		/// </summary>
		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			// The random token length equals the starting value of auth_token_max_len, so a random
			// fill passes VerifyFieldLength unchanged unless the limit was lowered.
			auth_token = ProtocolHelper.GenerateRandStr ( 16 );
			user_id = ProtocolHelper.GetRandNumber();
			data = ProtocolHelper.GetRandNumber();
		}

		/// <summary>
		/// Restores the constructor defaults: an empty token and zero numbers.
		/// </summary>
		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			// This runs at the start of EncodeToJson, so encoding changes the field itself. A
			// 20-character token is logged, cut to its first 16 characters and written that way,
			// and it stays cut afterwards.
			if (auth_token != null && auth_token.Length > auth_token_max_len)
			{
				MyLogger.LogError( ToString() + ".auth_token LengthOverFlow" );
				auth_token = auth_token.Substring(0, auth_token_max_len );
			}
		}
	}

	// 通知服务器UTC时间(Linux时间戳)
	public class GC_NoticeServerUTCTime_Msg : Message
	{
		/// <summary>
		/// 4146 is 0x1032, the digits in this header.
		/// </summary>
		public const int MSG_ID = 4146;
		public const string CONST_MSG_HEADER = "#1032-";
		/// <summary>
		/// DecodeFromJson only accepts a JSON integer here. A value of 0 is never sent, so on the
		/// wire it looks the same as a missing key.
		/// </summary>
		public int data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_NoticeServerUTCTime_Msg AllocateMessage()
		{
			return new GC_NoticeServerUTCTime_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_NoticeServerUTCTime_Msg()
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
			// This follows the same rule as the other int payloads: a value of 0 sends {}.
			if( data != 0 )
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}


			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];
				if (jd.IsInt)
				{
					data = (int)jd;
				}		
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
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
			return true;
		}

		public void VerifyFieldLength()
		{
		}
	}

	// 服务器因为防沉迷踢玩家下线
	public class GC_AddictionPreventionKickPlayer_Msg : Message
	{
		public const int MSG_ID = 4134;
		public const string CONST_MSG_HEADER = "#1026-";
		/// <summary>
		/// Defaults to EResponseCode.Invalid, the value that encoding leaves out.
		/// </summary>
		public EResponseCode data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_AddictionPreventionKickPlayer_Msg AllocateMessage()
		{
			return new GC_AddictionPreventionKickPlayer_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_AddictionPreventionKickPlayer_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			data = EResponseCode.Invalid;
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if( data != EResponseCode.Invalid )
			{
				writer.WritePropertyName("d");
				// Sent as the enum's underlying int, so the wire value follows the member's
				// number. Renumbering EResponseCode changes what is sent.
				writer.Write((int)data);
			}


			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];
				if (jd.IsInt)
				{
					// The cast accepts any integer, including numbers that name no EResponseCode
					// member, so the field holds whatever number arrived.
					data = (EResponseCode)(int)jd;
				}		
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
		}

		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			// Returns data to Invalid, the same default the constructor sets.
			data = EResponseCode.Invalid;
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
		}
	}

	// 拉取宠物列表
	public class CG_PullPetList_Cmd : Message
	{
		public const int MSG_ID = 4135;
		public const string CONST_MSG_HEADER = "#1027-";
		/// <summary>
		/// Same layout as CG_ReportOnline_Msg: a token, a user id and an int payload, with this
		/// class's own static length limit.
		/// </summary>
		public string auth_token;
		public static int auth_token_max_len = 16;
		public int user_id;
		public int data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.ClientToGate;
		}

		public static CG_PullPetList_Cmd AllocateMessage()
		{
			return new CG_PullPetList_Cmd();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public CG_PullPetList_Cmd()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (auth_token != null && auth_token.Length > 0)
			{
				writer.WritePropertyName("t");
				writer.Write(auth_token);
			}
			if( user_id != 0 )
			{
				writer.WritePropertyName("a");
				writer.Write(user_id);
			}
			if( data != 0 )
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}


			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("t"))
			{
				LitJson.JsonData jd = jsonData["t"];
				if (jd.IsString)
				{
					auth_token = (string)jd;
				}		
			}
			if (jsonData.ContainsKey("a"))
			{
				LitJson.JsonData jd = jsonData["a"];
				if (jd.IsInt)
				{
					user_id = (int)jd;
				}		
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];
				if (jd.IsInt)
				{
					data = (int)jd;
				}		
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				// The prefix must match exactly. Text headed "#1025-" is rejected here even though
				// its JSON has the same shape.
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			auth_token = ProtocolHelper.GenerateRandStr ( 16 );
			user_id = ProtocolHelper.GetRandNumber();
			data = ProtocolHelper.GetRandNumber();
		}

		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			// EncodeToString goes through EncodeToJson, so both encoding paths apply this cut.
			if (auth_token != null && auth_token.Length > auth_token_max_len)
			{
				MyLogger.LogError( ToString() + ".auth_token LengthOverFlow" );
				auth_token = auth_token.Substring(0, auth_token_max_len );
			}
		}
	}

	// 通知玩家宠物列表
	public class GC_NoticePetList_Msg : Message
	{
		public const int MSG_ID = 4136;
		public const string CONST_MSG_HEADER = "#1028-";
		/// <summary>
		/// This message owns the nested payload from construction on.
		/// </summary>
		public PetList data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_NoticePetList_Msg AllocateMessage()
		{
			return new GC_NoticePetList_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_NoticePetList_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			data = new PetList();
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			writer.WritePropertyName("d");
			data.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];

				// This method only forwards "d". Whether existing entries are replaced or kept
				// depends on PetList's own decode.
				data.DecodeFromJson(jd);
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			data.RandFillSelf ( );
		}

		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			data.ResetMsg ();
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			data.VerifyFieldLength();
		}
	}

	// 通知玩家宠物数据
	public class GC_NoticePetData_Msg : Message
	{
		public const int MSG_ID = 4137;
		public const string CONST_MSG_HEADER = "#1029-";
		/// <summary>
		/// A nested payload, filled in place by DecodeFromJson and reset in place by ResetMsg.
		/// </summary>
		public PetData data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_NoticePetData_Msg AllocateMessage()
		{
			return new GC_NoticePetData_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public GC_NoticePetData_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			data = new PetData();
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			writer.WritePropertyName("d");
			data.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];

				data.DecodeFromJson(jd);
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                // Everything from the index ParseMsgHeader returned to the end of msg goes to the
                // JSON reader, including the newline that EncodeToString adds.
                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			data.RandFillSelf ( );
		}

		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			data.ResetMsg ();
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			data.VerifyFieldLength();
		}
	}

	// 设置当前操作宠物
	public class CG_SetCtrlPet_Cmd : Message
	{
		public const int MSG_ID = 4138;
		/// <summary>
		/// The hex digits make 4138 appear as 102a with a lowercase letter. StartsWith compares
		/// case-sensitively, so "#102A-" would not match.
		/// </summary>
		public const string CONST_MSG_HEADER = "#102a-";
		public string auth_token;
		public static int auth_token_max_len = 16;
		public int user_id;
		/// <summary>
		/// Written under "d" and left out when 0, so this command never sends a zero payload.
		/// </summary>
		public int data;

		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.ClientToGate;
		}

		public static CG_SetCtrlPet_Cmd AllocateMessage()
		{
			return new CG_SetCtrlPet_Cmd();
		}

		public static void RecycleMessage(Message msg)
		{
		}
		public CG_SetCtrlPet_Cmd()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if (auth_token != null && auth_token.Length > 0)
			{
				writer.WritePropertyName("t");
				writer.Write(auth_token);
			}
			if( user_id != 0 )
			{
				writer.WritePropertyName("a");
				writer.Write(user_id);
			}
			if( data != 0 )
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}


			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			if (!jsonData.IsObject)
			{
				return false;
			}
			if (jsonData.ContainsKey("t"))
			{
				LitJson.JsonData jd = jsonData["t"];
				if (jd.IsString)
				{
					auth_token = (string)jd;
				}		
			}
			if (jsonData.ContainsKey("a"))
			{
				LitJson.JsonData jd = jsonData["a"];
				if (jd.IsInt)
				{
					user_id = (int)jd;
				}		
			}
			if (jsonData.ContainsKey("d"))
			{
				LitJson.JsonData jd = jsonData["d"];
				if (jd.IsInt)
				{
					data = (int)jd;
				}		
			}

			return true;

		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter writer = new LitJson.JsonWriter();
			EncodeToJson(writer);

			var msgStr = new System.Text.StringBuilder( CONST_MSG_HEADER , 2048 );
			msgStr.Append(msg_sn.ToString("x"));
			msgStr.Append("-");
			msgStr.Append(msg_sign.ToString("x"));
			msgStr.Append("=");
			msgStr.Append( writer.ToString() );
			msgStr.Append("\n");
			return msgStr.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			try
			{
				if( !msg.StartsWith( CONST_MSG_HEADER ) )
				{
					return false;
				}

				int nJsonStart = ParseMsgHeader( msg );
				
				msg_id = MSG_ID;

                LitJson.JsonData jd = LitJson.JsonMapper.ToObject( msg.Substring( nJsonStart ) );
				return DecodeFromJson(jd);
			}
			catch (System.Exception exp)
			{
				MyLogger.LogError( exp.ToString() );
			}

			return false;
		}

		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber ( );
			msg_sign = ProtocolHelper.GetRandNumber ( );
			// The random token is 16 characters, exactly the starting limit, so the next encode
			// does not cut it.
			auth_token = ProtocolHelper.GenerateRandStr ( 16 );
			user_id = ProtocolHelper.GetRandNumber();
			data = ProtocolHelper.GetRandNumber();
		}

		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			// The same cut applies as in the other commands, using this class's own static limit,
			// so changing the limit elsewhere does not affect it.
			if (auth_token != null && auth_token.Length > auth_token_max_len)
			{
				MyLogger.LogError( ToString() + ".auth_token LengthOverFlow" );
				auth_token = auth_token.Substring(0, auth_token_max_len );
			}
		}
	}

}
