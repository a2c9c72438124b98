/* This file is auto-generated, DONNOT modify it manually, but some id or types to comply with the server define. */
using System;
using LitJson;
namespace NetIOLayer{
public class SkillInfo
{
	//技能序号
	public int skill_index;
	//技能等级
	public int skill_level;
/// <summary>
/// Both fields default to 0, so a fresh instance encodes to {}.
/// </summary>
public SkillInfo() {
        skill_index = 0;
        skill_level = 0;
    }

    // msg -> json
    public void EncodeToJson(JsonWriter writer) {
        // SkillInfo has no strings, so this length check does nothing.
        VerifyFieldLength();
        writer.WriteObjectStart();
        if (skill_index != 0)
        {
            // skill_index uses key t and skill_level uses key a; DecodeFromJson reads the same
            // pair.
            writer.WritePropertyName("t");
            writer.Write(skill_index);
        }
        if (skill_level != 0)
        {
            writer.WritePropertyName("a");
            writer.Write(skill_level);
        }
        writer.WriteObjectEnd();
    }

    //json -> msg
    public bool DecodeFromJson(JsonData jsonData) {
        // Returns false only when the input is not a JSON object; absent or non-int keys are
        // skipped.
        if (jsonData.IsObject == false) {
            return false;
        }

    if (jsonData.ContainsKey("t")){
            JsonData data_t = jsonData["t"];
            if (data_t.IsInt) {
                skill_index =(int)data_t;
            }
        }

    // Example: {"t":2} sets skill_index to 2 and leaves skill_level unchanged, so reset the
    // instance first when reusing it.
    if (jsonData.ContainsKey("a")){
            JsonData data_a = jsonData["a"];
            if (data_a.IsInt) {
                skill_level =(int)data_a;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds a fresh JsonWriter and returns its text, with the same truncation and zero omission
    /// as EncodeToJson.
    /// </summary>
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
            // Malformed JSON from JsonMapper.ToObject is logged and yields false.
            MyLogger.LogError(ex.ToString());
        }
        return false;
    }

    /*-------------------------------------------------------------*/
    // test code
    public void RandFillSelf()
    {
        skill_index = ProtocolHelper.GetRandNumber();
        skill_level = ProtocolHelper.GetRandNumber();
    }

    public void ResetMsg()
    {
        skill_index = 0;
        skill_level = 0;
    }

    public void VerifyFieldLength()
    {
    }

}
}
