/*
 * Defines one message class per frame type, each moving a typed payload between fields and a text
 * frame made of a header, the hex msg_sn, "-", the hex msg_sign, "=", JSON and a newline. To send,
 * EncodeToString calls EncodeToJson, which first calls VerifyFieldLength (trimming auth_token
 * where the class has one, then asking the payload to check its own fields) and then writes the
 * short keys. To receive, DecodeFromString checks the header prefix, takes the JSON from the
 * offset ParseMsgHeader returns, and DecodeFromJson copies only keys that are present and of the
 * expected type. Fields missing from a frame keep their old values, so ResetMsg should run before
 * an instance is reused. The comment above each class shows a sample frame for it.
 */
using System;

namespace NetIOLayer {
    // #2600-x-x={"t":"a","a":1309165192,"d":{"user_id":-400276176,"room_id":"w","illegal_type":-2,"illegal_url":"Aho;kHKoz6f"}}
    public class CG_ReportIllegalPlayer_Cmd : Message {
        /// <summary>
        /// Sets msg_id from MSG_ID, both header numbers to zero, an empty token, user 0 and a new
        /// payload. ResetMsg restores the same values, and an instance built this way encodes only
        /// the "d" key.
        /// </summary>
        public CG_ReportIllegalPlayer_Cmd() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = new ReportIllegalPlayerCmd();
        }

        /// <summary>
        /// Cuts auth_token to its first auth_token_max_len characters and logs the overflow. With
        /// the limit 16, a 20-character token keeps characters 0 to 15. A null or short token is
        /// left as it is. The payload then checks its own fields.
        /// </summary>
        public void VerifyFieldLength () {
            if (auth_token != null && auth_token.Length > auth_token_max_len) {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
            data.VerifyFieldLength();
        }

        /// <summary>
        /// This value is also the prefix that DecodeFromString requires before it parses anything.
        /// </summary>
        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToGate; }

        /// <summary>
        /// Each call builds a new instance and takes nothing from a pool.
        /// </summary>
        public static CG_ReportIllegalPlayer_Cmd AllocateMessage() { return new CG_ReportIllegalPlayer_Cmd(); }

