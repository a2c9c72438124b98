/*
 * Stores a gift code, its item-list text and a reset type, and serialises them to and from a JSON
 * object with keys "c", "i" and "r". Both strings are written as plain text, not Base64, after
 * VerifyFieldLength cuts them to 24 and 128 characters. Zero and empty values are omitted.
 * Decoding fills only the keys present with the matching type and reports false for a root that is
 * not an object.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using LitJson;
namespace NetIOLayer
{
    public class PubGiftCodeRecord
    {
        public string code_value;
        public string item_list;
        public int reset_type;
        public PubGiftCodeRecord()
        {
            code_value = "";
            item_list = "";
            reset_type = 0;
        }
        /// <summary>
        /// Trimming changes the object itself. A 30-character code_value becomes its first 24
        /// characters both here and in the output.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if((null != code_value && code_value.Length > 0))
            {
                writer.WritePropertyName("c");
                writer.Write(code_value);
            }
            if((null != item_list && item_list.Length > 0))
            {
                writer.WritePropertyName("i");
                writer.Write(item_list);
            }
            if(reset_type != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(reset_type);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A reused instance keeps its old values for keys missing from the input, so call ResetMsg
        /// first when that matters.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if(jsonData.ContainsKey("c"))
            {
                JsonData tmpJsonData = jsonData["c"];
                if (tmpJsonData.IsString)
                {
                    code_value = (string)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("i"))
            {
                JsonData tmpJsonData = jsonData["i"];
                // item_list is kept as one string, and nothing here splits it into items.
                if (tmpJsonData.IsString)
                {
                    item_list = (string)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpJsonData = jsonData["r"];
                if (tmpJsonData.IsInt)
                {
                    reset_type = (int)tmpJsonData;
                }
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }
        /// <summary>
        /// Malformed JSON is logged and reported as false, and the fields keep whatever was set
        /// before the failure.
        /// </summary>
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
        /// <summary>
        /// Fills both strings at exactly their limits, 24 and 128 characters.
        /// </summary>
        public void RandFillSelf()
        {
            code_value = ProtocolHelper.GenerateRandStr(24);
            item_list = ProtocolHelper.GenerateRandStr(128);
            reset_type = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            code_value = "";
            item_list = "";
            reset_type = 0;
        }
        /// <summary>
        /// Strings longer than their static limits are logged under the type name and truncated
        /// with Substring.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(null != code_value && code_value.Length > code_value_max_len)
            {
                MyLogger.LogError(ToString() + ".code_value LengthOverFlow");
                code_value = code_value.Substring(0, code_value_max_len);
            }
            if(null != item_list && item_list.Length > item_list_max_len)
            {
                MyLogger.LogError(ToString() + ".item_list LengthOverFlow");
                item_list = item_list.Substring(0, item_list_max_len);
            }
        }
        public static int code_value_max_len = 24;
        public static int item_list_max_len = 128;
    }
}
