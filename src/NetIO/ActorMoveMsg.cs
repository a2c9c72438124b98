/*
 * Describes one actor's move from a start position to an end position with a time cost, and maps
 * it to and from JSON. EncodeToJson verifies both positions, then writes the actor id and time
 * cost only when nonzero and always writes both positions. DecodeFromJson reads the same keys back
 * into the existing Position objects. EncodeToString and DecodeFromString wrap these with a
 * LitJson writer and JsonMapper; on a parse exception they log it and return false.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    // Msg
    public class ActorMoveMsg
    {
        public int actor_id;
        public Position begin_pos;
        public Position end_pos;
        public int time_cost;
        
        // 构造函数
        public ActorMoveMsg()
        {
            actor_id = 0;
            begin_pos = new Position();
            end_pos = new Position();
            time_cost = 0;
        }
        
        // 编码数据到JSON
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (actor_id != 0) {
                // This message keys the actor id as i, not a as in ActorData; keys are unique only
                // within one message type.
                writer.WritePropertyName("i");
                writer.Write(actor_id);
            }
            // Both positions are written even at their defaults, so output from this encoder
            // always carries b and e keys.
            writer.WritePropertyName("b");
            begin_pos.EncodeToJson(writer);
            writer.WritePropertyName("e");
            end_pos.EncodeToJson(writer);
            if (time_cost != 0) {
                writer.WritePropertyName("s");
                writer.Write(time_cost);
            }
            writer.WriteObjectEnd();
        }
        
        // 从JSON解码数据
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject) {
                return false;
            }
            // Example: actor_id 0 and time_cost 250 produce an object with b, e and s but no i.
            // The receiver's actor_id then keeps its previous value.
            if (jsonData.ContainsKey("i")) {
                JsonData data = jsonData["i"];
                if (data.IsInt) {
                    actor_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("b")) {
                JsonData data = jsonData["b"];
                // Decodes into the Position built by the constructor. Its result is ignored, and
                // DecodeFromJson still returns true.
                begin_pos.DecodeFromJson(data);
            }
            if (jsonData.ContainsKey("e")) {
                JsonData data = jsonData["e"];
                end_pos.DecodeFromJson(data);
            }
            if (jsonData.ContainsKey("s")) {
                JsonData data = jsonData["s"];
                if (data.IsInt) {
                    time_cost = (int)data;
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            LitJson.JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception ex)
            {
                MyLogger.LogError(ex.ToString());
            }

            return false;
        }
        
        // 生成用于测试的虚拟数据
        public void RandFillSelf()
        {
            actor_id = ProtocolHelper.GetRandNumber(); 
            begin_pos.RandFillSelf();
            end_pos.RandFillSelf();
            time_cost = ProtocolHelper.GetRandNumber(); 
        }
        
        public void ResetMsg()
        {
            actor_id = 0;
            begin_pos.ResetMsg();
            end_pos.ResetMsg();
            time_cost = 0;
        }
        
        public void VerifyFieldLength()
        {
            // This method has no checks of its own; it only forwards to the two positions.
            begin_pos.VerifyFieldLength();
            end_pos.VerifyFieldLength();
        }
    }
}
