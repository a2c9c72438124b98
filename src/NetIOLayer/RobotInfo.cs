/* This file is auto-generated, DONNOT modify it manually, but some id or types to comply with the server define. */
using System;
using LitJson;
namespace NetIOLayer{
public class RobotInfo
{
	//机器人ID
	public int robot_id;
	//阵营标识
	public int camp_flag;
	//机器人昵称
	public string nick_name;
/// <summary>
/// Defaults equal those in ResetMsg and are the values EncodeToJson leaves out.
/// </summary>
public RobotInfo() {
        robot_id = 0;
        camp_flag = 0;
        nick_name = "";
    }

    // msg -> json
    public void EncodeToJson(JsonWriter writer) {
        // Cuts an over-long nick_name in place before anything is written.
        VerifyFieldLength();
        writer.WriteObjectStart();
        if (robot_id != 0)
        {
            writer.WritePropertyName("a");
            writer.Write(robot_id);
        }
        if (camp_flag != 0)
        {
            // camp_flag is written under key n and nick_name under c, and the decoder reads the
            // same keys, so the two must change together.
            writer.WritePropertyName("n");
            writer.Write(camp_flag);
        }
        if (nick_name != null && nick_name.Length != 0)
        {
            writer.WritePropertyName("c");
            // Only nick_name passes through ProtocolHelper.EncodeStringToBase64; the decoder
            // reverses it with DecodeBase64ToString.
            writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
        }
        writer.WriteObjectEnd();
    }

    //json -> msg
    public bool DecodeFromJson(JsonData jsonData) {
        // Non-object input is the only false result; an absent or wrongly typed key leaves its
        // field unchanged.
        if (jsonData.IsObject == false) {
            return false;
        }

    if (jsonData.ContainsKey("a")){
            JsonData data_a = jsonData["a"];
            if (data_a.IsInt) {
                robot_id =(int)data_a;
            }
        }

    if (jsonData.ContainsKey("n")){
            JsonData data_n = jsonData["n"];
            // A camp_flag of 0 is never sent, so its absence here keeps the current value rather
            // than setting 0.
            if (data_n.IsInt) {
                camp_flag =(int)data_n;
            }
        }

    if (jsonData.ContainsKey("c")){
            JsonData data_c = jsonData["c"];
            if (data_c.IsString) {
                nick_name =ProtocolHelper.DecodeBase64ToString((string)data_c);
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
            // Parse failures are logged and reported as false instead of being thrown.
            MyLogger.LogError(ex.ToString());
        }
        return false;
    }

    /*-------------------------------------------------------------*/


    public static int nick_name_max_len = 64;//机器人昵称 默认max长度

    // test code
    public void RandFillSelf()
    {
        robot_id = ProtocolHelper.GetRandNumber();
        camp_flag = ProtocolHelper.GetRandNumber();
        nick_name = ProtocolHelper.GenerateRandStr(nick_name_max_len);
    }

    public void ResetMsg()
    {
        // Needed before decoding into a reused instance, since decoding only overwrites keys that
        // are present.
        robot_id = 0;
        camp_flag = 0;
        nick_name = "";
    }

    public void VerifyFieldLength()
    {
        // Example: with the limit at 64, a 100-character name is logged and reduced to its first
        // 64 characters.
        if (nick_name != null && nick_name.Length > nick_name_max_len)
        {
            MyLogger.LogError(ToString() + ".nick_name LengthOverFlow");
            nick_name = nick_name.Substring(0, nick_name_max_len);
        }
    }

}
}
