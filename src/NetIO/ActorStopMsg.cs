/*
 * Reports where an actor stopped, as an actor id plus one Position, converted to and from JSON
 * under keys i and b. Encoding omits a zero actor id but always writes the position. Decoding
 * copies back only an int actor id and passes b to the existing Position.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    // Msg
    public class ActorStopMsg
    {
        public int actor_id;
        public Position stop_pos;
        
        // 构造函数
        public ActorStopMsg()
        {
            actor_id = 0;
            stop_pos = new Position();
        }
        
        // 编码数据到JSON
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (actor_id != 0) {
                writer.WritePropertyName("i");
                writer.Write(actor_id);
            }
            writer.WritePropertyName("b");
            stop_pos.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }
        
        // 从JSON解码数据
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject) {
                return false;
            }
            if (jsonData.ContainsKey("i")) {
                JsonData data = jsonData["i"];
                if (data.IsInt) {
                    actor_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("b")) {
                JsonData data = jsonData["b"];
                // stop_pos is filled in place. What it keeps from before depends on its own
                // DecodeFromJson, so calling ResetMsg first gives a known starting state.
                stop_pos.DecodeFromJson(data);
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
            // Any exception from parsing or decoding is logged and reported as false;
            // DecodeFromJson itself returns false only when the root is not an object.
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
            stop_pos.RandFillSelf();
        }
        
        public void ResetMsg()
        {
            actor_id = 0;
            stop_pos.ResetMsg();
        }
        
        public void VerifyFieldLength()
        {
            // Forwards to the position, since this message has no lists or strings of its own to
            // cap.
            stop_pos.VerifyFieldLength();
        }
    }
}
