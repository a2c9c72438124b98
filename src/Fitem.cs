/*
 * Defines commands sent from client to gate and notices pushed from gate to client, and each one
 * turns itself into a single text line and back. Encoding first runs VerifyFieldLength and then
 * writes the fields as a LitJson object with one-letter keys. EncodeToString then adds the class
 * header in front, followed by msg_sn and msg_sign in hex joined by "-" and "=", and a trailing
 * newline. DecodeFromString reverses this: it checks the header prefix, treats ParseMsgHeader's
 * result as the offset where the JSON starts, parses that text and passes the object to
 * DecodeFromJson. Decoding leaves fields whose keys are absent untouched, so an instance reused
 * for a new line needs ResetMsg first.
 */
using System;
using UnityEngine;
using LitJson;
using System.Text;

namespace NetIOLayer
{
    /// <summary>
    /// 推送英雄皮肤列表数据
    /// </summary>
    public class GC_NoticeSkinList_Msg : Message
    {
        /// <summary>
        /// Id for this notice. The header below holds the same number in hex: 0x100c = 4108.
        /// </summary>
        public const int MSG_ID = 4108;
        /// <summary>
        /// This prefix begins every encoded line, and DecodeFromString tests for it. StartsWith is
        /// the only check that a line belongs to this class, so the prefix must differ from every
        /// other header in the file.
        /// </summary>
        public const string CONST_MSG_HEADER = "#100c-";
        /// <summary>
        /// Created in the constructor. Encode, decode, reset, random fill and length checks all
        /// call into it, so it must not be null when any of them runs.
        /// </summary>
        public PlayerSkinFullList data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.GateToClient;
        }

