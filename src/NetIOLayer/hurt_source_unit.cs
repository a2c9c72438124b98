/*
 * Describes one source of damage as a JSON object: the monster id under "m", the damage value
 * under "v", the percentage under "p" and the killer flag under "k". A zero field is omitted on
 * encode and left untouched on decode. So a zero value and a missing key read back the same only
 * when the target field starts at zero. PVPFinalRewardUI's hurt_source_list encodes and decodes
 * its entries through these methods.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	public class HurtSourceUnit
	{
		public int monster_id;
		public int hurt_value;
		public int hurt_percent;
		public int killer_flag;
		public HurtSourceUnit()
		{
			monster_id = 0;
			hurt_value = 0;
			hurt_percent = 0;
			killer_flag = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((monster_id != 0)){
				writer.WritePropertyName("m");
				writer.Write(monster_id);
			}
			if((hurt_value != 0)){
				writer.WritePropertyName("v");
				writer.Write(hurt_value);
			}
			if((hurt_percent != 0)){
				writer.WritePropertyName("p");
				writer.Write(hurt_percent);
			}
			// A flag of 0 produces no "k" key at all, so a receiver sees only the flags that are
			// set.
			if((killer_flag != 0)){
				writer.WritePropertyName("k");
				writer.Write(killer_flag);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject){
				return false;
			}
			if(jsonData.ContainsKey("m")){
				JsonData mJsonData = jsonData["m"];
				if(mJsonData.IsInt){
					monster_id = (int)mJsonData;
				}
			}
			if(jsonData.ContainsKey("v")){
				JsonData vJsonData = jsonData["v"];
				if(vJsonData.IsInt){
					hurt_value = (int)vJsonData;
				}
			}
			if(jsonData.ContainsKey("p")){
				JsonData pJsonData = jsonData["p"];
				if(pJsonData.IsInt){
					hurt_percent = (int)pJsonData;
				}
			}
			if(jsonData.ContainsKey("k")){
				JsonData kJsonData = jsonData["k"];
				if(kJsonData.IsInt){
					killer_flag = (int)kJsonData;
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
				// Parse errors from JsonMapper, such as malformed text, are logged here and turned
				// into a false result instead of propagating.
				MyLogger.LogError(e.ToString());
			}
			return false;
		}
		public void RandFillSelf()
		{
			this.monster_id = ProtocolHelper.GetRandNumber();
			this.hurt_value = ProtocolHelper.GetRandNumber();
			this.hurt_percent = ProtocolHelper.GetRandNumber();
			this.killer_flag = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.monster_id = 0;
			this.hurt_value = 0;
			this.hurt_percent = 0;
			this.killer_flag = 0;
		}
		public void VerifyFieldLength()
		{
		}
	}
}
