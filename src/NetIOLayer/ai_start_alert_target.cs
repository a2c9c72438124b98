/*
 * Pairs the actor raising an alert with the actor it targets, and maps the two ids to a JSON
 * object under "s" and "t". Any id that is zero is left out. Decoding only overwrites an id whose
 * key is present with an int value, so decode into a new or reset instance to avoid keeping old
 * ids. The class has no length limits, and VerifyFieldLength is empty but is still called at the
 * start of encoding.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	public class AIStartAlertTarget
	{
		public int self_actor_id;
		public int target_actor_id;
		public AIStartAlertTarget()
		{
			self_actor_id = 0;
			target_actor_id = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((self_actor_id != 0)){
				writer.WritePropertyName("s");
				writer.Write(self_actor_id);
			}
			if((target_actor_id != 0)){
				writer.WritePropertyName("t");
				writer.Write(target_actor_id);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject){
				return false;
			}
			if(jsonData.ContainsKey("s")){
				JsonData sJsonData = jsonData["s"];
				if(sJsonData.IsInt){
					self_actor_id = (int)sJsonData;
				}
			}
			if(jsonData.ContainsKey("t")){
				JsonData tJsonData = jsonData["t"];
				if(tJsonData.IsInt){
					target_actor_id = (int)tJsonData;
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
			this.self_actor_id = ProtocolHelper.GetRandNumber();
			this.target_actor_id = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.self_actor_id = 0;
			this.target_actor_id = 0;
		}
		public void VerifyFieldLength()
		{
		}
	}
}
