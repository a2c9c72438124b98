/*
 * Builds and parses the gate-to-client message with id 4127, whose only payload is a
 * PlayerDataCard stored under the key "d". On encode the wrapper adds the "#101f-" header with the
 * hex serial and sign, and on decode it strips that header. Length checks, reset, random fill and
 * the card's own JSON are delegated to the nested object.
 */
using System;
using System.Text;

namespace NetIOLayer
{
	public class GC_NoticePlayerDataCard_Msg : Message
	{
		public const int MSG_ID = 4127;
		public const string CONST_MSG_HEADER = "#101f-";
		public PlayerDataCard data;

		public override string GetMsgHeader()
		{
			return "#101f-";
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_NoticePlayerDataCard_Msg AllocateMessage()
		{
			return new GC_NoticePlayerDataCard_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}

		public GC_NoticePlayerDataCard_Msg()
		{
			this.msg_id = 4127;
			this.msg_sn = 0;
			this.msg_sign = 0;
			// The card is created once here, and decoding, reset and random fill all work on this
			// same instance instead of replacing it.
			this.data = new PlayerDataCard();
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			this.VerifyFieldLength();
			writer.WriteObjectStart();
			// Unlike the optional scalar fields of other messages, "d" is always written, even
			// when the card holds only defaults.
			writer.WritePropertyName("d");
			this.data.EncodeToJson(writer);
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
				if (jsonData.ContainsKey("d"))
				{
					LitJson.JsonData jsonData2 = jsonData["d"];
					// The nested decode's result is not checked, so this method returns true for
					// any JSON object, whether or not it contains "d".
					this.data.DecodeFromJson(jsonData2);
				}
				result = true;
			}
			return result;
		}

		public override string EncodeToString()
		{
			LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter();
			this.EncodeToJson(jsonWriter);
			StringBuilder stringBuilder = new StringBuilder("#101f-", 2048);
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
				if (!msg.StartsWith("#101f-"))
				{
					result = false;
					return result;
				}
				// The returned index marks where the JSON body begins, and msg_id is then set to
				// 4127 before the body is parsed.
				int index = this.ParseMsgHeader(msg);
				this.msg_id = 4127;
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
			this.data.RandFillSelf();
		}

		public override void ResetMsg()
		{
			this.msg_sn = 0;
			this.msg_sign = 0;
			this.data.ResetMsg();
		}

		public override bool GetShortFlag()
		{
			return true;
		}

		public void VerifyFieldLength()
		{
			this.data.VerifyFieldLength();
		}
	}
}
