/*
 * Carries a NoticeActorNextRandIndex payload as a fight-to-client text message. Its wire form is
 * the header, the hex sequence number, "-", the hex sign, "=", then a JSON object whose "d"
 * property holds the payload. EncodeToString builds that form through EncodeToJson.
 * DecodeFromString checks the header, lets ParseMsgHeader find where the JSON starts, and then
 * fills the payload through DecodeFromJson.
 */
using System;

using System.Text;
using UnityEngine;
using LitJson;

namespace NetIOLayer
{
	public  class FC_PVP_NoticeActorNextRandIndex_Msg : Message
	{
	    public const int MSG_ID = 8338; 	// #2092
	    public const string CONST_MSG_HEADER = "#2092-";

	    public NoticeActorNextRandIndex data;

	    public override string GetMsgHeader()
	    {
	        return CONST_MSG_HEADER;
	    }

	    public override MessageCategory GetMsgCategory()
	    {
	        return MessageCategory.FightToClient;
	    }

        static public FC_PVP_NoticeActorNextRandIndex_Msg AllocateMessage()
        {
            return new FC_PVP_NoticeActorNextRandIndex_Msg();
        }

        static public void RecycleMessage(Message msg)
        {
	    }

	    public FC_PVP_NoticeActorNextRandIndex_Msg()
	    {
		    msg_id = MSG_ID;
		    msg_sn = 0;
		    msg_sign = 0;

    		// The payload exists from construction, so encode, decode, reset and random fill can
    		// call into it directly.
    		data = new NoticeActorNextRandIndex();
	    }

	    public void EncodeToJson(JsonWriter writer)
	    {
	        VerifyFieldLength();

		    writer.WriteObjectStart();
        
	        writer.WritePropertyName("d");
	        data.EncodeToJson(writer);

		    writer.WriteObjectEnd();
	    }

	    public bool DecodeFromJson(JsonData jsonData)
	    {
            // A JSON value that is not an object is rejected.
            if (!jsonData.IsObject)
            {
                return false;
            }

	        // If "d" is missing, the result is still true and the payload keeps its current
	        // values.
	        if (jsonData.ContainsKey("d"))
		    {
	            JsonData field_data = jsonData["d"];
	            data.DecodeFromJson(field_data);
	        }
	        return true;
        }

	    public override string EncodeToString()
	    {
	        JsonWriter sw = new JsonWriter();
	        EncodeToJson(sw);

	        // For example, sn 255 and sign 16 give "#2092-ff-10=", then the JSON and a newline.
	        // 2048 is only the starting capacity.
	        StringBuilder msg_buffer = new StringBuilder(CONST_MSG_HEADER, 2048);
		    msg_buffer.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
		    msg_buffer.Append(sw.ToString()).Append("\n");
        
	        return msg_buffer.ToString();
	    }

	    override public bool DecodeFromString(string msg)
	    {
		    try
		    {
                if (!msg.StartsWith(CONST_MSG_HEADER))
			    {
				    return false;
			    }

                // The returned offset is where the JSON text begins.
                int content_offset = ParseMsgHeader(msg);

                msg_id = MSG_ID;
			    JsonData jsonData = JsonMapper.ToObject(msg.Substring(content_offset));
			    return DecodeFromJson(jsonData);
		    }
		    catch (Exception ex)
		    {
			    // Any exception, such as one from a null msg or malformed JSON, is logged and the
			    // method returns false.
			    MyLogger.LogError(ex.ToString());
		    }

		    return false;
	    }

	    override public void RandFillSelf()
	    {
		    msg_sn = ProtocolHelper.GetRandNumber();
		    msg_sign = ProtocolHelper.GetRandNumber();

		    data.RandFillSelf();
	    }

	    override public void ResetMsg()
	    {
		    // The payload is reset in place rather than replaced.
		    msg_sn = 0;
		    msg_sign = 0;

		    data.ResetMsg();
		    
	    }

	    override public bool GetShortFlag()
	    {
		    return false;
	    }

	    public void VerifyFieldLength()
	    {     
	        data.VerifyFieldLength();
	    }

        
    }
}
