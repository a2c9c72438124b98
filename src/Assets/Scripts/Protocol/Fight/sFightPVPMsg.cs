using System;
using System.Text;
using LitJson;
namespace NetIOLayer
{
///<summary>
///Class CF_PVP_ReportVisibilityActor_Msg.
///</summary>
public class CF_PVP_ReportVisibilityActor_Msg : Message
{
public const int MSG_ID = 8271;
public const string CONST_MSG_HEADER = "#204f-";
public PVPVisibilityActor data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.ClientToFight;
}
public static CF_PVP_ReportVisibilityActor_Msg AllocateMessage()
{
return new CF_PVP_ReportVisibilityActor_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public CF_PVP_ReportVisibilityActor_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = new PVPVisibilityActor();;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
writer.WritePropertyName("d");
data.EncodeToJson(writer);
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
data.DecodeFromJson(jd);
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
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
return false;
}

public void VerifyFieldLength()
{
data.VerifyFieldLength();}
}

///<summary>
///Class CF_PVP_PauseFight_Cmd.
///</summary>
public class CF_PVP_PauseFight_Cmd : Message
{
public const int MSG_ID = 8272;
public const string CONST_MSG_HEADER = "#2050-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.ClientToFight;
}
public static CF_PVP_PauseFight_Cmd AllocateMessage()
{
return new CF_PVP_PauseFight_Cmd();
}
public static void RecycleMessage(Message msg)
{
}
public CF_PVP_PauseFight_Cmd()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}

///<summary>
///Class FC_PVP_PauseFight_Msg.
///</summary>
public class FC_PVP_PauseFight_Msg : Message
{
public const int MSG_ID = 8273;
public const string CONST_MSG_HEADER = "#2051-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_PauseFight_Msg AllocateMessage()
{
return new FC_PVP_PauseFight_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_PauseFight_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}

///<summary>
///Class CF_PVP_ResumeFight_Cmd.
///</summary>
public class CF_PVP_ResumeFight_Cmd : Message
{
public const int MSG_ID = 8274;
public const string CONST_MSG_HEADER = "#2052-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.ClientToFight;
}
public static CF_PVP_ResumeFight_Cmd AllocateMessage()
{
return new CF_PVP_ResumeFight_Cmd();
}
public static void RecycleMessage(Message msg)
{
}
public CF_PVP_ResumeFight_Cmd()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}

