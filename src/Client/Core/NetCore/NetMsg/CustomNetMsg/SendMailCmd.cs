/*
 * Builds a request to send one mail, holding type, title, content, attachments, receiver and a
 * source tag, and converts it to and from a JSON object. EncodeToJson trims fields with
 * VerifyFieldLength, omits default values, and Base64-encodes title and content, while mail_source
 * goes out as plain text. DecodeFromJson reads the same one-letter keys, skips missing or mistyped
 * ones, and appends attachments. DecodeFromString adds error logging, and ResetMsg restores the
 * defaults for reuse.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using System.Collections.Generic;
using LitJson;
namespace NetIOLayer
{
    public class SendMailCmd
    {
        public int mail_type;
        public string mail_title;
        public string mail_content;
        /// <summary>
        /// Created once in the constructor and then only cleared or appended to, so the same List
        /// object lives for the whole instance.
        /// </summary>
        public List<ItemUnit> mail_attach;
        public int receiver_uid;
        public string mail_source;
        public SendMailCmd()
        {
            mail_type = 0;
            mail_title = "";
            mail_content = "";
            mail_attach = new List<ItemUnit>();
            receiver_uid = 0;
            mail_source = "";
        }
        /// <summary>
        /// Trimming happens in place before writing. A 20-character mail_source is cut to 16
        /// characters in this object and in the output.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if(mail_type != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(mail_type);
            }
            if((null != mail_title && mail_title.Length > 0))
            {
                writer.WritePropertyName("t");
                writer.Write(ProtocolHelper.EncodeStringToBase64(mail_title));
            }
            if((null != mail_content && mail_content.Length > 0))
            {
                writer.WritePropertyName("p");
                writer.Write(ProtocolHelper.EncodeStringToBase64(mail_content));
            }
            // No "a" key is written when there are no attachments; otherwise each ItemUnit nests
            // as one array element.
            if(mail_attach.Count > 0)
            {
                writer.WritePropertyName("a");
                writer.WriteArrayStart();
                foreach(ItemUnit itemMail_attach in mail_attach)
                {
                    itemMail_attach.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            if(receiver_uid != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(receiver_uid);
            }
            // mail_source is written raw, unlike title and content, so it appears in the JSON as
            // readable text.
            if((null != mail_source && mail_source.Length > 0))
            {
                writer.WritePropertyName("s");
                writer.Write(mail_source);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object. Any object, even one whose keys
        /// are all missing or mistyped, returns true.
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
                if (tmpJsonData.IsInt)
                {
                    mail_type = (int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("t"))
            {
                JsonData tmpJsonData = jsonData["t"];
                if (tmpJsonData.IsString)
                {
                    // Title text is Base64-decoded to match the encoding in EncodeToJson.
                    mail_title = ProtocolHelper.DecodeBase64ToString((string)tmpJsonData);
                }
            }
            if(jsonData.ContainsKey("p"))
            {
                JsonData tmpJsonData = jsonData["p"];
                if (tmpJsonData.IsString)
                {
                    mail_content = ProtocolHelper.DecodeBase64ToString((string)tmpJsonData);
                }
            }
            if(jsonData.ContainsKey("a"))
            {
                JsonData tmpJsonData = jsonData["a"];
                if (tmpJsonData.IsArray)
                {
                    // Each element becomes a new ItemUnit appended to mail_attach, whatever its
                    // own decode result. Nothing trims the list here, so a ten-element array stays
                    // ten long until the next encode cuts it to six.
                    for(int i1 = 0; i1 < tmpJsonData.Count; i1++)
                    {
                        ItemUnit d1 = new ItemUnit();
                        d1.DecodeFromJson(tmpJsonData[i1]);
                        mail_attach.Add(d1);
                    }
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpJsonData = jsonData["r"];
                if (tmpJsonData.IsInt)
                {
                    receiver_uid = (int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("s"))
            {
                JsonData tmpJsonData = jsonData["s"];
                if (tmpJsonData.IsString)
                {
                    // The source string is taken as is, with no Base64 step and no length check
                    // until the next encode.
                    mail_source = (string)tmpJsonData;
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
        /// Parse failures and exceptions raised while decoding are logged and reported as false,
        /// and fields set before the failure stay set.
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
        /// Every string is filled at its limit and six attachments are appended. Calling this on an
        /// instance that already holds attachments pushes the count past six, and the next encode
        /// then trims it back.
        /// </summary>
        public void RandFillSelf()
        {
            mail_type = ProtocolHelper.GetRandNumber();
            mail_title = ProtocolHelper.GenerateRandStr(48);
            mail_content = ProtocolHelper.GenerateRandStr(480);
            for(int i1 = 0; i1 < 6; i1++)
            {
                ItemUnit d1 = new ItemUnit();
                d1.RandFillSelf();
                mail_attach.Add(d1);
            }
            receiver_uid = ProtocolHelper.GetRandNumber();
            mail_source = ProtocolHelper.GenerateRandStr(16);
        }
        /// <summary>
        /// Clears the attachment list in place rather than allocating a new one.
        /// </summary>
        public void ResetMsg()
        {
            mail_type = 0;
            mail_title = "";
            mail_content = "";
            mail_attach.Clear();
            receiver_uid = 0;
            mail_source = "";
        }
        /// <summary>
        /// Checks title (48), content (480), attachment count (6) and mail_source (16). Each
        /// overflow is logged under the type name and truncated, and every kept attachment then
        /// runs its own check.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(null != mail_title && mail_title.Length > mail_title_max_len)
            {
                MyLogger.LogError(ToString() + ".mail_title LengthOverFlow");
                mail_title = mail_title.Substring(0, mail_title_max_len);
            }
            if(null != mail_content && mail_content.Length > mail_content_max_len)
            {
                MyLogger.LogError(ToString() + ".mail_content LengthOverFlow");
                mail_content = mail_content.Substring(0, mail_content_max_len);
            }
            if(mail_attach.Count > mail_attach_max_len)
            {
                MyLogger.LogError(ToString() + ".mail_attach LengthOverFlow");
                // With eight attachments, RemoveRange(6, 2) drops the last two and keeps indexes 0
                // to 5.
                mail_attach.RemoveRange(6, mail_attach.Count - 6);
            }
            foreach(ItemUnit itemMail_attach in mail_attach)
            {
                itemMail_attach.VerifyFieldLength();
            }
            if(null != mail_source && mail_source.Length > mail_source_max_len)
            {
                MyLogger.LogError(ToString() + ".mail_source LengthOverFlow");
                mail_source = mail_source.Substring(0, mail_source_max_len);
            }
        }
        /// <summary>
        /// These limits are shared, writable statics, so changing one affects every SendMailCmd
        /// from its next encode.
        /// </summary>
        public static int mail_title_max_len = 48;
        public static int mail_content_max_len = 480;
        public static int mail_attach_max_len = 6;
        public static int mail_source_max_len = 16;
    }
}
