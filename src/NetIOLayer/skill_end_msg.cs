/*
 * Signals the end of a skill for one actor, with the actor id under "a" and the skill index under
 * "s" in a JSON object. Both are plain ints that are dropped when zero and restored only when
 * present as ints. The receiver should therefore decode into a fresh or reset instance. There are
 * no lists or strings, so VerifyFieldLength has nothing to trim.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	public class SkillEndMsg
	{
		public int actor_id;
		public int skill_index;
		public SkillEndMsg()
		{
			actor_id = 0;
			skill_index = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((actor_id != 0)){
				writer.WritePropertyName("a");
				writer.Write(actor_id);
			}
			if((skill_index != 0)){
				writer.WritePropertyName("s");
				writer.Write(skill_index);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject){
				return false;
			}
			if(jsonData.ContainsKey("a")){
				JsonData aJsonData = jsonData["a"];
				if(aJsonData.IsInt){
					actor_id = (int)aJsonData;
				}
			}
			if(jsonData.ContainsKey("s")){
				JsonData sJsonData = jsonData["s"];
				if(sJsonData.IsInt){
					skill_index = (int)sJsonData;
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
				// A root that parses but is not a JSON object makes this return false, with
				// nothing logged.
				return this.DecodeFromJson(jsonData);
			}catch(Exception e){
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		public void RandFillSelf()
		{
			this.actor_id = ProtocolHelper.GetRandNumber();
			this.skill_index = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.actor_id = 0;
			this.skill_index = 0;
		}
		public void VerifyFieldLength()
		{
		}
	}
}
