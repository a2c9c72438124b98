// AUTO GENERATED, DO NOT MODIFY
using System;
using StringBuilder = System.Text.StringBuilder;
using NetIOLayer;
using LitJson;

namespace NetIOLayer
{
	/// <summary>
	/// 请求拉取邮件概要列表
	/// </summary>
	public class CG_PullMailSummaryList_Cmd : Message
	{
		/// <summary>
		/// 消息ID
		/// </summary>
		public const int MSG_ID = 8705;
		/// <summary>
		/// The digits after '#' equal MSG_ID written in hexadecimal (8705 = 0x2201). EncodeToString
		/// writes this prefix and DecodeFromString rejects any text that does not start with it, so
		/// the constant and the header must change together.
		/// </summary>
		public const string CONST_MSG_HEADER = "#2201-";

		/// <summary>
		/// 身份令牌
		/// </summary>
		public string auth_token;
		/// <summary>
		/// 玩家ID
		/// </summary>
		public int user_id;
		/// <summary>
		/// 预留字段
		/// </summary>
		public int data;



		/// <summary>
		/// This limit is static and mutable, so a change applies to every instance of this message.
		/// VerifyFieldLength cuts auth_token to this many characters before each encode.
		/// </summary>
		public static int auth_token_max_len = 16;



		/// <summary>
		/// 获取消息头标识
		/// </summary>
		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}
		/// <summary>
		/// 获取消息类别
		/// </summary>
		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.ClientToGate;
		}
		/// <summary>
		/// 内存池分配实例
		/// </summary>
		public static CG_PullMailSummaryList_Cmd AllocateMessage()
		{
			return new CG_PullMailSummaryList_Cmd();
		}
		/// <summary>
		/// 内存池回收实例
		/// </summary>
		public static void RecycleMessage(Message msg)
		{
		}

		public CG_PullMailSummaryList_Cmd()
		{
			// The defaults set here (empty token and zeros) are exactly the values EncodeToJson
			// leaves out. A decoder that starts from a fresh instance therefore gets back the same
			// values for any field that was omitted.
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		/// <summary>
		/// 将消息内容编码为Json字符串
		/// </summary>
		public void EncodeToJson(JsonWriter writer)
		{
			// Truncation runs before anything is written, so the encoded token never exceeds
			// auth_token_max_len. It shortens the field on this instance itself, not only in the
			// output.
			VerifyFieldLength();
			writer.WriteObjectStart();
			// A null or empty token and zero integers are left out to keep the payload short. For
			// example, token "", user_id 5 and data 0 write {"a":5}.
			if(auth_token != null && auth_token.Length > 0)
			{
				writer.WritePropertyName("t");
				writer.Write(auth_token);
			}
			if(user_id != 0)
			{
				writer.WritePropertyName("a");
				writer.Write(user_id);
			}
			if(data != 0)
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// 从Json字符串解码为消息内容
		/// </summary>
		public bool DecodeFromJson(JsonData jsonData)
		{
			// Returns false only when the root is not a JSON object. A missing key, or a key whose
			// JSON type is wrong, is skipped silently and the field keeps its current value.
			// Decoding into a reused instance can therefore keep old values unless ResetMsg ran
			// first.
			if(!jsonData.IsObject) return false;
			if(jsonData.ContainsKey("t"))
			{
				JsonData jd_auth_token = jsonData["t"];
				if(jd_auth_token.IsString)
					auth_token = (string)jd_auth_token;
			}
			if(jsonData.ContainsKey("a"))
			{
				JsonData jd_user_id = jsonData["a"];
				if(jd_user_id.IsInt)
					user_id = (int)jd_user_id;
			}
			if(jsonData.ContainsKey("d"))
			{
				JsonData jd_data = jsonData["d"];
				if(jd_data.IsInt)
					data = (int)jd_data;
			}
			return true;
		}
		/// <summary>
		/// 编码为JIMP短格式字符串
		/// </summary>
		public override string EncodeToString()
		{
			JsonWriter writer = new JsonWriter();
			EncodeToJson(writer);
			// 2048 is only the starting capacity; the builder grows when the payload is longer.
			StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
			// The sequence number and signature are written in lowercase hex. For example, msg_sn
			// 26, msg_sign 255 and user_id 5 give "#2201-1a-ff={"a":5}" followed by a newline that
			// ends the message text.
			sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
			sb.Append(writer.ToString()).Append("\n");
			return sb.ToString();
		}
		/// <summary>
		/// 从JIMP短格式字符串解码为消息结构，不适合自行调用
		/// </summary>
		public override bool DecodeFromString(string msg)
		{
			try
			{
				// A null msg throws inside the try, so it ends in a logged error and a false
				// result, the same as a JSON parse failure.
				if(!msg.StartsWith(CONST_MSG_HEADER))
					return false;
				// The text from this index to the end is parsed as JSON, so the body must be the
				// last part of the string.
				int jsonStartPos = ParseMsgHeader(msg);
				msg_id = MSG_ID;
				JsonData jd = JsonMapper.ToObject(msg.Substring(jsonStartPos));
				return DecodeFromJson(jd);
			}
			catch(Exception ex)
			{
				MyLogger.LogError(ex.ToString());
			}
			return false;
		}
		/// <summary>
		/// 随机填充消息结构
		/// </summary>
		public override void RandFillSelf()
		{
			// The random token has 16 characters, the same as auth_token_max_len, so
			// VerifyFieldLength leaves it unchanged during a random round trip.
			msg_sn = ProtocolHelper.GetRandNumber();
			msg_sign = ProtocolHelper.GetRandNumber();
			auth_token = ProtocolHelper.GenerateRandStr(16);
			user_id = ProtocolHelper.GetRandNumber();
			data = ProtocolHelper.GetRandNumber();
		}
		/// <summary>
		/// 单元测试设置身份信息后的重置
		/// </summary>
		public override void ResetMsg()
		{
			// Restores the same defaults as the constructor; msg_id keeps its value.
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}


		/// <summary>
		/// 获取是否可以安全截断
		/// </summary>
		public override bool GetShortFlag()
		{
			return true;
		}
		/// <summary>
		/// 校正字段长度不超限
		/// </summary>
		public void VerifyFieldLength()
		{
			// An over-long token is logged and cut rather than rejected. A 20-character token
			// keeps its first 16 characters and encoding goes on.
			if(auth_token != null && auth_token.Length > auth_token_max_len)
			{
				MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
				auth_token = auth_token.Substring(0, auth_token_max_len);
			}
		}
	}

	/// <summary>
	/// 主动推送邮件概要列表
	/// </summary>
	public class GC_NoticeMailSummaryList_Msg : Message
	{
		/// <summary>
		/// 消息ID
		/// </summary>
		public const int MSG_ID = 8706;
		/// <summary>
		/// Hex pattern as above: 8706 = 0x2202.
		/// </summary>
		public const string CONST_MSG_HEADER = "#2202-";

		/// <summary>
		/// 邮件概要列表
		/// </summary>
		public MailSummaryList data;

		/// <summary>
		/// 获取消息头标识
		/// </summary>
		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}
		/// <summary>
		/// 获取消息类别
		/// </summary>
		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}
		/// <summary>
		/// 内存池分配实例
		/// </summary>
		public static GC_NoticeMailSummaryList_Msg AllocateMessage()
		{
			return new GC_NoticeMailSummaryList_Msg();
		}
		/// <summary>
		/// 内存池回收实例
		/// </summary>
		public static void RecycleMessage(Message msg)
		{
		}

		public GC_NoticeMailSummaryList_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			// The nested list is created here. Encode, decode, reset, random fill and the length
			// check all call into data with no null check, so this public field must not be set to
			// null.
			data = new MailSummaryList();
		}

		/// <summary>
		/// 将消息内容编码为Json字符串
		/// </summary>
		public void EncodeToJson(JsonWriter writer)
		{
			// Length checks are handed to the nested list, which trims its own fields before
			// anything is written.
			VerifyFieldLength();
			writer.WriteObjectStart();
			// Unlike the scalar messages, "d" is always written, even for an empty list, because
			// the nested object decides what goes inside it.
			writer.WritePropertyName("d");
			data.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// 从Json字符串解码为消息内容
		/// </summary>
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject) return false;
			// The nested decode's return value is not used. This method's result depends only on
			// the root being a JSON object.
			if(jsonData.ContainsKey("d"))
			{
				JsonData jd_data = jsonData["d"];
				data.DecodeFromJson(jd_data);
			}
			return true;
		}
		/// <summary>
		/// 编码为JIMP短格式字符串
		/// </summary>
		public override string EncodeToString()
		{
			JsonWriter writer = new JsonWriter();
			EncodeToJson(writer);
			StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
			sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
			sb.Append(writer.ToString()).Append("\n");
			return sb.ToString();
		}
		/// <summary>
		/// 从JIMP短格式字符串解码为消息结构，不适合自行调用
		/// </summary>
		public override bool DecodeFromString(string msg)
		{
			try
			{
				if(!msg.StartsWith(CONST_MSG_HEADER))
					return false;
				int jsonStartPos = ParseMsgHeader(msg);
				msg_id = MSG_ID;
				JsonData jd = JsonMapper.ToObject(msg.Substring(jsonStartPos));
				return DecodeFromJson(jd);
			}
			catch(Exception ex)
			{
				MyLogger.LogError(ex.ToString());
			}
			return false;
		}
		/// <summary>
		/// 随机填充消息结构
		/// </summary>
		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber();
			msg_sign = ProtocolHelper.GetRandNumber();
			// Random fill and reset both recurse into the nested list, so its contents change
			// together with the header numbers.
			data.RandFillSelf();
		}
		/// <summary>
		/// 单元测试设置身份信息后的重置
		/// </summary>
		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			data.ResetMsg();
		}


		/// <summary>
		/// 获取是否可以安全截断
		/// </summary>
		public override bool GetShortFlag()
		{
			return true;
		}
		/// <summary>
		/// 校正字段长度不超限
		/// </summary>
		public void VerifyFieldLength()
		{
			data.VerifyFieldLength();
		}
	}

	/// <summary>
	/// 请求拉取邮件完整数据
	/// </summary>
	public class CG_PullMailData_Cmd : Message
	{
		/// <summary>
		/// 消息ID
		/// </summary>
		public const int MSG_ID = 8707;
		/// <summary>
		/// 8707 = 0x2203. Same wire layout as the summary request, but "d" here carries a mail id.
		/// </summary>
		public const string CONST_MSG_HEADER = "#2203-";

		/// <summary>
		/// 身份令牌
		/// </summary>
		public string auth_token;
		/// <summary>
		/// 玩家ID
		/// </summary>
		public int user_id;
		/// <summary>
		/// 邮件ID
		/// </summary>
		public int data;



		public static int auth_token_max_len = 16;



		/// <summary>
		/// 获取消息头标识
		/// </summary>
		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}
		/// <summary>
		/// 获取消息类别
		/// </summary>
		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.ClientToGate;
		}
		/// <summary>
		/// 内存池分配实例
		/// </summary>
		public static CG_PullMailData_Cmd AllocateMessage()
		{
			return new CG_PullMailData_Cmd();
		}
		/// <summary>
		/// 内存池回收实例
		/// </summary>
		public static void RecycleMessage(Message msg)
		{
		}

		public CG_PullMailData_Cmd()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		/// <summary>
		/// 将消息内容编码为Json字符串
		/// </summary>
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if(auth_token != null && auth_token.Length > 0)
			{
				writer.WritePropertyName("t");
				writer.Write(auth_token);
			}
			if(user_id != 0)
			{
				writer.WritePropertyName("a");
				writer.Write(user_id);
			}
			// A mail id of 0 is omitted, so on the wire it cannot be told apart from a missing id;
			// the receiver keeps its own default.
			if(data != 0)
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// 从Json字符串解码为消息内容
		/// </summary>
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject) return false;
			if(jsonData.ContainsKey("t"))
			{
				JsonData jd_auth_token = jsonData["t"];
				if(jd_auth_token.IsString)
					auth_token = (string)jd_auth_token;
			}
			if(jsonData.ContainsKey("a"))
			{
				JsonData jd_user_id = jsonData["a"];
				if(jd_user_id.IsInt)
					user_id = (int)jd_user_id;
			}
			if(jsonData.ContainsKey("d"))
			{
				JsonData jd_data = jsonData["d"];
				if(jd_data.IsInt)
					data = (int)jd_data;
			}
			return true;
		}
		/// <summary>
		/// 编码为JIMP短格式字符串
		/// </summary>
		public override string EncodeToString()
		{
			JsonWriter writer = new JsonWriter();
			EncodeToJson(writer);
			StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
			sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
			sb.Append(writer.ToString()).Append("\n");
			return sb.ToString();
		}
		/// <summary>
		/// 从JIMP短格式字符串解码为消息结构，不适合自行调用
		/// </summary>
		public override bool DecodeFromString(string msg)
		{
			try
			{
				// This prefix check is what keeps a message of another type from being parsed into
				// this class.
				if(!msg.StartsWith(CONST_MSG_HEADER))
					return false;
				int jsonStartPos = ParseMsgHeader(msg);
				msg_id = MSG_ID;
				JsonData jd = JsonMapper.ToObject(msg.Substring(jsonStartPos));
				return DecodeFromJson(jd);
			}
			catch(Exception ex)
			{
				MyLogger.LogError(ex.ToString());
			}
			return false;
		}
		/// <summary>
		/// 随机填充消息结构
		/// </summary>
		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber();
			msg_sign = ProtocolHelper.GetRandNumber();
			auth_token = ProtocolHelper.GenerateRandStr(16);
			user_id = ProtocolHelper.GetRandNumber();
			data = ProtocolHelper.GetRandNumber();
		}
		/// <summary>
		/// 单元测试设置身份信息后的重置
		/// </summary>
		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}


		/// <summary>
		/// 获取是否可以安全截断
		/// </summary>
		public override bool GetShortFlag()
		{
			return true;
		}
		/// <summary>
		/// 校正字段长度不超限
		/// </summary>
		public void VerifyFieldLength()
		{
			if(auth_token != null && auth_token.Length > auth_token_max_len)
			{
				MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
				// The same truncation as the summary request: the first 16 characters are kept and
				// an error is logged.
				auth_token = auth_token.Substring(0, auth_token_max_len);
			}
		}
	}

	/// <summary>
	/// 主动推送邮件完整数据
	/// </summary>
	public class GC_NoticeMailData_Msg : Message
	{
		/// <summary>
		/// 消息ID
		/// </summary>
		public const int MSG_ID = 8708;
		/// <summary>
		/// 8708 = 0x2204.
		/// </summary>
		public const string CONST_MSG_HEADER = "#2204-";

		/// <summary>
		/// 邮件详细数据
		/// </summary>
		public MailData data;

		/// <summary>
		/// 获取消息头标识
		/// </summary>
		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}
		/// <summary>
		/// 获取消息类别
		/// </summary>
		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}
		/// <summary>
		/// 内存池分配实例
		/// </summary>
		public static GC_NoticeMailData_Msg AllocateMessage()
		{
			return new GC_NoticeMailData_Msg();
		}
		/// <summary>
		/// 内存池回收实例
		/// </summary>
		public static void RecycleMessage(Message msg)
		{
		}

		public GC_NoticeMailData_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			// A single nested mail object, owned by this message. As with the list message, none
			// of the methods below check it for null.
			data = new MailData();
		}

		/// <summary>
		/// 将消息内容编码为Json字符串
		/// </summary>
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			// "d" is always present. Its contents and their length limits are handled by
			// MailData.EncodeToJson and VerifyFieldLength.
			writer.WritePropertyName("d");
			data.EncodeToJson(writer);
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// 从Json字符串解码为消息内容
		/// </summary>
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject) return false;
			if(jsonData.ContainsKey("d"))
			{
				JsonData jd_data = jsonData["d"];
				// Decodes into the existing data object rather than a new one, so fields missing
				// from the JSON keep whatever that object held before.
				data.DecodeFromJson(jd_data);
			}
			return true;
		}
		/// <summary>
		/// 编码为JIMP短格式字符串
		/// </summary>
		public override string EncodeToString()
		{
			JsonWriter writer = new JsonWriter();
			EncodeToJson(writer);
			StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
			sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
			sb.Append(writer.ToString()).Append("\n");
			return sb.ToString();
		}
		/// <summary>
		/// 从JIMP短格式字符串解码为消息结构，不适合自行调用
		/// </summary>
		public override bool DecodeFromString(string msg)
		{
			try
			{
				if(!msg.StartsWith(CONST_MSG_HEADER))
					return false;
				int jsonStartPos = ParseMsgHeader(msg);
				msg_id = MSG_ID;
				JsonData jd = JsonMapper.ToObject(msg.Substring(jsonStartPos));
				return DecodeFromJson(jd);
			}
			catch(Exception ex)
			{
				MyLogger.LogError(ex.ToString());
			}
			return false;
		}
		/// <summary>
		/// 随机填充消息结构
		/// </summary>
		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber();
			msg_sign = ProtocolHelper.GetRandNumber();
			data.RandFillSelf();
		}
		/// <summary>
		/// 单元测试设置身份信息后的重置
		/// </summary>
		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			data.ResetMsg();
		}


		/// <summary>
		/// 获取是否可以安全截断
		/// </summary>
		public override bool GetShortFlag()
		{
			return true;
		}
		/// <summary>
		/// 校正字段长度不超限
		/// </summary>
		public void VerifyFieldLength()
		{
			data.VerifyFieldLength();
		}
	}

	/// <summary>
	/// 提取邮件附件物品
	/// </summary>
	public class CG_PickUpMailAttach_Cmd : Message
	{
		/// <summary>
		/// 消息ID
		/// </summary>
		public const int MSG_ID = 8710;
		/// <summary>
		/// 8710 = 0x2206.
		/// </summary>
		public const string CONST_MSG_HEADER = "#2206-";

		/// <summary>
		/// 身份令牌
		/// </summary>
		public string auth_token;
		/// <summary>
		/// 玩家ID
		/// </summary>
		public int user_id;
		/// <summary>
		/// 邮件ID
		/// </summary>
		public int data;



		public static int auth_token_max_len = 16;



		/// <summary>
		/// 获取消息头标识
		/// </summary>
		public override string GetMsgHeader()
		{
			return CONST_MSG_HEADER;
		}
		/// <summary>
		/// 获取消息类别
		/// </summary>
		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.ClientToGate;
		}
		/// <summary>
		/// 内存池分配实例
		/// </summary>
		public static CG_PickUpMailAttach_Cmd AllocateMessage()
		{
			return new CG_PickUpMailAttach_Cmd();
		}
		/// <summary>
		/// 内存池回收实例
		/// </summary>
		public static void RecycleMessage(Message msg)
		{
		}

		public CG_PickUpMailAttach_Cmd()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}

		/// <summary>
		/// 将消息内容编码为Json字符串
		/// </summary>
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if(auth_token != null && auth_token.Length > 0)
			{
				writer.WritePropertyName("t");
				writer.Write(auth_token);
			}
			if(user_id != 0)
			{
				writer.WritePropertyName("a");
				writer.Write(user_id);
			}
			// The mail id to pick attachments from; zero is omitted like the other integers.
			if(data != 0)
			{
				writer.WritePropertyName("d");
				writer.Write(data);
			}
			writer.WriteObjectEnd();
		}
		/// <summary>
		/// 从Json字符串解码为消息内容
		/// </summary>
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject) return false;
			if(jsonData.ContainsKey("t"))
			{
				JsonData jd_auth_token = jsonData["t"];
				if(jd_auth_token.IsString)
					auth_token = (string)jd_auth_token;
			}
			if(jsonData.ContainsKey("a"))
			{
				JsonData jd_user_id = jsonData["a"];
				if(jd_user_id.IsInt)
					user_id = (int)jd_user_id;
			}
			if(jsonData.ContainsKey("d"))
			{
				JsonData jd_data = jsonData["d"];
				if(jd_data.IsInt)
					data = (int)jd_data;
			}
			return true;
		}
		/// <summary>
		/// 编码为JIMP短格式字符串
		/// </summary>
		public override string EncodeToString()
		{
			JsonWriter writer = new JsonWriter();
			EncodeToJson(writer);
			StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
			sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
			sb.Append(writer.ToString()).Append("\n");
			return sb.ToString();
		}
		/// <summary>
		/// 从JIMP短格式字符串解码为消息结构，不适合自行调用
		/// </summary>
		public override bool DecodeFromString(string msg)
		{
			try
			{
				if(!msg.StartsWith(CONST_MSG_HEADER))
					return false;
				int jsonStartPos = ParseMsgHeader(msg);
				msg_id = MSG_ID;
				JsonData jd = JsonMapper.ToObject(msg.Substring(jsonStartPos));
				return DecodeFromJson(jd);
			}
			catch(Exception ex)
			{
				MyLogger.LogError(ex.ToString());
			}
			return false;
		}
		/// <summary>
		/// 随机填充消息结构
		/// </summary>
		public override void RandFillSelf()
		{
			msg_sn = ProtocolHelper.GetRandNumber();
			msg_sign = ProtocolHelper.GetRandNumber();
			auth_token = ProtocolHelper.GenerateRandStr(16);
			user_id = ProtocolHelper.GetRandNumber();
			// The random mail id comes from the same generator as the header numbers.
			data = ProtocolHelper.GetRandNumber();
		}
		/// <summary>
		/// 单元测试设置身份信息后的重置
		/// </summary>
		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			data = 0;
		}


		/// <summary>
		/// 获取是否可以安全截断
		/// </summary>
		public override bool GetShortFlag()
		{
			return true;
		}
		/// <summary>
		/// 校正字段长度不超限
		/// </summary>
		public void VerifyFieldLength()
		{
			if(auth_token != null && auth_token.Length > auth_token_max_len)
			{
				MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
				auth_token = auth_token.Substring(0, auth_token_max_len);
			}
		}
	}
}
