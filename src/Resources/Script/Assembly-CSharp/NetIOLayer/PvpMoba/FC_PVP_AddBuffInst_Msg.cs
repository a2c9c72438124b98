/*
 * Broadcasts an added buff instance from the fight side to clients, sent as one text line whose
 * JSON holds the AddBuffInstMsg as a compressed string. On encode, the nested length checks run
 * first, then MsgCompress.CompressAddBuffInstMsg writes "d", and EncodeToString puts the "#200d-"
 * header, the hex sequence and the sign in front. On decode, the header is checked, the JSON is
 * parsed, and DecompressAddBuffInstMsg rebuilds data. ResetMsg and RandFillSelf work on the
 * sequence and sign here and delegate the rest to the nested object.
 */
using System;
using System.Text;
using LitJson;

namespace NetIOLayer
{
    //添加状态 barcast
    public class FC_PVP_AddBuffInst_Msg : Message
    {
        public const int MSG_ID = 8205;
        /// <summary>
        /// 8205 in hex is 0x200d, which gives this prefix.
        /// </summary>
        public const string CONST_MSG_HEADER = "#200d-";
        /// <summary>
        /// DecodeFromJson replaces this field with the decompressor's result instead of filling in
        /// the existing instance.
        /// </summary>
        public AddBuffInstMsg data;   //数据

        public override string GetMsgHeader()
        {
            return CONST_MSG_HEADER;
        }

        public override MessageCategory GetMsgCategory()
        {
            return MessageCategory.FightToClient;
        }

        public static FC_PVP_AddBuffInst_Msg AllocateMessage()
        {
            return new FC_PVP_AddBuffInst_Msg();
        }

        public static void RecycleMessage(Message msg)
        {
        }

        public FC_PVP_AddBuffInst_Msg()
        {
            msg_id = MSG_ID;
            msg_sn = 0;
            msg_sign = 0;
            data = new AddBuffInstMsg();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // The nested VerifyFieldLength runs before the writer receives any output.
            VerifyFieldLength();
            writer.WriteObjectStart();
            writer.WritePropertyName("d");
            // The buff data is written as one string value, not as a nested JSON object.
            writer.Write(MsgCompress.CompressAddBuffInstMsg(data));
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
                return false;

            if (jsonData.ContainsKey("d"))
            {
                JsonData element = jsonData["d"];
                // A non-string "d" is ignored. A missing "d" leaves data as it was. In both cases
                // the result is true.
                if (element.IsString)
                    data = MsgCompress.DecompressAddBuffInstMsg((string)element);
            }
            return true;
        }

        public override string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            EncodeToJson(writer);
            StringBuilder sb = new StringBuilder(CONST_MSG_HEADER, 2048);
            // Example: msg_sn 255 and msg_sign 0 give "#200d-ff-0=", then the JSON and a newline.
            sb.Append(msg_sn.ToString("x")).Append("-").Append(msg_sign.ToString("x")).Append("=");
            sb.Append(writer.ToString()).Append("\n");
            return sb.ToString();
        }

        public override bool DecodeFromString(string msg)
        {
            try
            {
                if (!msg.StartsWith(CONST_MSG_HEADER))
                    return false;

                int startIndex;
                startIndex = ParseMsgHeader(msg);
                msg_id = MSG_ID;
                JsonData jsonData = JsonMapper.ToObject(msg.Substring(startIndex));
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                // Malformed JSON, a null line or a failure inside decompression is logged, and the
                // method returns false.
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
            data.VerifyFieldLength();
        }
    }
}
