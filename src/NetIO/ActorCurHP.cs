/*
 * Sends an actor's current hit points and a pop_up value, keyed by actor id, to and from JSON.
 * EncodeToString drives EncodeToJson, which writes each nonzero int under its own one-letter key.
 * DecodeFromString parses with JsonMapper and passes the result to DecodeFromJson. Decoding
 * changes only the fields whose keys are present as ints, so absent keys read as zero only if the
 * instance starts from the constructor or ResetMsg state.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    // Msg
    public class ActorCurHP
    {
        public int actor_id;
        public int cur_hp;
        public int pop_up;
        
        // 构造函数
        public ActorCurHP()
        {
            actor_id = 0;
            cur_hp = 0;
            pop_up = 0;
        }
        
        // 编码数据到JSON
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (actor_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(actor_id);
            }
            // A cur_hp of exactly 0 is left out like any other zero. A receiver that decodes into
            // a fresh instance therefore sees 0 whether or not the key was sent.
            if (cur_hp != 0) {
                writer.WritePropertyName("f");
                writer.Write(cur_hp);
            }
            if (pop_up != 0) {
                writer.WritePropertyName("p");
                writer.Write(pop_up);
            }
            writer.WriteObjectEnd();
        }
        
        // 从JSON解码数据
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject) {
                return false;
            }
            if (jsonData.ContainsKey("a")) {
                JsonData data = jsonData["a"];
                if (data.IsInt) {
                    actor_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("f")) {
                JsonData data = jsonData["f"];
                if (data.IsInt) {
                    cur_hp = (int)data;
                }
            }
            if (jsonData.ContainsKey("p")) {
                JsonData data = jsonData["p"];
                if (data.IsInt) {
                    pop_up = (int)data;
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
            // A parse failure from JsonMapper.ToObject is logged with its full exception text and
            // returned as false instead of being rethrown.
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
            // Test filler: each field gets its own value from ProtocolHelper.GetRandNumber.
            actor_id = ProtocolHelper.GetRandNumber(); 
            cur_hp = ProtocolHelper.GetRandNumber(); 
            pop_up = ProtocolHelper.GetRandNumber(); 
        }
        
        public void ResetMsg()
        {
            actor_id = 0;
            cur_hp = 0;
            pop_up = 0;
        }
        
        public void VerifyFieldLength()
        {
        }
    }
}
