/*
 * Announces that one actor applied a buff to another, as a flat object of six ints: the two actor
 * ids, the buff id, the stack layer, the remaining time in ms and a source skill index.
 * EncodeToJson writes each nonzero field under its letter key (r, t, b, l, e, m). DecodeFromJson
 * restores the fields whose keys hold ints and leaves the rest as they were. The string methods
 * wrap these with a LitJson writer and JsonMapper. VerifyFieldLength has nothing to check, because
 * there are no lists or strings.
 */
using System;
using LitJson;

namespace NetIOLayer
{
    // Msg
    public class AddBuffInstMsg
    {
        public int raiser_actor_id;
        public int target_actor_id;
        public int buff_id;
        public int layer;
        public int left_ms;
        public int source_skill_index;
        
        // 构造函数
        public AddBuffInstMsg()
        {
            raiser_actor_id = 0;
            target_actor_id = 0;
            buff_id = 0;
            layer = 0;
            left_ms = 0;
            source_skill_index = 0;
        }
        
        // 编码数据到JSON
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Example: raiser 3, target 3, buff 101, layer 1, left_ms 0 and source_skill_index 0
            // encode as {"r":3,"t":3,"b":101,"l":1}. The e and m keys vanish, so a receiver cannot
            // tell a zero value from an absent one.
            if (raiser_actor_id != 0) {
                writer.WritePropertyName("r");
                writer.Write(raiser_actor_id);
            }
            if (target_actor_id != 0) {
                writer.WritePropertyName("t");
                writer.Write(target_actor_id);
            }
            if (buff_id != 0) {
                writer.WritePropertyName("b");
                writer.Write(buff_id);
            }
            if (layer != 0) {
                writer.WritePropertyName("l");
                writer.Write(layer);
            }
            if (left_ms != 0) {
                writer.WritePropertyName("e");
                writer.Write(left_ms);
            }
            // An index of 0 and a missing m key decode alike.
            if (source_skill_index != 0) {
                writer.WritePropertyName("m");
                writer.Write(source_skill_index);
            }
            writer.WriteObjectEnd();
        }
        
        // 从JSON解码数据
        public bool DecodeFromJson(JsonData jsonData)
        {
            // A non-object root rejects the message before any field changes.
            if (!jsonData.IsObject) {
                return false;
            }
            if (jsonData.ContainsKey("r")) {
                JsonData data = jsonData["r"];
                if (data.IsInt) {
                    raiser_actor_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("t")) {
                JsonData data = jsonData["t"];
                if (data.IsInt) {
                    target_actor_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("b")) {
                JsonData data = jsonData["b"];
                if (data.IsInt) {
                    buff_id = (int)data;
                }
            }
            if (jsonData.ContainsKey("l")) {
                JsonData data = jsonData["l"];
                if (data.IsInt) {
                    layer = (int)data;
                }
            }
            if (jsonData.ContainsKey("e")) {
                JsonData data = jsonData["e"];
                if (data.IsInt) {
                    left_ms = (int)data;
                }
            }
            if (jsonData.ContainsKey("m")) {
                JsonData data = jsonData["m"];
                if (data.IsInt) {
                    source_skill_index = (int)data;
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
                // JsonMapper.ToObject builds the JsonData tree. Exceptions from it or from the
                // decode are logged and turned into false.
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
            // Random test values go into all six fields, including left_ms and layer, and no range
            // limit is applied here.
            raiser_actor_id = ProtocolHelper.GetRandNumber(); 
            target_actor_id = ProtocolHelper.GetRandNumber(); 
            buff_id = ProtocolHelper.GetRandNumber(); 
            layer = ProtocolHelper.GetRandNumber(); 
            left_ms = ProtocolHelper.GetRandNumber(); 
            source_skill_index = ProtocolHelper.GetRandNumber(); 
        }
        
        public void ResetMsg()
        {
            // Mirrors the constructor so an instance can be reused for the next decode. Without
            // it, fields absent from the next message keep their previous values.
            raiser_actor_id = 0;
            target_actor_id = 0;
            buff_id = 0;
            layer = 0;
            left_ms = 0;
            source_skill_index = 0;
        }
        
        public void VerifyFieldLength()
        {
        }
    }
}
