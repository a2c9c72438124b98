// AUTO GENERATED, DO NOT MODIFY
using System;
using StringBuilder = System.Text.StringBuilder;
using NetIOLayer;
using LitJson;

namespace NetIOLayer
{
	/// <summary>
	/// 使用礼品码请求
	/// </summary>
	public class CG_UseGiftCode_Cmd : Message
	{
		/// <summary>
		/// 消息ID
		/// </summary>
		public const int MSG_ID = 8464;
		/// <summary>
		/// 8464 = 0x2110; the same header layout as the mail messages.
		/// </summary>
		public const string CONST_MSG_HEADER = "#2110-";

		/// <summary>
		/// 身份令牌
		/// </summary>
		public string auth_token;
		/// <summary>
		/// 玩家ID
		/// </summary>
		public int user_id;
		/// <summary>
		/// 礼品码
		/// </summary>
		public string data;



		public static int auth_token_max_len = 16;
		/// <summary>
		/// The gift-code limit counts characters of the plain string before it is turned into
		/// Base64. The written value can therefore be longer than 16 characters.
		/// </summary>
		public static int data_max_len = 16;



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
		public static CG_UseGiftCode_Cmd AllocateMessage()
		{
			return new CG_UseGiftCode_Cmd();
		}
		/// <summary>
		/// 内存池回收实例
		/// </summary>
		public static void RecycleMessage(Message msg)
		{
		}

		public CG_UseGiftCode_Cmd()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			auth_token = "";
			user_id = 0;
			// Both strings start empty, which matches what EncodeToJson omits, so a fresh receiver
			// restores them correctly.
			data = "";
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
			// The gift code is passed through ProtocolHelper.EncodeStringToBase64, and
			// DecodeFromJson reverses it with DecodeBase64ToString. Both ends must use this pair,
			// or the code arrives still in its encoded form.
			if(data != null && data.Length > 0)
			{
				writer.WritePropertyName("d");
				writer.Write(ProtocolHelper.EncodeStringToBase64(data));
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
				// Only a string value is accepted. The decoded text is not checked against
				// data_max_len here; that happens only on the next encode.
				if(jd_data.IsString)
					data = ProtocolHelper.DecodeBase64ToString((string)jd_data);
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
			// A random gift code of 16 characters sits exactly at data_max_len, so a random fill
			// passes VerifyFieldLength without truncation.
			data = ProtocolHelper.GenerateRandStr(16);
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
			data = "";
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
			// The code is trimmed before Base64 encoding. For example, a 20-character code keeps
			// its first 16 characters, an error is logged, and encoding continues.
			if(data != null && data.Length > data_max_len)
			{
				MyLogger.LogError(this.ToString() + ".data LengthOverFlow");
				data = data.Substring(0, data_max_len);
			}
		}
	}

	/// <summary>
	/// 使用礼品码回执
	/// </summary>
	public class GC_UseGiftCode_Msg : Message
	{
		/// <summary>
		/// 消息ID
		/// </summary>
		public const int MSG_ID = 8465;
		/// <summary>
		/// 8465 = 0x2111, the number right after the request's 8464.
		/// </summary>
		public const string CONST_MSG_HEADER = "#2111-";

		/// <summary>
		/// 响应码
		/// </summary>
		public EResponseCode data;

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
		public static GC_UseGiftCode_Msg AllocateMessage()
		{
			return new GC_UseGiftCode_Msg();
		}
		/// <summary>
		/// 内存池回收实例
		/// </summary>
		public static void RecycleMessage(Message msg)
		{
		}

		public GC_UseGiftCode_Msg()
		{
			msg_id = MSG_ID;
			msg_sn = 0;
			msg_sign = 0;
			// Invalid serves as the empty value. EncodeToJson omits "d" for it, so a receiver
			// starting from a fresh instance reads back Invalid.
			data = EResponseCode.Invalid;
		}

		/// <summary>
		/// 将消息内容编码为Json字符串
		/// </summary>
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if(data != EResponseCode.Invalid)
			{
				writer.WritePropertyName("d");
				// The enum is sent as its integer value.
				writer.Write((int)data);
			}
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
				// The cast stores any integer, including values that no EResponseCode member
				// names. A value that is not an integer leaves data unchanged.
				if(jd_data.IsInt)
					data = (EResponseCode)(int)jd_data;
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
			// Only the header numbers are randomized; data keeps its current value.
			msg_sn = ProtocolHelper.GetRandNumber();
			msg_sign = ProtocolHelper.GetRandNumber();
		}
		/// <summary>
		/// 单元测试设置身份信息后的重置
		/// </summary>
		public override void ResetMsg()
		{
			msg_sn = 0;
			msg_sign = 0;
			// Resets data to the same Invalid default the constructor sets.
			data = EResponseCode.Invalid;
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
		}
	}

}
