/*
 * Encodes and decodes the gate-to-client message with id 4123, whose only payload is an IntVector
 * written under the key "d". EncodeToString produces "#101b-", the hex serial, a dash, the hex
 * sign and "=", then the JSON and a newline. DecodeFromString checks that prefix, parses the rest
 * and passes it to DecodeFromJson. The vector does its own length checks, reset, random fill and
 * JSON work.
 */
using System;
using System.Text;

namespace NetIOLayer
{
	public class GC_NoticeAvatarList_Msg : Message
	{
		public const int MSG_ID = 4123;
		public const string CONST_MSG_HEADER = "#101b-";
		public IntVector data;

		public override string GetMsgHeader()
		{
			return "#101b-";
		}

		public override MessageCategory GetMsgCategory()
		{
			return MessageCategory.GateToClient;
		}

		public static GC_NoticeAvatarList_Msg AllocateMessage()
		{
			return new GC_NoticeAvatarList_Msg();
		}

		public static void RecycleMessage(Message msg)
		{
		}

		public GC_NoticeAvatarList_Msg()
		{
			this.msg_id = 4123;
			this.msg_sn = 0;
			this.msg_sign = 0;
			// Allocated in the constructor so that every method can call into data without a null
			// check; decoding fills this instance in place.
			this.data = new IntVector();
		}

		public void EncodeToJson(LitJson.JsonWriter writer)
		{
			this.VerifyFieldLength();
			writer.WriteObjectStart();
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
				// A missing "d" leaves the vector's previous contents untouched, so a reused
				// message should be reset first.
				if (jsonData.ContainsKey("d"))
				{
					LitJson.JsonData jsonData2 = jsonData["d"];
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
			StringBuilder stringBuilder = new StringBuilder("#101b-", 2048);
			StringBuilder headerBuilder = stringBuilder.Append(this.msg_sn.ToString("x")).Append("-");
			int num = this.msg_sign;
			headerBuilder.Append(num.ToString("x")).Append("=");
			// With msg_sn 16 and msg_sign 0 the header is "#101b-10-0=".
			stringBuilder.Append(jsonWriter.ToString()).Append("\n");
			return stringBuilder.ToString();
		}

		public override bool DecodeFromString(string msg)
		{
			bool result;
			try
			{
				if (!msg.StartsWith("#101b-"))
				{
					result = false;
					return result;
				}
				int index = this.ParseMsgHeader(msg);
				this.msg_id = 4123;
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
