/*
 * Announces the start of a skill. It carries the attacker, up to ten target actor ids, the skill
 * index, the attacker's start and end positions and a hit-sender value. The targets go under "t"
 * as a plain JSON array of ints. Both positions are always written as nested objects under "p" and
 * "d", and the other ints are omitted when zero. VerifyFieldLength trims the target list and then
 * checks both positions, and encoding runs it first.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
	public class SkillBeginMsg
	{
		public int attacker_actor_id;
		public List<int> target_actor_list;
		public int skill_index;
		public Position attacker_src_position;
		public Position attacker_dst_position;
		public int hit_sender;
		public SkillBeginMsg()
		{
			attacker_actor_id = 0;
			target_actor_list = new List<int>();
			skill_index = 0;
			attacker_src_position = new Position();
			attacker_dst_position = new Position();
			hit_sender = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((attacker_actor_id != 0)){
				writer.WritePropertyName("a");
				writer.Write(attacker_actor_id);
			}
			if((target_actor_list.Count > 0)){
				writer.WritePropertyName("t");
				writer.WriteArrayStart();
				// Ids are written as bare numbers, not objects. A zero id inside the list is
				// therefore kept, unlike a zero scalar field.
				foreach(int item in target_actor_list){
					writer.Write(item);
				}
				writer.WriteArrayEnd();
			}
			if((skill_index != 0)){
				writer.WritePropertyName("i");
				writer.Write(skill_index);
			}
			writer.WritePropertyName("p");
			this.attacker_src_position.EncodeToJson(writer);
			writer.WritePropertyName("d");
			this.attacker_dst_position.EncodeToJson(writer);
			if((hit_sender != 0)){
				writer.WritePropertyName("h");
				writer.Write(hit_sender);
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
					attacker_actor_id = (int)aJsonData;
				}
			}
			if(jsonData.ContainsKey("t")){
				JsonData tJsonData = jsonData["t"];
				// Entries are appended to the current list and cast without an IsInt check. A
				// non-int entry throws; DecodeFromString catches this and returns false, with the
				// entries before it already added.
				if(tJsonData.IsArray){
					for(int i = 0; i < tJsonData.Count; i++){
						target_actor_list.Add((int)tJsonData[i]);
					}
				}
			}
			if(jsonData.ContainsKey("i")){
				JsonData iJsonData = jsonData["i"];
				if(iJsonData.IsInt){
					skill_index = (int)iJsonData;
				}
			}
			if(jsonData.ContainsKey("p")){
				JsonData pJsonData = jsonData["p"];
				// The positions are decoded into the existing objects rather than replaced, so
				// fields missing from "p" or "d" keep their earlier values.
				this.attacker_src_position.DecodeFromJson(pJsonData);
			}
			if(jsonData.ContainsKey("d")){
				JsonData dJsonData = jsonData["d"];
				this.attacker_dst_position.DecodeFromJson(dJsonData);
			}
			if(jsonData.ContainsKey("h")){
				JsonData hJsonData = jsonData["h"];
				if(hJsonData.IsInt){
					hit_sender = (int)hJsonData;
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
			// Adds exactly the cap of 10 targets to whatever the list already holds.
			for(int i = 0; i < 10; i++){
				this.target_actor_list.Add(ProtocolHelper.GetRandNumber());
			}
			this.skill_index = ProtocolHelper.GetRandNumber();
			this.attacker_src_position.RandFillSelf();
			this.attacker_dst_position.RandFillSelf();
			this.hit_sender = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.attacker_actor_id = 0;
			this.target_actor_list.Clear();
			this.skill_index = 0;
			this.attacker_src_position.ResetMsg();
			this.attacker_dst_position.ResetMsg();
			this.hit_sender = 0;
		}
		public static int target_actor_list_max_len = 10;
		public void VerifyFieldLength()
		{
			if(target_actor_list.Count > target_actor_list_max_len){
				MyLogger.LogError(this.ToString() + ".target_actor_list LengthOverFlow");
				// With 13 targets, RemoveRange(10, 3) keeps the first ten in order. The two
				// positions are checked after the trim.
				target_actor_list.RemoveRange(10,target_actor_list.Count-10);
			}
			this.attacker_src_position.VerifyFieldLength();
			this.attacker_dst_position.VerifyFieldLength();
		}
	}
}
