/*
 * Carries a mail id and a user id as a JSON object with keys "i" and "c", and leaves either out
 * when it is zero. Decoding sets only keys that are present with an int value. DecodeFromString
 * turns parse failures into a logged false, and ResetMsg puts both ids back to zero.
 */
using System;
using MsgPack;
using MsgPack.Serialization;
using LitJson;
namespace NetIOLayer
{
    public class LoadOneMailCmd
    {
        public int mail_uid;
        public int user_id;
        public LoadOneMailCmd()
        {
            mail_uid = 0;
            user_id = 0;
        }
        /// <summary>
        /// Since zero is never written, a receiver cannot tell a zero id apart from a missing one.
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
            if(user_id != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(user_id);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object. On a reused instance, an id
        /// missing from the input keeps its previous value unless ResetMsg ran first.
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
                    user_id = (int)tmpJsonData;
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
            mail_uid = ProtocolHelper.GetRandNumber();
            user_id = ProtocolHelper.GetRandNumber();
        }
        public void ResetMsg()
        {
            mail_uid = 0;
            user_id = 0;
        }
        /// <summary>
        /// Empty because neither field has a length limit; EncodeToJson still calls it, the same
        /// way the other message classes here call theirs.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }
}