///<summary>
///Class FC_PVP_ResumeFight_Msg.
///</summary>
public class FC_PVP_ResumeFight_Msg : Message
{
public const int MSG_ID = 8275;
public const string CONST_MSG_HEADER = "#2053-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_ResumeFight_Msg AllocateMessage()
{
return new FC_PVP_ResumeFight_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_ResumeFight_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}

///<summary>
///Class FC_PVP_NoticeRewardPlayerExp_Msg.
///</summary>
public class FC_PVP_NoticeRewardPlayerExp_Msg : Message
{
public const int MSG_ID = 8288;
public const string CONST_MSG_HEADER = "#2060-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_NoticeRewardPlayerExp_Msg AllocateMessage()
{
return new FC_PVP_NoticeRewardPlayerExp_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_NoticeRewardPlayerExp_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}

///<summary>
///Class FC_PVP_GroundItemFlyToActor_Cmd.
///</summary>
public class FC_PVP_GroundItemFlyToActor_Cmd : Message
{
public const int MSG_ID = 8290;
public const string CONST_MSG_HEADER = "#2062-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_GroundItemFlyToActor_Cmd AllocateMessage()
{
return new FC_PVP_GroundItemFlyToActor_Cmd();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_GroundItemFlyToActor_Cmd()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}

///<summary>
///Class FC_PVP_ClearGroundItemList_Msg.
///</summary>
public class FC_PVP_ClearGroundItemList_Msg : Message
{
public const int MSG_ID = 8291;
public const string CONST_MSG_HEADER = "#2063-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_ClearGroundItemList_Msg AllocateMessage()
{
return new FC_PVP_ClearGroundItemList_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_ClearGroundItemList_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}

///<summary>
///Class FC_PVP_ActorAddEnemyCamp_Msg.
///</summary>
public class FC_PVP_ActorAddEnemyCamp_Msg : Message
{
public const int MSG_ID = 8292;
public const string CONST_MSG_HEADER = "#2064-";
public ActorAddEnemyCamp data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_ActorAddEnemyCamp_Msg AllocateMessage()
{
return new FC_PVP_ActorAddEnemyCamp_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_ActorAddEnemyCamp_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = new ActorAddEnemyCamp();;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
writer.WritePropertyName("d");
data.EncodeToJson(writer);
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
data.DecodeFromJson(jd);
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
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
return false;
}

public void VerifyFieldLength()
{
data.VerifyFieldLength();}
}

///<summary>
///Class FC_PVP_NoticeGroundItemSummary_Msg.
///</summary>
public class FC_PVP_NoticeGroundItemSummary_Msg : Message
{
public const int MSG_ID = 8293;
public const string CONST_MSG_HEADER = "#2065-";
public PVPGroundItemSummary data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_NoticeGroundItemSummary_Msg AllocateMessage()
{
return new FC_PVP_NoticeGroundItemSummary_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_NoticeGroundItemSummary_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = new PVPGroundItemSummary();;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
writer.WritePropertyName("d");
data.EncodeToJson(writer);
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
data.DecodeFromJson(jd);
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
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
return false;
}

public void VerifyFieldLength()
{
data.VerifyFieldLength();}
}

///<summary>
///Class FC_PVP_NoticeTransferPortInfo_Msg.
///</summary>
public class FC_PVP_NoticeTransferPortInfo_Msg : Message
{
public const int MSG_ID = 8304;
public const string CONST_MSG_HEADER = "#2070-";
public PVPTransferPortInfo data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.FightToClient;
}
public static FC_PVP_NoticeTransferPortInfo_Msg AllocateMessage()
{
return new FC_PVP_NoticeTransferPortInfo_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public FC_PVP_NoticeTransferPortInfo_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = new PVPTransferPortInfo();;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
writer.WritePropertyName("d");
data.EncodeToJson(writer);
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
data.DecodeFromJson(jd);
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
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
return false;
}

public void VerifyFieldLength()
{
data.VerifyFieldLength();}
}

///<summary>
///Class CF_PVP_ActorTouchTransferPort_Msg.
///</summary>
public class CF_PVP_ActorTouchTransferPort_Msg : Message
{
public const int MSG_ID = 8305;
public const string CONST_MSG_HEADER = "#2071-";
public int data;
public override string GetMsgHeader()
{
return CONST_MSG_HEADER;
}
public override MessageCategory GetMsgCategory()
{
return MessageCategory.ClientToFight;
}
public static CF_PVP_ActorTouchTransferPort_Msg AllocateMessage()
{
return new CF_PVP_ActorTouchTransferPort_Msg();
}
public static void RecycleMessage(Message msg)
{
}
public CF_PVP_ActorTouchTransferPort_Msg()
{
msg_id = MSG_ID;
msg_sn = 0;
msg_sign = 0;
data = 0;
}
///<summary>
///Serialize to Json
///</summary>
///<param name="writer">the object to write json to</param>
public void EncodeToJson(LitJson.JsonWriter writer)
{
VerifyFieldLength();
writer.WriteObjectStart();
if (data != 0) {

writer.WritePropertyName("d");
writer.Write(data);
}
writer.WriteObjectEnd();
}
///<summary>
///DeSerialize From Json
///</summary>
///<param name="jsonData">the json data to load from.</param>
public bool DecodeFromJson(LitJson.JsonData jsonData)
{
JsonData jd;
if (!jsonData.IsObject)
return false;
if (jsonData.ContainsKey("d")) {

jd = jsonData["d"];
if (jd.IsInt)
{
data = (int)jd;
}
}
return true;
}
///<summary>
///encode self to string.
///</summary>
public override string EncodeToString()
{
JsonWriter writer = new JsonWriter();
EncodeToJson(writer);
StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
sb.Append(writer.ToString()).Append("\n");
return sb.ToString();
}
///<summary>
///decode msg fromString
///</summary>
///<param name="msg">the string to decoding</param>
public override bool DecodeFromString(string msg)
{
try
{
if (!msg.StartsWith(CONST_MSG_HEADER)) {
return false;
}
int index = ParseMsgHeader(msg);
msg_id = MSG_ID;
JsonData jsonObj = JsonMapper.ToObject(msg.Substring(index));
return DecodeFromJson(jsonObj);
}
catch (Exception e)
{
MyLogger.LogError(e.ToString());
}
return false;
}
public override void RandFillSelf()
{
msg_sn = ProtocolHelper.GetRandNumber();
msg_sign = ProtocolHelper.GetRandNumber();
data = ProtocolHelper.GetRandNumber();
}

public override void ResetMsg() 
{
msg_sn = 0;
msg_sign = 0;
data = 0;
}

public override bool GetShortFlag()
{
return false;
}

public void VerifyFieldLength()
{
}
}




}