        /// <summary>
        /// Returns a new instance on each call, with msg_sn and msg_sign at 0 and an empty payload.
        /// </summary>
        public static GC_NoticeSkinList_Msg AllocateMessage() { 
            return new GC_NoticeSkinList_Msg ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public GC_NoticeSkinList_Msg() { 
						// Stamps the id here so a freshly allocated instance already reports the
						// right id before anything is decoded into it.
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						data= new PlayerSkinFullList();
        }

        /// <summary>
        /// Always writes {"c": payload}, even when the list is empty. VerifyFieldLength runs before
        /// anything is written so the payload can trim its own fields, which means encoding may
        /// change this object.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();

						writer.WritePropertyName("c");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// Returns false only when the top level is not a JSON object. A missing "c" still returns
        /// true and leaves data as it was. The nested decode's result is not consulted, so true
        /// does not mean the payload was filled.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("c"))
						{
							JsonData data1Json = jsonData["c"];
							data.DecodeFromJson(data1Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            // 2 * 1024 is only the starting capacity of 2048 characters. The builder grows for
            // larger payloads, so long lists are not cut.
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // Example: msg_sn 255 and msg_sign 16 give "#100c-ff-10=" before the JSON text.
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        /// <summary>
        /// Every failure inside the try, whether a null msg, a malformed header or invalid JSON, is
        /// logged and becomes false, so callers only ever see the bool.
        /// </summary>
        public override bool DecodeFromString(string msg) { 
            try {
                // A line meant for another class fails here without logging, which lets a caller
                // try several classes in turn.
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                // The returned length is used as the index where the JSON text begins.
                int headerLen = ParseMsgHeader (msg);
                // msg_id is set before parsing, so it already holds this class's id even when the
                // JSON later fails to parse.
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        /// <summary>
        /// Replaces both header numbers and lets the payload randomize itself in place. The data
        /// object is kept, not replaced.
        /// </summary>
        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						data.RandFillSelf();
        }

        /// <summary>
        /// Clears the payload in place rather than allocating a new one. Call it before decoding
        /// into a reused instance, because DecodeFromJson keeps old values for keys that are
        /// missing.
        /// </summary>
        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// This notice has no string fields of its own, so only the limits the payload enforces
		/// apply.
		/// </summary>
		public void VerifyFieldLength(){ 
			data.VerifyFieldLength();
		}
    }
    /// <summary>
    /// 请求道具列表
    /// </summary>
    public class CG_PullItemList_Cmd : Message
    {
        /// <summary>
        /// 0x100d = 4109, matching the hex digits in the header below.
        /// </summary>
        public const int MSG_ID = 4109;
        public const string CONST_MSG_HEADER = "#100d-";
		/// <summary>
		/// Upper bound VerifyFieldLength enforces on auth_token. The field is static and not
		/// readonly, so changing it changes the limit for every instance of this class. The other
		/// commands have their own separate copies.
		/// </summary>
		public static int auth_token_max_len = 16;
		/// <summary>
		/// Encoded under "t" only when non-empty, so null and "" both produce no key.
		/// </summary>
		public string auth_token;
		/// <summary>
		/// Encoded under "a" only when non-zero.
		/// </summary>
		public int user_id;
		/// <summary>
		/// In this command the payload is a plain int under "d", written only when non-zero.
		/// </summary>
		public int data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.ClientToGate;
        }

        public static CG_PullItemList_Cmd AllocateMessage() { 
            return new CG_PullItemList_Cmd ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public CG_PullItemList_Cmd() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
						data = 0;
        }

        /// <summary>
        /// Skips every value left at its default, so a fresh command encodes as {}. Example: token
        /// "abc", user_id 0 and data 7 give {"t":"abc","d":7}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();
				if (auth_token != null && auth_token.Length>0) { 
						writer.WritePropertyName("t");
						writer.Write(auth_token);
				}
				if (user_id != 0) { 
						writer.WritePropertyName("a");
						writer.Write(user_id);
				}
				if (data != 0) { 
						writer.WritePropertyName("d");
						writer.Write(data);
				}
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// Each key is applied only when it is present and has the expected JSON type. A string "5"
        /// for "a", or a number LitJson reads as long or double, is skipped silently and the method
        /// still returns true.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("t"))
						{
							JsonData data1Json = jsonData["t"];
							if(data1Json.IsString)
							{
								// No length check happens on decode. A token longer than 16
								// characters is kept as it is until the next encode trims it.
								auth_token = (string)data1Json;
							}
						}						
						if(jsonData.ContainsKey("a"))
						{
							JsonData data2Json = jsonData["a"];
							if(data2Json.IsInt)
							{
								user_id = (int)data2Json;
							}
						}						
						if(jsonData.ContainsKey("d"))
						{
							JsonData data3Json = jsonData["d"];
							if(data3Json.IsInt)
							{
								// A zero received here cannot be told apart from a missing "d"
								// once this object is encoded again, because the encoder drops
								// zeros.
								data = (int)data3Json;
							}
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // A fresh command therefore encodes as "#100d-0-0={}" followed by a newline.
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")). Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                int headerLen = ParseMsgHeader (msg);
                msg_id = MSG_ID;
                // Everything after the header offset goes to JsonMapper. Text that is not JSON
                // throws, and the catch below handles it.
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						// Asks for 16 characters, the same as auth_token_max_len.
						auth_token = ProtocolHelper. GenerateRandStr(16);
						user_id = ProtocolHelper. GetRandNumber();
						data = ProtocolHelper. GetRandNumber();
        }

        /// <summary>
        /// Restores the constructor state, and this state encodes to an empty JSON object.
        /// </summary>
        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
						data = 0;
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// Example: a 20-character token is logged as an overflow and cut to its first 16
		/// characters. The field itself is changed, so the shorter token stays after encoding. A
		/// null token is left null and later skipped by the encoder.
		/// </summary>
		public void VerifyFieldLength(){ 
			if(auth_token != null && auth_token.Length > auth_token_max_len){ 
			MyLogger.LogError (ToString() + ".auth_token LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
			}
		}
    }
    /// <summary>
    /// 推送道具列表
    /// </summary>
    public class GC_NoticeItemList_Msg : Message
    {
        public const int MSG_ID = 4110;
        public const string CONST_MSG_HEADER = "#100e-";
        public ItemList data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.GateToClient;
        }

        public static GC_NoticeItemList_Msg AllocateMessage() { 
            return new GC_NoticeItemList_Msg ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public GC_NoticeItemList_Msg() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						data= new ItemList();
        }

        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();

						writer.WritePropertyName("c");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("c"))
						{
							JsonData data1Json = jsonData["c"];
							data.DecodeFromJson(data1Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                int headerLen = ParseMsgHeader (msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						data.RandFillSelf();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		public void VerifyFieldLength(){ 
			data.VerifyFieldLength();
		}
    }
    /// <summary>
    /// 武将升级
    /// </summary>
    public class CG_LevelUpSkill_Cmd : Message
    {
        /// <summary>
        /// 0x1010 = 4112, matching the header digits below.
        /// </summary>
        public const int MSG_ID = 4112;
        public const string CONST_MSG_HEADER = "#1010-";
		/// <summary>
		/// Limit for this command's token only. It is separate from the identically named static
		/// fields in the other classes.
		/// </summary>
		public static int auth_token_max_len = 16;
		public string auth_token;
		public int user_id;
        /// <summary>
        /// Structured payload, written under "d" on every encode, even when "t" and "a" are left
        /// out.
        /// </summary>
        public SkillLevelUpCmd data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.ClientToGate;
        }

        public static CG_LevelUpSkill_Cmd AllocateMessage() { 
            return new CG_LevelUpSkill_Cmd ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public CG_LevelUpSkill_Cmd() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
						data= new SkillLevelUpCmd();
        }

        /// <summary>
        /// Keys come out in the order t, a, d. Example: an empty token and user_id 3 give
        /// {"a":3,"d":{...}}, where the braces are whatever the payload writes.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();
				if (auth_token != null && auth_token.Length>0) { 
						writer.WritePropertyName("t");
						writer.Write(auth_token);
				}
				if (user_id != 0) { 
						writer.WritePropertyName("a");
						writer.Write(user_id);
				}
						writer.WritePropertyName("d");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// The payload under "d" is decoded into the existing object, not a new one, so any of its
        /// fields the JSON lacks keep their earlier values.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("t"))
						{
							JsonData data1Json = jsonData["t"];
							if(data1Json.IsString)
							{
								// Overwrites the token only when "t" is a JSON string. A number or
								// null under "t" leaves the previous token in place.
								auth_token = (string)data1Json;
							}
						}						
						if(jsonData.ContainsKey("a"))
						{
							JsonData data2Json = jsonData["a"];
							if(data2Json.IsInt)
							{
								user_id = (int)data2Json;
							}
						}						
						if(jsonData.ContainsKey("d"))
						{
							JsonData data3Json = jsonData["d"];
							// Decoded without any type check at this level. The nested
							// DecodeFromJson decides what to do with a non-object value, and its
							// result is not used here.
							data.DecodeFromJson(data3Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // Example: msg_sn 10 and msg_sign 0 give the prefix "#1010-a-0=".
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")). Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                int headerLen = ParseMsgHeader (msg);
                // Set before the JSON is parsed, so a failed decode still leaves this id on the
                // instance.
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						auth_token = ProtocolHelper. GenerateRandStr(16);
						user_id = ProtocolHelper. GetRandNumber();
                        // The payload randomizes itself in place after the header fields and token
                        // are filled.
                        data.RandFillSelf();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
                        // Clears the payload in place, so references to data held elsewhere see
                        // the cleared values.
                        data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// Trims the token first and then applies the payload's own limits, so one call covers
		/// every string this command sends.
		/// </summary>
		public void VerifyFieldLength(){ 
			if(auth_token != null && auth_token.Length > auth_token_max_len){ 
			MyLogger.LogError (ToString() + ".auth_token LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
			}
            data.VerifyFieldLength ();
		}
    }
    /// <summary>
    /// 【武将道具系统】
    /// </summary>
    public class CG_LevelUpEquip_Cmd : Message
    {
        /// <summary>
        /// 0x1012 = 4114, matching the header digits below.
        /// </summary>
        public const int MSG_ID = 4114;
        public const string CONST_MSG_HEADER = "#1012-";
		public static int auth_token_max_len = 16;
		public string auth_token;
		public int user_id;
        /// <summary>
        /// Structured payload that is always written under "d". It is created once in the
        /// constructor and only cleared in place afterwards.
        /// </summary>
        public EquipLevelUpCmd data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.ClientToGate;
        }

        public static CG_LevelUpEquip_Cmd AllocateMessage() { 
            return new CG_LevelUpEquip_Cmd ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public CG_LevelUpEquip_Cmd() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
						data= new EquipLevelUpCmd();
        }

        /// <summary>
        /// Calls VerifyFieldLength before writing anything, so both the token and any payload
        /// strings are within limits by the time they reach the writer.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();
				if (auth_token != null && auth_token.Length>0) { 
						writer.WritePropertyName("t");
						writer.Write(auth_token);
				}
				if (user_id != 0) { 
						writer.WritePropertyName("a");
						writer.Write(user_id);
				}
						writer.WritePropertyName("d");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// Accepts an object with any subset of "t", "a" and "d", and ignores extra keys. Only a
        /// non-object top level makes it return false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("t"))
						{
							JsonData data1Json = jsonData["t"];
							if(data1Json.IsString)
							{
								auth_token = (string)data1Json;
							}
						}						
						if(jsonData.ContainsKey("a"))
						{
							JsonData data2Json = jsonData["a"];
							if(data2Json.IsInt)
							{
								// The cast is reached only after IsInt, so values outside the int
								// range never reach it.
								user_id = (int)data2Json;
							}
						}						
						if(jsonData.ContainsKey("d"))
						{
							JsonData data3Json = jsonData["d"];
							// The nested payload decides how much of "d" it accepts.
							data.DecodeFromJson(data3Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // The hex form keeps the header short. For example, a sign of 4096 is written as
            // "1000".
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")). Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                int headerLen = ParseMsgHeader (msg);
                msg_id = MSG_ID;
                // ParseMsgHeader's return value marks where the JSON begins, so the prefix up to
                // "=" is not passed to the parser.
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						auth_token = ProtocolHelper. GenerateRandStr(16);
						user_id = ProtocolHelper. GetRandNumber();
                        // Unlike the plain-int commands, the payload here is filled by its own
                        // RandFillSelf rather than by a single random number.
                        data.RandFillSelf();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
                        data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// The payload check runs even when the token needed no trimming, so nested limits are
		/// always applied on encode.
		/// </summary>
		public void VerifyFieldLength(){ 
			if(auth_token != null && auth_token.Length > auth_token_max_len){ 
			MyLogger.LogError (ToString() + ".auth_token LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
			}
            data.VerifyFieldLength ();
		}
    }
    /// <summary>
    /// 请求商城列表
    /// </summary>
    public class CG_PullShopList_Cmd : Message
    {
        /// <summary>
        /// 0x1014 = 4116, matching the header digits below.
        /// </summary>
        public const int MSG_ID = 4116;
        public const string CONST_MSG_HEADER = "#1014-";
		public static int auth_token_max_len = 16;
		public string auth_token;
		public int user_id;
		/// <summary>
		/// Plain int payload under "d", and it is left out of the JSON when it is 0.
		/// </summary>
		public int data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.ClientToGate;
        }

        public static CG_PullShopList_Cmd AllocateMessage() { 
            return new CG_PullShopList_Cmd ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public CG_PullShopList_Cmd() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
						data = 0;
        }

        /// <summary>
        /// Same optional-key layout as the item-list command. Example: user_id 12 alone gives
        /// {"a":12}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();
				if (auth_token != null && auth_token.Length>0) { 
						writer.WritePropertyName("t");
						writer.Write(auth_token);
				}
				if (user_id != 0) { 
						writer.WritePropertyName("a");
						writer.Write(user_id);
				}
				if (data != 0) { 
						writer.WritePropertyName("d");
						writer.Write(data);
				}
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// Missing or mistyped keys leave the current values in place, so decoding into a used
        /// instance without ResetMsg can mix old and new fields.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("t"))
						{
							JsonData data1Json = jsonData["t"];
							if(data1Json.IsString)
							{
								auth_token = (string)data1Json;
							}
						}						
						if(jsonData.ContainsKey("a"))
						{
							JsonData data2Json = jsonData["a"];
							if(data2Json.IsInt)
							{
								user_id = (int)data2Json;
							}
						}						
						if(jsonData.ContainsKey("d"))
						{
							JsonData data3Json = jsonData["d"];
							if(data3Json.IsInt)
							{
								// Only values LitJson marks as int are read. A fractional number
								// under "d" is skipped.
								data = (int)data3Json;
							}
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")). Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                // A line that starts with this prefix but has a damaged remainder can still throw
                // here or in the parse below, and the catch turns that into false.
                int headerLen = ParseMsgHeader (msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						auth_token = ProtocolHelper. GenerateRandStr(16);
						user_id = ProtocolHelper. GetRandNumber();
						// The random payload may be any number GetRandNumber returns. If it is 0,
						// the encoder leaves "d" out entirely.
						data = ProtocolHelper. GetRandNumber();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
						data = 0;
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// This command has no nested object, so trimming the token is the whole check.
		/// </summary>
		public void VerifyFieldLength(){ 
			if(auth_token != null && auth_token.Length > auth_token_max_len){ 
			MyLogger.LogError (ToString() + ".auth_token LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
			}
		}
    }
    /// <summary>
    /// 推送商城列表
    /// </summary>
    public class GC_NoticeShopList_Msg : Message
    {
        /// <summary>
        /// 0x1015 = 4117, matching the header digits below.
        /// </summary>
        public const int MSG_ID = 4117;
        public const string CONST_MSG_HEADER = "#1015-";
        /// <summary>
        /// Nested shop list, created in the constructor and delegated to by every method below.
        /// </summary>
        public ShopList data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.GateToClient;
        }

        public static GC_NoticeShopList_Msg AllocateMessage() { 
            return new GC_NoticeShopList_Msg ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public GC_NoticeShopList_Msg() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						data= new ShopList();
        }

        /// <summary>
        /// Writes {"c": list} unconditionally, so a receiver always finds the key, even for an
        /// empty list.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();

						writer.WritePropertyName("c");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// A "c" key is decoded into the existing list object, so what the list keeps or replaces
        /// is up to its own DecodeFromJson.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("c"))
						{
							JsonData data1Json = jsonData["c"];
							data.DecodeFromJson(data1Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // Example: msg_sn 1 and msg_sign 2 give the prefix "#1015-1-2=".
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                int headerLen = ParseMsgHeader (msg);
                // Stamped before parsing, as in the other classes, so the id is correct even when
                // decoding fails.
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						// Randomizes the list in place through its own RandFillSelf.
						data.RandFillSelf();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// Length rules come entirely from the list and its entries.
		/// </summary>
		public void VerifyFieldLength(){ 
			data.VerifyFieldLength();
		}
    }
    /// <summary>
    /// 推送商城单个商品
    /// </summary>
    public class GC_NoticeShopUnit_Msg : Message
    {
        /// <summary>
        /// 0x1031 = 4145, matching the header digits below. The id here is far from the
        /// neighbouring 4117 and 4118, but nothing in this file depends on the ids being
        /// consecutive.
        /// </summary>
        public const int MSG_ID = 4145;
        public const string CONST_MSG_HEADER = "#1031-";
        /// <summary>
        /// Single shop entry under "c", unlike the full list sent by the previous notice.
        /// </summary>
        public ShopUnit data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.GateToClient;
        }

        public static GC_NoticeShopUnit_Msg AllocateMessage() { 
            return new GC_NoticeShopUnit_Msg ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public GC_NoticeShopUnit_Msg() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						data= new ShopUnit();
        }

        /// <summary>
        /// Always writes the entry under "c". VerifyFieldLength may trim the entry's fields before
        /// they are written.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();

						writer.WritePropertyName("c");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// Returns true for any JSON object, including one with no "c". A caller that must know
        /// whether an entry arrived has to check the key or the entry's fields itself.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("c"))
						{
							JsonData data1Json = jsonData["c"];
							data.DecodeFromJson(data1Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // Example: msg_sn 4145 is written as "1031", the same digits as the header.
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                // The header length is taken from the full line, and the JSON starts right after
                // it.
                int headerLen = ParseMsgHeader (msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						// The entry object is reused. Only its contents change.
						data.RandFillSelf();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						// Clears the entry in place so the same object can be decoded into again.
						data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// This notice only delegates to the entry's length rules.
		/// </summary>
		public void VerifyFieldLength(){ 
			data.VerifyFieldLength();
		}
    }
    /// <summary>
    /// 购买商品
    /// </summary>
    public class CG_BuyGoods_Cmd : Message
    {
        /// <summary>
        /// 0x1016 = 4118, matching the header digits below.
        /// </summary>
        public const int MSG_ID = 4118;
        public const string CONST_MSG_HEADER = "#1016-";
		/// <summary>
		/// Token limit for this command only. Changing it at run time affects later encodes of
		/// every instance of this class.
		/// </summary>
		public static int auth_token_max_len = 16;
		public string auth_token;
		public int user_id;
        /// <summary>
        /// Purchase payload under "d". It is written even when token and user_id are left out.
        /// </summary>
        public BuyGoodsCmd data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.ClientToGate;
        }

        public static CG_BuyGoods_Cmd AllocateMessage() { 
            return new CG_BuyGoods_Cmd ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public CG_BuyGoods_Cmd() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						auth_token = "";
						user_id = 0;
						data= new BuyGoodsCmd();
        }

        /// <summary>
        /// Writes the token and user id only when they are set, then the payload unconditionally. A
        /// fresh command therefore still sends {"d":{...}}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();
				if (auth_token != null && auth_token.Length>0) { 
						writer.WritePropertyName("t");
						writer.Write(auth_token);
				}
				if (user_id != 0) { 
						writer.WritePropertyName("a");
						writer.Write(user_id);
				}
						writer.WritePropertyName("d");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// Fills token, user id and payload from whichever keys are present. A purchase with no "d"
        /// keeps whatever data held before.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("t"))
						{
							JsonData data1Json = jsonData["t"];
							if(data1Json.IsString)
							{
								auth_token = (string)data1Json;
							}
						}						
						if(jsonData.ContainsKey("a"))
						{
							JsonData data2Json = jsonData["a"];
							if(data2Json.IsInt)
							{
								user_id = (int)data2Json;
							}
						}						
						if(jsonData.ContainsKey("d"))
						{
							JsonData data3Json = jsonData["d"];
							// The payload's own decode handles a "d" that is not an object. Its
							// result does not affect the true returned below.
							data.DecodeFromJson(data3Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // Example: msg_sn 17 and msg_sign 255 give the prefix "#1016-11-ff=".
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")). Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                int headerLen = ParseMsgHeader (msg);
                msg_id = MSG_ID;
                // Any exception from JsonMapper is caught below and logged, and the method then
                // returns false.
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						// The 16 requested characters stay within auth_token_max_len, so the
						// trimming step has nothing to cut.
						auth_token = ProtocolHelper. GenerateRandStr(16);
						user_id = ProtocolHelper. GetRandNumber();
                        data.RandFillSelf();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						// An empty token is not written on encode, so after a reset the command
						// carries only the payload.
						auth_token = "";
						user_id = 0;
                        data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// Trims the token, logs the overflow and then applies the payload's limits. Because the
		/// field is changed in place, a second encode sees the already-shortened token and logs
		/// nothing.
		/// </summary>
		public void VerifyFieldLength(){ 
			if(auth_token != null && auth_token.Length > auth_token_max_len){ 
			MyLogger.LogError (ToString() + ".auth_token LengthOverFlow");
			auth_token = auth_token.Substring(0, auth_token_max_len);
			}
            data.VerifyFieldLength ();
		}
    }
    /// <summary>
    /// 购买商品应答
    /// </summary>
    public class GC_BuyGoods_Msg : Message
    {
        /// <summary>
        /// 0x1017 = 4119, matching the header digits below.
        /// </summary>
        public const int MSG_ID = 4119;
        public const string CONST_MSG_HEADER = "#1017-";
        /// <summary>
        /// Reply payload. Unlike the other notices here, it travels under "d" rather than "c".
        /// </summary>
        public BuyGoodsMsg data;

        public override string GetMsgHeader() { 
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory() { 
            return MessageCategory.GateToClient;
        }

        public static GC_BuyGoods_Msg AllocateMessage() { 
            return new GC_BuyGoods_Msg ();
        }
        public static void RecycleMessage(Message msg) { 
        }

        public GC_BuyGoods_Msg() { 
						msg_id = MSG_ID;
						msg_sn = 0;
						msg_sign = 0;
						data= new BuyGoodsMsg();
        }

        /// <summary>
        /// Writes {"d": reply} on every encode, whatever the reply contains.
        /// </summary>
        public void EncodeToJson(JsonWriter writer){ 
			VerifyFieldLength();
            writer.WriteObjectStart ();

						writer.WritePropertyName("d");
						data.EncodeToJson(writer);
            writer.WriteObjectEnd ();
        }

        /// <summary>
        /// Reads only "d". A reply sent under "c" would be ignored, and the method would still
        /// return true.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            
						if(jsonData.ContainsKey("d"))
						{
							JsonData data1Json = jsonData["d"];
							data.DecodeFromJson(data1Json);
						}

            return true;
        }

        public override string EncodeToString() { 
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder str = new StringBuilder(CONST_MSG_HEADER, 2*1024);
            // Example: msg_sn 0 and msg_sign 0 give "#1017-0-0=" before the JSON text.
            str.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            str.Append(writer.ToString()).Append("\n");
            return str.ToString();
        }

        public override bool DecodeFromString(string msg) { 
            try {
                if(!msg.StartsWith(CONST_MSG_HEADER)){
                    return false;
                }
                // Parsing starts at the returned offset, so the hex numbers before "=" do not
                // reach JsonMapper.
                int headerLen = ParseMsgHeader (msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject (msg.Substring(headerLen));
                return DecodeFromJson(jsonData);
            } catch(Exception e) {
                MyLogger.LogError (e.ToString ());
            }
            return false;
        }

        public override void RandFillSelf() { 
						msg_sn = ProtocolHelper. GetRandNumber();
						msg_sign = ProtocolHelper. GetRandNumber();
						// Randomizes the reply in place after the two header numbers.
						data.RandFillSelf();
        }

        public override void ResetMsg() { 
						msg_sn = 0;
						msg_sign = 0;
						// Clears the reply in place, so it is ready to have a new response decoded
						// into it.
						data.ResetMsg();
        }

        public override bool GetShortFlag() {
            return true;
        }

		/// <summary>
		/// The reply's own rules are the only length checks for this message.
		/// </summary>
		public void VerifyFieldLength(){ 
			data.VerifyFieldLength();
		}
    }
}
