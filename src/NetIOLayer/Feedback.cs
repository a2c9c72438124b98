/*
 * Carries a user feedback message and converts it to and from a compact JSON object with LitJson.
 * EncodeToString creates a JsonWriter and passes it to EncodeToJson. EncodeToJson first trims
 * overlong strings through VerifyFieldLength, then writes only the fields that differ from their
 * defaults, under one-letter keys, with the text fields passed through ProtocolHelper's Base64
 * helpers. DecodeFromString parses the text with JsonMapper and hands the result to
 * DecodeFromJson. DecodeFromJson overwrites only the fields whose keys are present with the
 * expected JSON type, so call ResetMsg before reusing an instance.
 */
using System;
using LitJson;
namespace NetIOLayer
{
    public class FeedbackInfo
    {
        /// <summary>
        /// Limits count UTF-16 chars of the raw string before Base64 encoding, so the encoded JSON
        /// value is longer. They are static and writable, so changing one affects every instance.
        /// </summary>
        public static int feedback_content_max_len = 256;
        public static int contact_info_max_len = 64;
        
        public int feedback_type;//反馈类型
        public string feedback_content;//反馈内容
        public string contact_info;//联系方式

        public FeedbackInfo()
        {
            feedback_type = 0;
            feedback_content = "";
            contact_info = "";
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Truncation runs before anything is written, so encoding changes this object. For
            // example, a 300-char feedback_content is cut to its first 256 chars and stays cut
            // afterwards.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Zero, null and empty values are left out entirely. A decoder then sees no key and
            // keeps its own value, so a type of 0 cannot be told apart from an absent one.
            if (this.feedback_type != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(this.feedback_type);
            }
            if (this.feedback_content != null && this.feedback_content.Length != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.feedback_content));
            }
            if (this.contact_info != null && this.contact_info.Length != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.contact_info));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("t"))
            {
                JsonData jsonData1 = jsonData["t"];
                // A present key with the wrong JSON type, such as a string under t, is skipped
                // silently, and the method still returns true.
                if (jsonData1.IsInt)
                    this.feedback_type = (int)jsonData1;
            }
            if (jsonData.ContainsKey("p"))
            {
                JsonData jsonData1 = jsonData["p"];
                if (jsonData1.IsString)
                    this.feedback_content = ProtocolHelper.DecodeBase64ToString((string)jsonData1);
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData jsonData1 = jsonData["i"];
                if (jsonData1.IsString)
                    this.contact_info = ProtocolHelper.DecodeBase64ToString((string)jsonData1);
            }
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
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
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            this.feedback_type = ProtocolHelper.GetRandNumber();
            this.feedback_content = ProtocolHelper.GenerateRandStr(256);
            this.contact_info = ProtocolHelper.GenerateRandStr(64);
        }

        public void ResetMsg()
        {
            this.feedback_type = 0;
            this.feedback_content = "";
            this.contact_info = "";
        }
		public void VerifyFieldLength()
        {
            if(this.feedback_content != null && this.feedback_content.Length > FeedbackInfo.feedback_content_max_len)
            {
                MyLogger.LogError(this.ToString() + ".feedback_content LengthOverFlow");
                this.feedback_content = this.feedback_content.Substring(0, FeedbackInfo.feedback_content_max_len);
            }
            if(this.contact_info != null && this.contact_info.Length > FeedbackInfo.contact_info_max_len)
            {
                MyLogger.LogError(this.ToString() + ".contact_info LengthOverFlow");
                this.contact_info = this.contact_info.Substring(0, FeedbackInfo.contact_info_max_len);
            }
        }
    }
}
