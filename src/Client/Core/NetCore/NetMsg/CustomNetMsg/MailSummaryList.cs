/*
 * Wraps a list of up to 30 MailSummary entries in one JSON object under key "i". Each entry's
 * encoding, decoding and length checks are delegated to MailSummary. Encoding trims the list
 * before writing it, decoding appends the decoded entries to data_array, and ResetMsg empties the
 * list for reuse.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using System.Collections.Generic;
using LitJson;
namespace NetIOLayer
{
    public class MailSummaryList
    {
        public List<MailSummary> data_array;
        public MailSummaryList()
        {
            data_array = new List<MailSummary>();
        }
        /// <summary>
        /// When the list is empty, no "i" key is written and the output is "{}".
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if(data_array.Count > 0)
            {
                writer.WritePropertyName("i");
                writer.WriteArrayStart();
                foreach(MailSummary itemData_array in data_array)
                {
                    itemData_array.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if(jsonData.ContainsKey("i"))
            {
                JsonData tmpJsonData = jsonData["i"];
                if (tmpJsonData.IsArray)
                {
                    // Entries are appended to data_array, so decoding twice into one instance
                    // without ResetMsg doubles the list. An element that is not a JSON object
                    // makes MailSummary.DecodeFromJson return false, yet that default entry is
                    // still added.
                    for(int i1 = 0; i1 < tmpJsonData.Count; i1++)
                    {
                        MailSummary d1 = new MailSummary();
                        d1.DecodeFromJson(tmpJsonData[i1]);
                        data_array.Add(d1);
                    }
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
        public void RandFillSelf()
        {
            // Adds exactly 30 entries, the data_array_max_len limit, on top of any already
            // present.
            for(int i1 = 0; i1 < 30; i1++)
            {
                MailSummary d1 = new MailSummary();
                d1.RandFillSelf();
                data_array.Add(d1);
            }
        }
        public void ResetMsg()
        {
            data_array.Clear();
        }
        public void VerifyFieldLength()
        {
            if(data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(ToString() + ".data_array LengthOverFlow");
                // With 35 entries, RemoveRange(30, 5) keeps indexes 0 to 29 and drops the last
                // five.
                data_array.RemoveRange(30, data_array.Count - 30);
            }
            foreach(MailSummary itemData_array in data_array)
            {
                itemData_array.VerifyFieldLength();
            }
        }
        public static int data_array_max_len = 30;
    }
}
