/*
 * Represents one mail with its status, body and attachments, and converts it to and from a compact
 * JSON object. EncodeToJson trims fields with VerifyFieldLength, writes only non-default values
 * under one-letter keys, and Base64-encodes title and content. DecodeFromJson reads the same keys
 * back, skips missing or mistyped ones, and appends attachments to the existing list. The string
 * wrappers add whole-message parsing and error logging, and ResetMsg restores the constructor
 * defaults so an instance can be reused.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using System.Collections.Generic;
using LitJson;
namespace NetIOLayer
{
    public class MailData
    {
        public int mail_uid;
        public int mail_type;
        public EMailStatus mail_status;
        public string mail_title;
        public string mail_content;
        public List<ItemUnit> mail_attach;
        public int expired_time;
        /// <summary>
        /// EMailStatus.Invalid is the status default, and EncodeToJson omits it, so a status that
        /// was never set does not appear in the output.
        /// </summary>
        public MailData()
        {
            mail_uid = 0;
            mail_type = 0;
            mail_status = EMailStatus.Invalid;
            mail_title = "";
            mail_content = "";
            mail_attach = new List<ItemUnit>();
            expired_time = 0;
        }
        /// <summary>
        /// VerifyFieldLength can change this object. A 500-character mail_content is cut to 480
        /// characters in memory before it is Base64-encoded and written.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if(mail_uid != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(mail_uid);
            }
            // Key "c" carries mail_type here, while LoadOneMailCmd uses the same key for user_id,
            // so a key means something only within its class.
            if(mail_type != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(mail_type);
            }
            // The status is written as its integer value.
            if(mail_status != EMailStatus.Invalid)
            {
                writer.WritePropertyName("u");
                writer.Write((int)mail_status);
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
            if(expired_time != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(expired_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns true for any JSON object, including one with no recognised keys. The only false
        /// result is a root that is not an object.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if(jsonData.ContainsKey("i"))
            {
                JsonData tmpJsonData = jsonData["i"];
                if (tmpJsonData.IsInt)
                {
                    mail_uid = (int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("c"))
            {
                JsonData tmpJsonData = jsonData["c"];
                if (tmpJsonData.IsInt)
                {
                    mail_type = (int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("u"))
            {
                JsonData tmpJsonData = jsonData["u"];
                if (tmpJsonData.IsInt)
                {
                    // Any integer is cast into EMailStatus as is, including values that name no
                    // defined member.
                    mail_status = (EMailStatus)(int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("t"))
            {
                JsonData tmpJsonData = jsonData["t"];
                // The text is Base64-decoded, mirroring the encoding applied in EncodeToJson.
                if (tmpJsonData.IsString)
                {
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
                    // Attachments are appended, and neither their count nor their fields are
                    // checked here. An eight-element array gives eight attachments until the next
                    // encode trims them to six.
                    for(int i1 = 0; i1 < tmpJsonData.Count; i1++)
                    {
                        ItemUnit d1 = new ItemUnit();
                        d1.DecodeFromJson(tmpJsonData[i1]);
                        mail_attach.Add(d1);
                    }
                }
            }
            if(jsonData.ContainsKey("e"))
            {
                JsonData tmpJsonData = jsonData["e"];
                if (tmpJsonData.IsInt)
                {
                    expired_time = (int)tmpJsonData;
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
        /// Returns false for malformed JSON or a non-object root, logging the exception in the
        /// first case.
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
        /// mail_status is not touched, so it keeps its current value. The six attachments are added
        /// to whatever the list already holds.
        /// </summary>
        public void RandFillSelf()
        {
            mail_uid = ProtocolHelper.GetRandNumber();
            mail_type = ProtocolHelper.GetRandNumber();
            mail_title = ProtocolHelper.GenerateRandStr(48);
            mail_content = ProtocolHelper.GenerateRandStr(480);
            for(int i1 = 0; i1 < 6; i1++)
            {
                ItemUnit d1 = new ItemUnit();
                d1.RandFillSelf();
                mail_attach.Add(d1);
            }
            expired_time = ProtocolHelper.GetRandNumber();
        }
        /// <summary>
        /// Clears the list in place, so the List object passed in earlier stays shared with any
        /// other holder.
        /// </summary>
        public void ResetMsg()
        {
            mail_uid = 0;
            mail_type = 0;
            mail_status = EMailStatus.Invalid;
            mail_title = "";
            mail_content = "";
            mail_attach.Clear();
            expired_time = 0;
        }
        /// <summary>
        /// Checks title (48), content (480) and attachment count (6), then asks every kept
        /// attachment to check itself.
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
                // With seven attachments, RemoveRange(6, 1) removes just the last one.
                mail_attach.RemoveRange(6, mail_attach.Count - 6);
            }
            foreach(ItemUnit itemMail_attach in mail_attach)
            {
                itemMail_attach.VerifyFieldLength();
            }
        }
        public static int mail_title_max_len = 48;
        public static int mail_content_max_len = 480;
        public static int mail_attach_max_len = 6;
    }
}
