/*
 * Carries one player's user id, nick name and contribution value, and converts them to and from a
 * compact JSON object through LitJson. EncodeToJson first trims the name with VerifyFieldLength.
 * It then writes only the fields that are non-zero or non-empty, each under a one-letter key.
 * DecodeFromJson reads those keys back, so an omitted field keeps whatever the object already
 * held. The string methods wrap the JSON ones, and ResetMsg restores the constructor's defaults so
 * an instance can be reused.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	public class ActorContributeValue
	{
		public int user_id;
		public string nick_name;
		public int contribute_value;
		public ActorContributeValue()
		{
			user_id = 0;
			nick_name = "";
			contribute_value = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			// Runs before anything is written, so encoding can shorten nick_name on the instance
			// itself.
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((user_id != 0)){
				writer.WritePropertyName("u");
				writer.Write(user_id);
			}
			if((nick_name != null && nick_name.Length > 0)){
				writer.WritePropertyName("s");
				// The name is sent Base64-encoded under "s", and DecodeFromJson reverses this with
				// the matching helper.
				writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
			}
			if((contribute_value != 0)){
				writer.WritePropertyName("t");
				writer.Write(contribute_value);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject){
				return false;
			}
			if(jsonData.ContainsKey("u")){
				JsonData uJsonData = jsonData["u"];
				if(uJsonData.IsInt){
					// If the key is present but its value is not an int, the value is skipped
					// silently and the method still returns true.
					user_id = (int)uJsonData;
				}
			}
			if(jsonData.ContainsKey("s")){
				JsonData sJsonData = jsonData["s"];
				if(sJsonData.IsString){
					nick_name = ProtocolHelper.DecodeBase64ToString((string)sJsonData);
				}
			}
			if(jsonData.ContainsKey("t")){
				JsonData tJsonData = jsonData["t"];
				if(tJsonData.IsInt){
					contribute_value = (int)tJsonData;
				}
			}
			return true;
		}
		public string EncodeToString()
		{
			JsonWriter writer=new JsonWriter();
			this.EncodeToJson(writer);
			return writer.ToString();
		}
		public bool DecodeFromString(string msg)
		{
			try{
				JsonData jsonData = JsonMapper.ToObject(msg);
				return this.DecodeFromJson(jsonData);
			}catch(Exception e){
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		public void RandFillSelf()
		{
			this.user_id = ProtocolHelper.GetRandNumber();
			this.nick_name = ProtocolHelper.GenerateRandStr(64);
			this.contribute_value = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.user_id = 0;
			this.nick_name = "";
			this.contribute_value = 0;
		}
		public static int nick_name_max_len = 64;
		public void VerifyFieldLength()
		{
			if(nick_name != null && nick_name.Length > nick_name_max_len){
				MyLogger.LogError(this.ToString() + ".nick_name LengthOverFlow");
				// Keeps the first 64 UTF-16 characters, so a 70-character name loses its last 6.
				// The log line starts with the default type name from ToString.
				nick_name = nick_name.Substring(0,nick_name_max_len);
			}
		}
	}
}
