/*
 * Builds and parses the client-to-gate text message with id 4120, which carries an auth token, a
 * user id and one integer value. EncodeToString calls EncodeToJson, which first trims the token
 * through VerifyFieldLength, then puts "#1018-", the hex serial and the hex sign before the JSON.
 * DecodeFromString checks that prefix, uses ParseMsgHeader to find where the body starts and
 * passes the parsed JSON to DecodeFromJson. ResetMsg restores the constructor's defaults.
 */
using System;
using System.Text;

namespace NetIOLayer
{
	public class CG_PassGuidePoint_Msg : Message
	{
		public const int MSG_ID = 4120;
		public const string CONST_MSG_HEADER = "#1018-";
		public string auth_token;
		public int user_id;
		public int data;

		public override string GetMsgHeader()
		{
			return "#1018-";
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.ClientToGate;
		}

		public static CG_PassGuidePoint_Msg AllocateMessage()
		{
			return new CG_PassGuidePoint_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}

		public CG_PassGuidePoint_Msg()
		{
			this.msg_id = 4120;
			this.msg_sn = 0;
			this.msg_sign = 0;
			this.auth_token = "";
			this.user_id = 0;
			this.data = 0;
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			this.VerifyFieldLength();
			writer.WriteObjectStart();
			// An empty or null token, a zero user id and a zero value are left out of the JSON, so
			// a decoder finds those keys missing rather than set to their defaults.
			if (this.auth_token != null && this.auth_token.Length != 0)
			{
				writer.WritePropertyName("t");
				writer.Write(this.auth_token);
			}
			if (this.user_id != 0)
			{
				writer.WritePropertyName("a");
				writer.Write(this.user_id);
			}
			if (this.data != 0)
			{
				writer.WritePropertyName("d");
				writer.Write(this.data);
			}
			writer.WriteObjectEnd();
		}

		public bool DecodeFromJson(LitJson.JsonData jsonData)
		{
			bool result;
			if (!jsonData.IsObject)
			{
				result = false;
			}
			else
			{
				// Missing keys and values of the wrong JSON type are skipped without failing, so
				// those fields keep whatever they held before; call ResetMsg first when reusing an
				// instance.
				if (jsonData.ContainsKey("t"))
				{
					LitJson.JsonData jsonData2 = jsonData["t"];
					if (jsonData2.IsString)
					{
						this.auth_token = (string)jsonData2;
					}
				}
				if (jsonData.ContainsKey("a"))
				{
					LitJson.JsonData jsonData3 = jsonData["a"];
					if (jsonData3.IsInt)
					{
						this.user_id = (int)jsonData3;
					}
				}
				if (jsonData.ContainsKey("d"))
				{
					LitJson.JsonData jsonData4 = jsonData["d"];
					if (jsonData4.IsInt)
					{
						this.data = (int)jsonData4;
					}
				}
				result = true;
			}
			return result;
		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			this.EncodeToJson(jsonWriter);
			// For msg_sn 255 and msg_sign 26 the result starts with "#1018-ff-1a=", followed by
			// the JSON and a newline.
			StringBuilder stringBuilder = new StringBuilder("#1018-", 2048);
			StringBuilder headerBuilder = stringBuilder.Append(this.msg_sn.ToString("x")).Append("-");
			int num = this.msg_sign;
			headerBuilder.Append(num.ToString("x")).Append("=");
			stringBuilder.Append(jsonWriter.ToString()).Append("\n");
			return stringBuilder.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			bool result;
			try
			{
				// A null msg throws here and ends in the catch, which returns false.
				if (!msg.StartsWith("#1018-"))
				{
					result = false;
					return result;
				}
				int index = this.ParseMsgHeader(msg);
				this.msg_id = 4120;
				LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg.Substring(index));
				result = this.DecodeFromJson(jsonData);
				return result;
			}
			catch (Exception ex)
			{
				MyLogger.LogError(ex.ToString());
			}
			result = false;
			return result;
		}

		public override void RandFillSelf()
		{
			this.msg_sn = ProtocolHelper.GetRandNumber();
			this.msg_sign = ProtocolHelper.GetRandNumber();
			this.auth_token = ProtocolHelper.GenerateRandStr(16);
			this.user_id = ProtocolHelper.GetRandNumber();
			this.data = ProtocolHelper.GetRandNumber();
		}

		public override void ResetMsg()
		{
			this.msg_sn = 0;
			this.msg_sign = 0;
			this.auth_token = "";
			this.user_id = 0;
			this.data = 0;
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			// Encoding therefore changes the message itself: a 20-character token is cut to its
			// first 16 characters and stays cut afterwards.
			if (this.auth_token != null && this.auth_token.Length > CG_PassGuidePoint_Msg.auth_token_max_len)
			{
				MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
				this.auth_token = this.auth_token.Substring(0, CG_PassGuidePoint_Msg.auth_token_max_len);
			}
		}

		/// <summary>
		/// Static, so one limit is shared by all instances and is read at each check.
		/// </summary>
		public static int auth_token_max_len = 16;
	}
}
