/*
 * Counts kills of one monster id and converts the pair to JSON, with the id under "h" and the
 * count under "a"; zero values are omitted. The key layout is identical to KillMonsterTagUnit, so
 * JSON from one decodes into the other without error. RandFillSelf fills both fields with random
 * numbers from the helper, and ResetMsg sets them back to zero. There are no length limits to
 * check.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	public class KillMonsterIdUnit
	{
		public int monster_id;
		public int kill_count;
		public KillMonsterIdUnit()
		{
			monster_id = 0;
			kill_count = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((monster_id != 0)){
				// The monster id goes under "h" although the letter differs from its name; the
				// decoder reads the same letter.
				writer.WritePropertyName("h");
				writer.Write(monster_id);
			}
			if((kill_count != 0)){
				writer.WritePropertyName("a");
				writer.Write(kill_count);
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject){
				return false;
			}
			if(jsonData.ContainsKey("h")){
				JsonData hJsonData = jsonData["h"];
				if(hJsonData.IsInt){
					monster_id = (int)hJsonData;
				}
			}
			if(jsonData.ContainsKey("a")){
				JsonData aJsonData = jsonData["a"];
				if(aJsonData.IsInt){
					kill_count = (int)aJsonData;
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
			this.monster_id = ProtocolHelper.GetRandNumber();
			this.kill_count = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.monster_id = 0;
			this.kill_count = 0;
		}
		public void VerifyFieldLength()
		{
		}
	}
}
