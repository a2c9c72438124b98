/* This file is auto-generated, DONNOT modify it manually, but some id or types to comply with the server define. */
using System;
using LitJson;
namespace NetIOLayer{
public class FightTeamMember
{
	//队员ID
	public int user_id;
	//队员昵称
	public string nick_name;
	//队员头像和头像框
	public int avatar_id;
/// <summary>
/// Defaults match ResetMsg and are exactly the values EncodeToJson leaves out, so a fresh instance
/// encodes to {}.
/// </summary>
public FightTeamMember() {
        user_id = 0;
        nick_name = "";
        avatar_id = 0;
    }

    // msg -> json
    public void EncodeToJson(JsonWriter writer) {
        // Cuts an over-long nick_name in this object before writing, so encoding can change the
        // instance.
        VerifyFieldLength();
        writer.WriteObjectStart();
        if (user_id != 0)
        {
            writer.WritePropertyName("a");
            writer.Write(user_id);
        }
        if (nick_name != null && nick_name.Length != 0)
        {
            writer.WritePropertyName("n");
            // The length limit applies to the raw name, not to the string
            // ProtocolHelper.EncodeStringToBase64 returns.
            writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
        }
        if (avatar_id != 0)
        {
            writer.WritePropertyName("t");
            writer.Write(avatar_id);
        }
        writer.WriteObjectEnd();
    }

    //json -> msg
    public bool DecodeFromJson(JsonData jsonData) {
        // Only non-object input gives false; missing keys or wrongly typed values are skipped and
        // the call still returns true.
        if (jsonData.IsObject == false) {
            return false;
        }

    // A field is set only when its key is present. Reusing an instance without ResetMsg therefore
    // keeps old values for keys that were omitted as zero or empty.
    if (jsonData.ContainsKey("a")){
            JsonData data_a = jsonData["a"];
            if (data_a.IsInt) {
                user_id =(int)data_a;
            }
        }

    if (jsonData.ContainsKey("n")){
            JsonData data_n = jsonData["n"];
            if (data_n.IsString) {
                nick_name =ProtocolHelper.DecodeBase64ToString((string)data_n);
            }
        }

    if (jsonData.ContainsKey("t")){
            JsonData data_t = jsonData["t"];
            if (data_t.IsInt) {
                avatar_id =(int)data_t;
            }
        }
        return true;
    }

    public string EncodeToString() {
        JsonWriter writer = new JsonWriter();
        EncodeToJson(writer);
        return writer.ToString();
    }

    // json -> msg
    public bool DecodeFromString(string msg) {
        try {
            JsonData jd = JsonMapper.ToObject(msg);
            return DecodeFromJson(jd);
        }
        catch (Exception ex) {
            // Malformed text makes JsonMapper.ToObject throw; the exception is logged and turned
            // into false.
            MyLogger.LogError(ex.ToString());
        }
        return false;
    }

    /*-------------------------------------------------------------*/


    public static int nick_name_max_len = 64;//队员昵称 默认max长度

    // test code
    public void RandFillSelf()
    {
        user_id = ProtocolHelper.GetRandNumber();
        nick_name = ProtocolHelper.GenerateRandStr(nick_name_max_len);
        avatar_id = ProtocolHelper.GetRandNumber();
    }

    public void ResetMsg()
    {
        user_id = 0;
        nick_name = "";
        avatar_id = 0;
    }

    public void VerifyFieldLength()
    {
        // Example: a 70-character nick_name is logged and cut to its first 64 characters, counted
        // in UTF-16 code units.
        if (nick_name != null && nick_name.Length > nick_name_max_len)
        {
            // ToString is object's own here, so the log line starts with the type name.
            MyLogger.LogError(ToString() + ".nick_name LengthOverFlow");
            nick_name = nick_name.Substring(0, nick_name_max_len);
        }
    }

}
}
