/*
 * Each class here turns one gate message into a single text line and parses it back.
 * EncodeToString writes the fixed header, then msg_sn and msg_sign in lowercase hex, an equals
 * sign, a compact JSON body and a newline. DecodeFromString checks the header, lets the inherited
 * ParseMsgHeader find where the body starts, and hands the parsed JSON to DecodeFromJson. The body
 * uses one-letter keys: "t" for the auth token and "a" for the user id on client-to-gate commands,
 * and "d" for the payload, which is either a nested object with its own encode and decode methods
 * or a plain int or enum. Encoding always runs VerifyFieldLength first, and that call can shorten
 * auth_token in place. Decoding only overwrites fields whose keys are present with the expected
 * type, so an instance being reused should go through ResetMsg first.
 */
using System;
using NetIOLayer;

namespace NetIOLayer
{
    /// <summary>
    /// Gate-to-client message carrying a nested SetCtrlPetMsg payload; only the "d" key is written
    /// and read, with no token or user id.
    /// </summary>
    public class GC_SetCtrlPet_Msg : Message
    {
        /// <summary>
        /// 4139 is 0x102b, exactly the text after "#" in CONST_MSG_HEADER; every class in this file
        /// keeps that pairing, so a changed id needs a matching header.
        /// </summary>
        public const int MSG_ID = 4139;
        /// <summary>
        /// DecodeFromString rejects any line that does not start with this exact string, trailing
        /// dash included.
        /// </summary>
        public const string CONST_MSG_HEADER = "#102b-";
        /// <summary>
        /// Set in the constructor and never replaced afterwards; EncodeToJson calls into it
        /// unconditionally, so a null here would make encoding throw.
        /// </summary>
        public SetCtrlPetMsg data;


        /// <summary>
        /// Leaves the instance in the state ResetMsg produces, except that data is a fresh object
        /// rather than a cleared one.
        /// </summary>
        public GC_SetCtrlPet_Msg()
        {
            this.msg_id = GC_SetCtrlPet_Msg.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            data = new SetCtrlPetMsg();
        }


        /// <summary>
        /// Returns the same constant that EncodeToString puts at the front of each line and
        /// DecodeFromString checks for.
        /// </summary>
        public override String GetMsgHeader()
        {
            return GC_SetCtrlPet_Msg.CONST_MSG_HEADER;
        }


        /// <summary>
        /// Direction tag only; it does not affect how the text is encoded or parsed here.
        /// </summary>
        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }


