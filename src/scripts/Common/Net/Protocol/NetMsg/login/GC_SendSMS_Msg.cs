/*
 * Encodes and decodes the gate-to-client result of an SMS send request, carried as a single
 * EResponseCode value under key "d". EncodeToString writes the code as an integer in a JSON
 * object, after the header, hex sequence and signature. DecodeFromString checks the header, finds
 * the JSON body and reads the integer back into the enum. EResponseCode.Invalid serves as the
 * empty value: the constructor and ResetMsg set it, and encoding leaves it out.
 */
using System;
using System.Text;
using LitJson;
using UnityEngine;

namespace NetIOLayer 
 {
     // 请求发送验证码结果   
     public class GC_SendSMS_Msg :  Message
     {
         public const int MSG_ID = 8449;    
        public const string CONST_MSG_HEADER = "#2101-";	 //_ResponseCode  
                              
         public EResponseCode data; //_ResponseCode
         
     	public override string GetMsgHeader()
     	{
		 	return CONST_MSG_HEADER;
     	}
     
     	public override MessageCategory GetMsgCategory()
     	{
		 	return MessageCategory.GateToClient;
     	}
     
     	public static GC_SendSMS_Msg AllocateMessage()
     	{
     	    return new GC_SendSMS_Msg();
     	}
     
     	public static void RecycleMessage(Message msg)
     	{
     	}
     	public GC_SendSMS_Msg(){
         	    msg_id = MSG_ID;
     			msg_sn     = 0;
     			msg_sign   = 0;
     
     			data        = EResponseCode.Invalid;
   			}
     	    
   			public void EncodeToJson(JsonWriter writer)
   			{
 				VerifyFieldLength();
   				writer.WriteObjectStart();
     			// When data is Invalid the body is just {}, so a receiver decoding it keeps
     			// whatever code it already held.
     			if(data != EResponseCode.Invalid){ 
    				writer.WritePropertyName("d");
   					writer.Write((int)data);
   				}
   			    
   				writer.WriteObjectEnd();
   			}
   
   			public bool DecodeFromJson(JsonData jsonData){
   				if(!jsonData.IsObject){
   					return false;
   				}
   
   				if(jsonData.ContainsKey("d")){
   					JsonData jds = jsonData["d"];
     				// Any integer is cast without a range check, so a value with no matching enum
     				// member is stored as it is; values that are not integers are ignored.
     				if(jds.IsInt){   //is base type
    					data = (EResponseCode)(int)jds;
     				}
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
  				// Only the sequence and signature numbers are randomized here; data keeps its
  				// current value.
  				msg_sn = ProtocolHelper.GetRandNumber();
  				msg_sign = ProtocolHelper.GetRandNumber();
   			}

  			public override void ResetMsg()
  			{
  				msg_sn = 0;
  				msg_sign = 0;
   				data = EResponseCode.Invalid;
   			}

  			public override bool GetShortFlag()
  			{
  				return true;//using short message
   			}

  			public void VerifyFieldLength() 
  			{
   			}
   		}
}
