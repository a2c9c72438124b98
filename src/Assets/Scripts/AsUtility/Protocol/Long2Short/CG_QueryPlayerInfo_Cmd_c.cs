/*
 * Turns a query for player information into a line of text and back. EncodeToString writes the
 * header, the sequence number and sign in hex, then a JSON object built by EncodeToJson with the
 * short keys "t", "a" and "d". It leaves out empty strings and a zero id. DecodeFromString checks
 * the header, parses the JSON after the offset from ParseMsgHeader and fills the fields through
 * DecodeFromJson. VerifyFieldLength cuts over-long strings before every encode.
 */
using System;
using LitJson;
using System.Text;

// 查询玩家信息
        
namespace NetIOLayer
{
public class CG_QueryPlayerInfo_Cmd : Message
{
    public const int MSG_ID = 9472;
    public const string CONST_MSG_HEADER = "#2500-";

    public string auth_token;// "TOKEN"

    public int user_id;// "account_id"

    public string data;// "data"





	public override string GetMsgHeader() { return CONST_MSG_HEADER;}
    public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToGate;}

    /// <summary>
    /// Both limits are kept by truncation in VerifyFieldLength, not by refusing the message.
    /// </summary>
    public static int auth_token_max_len = 16; // TOKEN
    public static int data_max_len = 64;

	public static CG_QueryPlayerInfo_Cmd AllocateMessage()
    {
        return new CG_QueryPlayerInfo_Cmd();
    }

    public static void RecycleMessage(Message msg)
    {

    }

    //构造函数
    public CG_QueryPlayerInfo_Cmd()
    {
        msg_id = CG_QueryPlayerInfo_Cmd.MSG_ID;
        msg_sn = 0;
        msg_sign = 0;
        auth_token = "";
        user_id = 0;
        data = "";
    }

    //序列化对象
    public void EncodeToJson(JsonWriter writer)
    {
        // This runs first so the JSON never carries an over-long value; a 20-character token is
        // sent as its first 16 characters.
        VerifyFieldLength();
        writer.WriteObjectStart();
        if (auth_token != null && auth_token.Length > 0) //TOKEN
        {
            writer.WritePropertyName("t");
            writer.Write(auth_token);
        }
        // A zero id is not written, and decoding leaves user_id at 0 when "a" is absent, so zero
        // still round-trips.
        if (user_id != 0) //账号ID
        {
            writer.WritePropertyName("a");
            writer.Write(user_id);
        }
        if (data != null && data.Length > 0) //data (64位)
        {
            writer.WritePropertyName("d");
            // data goes out as Base64 and DecodeFromJson reverses this, so the limit of 64 applies
            // to the text before encoding.
            writer.Write(ProtocolHelper.EncodeStringToBase64(data));
        }
        writer.WriteObjectEnd();
    }

    //反序列化对象.返回值:成功返回true 失败返回false
    public bool DecodeFromJson(JsonData jsonData)
    {
        // Missing keys or values of the wrong JSON type are skipped and keep their earlier field
        // values; only a non-object fails.
        if (!jsonData.IsObject)
        {
            return false;
        }
        if (jsonData.ContainsKey("t")) //TOKEN
        {
            JsonData jd = jsonData["t"];
            if (jd.IsString)
            {
                auth_token = (string)jd;
            }
        }
        if (jsonData.ContainsKey("a")) //账号ID
        {
            JsonData jd = jsonData["a"];
            if (jd.IsInt)
            {
                user_id = (int)jd;
            }
        }
        if (jsonData.ContainsKey("d")) //data (64位)
        {
            JsonData jd = jsonData["d"];
            if (jd.IsString)
            {
                data = ProtocolHelper.DecodeBase64ToString((string)jd);
            }
        }
        return true;
    }

    //编码为字符串
    public override string EncodeToString()
    {
        JsonWriter writer = new JsonWriter();
        EncodeToJson(writer);
        StringBuilder output = new StringBuilder(CONST_MSG_HEADER, 2048);
        // With msg_sn 255 and msg_sign 16 the line starts "#2500-ff-10=" and the JSON follows,
        // ending with a newline.
        output.Append(this.msg_sn.ToString("x")).Append("-").Append(this.msg_sign.ToString("x")).Append("=");
        output.Append(writer.ToString()).Append("\n");
        return output.ToString();
    }


    //从字符串解码
    public override bool DecodeFromString(string msg)
    {
        try
        {
            if (!msg.StartsWith(CONST_MSG_HEADER))
            {
                return false;
            }

            int iHead = ParseMsgHeader(msg);
            // msg_id is set here whatever the parsed header held.
            this.msg_id = CG_QueryPlayerInfo_Cmd.MSG_ID;
            JsonData jsonData = JsonMapper.ToObject(msg.Substring(iHead));
            return this.DecodeFromJson(jsonData);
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
        // Random lengths equal the limits, so filled messages encode without truncation.
        auth_token = ProtocolHelper.GenerateRandStr(16);
        user_id = ProtocolHelper.GetRandNumber();
        data = ProtocolHelper.GenerateRandStr(64);

    }

    //fixobj
    public override void ResetMsg()
    {
        this.msg_sn = 0;
        this.msg_sign = 0;
        auth_token = "";
        user_id = 0;
        data = "";
    }

    public override bool GetShortFlag() { return true; }

    public void VerifyFieldLength()
    {
        if (auth_token != null && auth_token.Length > auth_token_max_len)
        {
            MyLogger.LogError(this.ToString()
                + ".auth_token LengthOverFlow");
            auth_token = auth_token.Substring(0, auth_token_max_len);
        }
        if (data != null && data.Length > data_max_len)
        {
            MyLogger.LogError(this.ToString()
                + ".data LengthOverFlow");
            data = data.Substring(0, data_max_len);
        }
    }

}
	}
