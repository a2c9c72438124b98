/*
 * Holds one mail together with level-targeting fields, and converts it to and from a compact JSON
 * object through LitJson. EncodeToJson first trims oversized fields with VerifyFieldLength. It
 * then writes only the fields that differ from their defaults, under one-letter keys.
 * DecodeFromJson reads those keys back and leaves a field untouched when its key is absent or
 * holds the wrong JSON type. EncodeToString and DecodeFromString wrap the pair for whole messages,
 * and ResetMsg returns the object to its constructor state so it can be decoded into again. Title
 * and content travel Base64-encoded through ProtocolHelper, while level_condition is written as
 * plain text.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using System.Collections.Generic;
using LitJson;
namespace NetIOLayer
{
    public class AllSrvMail
    {
        public int mail_sn;
        public string mail_title;
        public string mail_content;
        public List<ItemUnit> mail_attach;
        public int expired_time;
        public string level_condition;
        public int compare_level;
        public ECompareMethod compare_method;
        /// <summary>
        /// These defaults are the same values EncodeToJson skips: 0, "", an empty list and
        /// ECompareMethod.Invalid. A freshly built object therefore encodes to "{}", and decoding
        /// "{}" into a new object yields this same state.
        /// </summary>
        public AllSrvMail()
        {
            mail_sn = 0;
            mail_title = "";
            mail_content = "";
            mail_attach = new List<ItemUnit>();
            expired_time = 0;
            level_condition = "";
            compare_level = 0;
            compare_method = ECompareMethod.Invalid;
        }
        /// <summary>
        /// VerifyFieldLength changes this object itself, not just the output. A 60-character title
        /// is cut to 48 characters in memory as well as on the wire. The limit counts characters of
        /// the plain title, so the Base64 text that is written is longer than 48.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // A field equal to its default is left out rather than written, so a receiver cannot
            // tell a zero mail_sn from one that was never sent.
            if(mail_sn != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(mail_sn);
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
                // Each attachment writes its own object into the same writer, so it nests as one
                // element of the "a" array.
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
            if((null != level_condition && level_condition.Length > 0))
            {
                writer.WritePropertyName("c");
                writer.Write(level_condition);
            }
            if(compare_level != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(compare_level);
            }
            // The enum goes out as its integer value, and Invalid is the omitted default.
            if(compare_method != ECompareMethod.Invalid)
            {
                writer.WritePropertyName("h");
                writer.Write((int)compare_method);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Decoding fills the existing fields rather than building a fresh object. On a reused
        /// instance, keys that are missing from the input keep the values from the earlier message.
        /// The method returns true for any JSON object, even one with no recognised keys.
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
                // A value the parser does not classify as an int, such as 7.5 or the string "7",
                // is skipped, and mail_sn keeps its current value.
                if (tmpJsonData.IsInt)
                {
                    mail_sn = (int)tmpJsonData;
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
                    // Decoded attachments are appended, and the list is not cleared or
                    // length-checked first. A two-element array decoded into an instance that
                    // already holds three attachments leaves five, so call ResetMsg before reusing
                    // an instance. Each element is added whatever its own DecodeFromJson returns.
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
            if(jsonData.ContainsKey("c"))
            {
                JsonData tmpJsonData = jsonData["c"];
                if (tmpJsonData.IsString)
                {
                    level_condition = (string)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("v"))
            {
                JsonData tmpJsonData = jsonData["v"];
                if (tmpJsonData.IsInt)
                {
                    compare_level = (int)tmpJsonData;
                }
            }
            if(jsonData.ContainsKey("h"))
            {
                JsonData tmpJsonData = jsonData["h"];
                if (tmpJsonData.IsInt)
                {
                    // Any integer is cast into ECompareMethod as is, without checking that it
                    // names a defined member.
                    compare_method = (ECompareMethod)(int)tmpJsonData;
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
        /// Parse errors and exceptions thrown while decoding are logged and turned into false.
        /// Fields assigned before the exception keep their new values.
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
        /// Fills each string at its maximum length and adds six attachments, which hits every limit
        /// VerifyFieldLength enforces; compare_method is left unchanged. Because attachments are
        /// appended, calling this twice gives twelve, and the next encode cuts them back to six.
        /// </summary>
        public void RandFillSelf()
        {
            mail_sn = ProtocolHelper.GetRandNumber();
            mail_title = ProtocolHelper.GenerateRandStr(48);
            mail_content = ProtocolHelper.GenerateRandStr(480);
            for(int i1 = 0; i1 < 6; i1++)
            {
                ItemUnit d1 = new ItemUnit();
                d1.RandFillSelf();
                mail_attach.Add(d1);
            }
            expired_time = ProtocolHelper.GetRandNumber();
            level_condition = ProtocolHelper.GenerateRandStr(128);
            compare_level = ProtocolHelper.GetRandNumber();
        }
        /// <summary>
        /// Clears the existing attachment list instead of replacing it, so any other holder of the
        /// same list sees it emptied too.
        /// </summary>
        public void ResetMsg()
        {
            mail_sn = 0;
            mail_title = "";
            mail_content = "";
            mail_attach.Clear();
            expired_time = 0;
            level_condition = "";
            compare_level = 0;
            compare_method = ECompareMethod.Invalid;
        }
        /// <summary>
        /// Logs and truncates each over-long string, caps the attachment list, then lets every
        /// remaining attachment check its own fields. The class does not override ToString, so the
        /// log prefix is the type name NetIOLayer.AllSrvMail.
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
                // For nine attachments, RemoveRange(6, 3) drops indexes 6 to 8 and keeps the first
                // six.
                mail_attach.RemoveRange(6, mail_attach.Count - 6);
            }
            foreach(ItemUnit itemMail_attach in mail_attach)
            {
                itemMail_attach.VerifyFieldLength();
            }
            if(null != level_condition && level_condition.Length > level_condition_max_len)
            {
                MyLogger.LogError(ToString() + ".level_condition LengthOverFlow");
                level_condition = level_condition.Substring(0, level_condition_max_len);
            }
        }
        /// <summary>
        /// The limits are public, static and writable, so a change applies to every AllSrvMail
        /// instance from its next encode.
        /// </summary>
        public static int mail_title_max_len = 48;
        public static int mail_content_max_len = 480;
        public static int mail_attach_max_len = 6;
        public static int level_condition_max_len = 128;
    }
}
