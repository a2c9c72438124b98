/*
 * Records one use of a gift code, holding the code text, a user id and a use time. It converts
 * these to and from a JSON object under keys "c", "i" and "r". The code text is trimmed to 24
 * characters before encoding and written without Base64. Zero or empty fields are left out, and
 * decoding sets only keys that are present with the expected type.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using LitJson;
namespace NetIOLayer
{
    public class SaveUsePubGiftCode
    {
        public string code_value;
        public int user_id;
        public int use_time;
        public SaveUsePubGiftCode()
        {
            code_value = "";
            user_id = 0;
            use_time = 0;
        }
        /// <summary>
        /// A use_time of 0 is not written, so a receiver cannot tell it apart from a missing time.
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
            // Key "i" holds user_id here, while PubGiftCodeRecord uses "i" for item_list and "r"
            // for reset_type, so a key is read correctly only by the matching class.
            if(user_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(user_id);
            }
            if(use_time != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(use_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only for a root that is not an object. Mistyped values, such as a string
        /// under "i", are skipped, and the field keeps its value.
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
                if (tmpJsonData.IsInt)
                {
                    user_id = (int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpJsonData = jsonData["r"];
                if (tmpJsonData.IsInt)
                {
                    use_time = (int)tmpJsonData;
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
        /// Any exception from parsing or decoding is logged and becomes false.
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
        /// code_value is generated at its full 24 characters, so encoding it triggers no
        /// truncation.
        /// </summary>
        public void RandFillSelf()
        {
            code_value = ProtocolHelper.GenerateRandStr(24);
            user_id = ProtocolHelper.GetRandNumber();
            use_time = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            code_value = "";
            user_id = 0;
            use_time = 0;
        }
        /// <summary>
        /// Only code_value is length-checked; the two ints have no range limit.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(null != code_value && code_value.Length > code_value_max_len)
            {
                MyLogger.LogError(ToString() + ".code_value LengthOverFlow");
                code_value = code_value.Substring(0, code_value_max_len);
            }
        }
        public static int code_value_max_len = 24;
    }
}