        /// <summary>
        /// The body is empty, so nothing is done with the message passed in.
        /// </summary>
        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// VerifyFieldLength runs before anything is written, so encoding can shorten auth_token on
        /// this instance as a side effect. Keys are written in the order t, a, d.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // t
            if (auth_token != null && auth_token.Length > 0) {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            // a
            if (user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object. Keys that are absent or of
        /// another type leave the current fields untouched. Once the root is an object, the method
        /// returns true whatever the payload decode does.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // t
            if (jsonData.ContainsKey("t")) {
                var dataObj = jsonData["t"];
                if (dataObj.IsString) {
                    auth_token = (string)dataObj;
                }
            }
            // a
            if (jsonData.ContainsKey("a")) {
                var dataObj = jsonData["a"];
                // Only values that LitJson reports as int are taken. A number it reads as long or
                // double, or a string, is skipped rather than converted.
                if (dataObj.IsInt) {
                    user_id = (int)dataObj;
                }
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                // The nested node is decoded into the existing data object in place, so no new
                // payload instance is made.
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// Builds header, msg_sn in lowercase hex, "-", msg_sign in lowercase hex, "=", the JSON
        /// and a newline. With msg_sn 26 and msg_sign 255 the frame begins "#2600-1a-ff=". The
        /// builder starts holding the header with room for 2048 characters and grows if the frame
        /// is longer.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// Text without this class's exact header is rejected before parsing, so a frame for
        /// another id returns false and changes no field. A null string or malformed JSON throws
        /// inside the try, and the exception is logged and reported as false.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                // The returned offset is where the JSON starts. Everything from there to the end
                // of the string is handed to LitJson.
                int offset = ParseMsgHeader(msg);
                // msg_id is taken from the constant, never from the text.
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills every field with random data, as in the sample frame above. The token request is
        /// 16 characters, the same as auth_token_max_len, so encoding it causes no truncation.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // t
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            // a
            this.user_id = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// Restores the constructor values but keeps the same payload object and clears it in
        /// place, so existing references to data stay valid when the instance is reused.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // t
            this.auth_token = "";
            // a
            this.user_id = 0;
            // d
            this.data.ResetMsg();
        }

        /// <summary>
        /// This is the only class in the file whose short flag is true.
        /// </summary>
        public override bool GetShortFlag() { return true; }

        // t
        public string auth_token;

        // 限制auth_token的字符长度
        public static int auth_token_max_len = 16;

        // a
        public int user_id;

        // d
        public ReportIllegalPlayerCmd data;

        /// <summary>
        /// 9728 is 0x2600, the same digits as the header. Every class here keeps this pairing, so
        /// MSG_ID and the header must change together.
        /// </summary>
        public const int MSG_ID = 9728;

        /// <summary>
        /// DecodeFromString matches this prefix character for character, trailing dash included.
        /// </summary>
        public const string CONST_MSG_HEADER = "#2600-";
    }

    // #2602-x-x={"d":{"user_id":889365116,"room_id":"usp;","illegal_type":577482693,"illegal_url":"siMXI=je"}}
    public class CF_ReportIllegalPlayer_Cmd : Message {
        /// <summary>
        /// Uses the same payload type as CG_ReportIllegalPlayer_Cmd but has no token or user
        /// fields, so its frames hold only "d".
        /// </summary>
        public CF_ReportIllegalPlayer_Cmd() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new ReportIllegalPlayerCmd();
        }

        /// <summary>
        /// With no token in this class, all length checks belong to the payload.
        /// </summary>
        public void VerifyFieldLength () {
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToFight; }

        public static CF_ReportIllegalPlayer_Cmd AllocateMessage() { return new CF_ReportIllegalPlayer_Cmd(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// The output is always {"d":...}. VerifyFieldLength runs first, so payload fields may be
        /// trimmed while encoding.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A frame without "d" still returns true and leaves the payload as it was.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// With msg_sn 0 and msg_sign 0, the frame is "#2602-0-0={"d":...}" followed by a newline.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// A "#2600-" frame fails this prefix check even though the payload type is the same, so
        /// the two report classes can't decode each other's frames.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                // msg_id is fixed to 9730 whatever the parsed header held.
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Only the two header numbers and the payload are randomized, since there is no token or
        /// user here.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// The payload object is cleared in place rather than replaced.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // d
            this.data.ResetMsg();
        }

        public override bool GetShortFlag() { return false; }

        // d
        public ReportIllegalPlayerCmd data;

        /// <summary>
        /// 9730 is 0x2602, matching the header digits.
        /// </summary>
        public const int MSG_ID = 9730;

        public const string CONST_MSG_HEADER = "#2602-";
    }

    // #2702-x-x={"t":"jK-WnA~^b:HKj","a":1799454012,"d":{"chat_content":"wlr","chat_type":-1,"receiver_id":127130521}}
    public class CW_SendChat_Cmd : Message {
        /// <summary>
        /// Same token, user and payload layout as the other token-bearing commands, with a chat
        /// payload and the ClientToWorld category.
        /// </summary>
        public CW_SendChat_Cmd() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = new SendChatCmd();
        }

        /// <summary>
        /// Reads this class's own static limit. Changing CW_SendChat_Cmd.auth_token_max_len does
        /// not change the limit of any other class.
        /// </summary>
        public void VerifyFieldLength () {
            if (auth_token != null && auth_token.Length > auth_token_max_len) {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToWorld; }

        public static CW_SendChat_Cmd AllocateMessage() { return new CW_SendChat_Cmd(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// Key order is t, a, d. Token "abc" with user_id 7 produces {"t":"abc","a":7,"d":{...}}.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // t
            if (auth_token != null && auth_token.Length > 0) {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            // a
            if (user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Absent keys keep their previous values. A reused instance should get ResetMsg before
        /// decoding, or an old token or user id can survive into the new message.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // t
            if (jsonData.ContainsKey("t")) {
                var dataObj = jsonData["t"];
                if (dataObj.IsString) {
                    auth_token = (string)dataObj;
                }
            }
            // a
            if (jsonData.ContainsKey("a")) {
                var dataObj = jsonData["a"];
                // A user id too large for int is skipped by this check, leaving user_id as it was.
                if (dataObj.IsInt) {
                    user_id = (int)dataObj;
                }
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// The layout is the same as every class here, with "#2702-" at the front.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// Any exception, including one thrown by the payload decoder, ends here as a logged error
        /// and a false result.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Randomizes the header numbers, a 16-character token, the user id and the payload.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // t
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            // a
            this.user_id = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// Returns token and user to the values that the encoder omits, so a reset instance encodes
        /// as {"d":{...}}.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // t
            this.auth_token = "";
            // a
            this.user_id = 0;
            // d
            this.data.ResetMsg();
        }

        /// <summary>
        /// The short flag is false here, unlike CG_ReportIllegalPlayer_Cmd.
        /// </summary>
        public override bool GetShortFlag() { return false; }

        // t
        public string auth_token;

        // 限制auth_token的字符长度
        public static int auth_token_max_len = 16;

        // a
        public int user_id;

        // d
        public SendChatCmd data;

        /// <summary>
        /// 9986 is 0x2702.
        /// </summary>
        public const int MSG_ID = 9986;

        public const string CONST_MSG_HEADER = "#2702-";
    }

    // #2703-x-x={"d":{"chat_content":"KpS","world_id":-805063785,"chat_type":-1,"chat_time":"TBQGMf","sender_id":-1182166240,"receiver_id":-1339938163,"sender_name":"~d?^","receiver_name":")r","vip":148,"power":-833303258}}
    public class WC_NoticeChat_Msg : Message {
        /// <summary>
        /// Wraps a chat payload with no token or user, in the WorldToClient category.
        /// FC_NoticeChat_Msg carries the same payload type.
        /// </summary>
        public WC_NoticeChat_Msg() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new ChatMsg();
        }

        /// <summary>
        /// Only the payload has fields to check.
        /// </summary>
        public void VerifyFieldLength () {
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.WorldToClient; }

        public static WC_NoticeChat_Msg AllocateMessage() { return new WC_NoticeChat_Msg(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// The frame is always {"d":...}, and payload checks run before writing.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Only a non-object root returns false. A missing "d" leaves the previous chat content in
        /// place.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// The capacity of 2048 is only a starting size. A longer chat payload makes the builder
        /// grow.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// A "#2706-" frame carrying the same payload type is rejected here because the prefixes
        /// differ.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// The header numbers come from the same random source as the payload fields.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// The ChatMsg object is kept and cleared, not replaced.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // d
            this.data.ResetMsg();
        }

        public override bool GetShortFlag() { return false; }

        // d
        public ChatMsg data;

        /// <summary>
        /// 9987 is 0x2703.
        /// </summary>
        public const int MSG_ID = 9987;

        public const string CONST_MSG_HEADER = "#2703-";
    }

    // #2704-x-x={"d":274996120,"p":1171303476}
    public class WC_NoticeResponseCode_Msg : Message {
        /// <summary>
        /// Unlike the other classes, the payload is an enum and an int, not an object.
        /// EResponseCode.Invalid and 0 are the values that the encoder treats as unset.
        /// </summary>
        public WC_NoticeResponseCode_Msg() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = EResponseCode.Invalid;
            param = 0;
        }

        /// <summary>
        /// An enum and an int have no length to cap, so there is nothing to check.
        /// </summary>
        public void VerifyFieldLength () {
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.WorldToClient; }

        public static WC_NoticeResponseCode_Msg AllocateMessage() { return new WC_NoticeResponseCode_Msg(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// Both keys are optional. A default instance encodes as {}, and data left at Invalid with
        /// param 5 gives {"p":5}.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // d
            if (data != EResponseCode.Invalid) {
                writer.WritePropertyName("d");
                // The enum goes out as its underlying int.
                writer.Write((int)data);
            }
            // p
            if (param != 0) {
                writer.WritePropertyName("p");
                writer.Write(param);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Any int under "d" is cast to EResponseCode without checking that it names a defined
        /// member. Absent keys keep the current values.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                if (dataObj.IsInt) {
                    // The double cast is needed because LitJson converts the node to int, not
                    // directly to the enum.
                    data = (EResponseCode)(int)dataObj;
                }
            }
            // p
            if (jsonData.ContainsKey("p")) {
                var dataObj = jsonData["p"];
                if (dataObj.IsInt) {
                    param = (int)dataObj;
                }
            }
            return true;
        }

        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Randomizes only the header numbers and param. data keeps its present value, so a fresh
        /// instance stays Invalid and its frame has no "d".
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // p
            this.param = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Sets data back to Invalid and param back to 0, which the encoder omits, so a reset
        /// instance encodes as {}.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // d
            data = EResponseCode.Invalid;
            // p
            this.param = 0;
        }

        public override bool GetShortFlag() { return false; }

        // d
        public EResponseCode data;

        // p
        public int param;

        /// <summary>
        /// 9988 is 0x2704.
        /// </summary>
        public const int MSG_ID = 9988;

        public const string CONST_MSG_HEADER = "#2704-";
    }

    // #2705-x-x={"t":".aX|7N@L!+.","a":-12395029,"d":{"room_id":"","field_type":-1013441863,"search_time":28,"search_content":"","last_chat_id":-1}}
    public class CW_PullChatList_Cmd : Message {
        /// <summary>
        /// A chat list request with the usual token, user and payload fields, in the ClientToWorld
        /// category.
        /// </summary>
        public CW_PullChatList_Cmd() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = new PullChatListCmd();
        }

        /// <summary>
        /// Truncation happens here, before anything is written. A 17-character token loses its last
        /// character and logs one error.
        /// </summary>
        public void VerifyFieldLength () {
            if (auth_token != null && auth_token.Length > auth_token_max_len) {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToWorld; }

        public static CW_PullChatList_Cmd AllocateMessage() { return new CW_PullChatList_Cmd(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// t and a are omitted when empty or zero, and d is written every time.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // t
            if (auth_token != null && auth_token.Length > 0) {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            // a
            if (user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// As in the other decoders, a wrong-typed "t" such as a number is ignored rather than
        /// stringified.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // t
            if (jsonData.ContainsKey("t")) {
                var dataObj = jsonData["t"];
                if (dataObj.IsString) {
                    auth_token = (string)dataObj;
                }
            }
            // a
            if (jsonData.ContainsKey("a")) {
                var dataObj = jsonData["a"];
                if (dataObj.IsInt) {
                    user_id = (int)dataObj;
                }
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// A negative msg_sn still produces hex digits, because the "x" format writes the
        /// two's-complement bits.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// Parsing runs only after the "#2705-" prefix matches. Otherwise false is returned with no
        /// log.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// The token is 16 characters, at the limit, so round-tripping a random instance keeps the
        /// token whole.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // t
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            // a
            this.user_id = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// Clears the payload in place and returns the token and user to their omitted values.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // t
            this.auth_token = "";
            // a
            this.user_id = 0;
            // d
            this.data.ResetMsg();
        }

        public override bool GetShortFlag() { return false; }

        // t
        public string auth_token;

        // 限制auth_token的字符长度
        public static int auth_token_max_len = 16;

        // a
        public int user_id;

        // d
        public PullChatListCmd data;

        /// <summary>
        /// 9989 is 0x2705.
        /// </summary>
        public const int MSG_ID = 9989;

        public const string CONST_MSG_HEADER = "#2705-";
    }

    // #2706-x-x={"d":{"chat_content":"e","world_id":598164643,"chat_type":2,"chat_time":"+X-z1-","sender_id":-1409330863,"receiver_id":-1934776570,"sender_name":",<[","receiver_name":"tthZ2","vip":0,"power":1624628304}}
    public class FC_NoticeChat_Msg : Message {
        /// <summary>
        /// The same chat payload as WC_NoticeChat_Msg, but in the FightToClient category and with
        /// its own header and id.
        /// </summary>
        public FC_NoticeChat_Msg() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new ChatMsg();
        }

        /// <summary>
        /// Only the ChatMsg payload has lengths to check.
        /// </summary>
        public void VerifyFieldLength () {
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.FightToClient; }

        public static FC_NoticeChat_Msg AllocateMessage() { return new FC_NoticeChat_Msg(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// The output shape is the same as WC_NoticeChat_Msg, and only the frame header tells the
        /// two apart.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A missing "d" returns true with the payload unchanged.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// With msg_sn 16 and msg_sign 1, the frame starts "#2706-10-1=".
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// Prefix matching is what keeps this class from decoding "#2703-" frames, whose JSON has
        /// the same shape.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Random header numbers plus a random payload, with no token or user to fill.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// Keeps and clears the existing ChatMsg.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // d
            this.data.ResetMsg();
        }

        public override bool GetShortFlag() { return false; }

        // d
        public ChatMsg data;

        /// <summary>
        /// 9990 is 0x2706.
        /// </summary>
        public const int MSG_ID = 9990;

        public const string CONST_MSG_HEADER = "#2706-";
    }

    // #2707-x-x={"d":{"chat_content":"q2??","chat_type":1,"receiver_id":-1986199088}}
    public class CF_SendChat_Cmd : Message {
        /// <summary>
        /// The same SendChatCmd payload as CW_SendChat_Cmd, but without token or user, in the
        /// ClientToFight category.
        /// </summary>
        public CF_SendChat_Cmd() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new SendChatCmd();
        }

        /// <summary>
        /// There is no token here, so the payload does all the checking.
        /// </summary>
        public void VerifyFieldLength () {
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToFight; }

        public static CF_SendChat_Cmd AllocateMessage() { return new CF_SendChat_Cmd(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// The frame body is always {"d":...}.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns true for any JSON object, even {}.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// The frame starts "#2707-", then the hex msg_sn and msg_sign.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// An exception from LitJson or the payload decoder is logged, and the result is false.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Only the header numbers and the payload are randomized.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// The SendChatCmd object is kept and cleared.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // d
            this.data.ResetMsg();
        }

        public override bool GetShortFlag() { return false; }

        // d
        public SendChatCmd data;

        /// <summary>
        /// 9991 is 0x2707.
        /// </summary>
        public const int MSG_ID = 9991;

        public const string CONST_MSG_HEADER = "#2707-";
    }

    // #2900-x-x={"t":")=<_:jrN`>","a":1177108147,"d":{"user_id":"&~;Wo2iR:S","protect_person_num":-391}}
    public class CG_CreateTeam_Cmd : Message {
        /// <summary>
        /// A team-creation request with token, user and payload, in the ClientToGate category. Its
        /// answer type below uses the next id.
        /// </summary>
        public CG_CreateTeam_Cmd() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            auth_token = "";
            user_id = 0;
            data = new CreateTeamCmd();
        }

        /// <summary>
        /// The token is capped at this class's static limit of 16 and logged when cut. The payload
        /// then checks its own fields.
        /// </summary>
        public void VerifyFieldLength () {
            if (auth_token != null && auth_token.Length > auth_token_max_len) {
                MyLogger.LogError(ToString() + ".auth_token LengthOverFlow");
                auth_token = auth_token.Substring(0, auth_token_max_len);
            }
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToGate; }

        public static CG_CreateTeam_Cmd AllocateMessage() { return new CG_CreateTeam_Cmd(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// Key order is t, a, d, and unset t and a are dropped. The payload goes out on every call.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // t
            if (auth_token != null && auth_token.Length > 0) {
                writer.WritePropertyName("t");
                writer.Write(auth_token);
            }
            // a
            if (user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A fresh or reset instance decodes a frame without "t" and "a" to an empty token and user
        /// 0.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // t
            if (jsonData.ContainsKey("t")) {
                var dataObj = jsonData["t"];
                if (dataObj.IsString) {
                    auth_token = (string)dataObj;
                }
            }
            // a
            if (jsonData.ContainsKey("a")) {
                var dataObj = jsonData["a"];
                if (dataObj.IsInt) {
                    user_id = (int)dataObj;
                }
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// The frame starts "#2900-", then the hex msg_sn and msg_sign.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// A header mismatch returns false before any field changes. Parse errors are logged and
        /// also give false.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills the token with 16 random characters, matching the limit, plus a random user and
        /// payload.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // t
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            // a
            this.user_id = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// Restores the constructor values while reusing the payload object.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // t
            this.auth_token = "";
            // a
            this.user_id = 0;
            // d
            this.data.ResetMsg();
        }

        public override bool GetShortFlag() { return false; }

        // t
        public string auth_token;

        // 限制auth_token的字符长度
        public static int auth_token_max_len = 16;

        // a
        public int user_id;

        // d
        public CreateTeamCmd data;

        /// <summary>
        /// 10496 is 0x2900.
        /// </summary>
        public const int MSG_ID = 10496;

        public const string CONST_MSG_HEADER = "#2900-";
    }

    // #2901-x-x={"d":{"user_id":1555598706,"team_id":1628945837,"server_address":"V$","ip_port_token":"\"xV_Ss%<b\"gR'","cross_server_address":"BqA."}}
    public class GC_CreateTeam_Rst : Message {
        /// <summary>
        /// The gate's reply to CG_CreateTeam_Cmd, with no token or user, in the GateToClient
        /// category. Its id is one above the request's.
        /// </summary>
        public GC_CreateTeam_Rst() {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new CreateTeamRst();
        }

        /// <summary>
        /// All field checks belong to the CreateTeamRst payload.
        /// </summary>
        public void VerifyFieldLength () {
            data.VerifyFieldLength();
        }

        public override string GetMsgHeader() { return CONST_MSG_HEADER; }

        public override MessageCategory GetMsgCategory() { return MessageCategory.GateToClient; }

        public static GC_CreateTeam_Rst AllocateMessage() { return new GC_CreateTeam_Rst(); }

        public static void RecycleMessage(Message msg) { }

        /// <summary>
        /// The body is always {"d":...}, written after the payload's length checks.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer) {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // d
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Only a non-object root returns false. Payload keys the nested decoder doesn't find stay
        /// at their previous values, as far as this method is concerned.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData) {
            if (!jsonData.IsObject) {
                return false;
            }
            // d
            if (jsonData.ContainsKey("d")) {
                var dataObj = jsonData["d"];
                data.DecodeFromJson(dataObj);
            }
            return true;
        }

        /// <summary>
        /// With msg_sn 0 and msg_sign 0, the frame is "#2901-0-0={"d":...}" and a newline.
        /// </summary>
        public override string EncodeToString() {
            var w = new LitJson.JsonWriter();
            EncodeToJson(w);
            var buf = new System.Text.StringBuilder(CONST_MSG_HEADER, 2048);
            buf.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            buf.Append(w.ToString()).Append("\n");
            return buf.ToString();
        }

        /// <summary>
        /// The request's "#2900-" frames fail this prefix check, so a reply can't be mistaken for a
        /// request.
        /// </summary>
        public override bool DecodeFromString(string msg) {
            try {
                if (!msg.StartsWith(CONST_MSG_HEADER)) {
                    return false;
                }
                int offset = ParseMsgHeader(msg);
                this.msg_id = MSG_ID;
                var jsonData = LitJson.JsonMapper.ToObject(msg.Substring(offset));
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Randomizes the header numbers and the payload.
        /// </summary>
        public override void RandFillSelf() {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            // d
            this.data.RandFillSelf();
        }

        /// <summary>
        /// Zeroes the header numbers and clears the payload in place.
        /// </summary>
        public override void ResetMsg() {
            this.msg_sn = 0;
            this.msg_sign = 0;
            // d
            this.data.ResetMsg();
        }

        public override bool GetShortFlag() { return false; }

        // d
        public CreateTeamRst data;

        /// <summary>
        /// 10497 is 0x2901, one above CG_CreateTeam_Cmd's 10496.
        /// </summary>
        public const int MSG_ID = 10497;

        public const string CONST_MSG_HEADER = "#2901-";
    }
}
