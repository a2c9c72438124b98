/*
 * Holds a lighter view of a mail: id, type, status, title, expiry and an attachment flag. It maps
 * this view to and from a JSON object with one-letter keys. EncodeToJson trims the title through
 * VerifyFieldLength and omits default values, and DecodeFromJson fills only the keys present with
 * the expected type. MailSummaryList calls both methods to handle its entries, and the string
 * wrappers and ResetMsg follow the same pattern as the other messages.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using LitJson;
namespace NetIOLayer
{
    public class MailSummary
    {
        public int mail_uid;
        public int mail_type;
        public EMailStatus mail_status;
        public string mail_title;
        public int expired_time;
        /// <summary>
        /// An int rather than a list, written under "a", the same key MailData uses for its
        /// attachment array.
        /// </summary>
        public int have_attach;
        public MailSummary()
        {
            mail_uid = 0;
            mail_type = 0;
            mail_status = EMailStatus.Invalid;
            mail_title = "";
            expired_time = 0;
            have_attach = 0;
        }
        /// <summary>
        /// The title is the only field that can be trimmed. It is Base64-encoded after trimming, so
        /// its 48-character limit applies to the plain text.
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
            if(mail_type != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(mail_type);
            }
            // The status is written as its integer value unless it is Invalid.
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
            if(expired_time != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(expired_time);
            }
            // A have_attach of 0 is left out, so the output has no "a" key for a mail without
            // attachments.
            if(have_attach != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(have_attach);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object. A reused instance keeps old
        /// values for keys missing from the input.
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
                    // Out-of-range integers are cast into EMailStatus unchanged.
                    mail_status = (EMailStatus)(int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("t"))
            {
                JsonData tmpJsonData = jsonData["t"];
                if (tmpJsonData.IsString)
                {
                    mail_title = ProtocolHelper.DecodeBase64ToString((string)tmpJsonData);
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
            if(jsonData.ContainsKey("a"))
            {
                JsonData tmpJsonData = jsonData["a"];
                // Here "a" is read as an int. A JSON array under "a", which is what MailData
                // writes, fails IsInt and leaves have_attach unchanged.
                if (tmpJsonData.IsInt)
                {
                    have_attach = (int)tmpJsonData;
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
        /// have_attach receives an arbitrary random number rather than just 0 or 1, and mail_status
        /// is left as it was.
        /// </summary>
        public void RandFillSelf()
        {
            mail_uid = ProtocolHelper.GetRandNumber();
            mail_type = ProtocolHelper.GetRandNumber();
            mail_title = ProtocolHelper.GenerateRandStr(48);
            expired_time = ProtocolHelper.GetRandNumber();
            have_attach = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            mail_uid = 0;
            mail_type = 0;
            mail_status = EMailStatus.Invalid;
            mail_title = "";
            expired_time = 0;
            have_attach = 0;
        }
        /// <summary>
        /// Only mail_title has a limit. Its 48 characters are counted before Base64 encoding.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(null != mail_title && mail_title.Length > mail_title_max_len)
            {
                MyLogger.LogError(ToString() + ".mail_title LengthOverFlow");
                mail_title = mail_title.Substring(0, mail_title_max_len);
            }
        }
        public static int mail_title_max_len = 48;
    }
}
