/*
 * A gate-to-client message that wraps one FriendInfoPage, framed like the other short messages
 * with the header "#2507-", hex sn and sign, "=", JSON and a newline. Unlike optional scalar
 * fields, the page is always written under "d". Encoding, decoding, random filling, reset and
 * length checks are all handed to the FriendInfoPage.
 */
using System;
using LitJson;
using System.Text;

// 好友列表
        
namespace NetIOLayer
{
public class GC_NoticeFriendInfoPage_Msg : Message
{
    public const int MSG_ID = 9479;
    public const string CONST_MSG_HEADER = "#2507-";

    public FriendInfoPage data;// "data" // 好友列表





	public override string GetMsgHeader() { return CONST_MSG_HEADER;}
    public override MessageCategory GetMsgCategory() { return MessageCategory.GateToClient;}


	public static GC_NoticeFriendInfoPage_Msg AllocateMessage()
    {
        return new GC_NoticeFriendInfoPage_Msg();
    }

    public static void RecycleMessage(Message msg)
    {

    }

    //构造函数
    public GC_NoticeFriendInfoPage_Msg()
    {
        msg_id = GC_NoticeFriendInfoPage_Msg.MSG_ID;
        msg_sn = 0;
        msg_sign = 0;
        // The page is created here and every member below dereferences data without a null check.
        data = new FriendInfoPage();
    }

    //序列化对象
    public void EncodeToJson(JsonWriter writer)
    {
        VerifyFieldLength();
        writer.WriteObjectStart();
        { //好友列表
            writer.WritePropertyName("d");
            data.EncodeToJson(writer);
        }
        writer.WriteObjectEnd();
    }

    //反序列化对象.返回值:成功返回true 失败返回false
    public bool DecodeFromJson(JsonData jsonData)
    {
        if (!jsonData.IsObject)
        {
            return false;
        }
        // A body without "d" still decodes as true and leaves the existing page untouched.
        if (jsonData.ContainsKey("d")) //好友列表
        {
            JsonData jd = jsonData["d"];
            {
                data.DecodeFromJson(jd);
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

            // The JSON is taken from the offset ParseMsgHeader returns, after the sn and sign
            // part.
            int iHead = ParseMsgHeader(msg);
            this.msg_id = GC_NoticeFriendInfoPage_Msg.MSG_ID;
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
        data.RandFillSelf();

    }

    //fixobj
    public override void ResetMsg()
    {
        this.msg_sn = 0;
        this.msg_sign = 0;
        data.ResetMsg();
    }

    public override bool GetShortFlag() { return true; }

    /// <summary>
    /// Length limits live in FriendInfoPage; this message only forwards the check, which
    /// EncodeToJson runs first.
    /// </summary>
    public void VerifyFieldLength()
    {
        data.VerifyFieldLength();
    }

}
	}
