/*
 * Reports that a skill hit a target. It carries the attacker and target ids, the skill index and
 * two further indexes, as a JSON object that omits zero fields. Decoding mirrors the encoder key
 * for key, and leaves a field alone when its key is absent or not an int. The five fields share
 * one pattern, so adding a field means adding matching blocks to the encoder, decoder,
 * RandFillSelf and ResetMsg.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	public class SkillHitTargetCmd
	{
		public int attacker_actor_id;
		public int target_actor_id;
		public int skill_index;
		public int rand_index;
		public int hurt_index;
		public SkillHitTargetCmd()
		{
			attacker_actor_id = 0;
			target_actor_id = 0;
			skill_index = 0;
			rand_index = 0;
			hurt_index = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((attacker_actor_id != 0)){
				// The letters do not follow the field names: the attacker is written under "t" and
				// the target under "a". DecodeFromJson uses the same swap, so changing only one
				// side would exchange the two ids.
				writer.WritePropertyName("t");
				writer.Write(attacker_actor_id);
			}
			if((target_actor_id != 0)){
				writer.WritePropertyName("a");
				writer.Write(target_actor_id);
			}
			if((skill_index != 0)){
				writer.WritePropertyName("s");
				writer.Write(skill_index);
			}
			if((rand_index != 0)){
				// rand_index uses "c", and "h" carries hurt_index. Any new field needs a letter
				// not already in this object.
				writer.WritePropertyName("c");
				writer.Write(rand_index);
			}
			if((hurt_index != 0)){
				writer.WritePropertyName("h");
				writer.Write(hurt_index);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject){
				return false;
			}
			if(jsonData.ContainsKey("t")){
				JsonData tJsonData = jsonData["t"];
				// Reads "t" back into the attacker, matching the swapped key used by the encoder.
				if(tJsonData.IsInt){
					attacker_actor_id = (int)tJsonData;
				}
			}
			if(jsonData.ContainsKey("a")){
				JsonData aJsonData = jsonData["a"];
				if(aJsonData.IsInt){
					target_actor_id = (int)aJsonData;
				}
			}
			if(jsonData.ContainsKey("s")){
				JsonData sJsonData = jsonData["s"];
				if(sJsonData.IsInt){
					skill_index = (int)sJsonData;
				}
			}
			if(jsonData.ContainsKey("c")){
				JsonData cJsonData = jsonData["c"];
				if(cJsonData.IsInt){
					rand_index = (int)cJsonData;
				}
			}
			if(jsonData.ContainsKey("h")){
				JsonData hJsonData = jsonData["h"];
				if(hJsonData.IsInt){
					hurt_index = (int)hJsonData;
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
			this.attacker_actor_id = ProtocolHelper.GetRandNumber();
			this.target_actor_id = ProtocolHelper.GetRandNumber();
			this.skill_index = ProtocolHelper.GetRandNumber();
			this.rand_index = ProtocolHelper.GetRandNumber();
			this.hurt_index = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.attacker_actor_id = 0;
			this.target_actor_id = 0;
			this.skill_index = 0;
			this.rand_index = 0;
			this.hurt_index = 0;
		}
		public void VerifyFieldLength()
		{
		}
	}
}
