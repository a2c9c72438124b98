/*
 * A client-to-gate request carrying an auth token and a user id, framed as the header "#2506-",
 * the hex msg_sn, "-", the hex msg_sign, "=", a JSON object with the short keys "t" and "a", and a
 * closing newline. EncodeToString trims the token to its limit and then writes only the fields
 * that differ from their defaults. DecodeFromString checks the header, takes the JSON from the
 * offset ParseMsgHeader returns, and copies back only keys that are present and of the right JSON
 * type.
 */
using System;
using LitJson;
using System.Text;

// 拉取好友列表
        
namespace NetIOLayer
{
public class CG_PullFriendList_Cmd : Message
{
    public const int MSG_ID = 9478;
    public const string CONST_MSG_HEADER = "#2506-";

    public string auth_token;// "TOKEN"

    public int user_id;// "account_id"






	public override string GetMsgHeader() { return CONST_MSG_HEADER;}
    public override MessageCategory GetMsgCategory() { return MessageCategory.ClientToGate;}

    /// <summary>
    /// RandFillSelf makes a token exactly this long; VerifyFieldLength cuts anything longer down to
    /// it.
    /// </summary>
    public static int auth_token_max_len = 16; // TOKEN

	public static CG_PullFriendList_Cmd AllocateMessage()
    {
        return new CG_PullFriendList_Cmd();
    }

    /// <summary>
    /// Does nothing. AllocateMessage always builds a new instance.
    /// </summary>
    public static void RecycleMessage(Message msg)
    {

    }

    //构造函数
    public CG_PullFriendList_Cmd()
    {
        msg_id = CG_PullFriendList_Cmd.MSG_ID;
        msg_sn = 0;
        msg_sign = 0;
        auth_token = "";
        user_id = 0;
    }

    //序列化对象
    public void EncodeToJson(JsonWriter writer)
    {
        // The trim changes the field itself, so a 20-character token is both sent and kept as its
        // first 16 characters, with an error logged.
        VerifyFieldLength();
        writer.WriteObjectStart();
        // An empty token and a user_id of 0 are left out, so a fresh message encodes its body as
        // an empty JSON object.
        if (auth_token != null && auth_token.Length > 0) //TOKEN
        {
            writer.WritePropertyName("t");
            writer.Write(auth_token);
        }
        if (user_id != 0) //账号ID
        {
            writer.WritePropertyName("a");
            writer.Write(user_id);
        }
        writer.WriteObjectEnd();
    }

    //反序列化对象.返回值:成功返回true 失败返回false
    public bool DecodeFromJson(JsonData jsonData)
    {
        // Only a non-object fails. Missing keys still return true and leave the current values as
        // they are.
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
            // A value that is not an int, such as the string "5", is skipped without a log, and
            // user_id keeps its old value.
            if (jd.IsInt)
            {
                user_id = (int)jd;
            }
        }
        return true;
    }

    //编码为字符串
    public override string EncodeToString()
    {
        JsonWriter writer = new JsonWriter();
        EncodeToJson(writer);
        // For msg_sn 31 and msg_sign 0 the frame starts "#2506-1f-0=", followed by the JSON and
        // "\n".
        StringBuilder output = new StringBuilder(CONST_MSG_HEADER, 2048);
        output.Append(this.msg_sn.ToString("x")).Append("-").Append(this.msg_sign.ToString("x")).Append("=");
        output.Append(writer.ToString()).Append("\n");
        return output.ToString();
    }


    //从字符串解码
    public override bool DecodeFromString(string msg)
    {
        try
        {
            // A wrong header returns false without logging. A null msg or malformed JSON throws
            // inside the try, is logged, and also gives false.
            if (!msg.StartsWith(CONST_MSG_HEADER))
            {
                return false;
            }

            int iHead = ParseMsgHeader(msg);
            // msg_id is set before the JSON is parsed, so it is set even when decoding then fails.
            this.msg_id = CG_PullFriendList_Cmd.MSG_ID;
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
        auth_token = ProtocolHelper.GenerateRandStr(16);
        user_id = ProtocolHelper.GetRandNumber();

    }

    //fixobj
    public override void ResetMsg()
    {
        this.msg_sn = 0;
        this.msg_sign = 0;
        auth_token = "";
        user_id = 0;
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
    }

}
	}
