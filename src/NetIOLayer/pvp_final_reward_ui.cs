/*
 * Gathers the final result of a PVP map and moves it to and from one JSON object. The data covers
 * the level id, victory flag, experience, three key/value reward lists, relive indexes and timer,
 * per-player contributions and damage sources. Each list is written only when non-empty, as a JSON
 * array of its elements' own objects, and scalar fields are dropped at zero. VerifyFieldLength
 * runs at the start of every encode: it trims each list to its static cap, then checks each
 * element. Encoding can therefore shrink and change the lists it is given. Decoding appends to the
 * existing lists, so reuse an instance only after ResetMsg.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
	public class PVPFinalRewardUI
	{
		public int map_level_id;
		public int victory_flag;
		public int player_exp;
		public List<IntKeyValuePair> levle_reward;
		public List<IntKeyValuePair> buff_list;
		public List<IntKeyValuePair> monster_drop;
		public int buy_relive_index;
		public int buy_relive_left_seconds;
		public int free_relive_index;
		public List<ActorContributeValue> contribute_list;
		public List<HurtSourceUnit> hurt_source_list;
		public PVPFinalRewardUI()
		{
			map_level_id = 0;
			victory_flag = 0;
			player_exp = 0;
			levle_reward = new List<IntKeyValuePair>();
			buff_list = new List<IntKeyValuePair>();
			monster_drop = new List<IntKeyValuePair>();
			buy_relive_index = 0;
			buy_relive_left_seconds = 0;
			free_relive_index = 0;
			contribute_list = new List<ActorContributeValue>();
			hurt_source_list = new List<HurtSourceUnit>();
		}
		public void EncodeToJson(JsonWriter writer)
		{
			// Trimming happens before any output, so an oversized list is never partly written.
			// For example, 25 level rewards become 20, both on the instance and in the JSON.
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((map_level_id != 0)){
				writer.WritePropertyName("d");
				writer.Write(map_level_id);
			}
			if((victory_flag != 0)){
				writer.WritePropertyName("v");
				writer.Write(victory_flag);
			}
			if((player_exp != 0)){
				writer.WritePropertyName("p");
				writer.Write(player_exp);
			}
			// An empty list writes no "n" key. When decoding, a missing key leaves the list as it
			// was, which is empty after construction or ResetMsg.
			if((levle_reward.Count > 0)){
				writer.WritePropertyName("n");
				writer.WriteArrayStart();
				foreach(IntKeyValuePair item in levle_reward){
					item.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			if((buff_list.Count > 0)){
				writer.WritePropertyName("f");
				writer.WriteArrayStart();
				foreach(IntKeyValuePair item in buff_list){
					item.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			if((monster_drop.Count > 0)){
				writer.WritePropertyName("x");
				writer.WriteArrayStart();
				foreach(IntKeyValuePair item in monster_drop){
					item.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			if((buy_relive_index != 0)){
				writer.WritePropertyName("r");
				writer.Write(buy_relive_index);
			}
			if((buy_relive_left_seconds != 0)){
				writer.WritePropertyName("s");
				writer.Write(buy_relive_left_seconds);
			}
			if((free_relive_index != 0)){
				// Here "a" holds the free relive index, not an actor id. Each letter is used once
				// in this object, and the decoder must keep the same mapping.
				writer.WritePropertyName("a");
				writer.Write(free_relive_index);
			}
			if((contribute_list.Count > 0)){
				writer.WritePropertyName("c");
				writer.WriteArrayStart();
				foreach(ActorContributeValue item in contribute_list){
					item.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			if((hurt_source_list.Count > 0)){
				writer.WritePropertyName("h");
				writer.WriteArrayStart();
				foreach(HurtSourceUnit item in hurt_source_list){
					item.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteObjectEnd();
		}
		public bool DecodeFromJson(JsonData jsonData)
		{
			if(!jsonData.IsObject){
				return false;
			}
			if(jsonData.ContainsKey("d")){
				JsonData dJsonData = jsonData["d"];
				if(dJsonData.IsInt){
					map_level_id = (int)dJsonData;
				}
			}
			if(jsonData.ContainsKey("v")){
				JsonData vJsonData = jsonData["v"];
				if(vJsonData.IsInt){
					victory_flag = (int)vJsonData;
				}
			}
			if(jsonData.ContainsKey("p")){
				JsonData pJsonData = jsonData["p"];
				if(pJsonData.IsInt){
					player_exp = (int)pJsonData;
				}
			}
			if(jsonData.ContainsKey("n")){
				JsonData nJsonData = jsonData["n"];
				// Each array entry adds one element after those already in the list. Decoding the
				// same JSON twice into one instance therefore doubles the list, so 3 entries
				// become 6.
				if(nJsonData.IsArray){
					for(int i = 0; i < nJsonData.Count; i++){
						IntKeyValuePair levle_reward_item = new IntKeyValuePair();
						levle_reward_item.DecodeFromJson(nJsonData[i]);
						levle_reward.Add(levle_reward_item);
					}
				}
			}
			if(jsonData.ContainsKey("f")){
				JsonData fJsonData = jsonData["f"];
				if(fJsonData.IsArray){
					for(int i = 0; i < fJsonData.Count; i++){
						IntKeyValuePair buff_list_item = new IntKeyValuePair();
						buff_list_item.DecodeFromJson(fJsonData[i]);
						buff_list.Add(buff_list_item);
					}
				}
			}
			if(jsonData.ContainsKey("x")){
				JsonData xJsonData = jsonData["x"];
				if(xJsonData.IsArray){
					for(int i = 0; i < xJsonData.Count; i++){
						IntKeyValuePair monster_drop_item = new IntKeyValuePair();
						monster_drop_item.DecodeFromJson(xJsonData[i]);
						monster_drop.Add(monster_drop_item);
					}
				}
			}
			if(jsonData.ContainsKey("r")){
				JsonData rJsonData = jsonData["r"];
				if(rJsonData.IsInt){
					buy_relive_index = (int)rJsonData;
				}
			}
			if(jsonData.ContainsKey("s")){
				JsonData sJsonData = jsonData["s"];
				if(sJsonData.IsInt){
					buy_relive_left_seconds = (int)sJsonData;
				}
			}
			if(jsonData.ContainsKey("a")){
				JsonData aJsonData = jsonData["a"];
				if(aJsonData.IsInt){
					free_relive_index = (int)aJsonData;
				}
			}
			if(jsonData.ContainsKey("c")){
				JsonData cJsonData = jsonData["c"];
				if(cJsonData.IsArray){
					for(int i = 0; i < cJsonData.Count; i++){
						ActorContributeValue contribute_list_item = new ActorContributeValue();
						// A non-object entry makes DecodeFromJson return false, but the
						// default-valued element is still added.
						contribute_list_item.DecodeFromJson(cJsonData[i]);
						contribute_list.Add(contribute_list_item);
					}
				}
			}
			if(jsonData.ContainsKey("h")){
				JsonData hJsonData = jsonData["h"];
				if(hJsonData.IsArray){
					for(int i = 0; i < hJsonData.Count; i++){
						HurtSourceUnit hurt_source_list_item = new HurtSourceUnit();
						hurt_source_list_item.DecodeFromJson(hJsonData[i]);
						hurt_source_list.Add(hurt_source_list_item);
					}
				}
			}
			// Returns true as soon as the root is an object, regardless of what was skipped inside
			// it.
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
			this.map_level_id = ProtocolHelper.GetRandNumber();
			this.victory_flag = ProtocolHelper.GetRandNumber();
			this.player_exp = ProtocolHelper.GetRandNumber();
			// Each loop adds exactly its list's cap (20, 60, 30, 6 and 3) on top of the current
			// contents. On a non-empty instance, the next encode will log an overflow and trim
			// back.
			for(int i = 0; i < 20; i++){
				IntKeyValuePair item = new IntKeyValuePair();
				item.RandFillSelf();
				this.levle_reward.Add(item);
			}
			for(int i = 0; i < 60; i++){
				IntKeyValuePair item = new IntKeyValuePair();
				item.RandFillSelf();
				this.buff_list.Add(item);
			}
			for(int i = 0; i < 30; i++){
				IntKeyValuePair item = new IntKeyValuePair();
				item.RandFillSelf();
				this.monster_drop.Add(item);
			}
			this.buy_relive_index = ProtocolHelper.GetRandNumber();
			this.buy_relive_left_seconds = ProtocolHelper.GetRandNumber();
			this.free_relive_index = ProtocolHelper.GetRandNumber();
			for(int i = 0; i < 6; i++){
				ActorContributeValue item = new ActorContributeValue();
				item.RandFillSelf();
				this.contribute_list.Add(item);
			}
			for(int i = 0; i < 3; i++){
				HurtSourceUnit item = new HurtSourceUnit();
				item.RandFillSelf();
				this.hurt_source_list.Add(item);
			}
		}
		public void ResetMsg()
		{
			this.map_level_id = 0;
			this.victory_flag = 0;
			this.player_exp = 0;
			// Clear empties the existing list objects rather than replacing them, so any outside
			// references see the emptied lists.
			this.levle_reward.Clear();
			this.buff_list.Clear();
			this.monster_drop.Clear();
			this.buy_relive_index = 0;
			this.buy_relive_left_seconds = 0;
			this.free_relive_index = 0;
			this.contribute_list.Clear();
			this.hurt_source_list.Clear();
		}
		/// <summary>
		/// Maximum element counts for each list. A count above its cap is logged and cut down to
		/// the cap during VerifyFieldLength.
		/// </summary>
		public static int levle_reward_max_len = 20;
		public static int buff_list_max_len = 60;
		public static int monster_drop_max_len = 30;
		public static int contribute_list_max_len = 6;
		public static int hurt_source_list_max_len = 3;
		public void VerifyFieldLength()
		{
			if(levle_reward.Count > levle_reward_max_len){
				MyLogger.LogError(this.ToString() + ".levle_reward LengthOverFlow");
				// Keeps the first 20 entries. With 25 entries, RemoveRange(20, 5) drops indexes 20
				// to 24.
				levle_reward.RemoveRange(20,levle_reward.Count-20);
			}
			foreach(IntKeyValuePair item in levle_reward){
				item.VerifyFieldLength();
			}
			if(buff_list.Count > buff_list_max_len){
				MyLogger.LogError(this.ToString() + ".buff_list LengthOverFlow");
				buff_list.RemoveRange(60,buff_list.Count-60);
			}
			foreach(IntKeyValuePair item in buff_list){
				item.VerifyFieldLength();
			}
			if(monster_drop.Count > monster_drop_max_len){
				MyLogger.LogError(this.ToString() + ".monster_drop LengthOverFlow");
				monster_drop.RemoveRange(30,monster_drop.Count-30);
			}
			foreach(IntKeyValuePair item in monster_drop){
				item.VerifyFieldLength();
			}
			if(contribute_list.Count > contribute_list_max_len){
				MyLogger.LogError(this.ToString() + ".contribute_list LengthOverFlow");
				contribute_list.RemoveRange(6,contribute_list.Count-6);
			}
			foreach(ActorContributeValue item in contribute_list){
				// Each contributor then checks its own fields, so a nick name longer than 64
				// characters is cut here as well.
				item.VerifyFieldLength();
			}
			if(hurt_source_list.Count > hurt_source_list_max_len){
				MyLogger.LogError(this.ToString() + ".hurt_source_list LengthOverFlow");
				// With 5 sources, RemoveRange(3, 2) keeps the first three in their original order.
				hurt_source_list.RemoveRange(3,hurt_source_list.Count-3);
			}
			foreach(HurtSourceUnit item in hurt_source_list){
				item.VerifyFieldLength();
			}
		}
	}
}
