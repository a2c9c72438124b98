/*
 * Builds and parses the client-to-gate request to send a verification SMS, which carries an auth
 * token, a user id and a nested SendSMSCmd payload. EncodeToString first clamps the token, then
 * writes the fields as a JSON object with short keys, after the header, sequence and signature.
 * DecodeFromString checks the header, passes the JSON body to DecodeFromJson and fills the fields
 * in place. ResetMsg and RandFillSelf clear or randomize every field, including the payload.
 */
using System;
using System.Text;
using LitJson;
using UnityEngine;

namespace NetIOLayer 
 {
     // 请求发送验证码   
     public class CG_SendSMS_Cmd :  Message
     {
         public const int MSG_ID = 8448;    
        public const string CONST_MSG_HEADER = "#2100-";	
                                
         /// <summary>
         /// This is the upper bound that VerifyFieldLength enforces; it is static and writable, so
         /// changing it affects every instance.
         /// </summary>
         public static int auth_token_max_len = 16; //string
        public string auth_token;    //t, 
        public int user_id;    //a, 
        public SendSMSCmd data; //_SendSMSCmd
         
     	public override string GetMsgHeader()
     	{
		 	return CONST_MSG_HEADER;
     	}
     
     	public override MessageCategory GetMsgCategory()
     	{
		 	return MessageCategory.ClientToGate;
     	}
     
     	public static CG_SendSMS_Cmd AllocateMessage()
     	{
     	    return new CG_SendSMS_Cmd();
     	}
     
     	public static void RecycleMessage(Message msg)
     	{
     	}
     	public CG_SendSMS_Cmd(){
         	    msg_id = MSG_ID;
     			msg_sn     = 0;
     			msg_sign   = 0;
     
     			auth_token      ="";
     			user_id       = 0;
     			data        = new SendSMSCmd();
   			}
     	    
   			public void EncodeToJson(JsonWriter writer)
   			{
     			// This runs before anything is written, so an overlong token is truncated on the
     			// instance itself and not only in the output.
     			VerifyFieldLength();
   				writer.WriteObjectStart();
     			// A null or empty token and a zero user id are left out entirely, while "d" is
     			// always written; a decoder that finds a key missing keeps its own value.
     			if(auth_token != null && auth_token.Length > 0){ 
    				writer.WritePropertyName("t");
    				writer.Write(auth_token);
   				}
     			if(user_id != 0){ 
    				writer.WritePropertyName("a");
   					writer.Write(user_id);
   				}
   			    
    			writer.WritePropertyName("d");
   				data.EncodeToJson(writer);
   				writer.WriteObjectEnd();
   			}
   
   			/// <summary>
   			/// A key that is missing or holds the wrong JSON type leaves the current field
   			/// untouched, so decode into a new or reset message to avoid stale values.
   			/// </summary>
   			public bool DecodeFromJson(JsonData jsonData){
   				if(!jsonData.IsObject){
   					return false;
   				}
   
   				if(jsonData.ContainsKey("t")){
   					JsonData jds = jsonData["t"];
     				if(jds.IsString){   //is base type
    					auth_token = (string)jds;
     				}
   				}
   				if(jsonData.ContainsKey("a")){
   					JsonData jds = jsonData["a"];
     				if(jds.IsInt){   //is base type
    					user_id = (int)jds;
     				}
   				}
   				if(jsonData.ContainsKey("d")){
   					JsonData jds = jsonData["d"];
    				data.DecodeFromJson(jds);
   				}
   				return true;
   			}
   
   			public override string EncodeToString()
   			{
   				JsonWriter writer = new JsonWriter();
   				EncodeToJson(writer);
   				// The wire form is header, hex sequence, dash, hex signature, equals sign, JSON
   				// and newline; for example, sn 255 and sign 0 give "#2100-ff-0={...}\n".
   				StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
   
   			    //消息签名暂时写固定值，如果有需求可以提供加密算法，然后使用私有秘钥生成签名
   			    sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
   				sb.Append(writer.ToString()).Append("\n");
   
   				return sb.ToString();
   			}
   			
   			public override bool DecodeFromString(string msg){
   				try {
   				    if(!msg.StartsWith(CONST_MSG_HEADER)){
   				        return false;
   				    }
   				    // The returned index marks where the JSON body starts, after the sequence and
   				    // signature part.
   				    int idx = ParseMsgHeader(msg);
   					msg_id = MSG_ID;
   					JsonData jsonData = JsonMapper.ToObject(msg.Substring(idx)); 
   					return DecodeFromJson(jsonData);
				}
				catch(Exception e){
					// A parse failure and a null msg both end here and yield false instead of
					// throwing.
					MyLogger.LogError(e.ToString());
				}
				return false;
   			}
   			
  			public override void RandFillSelf()
  			{
  				msg_sn = ProtocolHelper.GetRandNumber();
  				msg_sign = ProtocolHelper.GetRandNumber();
   				auth_token = ProtocolHelper.GenerateRandStr(16);
   				user_id = ProtocolHelper.GetRandNumber();
   				data.RandFillSelf();
   			}

  			public override void ResetMsg()
  			{
  				msg_sn = 0;
  				msg_sign = 0;
   				auth_token = "";
   				user_id = 0;
   				data.ResetMsg();
   			}

  			public override bool GetShortFlag()
  			{
  				return true;//using short message
   			}

  			public void VerifyFieldLength() 
  			{
   				if(auth_token != null && auth_token.Length > CG_SendSMS_Cmd.auth_token_max_len){
   				    MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
   					// A 20-character token keeps only its first 16 characters; the error is logged
   					// and encoding carries on.
   					auth_token = auth_token.Substring(0, auth_token_max_len);
   				}
   				data.VerifyFieldLength();
   			}
   		}
}
