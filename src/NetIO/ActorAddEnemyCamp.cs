/*
 * Carries an actor id and an enemy camp, as two ints, to and from JSON. EncodeToString hands a new
 * LitJson writer to EncodeToJson, which writes each nonzero field under a one-letter key.
 * DecodeFromString parses the text with JsonMapper and passes the tree to DecodeFromJson, which
 * copies back only keys that hold ints. Zero is the default value and is never written, so a zero
 * survives the round trip by being absent.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    // Msg
    public class ActorAddEnemyCamp
    {
        public int actor_id;
        public int enemy_camp;
        
        // 构造函数
        public ActorAddEnemyCamp()
        {
            actor_id = 0;
            enemy_camp = 0;
        }
        
        // 编码数据到JSON
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Example: actor_id 7 and enemy_camp 0 encode as {"a":7}. The receiver keeps its own
            // value for the missing b key, and that value is zero after construction or ResetMsg.
            if (actor_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(actor_id);
            }
            if (enemy_camp != 0) {
                writer.WritePropertyName("b");
                writer.Write(enemy_camp);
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
            if (jsonData.ContainsKey("b")) {
                JsonData data = jsonData["b"];
                if (data.IsInt) {
                    enemy_camp = (int)data;
                }
            }
            // Returns true for any JSON object, even when keys are missing or hold non-int values;
            // those keys are skipped without notice.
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
            enemy_camp = ProtocolHelper.GetRandNumber(); 
        }
        
        public void ResetMsg()
        {
            actor_id = 0;
            enemy_camp = 0;
        }
        
        public void VerifyFieldLength()
        {
        }
    }
}