        /// <summary>
        /// Always builds a new instance; nothing is pooled in this class.
        /// </summary>
        public static GC_SetCtrlPet_Msg AllocateMessage()
        {
            return new GC_SetCtrlPet_Msg();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// Because VerifyFieldLength runs first, encoding can modify this instance; the output is
        /// always an object with the single key "d" holding data's own JSON.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            this.data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Returns false only when the input is not a JSON object; a missing "d" still returns true
        /// with data untouched, and data's own decode result is not checked.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                data.DecodeFromJson(_tmp_jsonData);
            }
            return true;
        }


        /// <summary>
        /// For example, msg_sn 26 and msg_sign 255 give "#102b-1a-ff=" followed by {"d":...} and a
        /// newline; 2048 is only the builder's starting capacity, and longer bodies still fit.
        /// </summary>
        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(GC_SetCtrlPet_Msg.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        /// <summary>
        /// A null msg throws on StartsWith inside the try, so it ends in the catch: the exception
        /// is logged and the result is false.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                // The JSON text is taken from this index to the end of msg, so the value
                // ParseMsgHeader returns decides where the body begins; an index past the end
                // makes Substring throw and the method return false.
                int equal_index = ParseMsgHeader(msg);
                // Assigned after header parsing, so the instance carries this class's id whatever
                // ParseMsgHeader leaves in msg_id.
                this.msg_id = GC_SetCtrlPet_Msg.MSG_ID;

                // Malformed JSON makes ToObject throw; that exception is caught below as well.
                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                // Every failure during parsing is logged and swallowed, so callers learn of it
                // only through the false return.
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// Randomizes the two header numbers and delegates the payload to data's own RandFillSelf.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();

        }


        /// <summary>
        /// Clears data in place instead of replacing it, so any other reference to the same payload
        /// object sees the cleared values.
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            data.ResetMsg();
        }


        /// <summary>
        /// Returns a constant; every class in this file answers true.
        /// </summary>
        public override bool GetShortFlag()
        {
            return true;
        }


        /// <summary>
        /// This class has no string field of its own to limit, so it only forwards the check to the
        /// payload.
        /// </summary>
        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }
    }

    /// <summary>
    /// Client-to-gate command with an auth token and user id beside a nested SetPetNickCmd payload;
    /// the token and id are optional in the body, but "d" is always written.
    /// </summary>
    public class CG_SetPetNick_Cmd : Message
    {
        /// <summary>
        /// 4140 is 0x102c, matching the "#102c-" header.
        /// </summary>
        public const int MSG_ID = 4140;
        public const string CONST_MSG_HEADER = "#102c-";
        /// <summary>
        /// Static and not readonly, so one value is shared by every instance of this class, and
        /// changing it at run time affects all later encodes.
        /// </summary>
        public static int auth_token_max_len = 16;
        /// <summary>
        /// Starts empty; a null or empty token is left out of the JSON entirely rather than written
        /// as "".
        /// </summary>
        public String auth_token;
        /// <summary>
        /// Zero means absent. A 0 id is not written, and decoding a body without "a" leaves
        /// whatever value the field already held.
        /// </summary>
        public int user_id;
        public SetPetNickCmd data;


        /// <summary>
        /// Matches ResetMsg field for field, apart from data being newly created.
        /// </summary>
        public CG_SetPetNick_Cmd()
        {
            this.msg_id = CG_SetPetNick_Cmd.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            data = new SetPetNickCmd();
        }


        public override String GetMsgHeader()
        {
            return CG_SetPetNick_Cmd.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }


        public static CG_SetPetNick_Cmd AllocateMessage()
        {
            return new CG_SetPetNick_Cmd();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// For example, token "abc" with user_id 0 writes {"t":"abc","d":{...}}, with "a" dropped
        /// because the id is 0.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            // Runs before anything is written, so the token in the output is never longer than
            // auth_token_max_len.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (!String.IsNullOrEmpty(this.auth_token))
            {
                writer.WritePropertyName("t");
                writer.Write(this.auth_token);
            }
            if (this.user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            writer.WritePropertyName("d");
            this.data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Each key is handled on its own: a "t" that is not a string or an "a" that is not an int
        /// is skipped without failing, and the method still returns true.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["t"];
                if (_tmp_jsonData.IsString)
                {
                    // The explicit cast uses LitJson's string conversion, which the IsString check
                    // just above makes valid.
                    this.auth_token = (String)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["a"];
                // A number that LitJson does not hold as an int, such as a fraction, is ignored,
                // and user_id keeps its earlier value.
                if (_tmp_jsonData.IsInt)
                {
                    this.user_id = (int)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                // The nested decoder receives the raw "d" value whatever its JSON type; any type
                // check is left to SetPetNickCmd.
                data.DecodeFromJson(_tmp_jsonData);
            }
            return true;
        }


        /// <summary>
        /// Same line layout as the other classes, with "#102c-" in front.
        /// </summary>
        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(CG_SetPetNick_Cmd.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                // Runs only after the header check has passed, so ParseMsgHeader always sees a
                // line that starts with this class's header.
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = CG_SetPetNick_Cmd.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// The 16-character token equals auth_token_max_len, so VerifyFieldLength leaves it whole;
        /// if GetRandNumber returns 0 for user_id, that id is omitted when encoded.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            this.user_id = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();

        }


        /// <summary>
        /// Restores the constructor's values; the token becomes "" rather than null, which
        /// EncodeToJson treats the same way.
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            data.ResetMsg();
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        /// <summary>
        /// For example, a 20-character token is logged as LengthOverFlow and cut to its first 16
        /// characters; a token of 16 characters or fewer, or an empty one, is left as is.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (!String.IsNullOrEmpty(this.auth_token) && auth_token.Length > CG_SetPetNick_Cmd.auth_token_max_len)
            {
                // Logged before the cut, so the overflow is recorded even though encoding goes on
                // with the shortened token.
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                this.auth_token = this.auth_token.Substring(0, CG_SetPetNick_Cmd.auth_token_max_len);
            }
            // The payload check runs whether or not the token needed shortening.
            data.VerifyFieldLength();
        }
    }

    /// <summary>
    /// Gate-to-client message carrying the same SetPetNickCmd payload type as the client command,
    /// but without a token or user id.
    /// </summary>
    public class GC_SetPetNick_Msg : Message
    {
        /// <summary>
        /// 4141 is 0x102d, matching the "#102d-" header.
        /// </summary>
        public const int MSG_ID = 4141;
        public const string CONST_MSG_HEADER = "#102d-";
        public SetPetNickCmd data;


        public GC_SetPetNick_Msg()
        {
            this.msg_id = GC_SetPetNick_Msg.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            data = new SetPetNickCmd();
        }


        public override String GetMsgHeader()
        {
            return GC_SetPetNick_Msg.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }


        public static GC_SetPetNick_Msg AllocateMessage()
        {
            return new GC_SetPetNick_Msg();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// The output is always {"d":...}; no field of this class is optional.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            this.data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// As with the other payload messages, a missing "d" leaves data as it was, so decode into
        /// a fresh or reset instance.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                data.DecodeFromJson(_tmp_jsonData);
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(GC_SetPetNick_Msg.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        /// <summary>
        /// Accepts only lines starting "#102d-", so a "#102c-" line from the client command fails
        /// the first check even though both carry the same payload type.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = GC_SetPetNick_Msg.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// Only the header numbers and the nested payload are randomized; there is no token or id
        /// here.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();

        }


        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            data.ResetMsg();
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }
    }

    /// <summary>
    /// Client-to-gate command laid out like CG_SetPetNick_Cmd, but with a FeedPetExpItemCmd
    /// payload.
    /// </summary>
    public class CG_FeedPetExpItem_Cmd : Message
    {
        /// <summary>
        /// 4148 is 0x1034. Ids are not in declaration order in this file, so the header, not the
        /// position of the class, ties each class to its id.
        /// </summary>
        public const int MSG_ID = 4148;
        public const string CONST_MSG_HEADER = "#1034-";
        /// <summary>
        /// A per-class static limit, separate from the same-named field on the other command
        /// classes; changing one does not change the others.
        /// </summary>
        public static int auth_token_max_len = 16;
        public String auth_token;
        public int user_id;
        public FeedPetExpItemCmd data;


        public CG_FeedPetExpItem_Cmd()
        {
            this.msg_id = CG_FeedPetExpItem_Cmd.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            data = new FeedPetExpItemCmd();
        }


        public override String GetMsgHeader()
        {
            return CG_FeedPetExpItem_Cmd.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }


        public static CG_FeedPetExpItem_Cmd AllocateMessage()
        {
            return new CG_FeedPetExpItem_Cmd();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// Keys are written in the order t, a, d, but decoding looks them up by name and does not
        /// depend on that order.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (!String.IsNullOrEmpty(this.auth_token))
            {
                writer.WritePropertyName("t");
                writer.Write(this.auth_token);
            }
            if (this.user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            writer.WritePropertyName("d");
            this.data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Missing keys keep their current values; for example, a body of {"d":{...}} decoded into
        /// a used instance keeps that instance's old token and user id.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["t"];
                if (_tmp_jsonData.IsString)
                {
                    this.auth_token = (String)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["a"];
                if (_tmp_jsonData.IsInt)
                {
                    this.user_id = (int)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                data.DecodeFromJson(_tmp_jsonData);
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(CG_FeedPetExpItem_Cmd.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        public override bool DecodeFromString(string msg)
        {
            try
            {
                // The header check comes before any parsing, so a line for another message type is
                // refused without an exception or log entry.
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = CG_FeedPetExpItem_Cmd.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// Randomizes every field this class owns and then the nested FeedPetExpItemCmd.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            this.user_id = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();

        }


        /// <summary>
        /// Clears the nested payload in place after resetting this class's own fields.
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            data.ResetMsg();
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        /// <summary>
        /// Same 16-character rule as the other commands, applied to this class's token before the
        /// payload's own check.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (!String.IsNullOrEmpty(this.auth_token) && auth_token.Length > CG_FeedPetExpItem_Cmd.auth_token_max_len)
            {
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                this.auth_token = this.auth_token.Substring(0, CG_FeedPetExpItem_Cmd.auth_token_max_len);
            }
            data.VerifyFieldLength();
        }
    }

    /// <summary>
    /// Client-to-gate command whose payload is a plain int rather than a nested object, so every
    /// key in the body is optional.
    /// </summary>
    public class CG_DailySign_Cmd : Message
    {
        public const int MSG_ID = 4142;
        public const string CONST_MSG_HEADER = "#102e-";
        public static int auth_token_max_len = 16;
        public String auth_token; // optional
        public int user_id;// optional
        /// <summary>
        /// Zero doubles as no value: it is skipped on encode, so a 0 that was sent and a missing
        /// "d" look the same to the receiver.
        /// </summary>
        public int data;// optional


        public CG_DailySign_Cmd()
        {
            this.msg_id = CG_DailySign_Cmd.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            data = 0;
        }


        public override String GetMsgHeader()
        {
            return CG_DailySign_Cmd.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }


        public static CG_DailySign_Cmd AllocateMessage()
        {
            return new CG_DailySign_Cmd();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// With every field at its default the body is just {}; for example, token "", user_id 0
        /// and data 3 encode as {"d":3}.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (!String.IsNullOrEmpty(this.auth_token))
            {
                writer.WritePropertyName("t");
                writer.Write(this.auth_token);
            }
            if (this.user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(this.data);
            }
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Unlike the payload-object classes, "d" is type-checked here: only an int value is
        /// stored, and anything else leaves data unchanged.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["t"];
                if (_tmp_jsonData.IsString)
                {
                    this.auth_token = (String)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["a"];
                if (_tmp_jsonData.IsInt)
                {
                    this.user_id = (int)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                if (_tmp_jsonData.IsInt)
                {
                    this.data = (int)_tmp_jsonData;
                }
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(CG_DailySign_Cmd.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = CG_DailySign_Cmd.MSG_ID;

                // The body can be {} and still decode to true, leaving all three fields as they
                // were.
                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// There is no nested RandFillSelf here; data gets a random number directly, and a random 0
        /// would be dropped on encode.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            this.user_id = ProtocolHelper.GetRandNumber();
            this.data = ProtocolHelper.GetRandNumber();
        }


        /// <summary>
        /// Brings all three body fields back to the values that make EncodeToJson write an empty
        /// object.
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            this.data = 0;
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        /// <summary>
        /// Only the token has a length rule; the int payload needs no check, so nothing is
        /// forwarded.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (!String.IsNullOrEmpty(this.auth_token) && auth_token.Length > CG_DailySign_Cmd.auth_token_max_len)
            {
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                this.auth_token = this.auth_token.Substring(0, CG_DailySign_Cmd.auth_token_max_len);
            }
        }
    }

    /// <summary>
    /// Gate-to-client notice carrying a nested RoleInfo payload under "d".
    /// </summary>
    public class GC_NoticeRoleInfo_Msg : Message
    {
        /// <summary>
        /// 4144 is 0x1030, matching the "#1030-" header.
        /// </summary>
        public const int MSG_ID = 4144;
        public const string CONST_MSG_HEADER = "#1030-";
        public RoleInfo data;


        public GC_NoticeRoleInfo_Msg()
        {
            this.msg_id = GC_NoticeRoleInfo_Msg.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            data = new RoleInfo();
        }


        public override String GetMsgHeader()
        {
            return GC_NoticeRoleInfo_Msg.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }


        public static GC_NoticeRoleInfo_Msg AllocateMessage()
        {
            return new GC_NoticeRoleInfo_Msg();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// Calls VerifyFieldLength, which forwards to RoleInfo, before writing; any shortening
        /// RoleInfo does changes this instance's payload.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            this.data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Hands the raw "d" value to RoleInfo without checking its JSON type; a body without "d"
        /// returns true and changes nothing.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                data.DecodeFromJson(_tmp_jsonData);
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(GC_NoticeRoleInfo_Msg.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = GC_NoticeRoleInfo_Msg.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// Payload contents come from RoleInfo's own RandFillSelf.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();

        }


        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            data.ResetMsg();
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }
    }

    /// <summary>
    /// Gate-to-client notice whose payload is an EResponseCode value, sent as its underlying int.
    /// </summary>
    public class GC_NoticeResponseCode_Msg : Message
    {
        public const int MSG_ID = 4147;
        public const string CONST_MSG_HEADER = "#1033-";
        /// <summary>
        /// Invalid is the unset value: the constructor and ResetMsg use it, and encoding leaves "d"
        /// out while data holds it.
        /// </summary>
        public EResponseCode data; // optional


        public GC_NoticeResponseCode_Msg()
        {
            this.msg_id = GC_NoticeResponseCode_Msg.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            data = EResponseCode.Invalid;
        }


        public override String GetMsgHeader()
        {
            return GC_NoticeResponseCode_Msg.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }


        public static GC_NoticeResponseCode_Msg AllocateMessage()
        {
            return new GC_NoticeResponseCode_Msg();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// There is no string field here, so the VerifyFieldLength call does nothing and the
        /// instance is never modified by encoding.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // For example, a code whose int value is 5 writes {"d":5}, while Invalid writes {}.
            if (this.data != EResponseCode.Invalid)
            {
                writer.WritePropertyName("d");
                writer.Write((int)this.data);
            }
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                if (_tmp_jsonData.IsInt)
                {
                    // The cast accepts any int, including values with no named EResponseCode
                    // member, and stores them unchanged.
                    this.data = (EResponseCode)(int)_tmp_jsonData;
                }
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(GC_NoticeResponseCode_Msg.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = GC_NoticeResponseCode_Msg.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// data is not randomized and keeps whatever value it held before the call.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
        }


        /// <summary>
        /// Unlike RandFillSelf, this does reset data, back to Invalid.
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.data = EResponseCode.Invalid;
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        /// <summary>
        /// Empty: this message has no string field with a length limit, so the call at the start of
        /// EncodeToJson does nothing.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Gate-to-client notice carrying a nested RedPointGroup payload under "d".
    /// </summary>
    public class GC_NoticeRedPointGroup_Msg : Message
    {
        /// <summary>
        /// 4150 is 0x1036, matching the "#1036-" header.
        /// </summary>
        public const int MSG_ID = 4150;
        public const string CONST_MSG_HEADER = "#1036-";
        public RedPointGroup data;


        public GC_NoticeRedPointGroup_Msg()
        {
            this.msg_id = GC_NoticeRedPointGroup_Msg.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            data = new RedPointGroup();
        }


        public override String GetMsgHeader()
        {
            return GC_NoticeRedPointGroup_Msg.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.GateToClient;
        }


        public static GC_NoticeRedPointGroup_Msg AllocateMessage()
        {
            return new GC_NoticeRedPointGroup_Msg();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// Like the other payload messages, "d" is written even when the payload holds only default
        /// values.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            this.data.EncodeToJson(writer);
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Missing or non-object input is handled as in the other classes; the RedPointGroup
        /// decoder alone decides how to read "d".
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                data.DecodeFromJson(_tmp_jsonData);
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(GC_NoticeRedPointGroup_Msg.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                // Reached only for lines beginning "#1036-".
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = GC_NoticeRedPointGroup_Msg.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            data.RandFillSelf();

        }


        /// <summary>
        /// Clears the header numbers and the nested RedPointGroup, keeping the same payload object.
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            data.ResetMsg();
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        public void VerifyFieldLength()
        {
            data.VerifyFieldLength();
        }
    }

    /// <summary>
    /// Client-to-gate command with the same token, user id and int payload layout as
    /// CG_DailySign_Cmd.
    /// </summary>
    public class CG_ShopWatchADReward_Cmd : Message
    {
        /// <summary>
        /// 4151 is 0x1037, matching the "#1037-" header.
        /// </summary>
        public const int MSG_ID = 4151;
        public const string CONST_MSG_HEADER = "#1037-";
        public static int auth_token_max_len = 16;
        public String auth_token; // optional
        public int user_id;// optional
        public int data;// optional


        public CG_ShopWatchADReward_Cmd()
        {
            this.msg_id = CG_ShopWatchADReward_Cmd.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            data = 0;
        }


        public override String GetMsgHeader()
        {
            return CG_ShopWatchADReward_Cmd.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }


        public static CG_ShopWatchADReward_Cmd AllocateMessage()
        {
            return new CG_ShopWatchADReward_Cmd();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// For example, token "abcd", user_id 12 and data 0 encode as {"t":"abcd","a":12}, with "d"
        /// dropped because it is 0.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (!String.IsNullOrEmpty(this.auth_token))
            {
                writer.WritePropertyName("t");
                writer.Write(this.auth_token);
            }
            if (this.user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(this.data);
            }
            writer.WriteObjectEnd();
        }


        /// <summary>
        /// Keys of the wrong JSON type are skipped one by one; only a non-object input returns
        /// false.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["t"];
                if (_tmp_jsonData.IsString)
                {
                    this.auth_token = (String)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["a"];
                if (_tmp_jsonData.IsInt)
                {
                    this.user_id = (int)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                if (_tmp_jsonData.IsInt)
                {
                    this.data = (int)_tmp_jsonData;
                }
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(CG_ShopWatchADReward_Cmd.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = CG_ShopWatchADReward_Cmd.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        /// <summary>
        /// Every body field gets a random value, and the token length never triggers truncation.
        /// </summary>
        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            this.user_id = ProtocolHelper.GetRandNumber();
            this.data = ProtocolHelper.GetRandNumber();
        }


        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            this.data = 0;
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        /// <summary>
        /// Only the token is checked; the int payload has no limit.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (!String.IsNullOrEmpty(this.auth_token) && auth_token.Length > CG_ShopWatchADReward_Cmd.auth_token_max_len)
            {
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                this.auth_token = this.auth_token.Substring(0, CG_ShopWatchADReward_Cmd.auth_token_max_len);
            }
        }
    }

    /// <summary>
    /// Client-to-gate command with the same token, user id and int payload layout as
    /// CG_DailySign_Cmd.
    /// </summary>
    public class CG_PullPublicBitset_Cmd : Message
    {
        /// <summary>
        /// 4152 is 0x1038, matching the "#1038-" header.
        /// </summary>
        public const int MSG_ID = 4152;
        public const string CONST_MSG_HEADER = "#1038-";
        public static int auth_token_max_len = 16;
        public String auth_token; // optional
        public int user_id;// optional
        public int data;// optional


        public CG_PullPublicBitset_Cmd()
        {
            this.msg_id = CG_PullPublicBitset_Cmd.MSG_ID;
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            data = 0;
        }


        public override String GetMsgHeader()
        {
            return CG_PullPublicBitset_Cmd.CONST_MSG_HEADER;
        }


        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.ClientToGate;
        }


        public static CG_PullPublicBitset_Cmd AllocateMessage()
        {
            return new CG_PullPublicBitset_Cmd();
        }


        public static void RecycleMessage(Message msg)
        {
        }


        /// <summary>
        /// A 0 payload is omitted, so a request with data 0 and no token or id encodes as {}.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (!String.IsNullOrEmpty(this.auth_token))
            {
                writer.WritePropertyName("t");
                writer.Write(this.auth_token);
            }
            if (this.user_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.data != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(this.data);
            }
            writer.WriteObjectEnd();
        }


        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["t"];
                if (_tmp_jsonData.IsString)
                {
                    this.auth_token = (String)_tmp_jsonData;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["a"];
                if (_tmp_jsonData.IsInt)
                {
                    this.user_id = (int)_tmp_jsonData;
                }
            }
            // A "d" stored as a fraction or a string is ignored, and data keeps its prior value.
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData _tmp_jsonData = jsonData["d"];
                if (_tmp_jsonData.IsInt)
                {
                    this.data = (int)_tmp_jsonData;
                }
            }
            return true;
        }


        public override String EncodeToString()
        {
            LitJson.JsonWriter _tmpjsonWriter = new LitJson.JsonWriter();
            EncodeToJson(_tmpjsonWriter);
            System.Text.StringBuilder _tmpsb = new System.Text.StringBuilder(CG_PullPublicBitset_Cmd.CONST_MSG_HEADER, 2048);
            _tmpsb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            _tmpsb.Append(_tmpjsonWriter.ToString()).Append("\n");
            return _tmpsb.ToString();
        }


        /// <summary>
        /// The same parse flow as every class here: header check, ParseMsgHeader, JSON parse, then
        /// DecodeFromJson, with any exception logged and turned into false.
        /// </summary>
        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                {
                    return false;
                }
                int equal_index = ParseMsgHeader(msg);
                this.msg_id = CG_PullPublicBitset_Cmd.MSG_ID;

                LitJson.JsonData _tmpJsonData = LitJson.JsonMapper.ToObject(msg.Substring(equal_index));
                bool ret = this.DecodeFromJson(_tmpJsonData);
                return ret;

            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }


        public override void RandFillSelf()
        {
            this.msg_sn = ProtocolHelper.GetRandNumber();
            this.msg_sign = ProtocolHelper.GetRandNumber();
            this.auth_token = ProtocolHelper.GenerateRandStr(16);
            this.user_id = ProtocolHelper.GetRandNumber();
            this.data = ProtocolHelper.GetRandNumber();
        }


        /// <summary>
        /// Restores the defaults that make every body key optional again.
        /// </summary>
        public override void ResetMsg()
        {
            this.msg_sn = 0;
            this.msg_sign = 0;
            this.auth_token = "";
            this.user_id = 0;
            this.data = 0;
        }


        public override bool GetShortFlag()
        {
            return true;
        }


        /// <summary>
        /// Truncates an overlong token to auth_token_max_len characters and logs it; shorter or
        /// empty tokens pass unchanged.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (!String.IsNullOrEmpty(this.auth_token) && auth_token.Length > CG_PullPublicBitset_Cmd.auth_token_max_len)
            {
                MyLogger.LogError(this.ToString() + ".auth_token LengthOverFlow");
                this.auth_token = this.auth_token.Substring(0, CG_PullPublicBitset_Cmd.auth_token_max_len);
            }
        }
    }
}
