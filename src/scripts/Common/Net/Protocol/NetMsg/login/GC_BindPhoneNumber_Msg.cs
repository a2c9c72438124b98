/*
 * Encodes and decodes a gate-to-client message whose only content is a nested BindPhoneNumberMsg
 * payload. EncodeToString writes the payload under key "d" in a JSON object, after the header, hex
 * sequence and signature. DecodeFromString checks the header, finds the start of the JSON body and
 * passes it through DecodeFromJson to the payload's own decoder. Length checks, resets and random
 * fills are all delegated to the payload.
 */
using System;
using System.Text;
using LitJson;
using UnityEngine;

namespace NetIOLayer 
 {
     // 服务器验证是否验证码正确   
     public class GC_BindPhoneNumber_Msg :  Message
     {
         public const int MSG_ID = 8451;    
        public const string CONST_MSG_HEADER = "#2103-";	 //_BindPhoneNumberMsg  
                              
         public BindPhoneNumberMsg data; //_BindPhoneNumberMsg
         
     	public override string GetMsgHeader()
     	{
		 	return CONST_MSG_HEADER;
     	}
     
     	public override MessageCategory GetMsgCategory()
     	{
		 	return MessageCategory.GateToClient;
     	}
     
     	public static GC_BindPhoneNumber_Msg AllocateMessage()
     	{
     	    return new GC_BindPhoneNumber_Msg();
     	}
     
     	public static void RecycleMessage(Message msg)
     	{
     	}
     	public GC_BindPhoneNumber_Msg(){
         	    msg_id = MSG_ID;
     			msg_sn     = 0;
     			msg_sign   = 0;
     
     			data        = new BindPhoneNumberMsg();
   			}
     	    
   			public void EncodeToJson(JsonWriter writer)
   			{
 				// This delegates to the payload so its fields are clamped before they are
 				// serialized.
 				VerifyFieldLength();
   				writer.WriteObjectStart();
   			    
   				writer.WritePropertyName("d");
   				data.EncodeToJson(writer);
   				writer.WriteObjectEnd();
   			}
   
   			public bool DecodeFromJson(JsonData jsonData){
   				if(!jsonData.IsObject){
   					return false;
   				}
   
   				// Without "d" the payload keeps its existing contents and decoding still reports
   				// success; only a root that is not an object returns false.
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
   				    int idx = ParseMsgHeader(msg);
   					msg_id = MSG_ID;
   					// Text that JsonMapper cannot parse throws here, and the catch below turns it
   					// into a logged error and a false result.
   					JsonData jsonData = JsonMapper.ToObject(msg.Substring(idx)); 
   					return DecodeFromJson(jsonData);
				}
				catch(Exception e){
					MyLogger.LogError(e.ToString());
				}
				return false;
   			}
   			
  			public override void RandFillSelf()
  			{
  				msg_sn = ProtocolHelper.GetRandNumber();
  				msg_sign = ProtocolHelper.GetRandNumber();
   				data.RandFillSelf();
   			}

  			public override void ResetMsg()
  			{
  				msg_sn = 0;
  				msg_sign = 0;
   				data.ResetMsg();
   			}

  			public override bool GetShortFlag()
  			{
  				return true;//using short message
   			}

  			public void VerifyFieldLength() 
  			{
   				data.VerifyFieldLength();
   			}
   		}
}
