/*
 * Holds an actor id, a target Position and a speed, and maps them to a JSON object under the keys
 * "a", "p" and "s". The integer fields are dropped when they are zero. The position is different:
 * it is always written as a nested object by Position's own encoder. Decoding passes the "p" value
 * straight to Position.DecodeFromJson. VerifyFieldLength only forwards to the position, and it
 * runs at the start of every encode.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	public class AIMoveToPosCmd
	{
		public int actor_id;
		public Position pos;
		public int speed;
		public AIMoveToPosCmd()
		{
			actor_id = 0;
			pos = new Position();
			speed = 0;
		}
		public void EncodeToJson(JsonWriter writer)
		{
			VerifyFieldLength();
			writer.WriteObjectStart();
			if((actor_id != 0)){
				writer.WritePropertyName("a");
				writer.Write(actor_id);
			}
			// "p" is written unconditionally, so even a reset position appears in the output.
			writer.WritePropertyName("p");
			this.pos.EncodeToJson(writer);
			if((speed != 0)){
				writer.WritePropertyName("s");
				writer.Write(speed);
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
			if(jsonData.ContainsKey("p")){
				JsonData pJsonData = jsonData["p"];
				// This call's result is not checked, so the method returns true whenever the outer
				// value is an object.
				this.pos.DecodeFromJson(pJsonData);
			}
			if(jsonData.ContainsKey("s")){
				JsonData sJsonData = jsonData["s"];
				if(sJsonData.IsInt){
					speed = (int)sJsonData;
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
			this.actor_id = ProtocolHelper.GetRandNumber();
			this.pos.RandFillSelf();
			this.speed = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.actor_id = 0;
			this.pos.ResetMsg();
			this.speed = 0;
		}
		public void VerifyFieldLength()
		{
			this.pos.VerifyFieldLength();
		}
	}
}
