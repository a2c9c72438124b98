/* This file is auto-generated, DONNOT modify it manually, but some id or types to comply with the server define. */
using System;
using LitJson;
namespace NetIOLayer{
public class MapArchiveData
{
	//残局战斗是否可用 0为不可用 1为可用
	public int enable_flag;
	//剩余关卡部分id
	public int level_part_id;
	//地图敌人公用系数
	public int hp_factor;
	//残局副本剩余时间
	public int copy_left_seconds;
/// <summary>
/// All four fields default to 0, which EncodeToJson drops, so a fresh instance encodes to {}.
/// </summary>
public MapArchiveData() {
        enable_flag = 0;
        level_part_id = 0;
        hp_factor = 0;
        copy_left_seconds = 0;
    }

    // msg -> json
    public void EncodeToJson(JsonWriter writer) {
        // There are no string fields here, so this call checks nothing, but it keeps the same
        // encode sequence as the other message classes.
        VerifyFieldLength();
        writer.WriteObjectStart();
        // Because zero is omitted, a disabled enable_flag never appears on the wire. A decoder
        // finds the key absent and keeps its own value, which is 0 on a new instance.
        if (enable_flag != 0)
        {
            writer.WritePropertyName("u");
            writer.Write(enable_flag);
        }
        if (level_part_id != 0)
        {
            writer.WritePropertyName("k");
            writer.Write(level_part_id);
        }
        if (hp_factor != 0)
        {
            writer.WritePropertyName("w");
            writer.Write(hp_factor);
        }
        if (copy_left_seconds != 0)
        {
            writer.WritePropertyName("c");
            writer.Write(copy_left_seconds);
        }
        writer.WriteObjectEnd();
    }

    //json -> msg
    public bool DecodeFromJson(JsonData jsonData) {
        // Returns false only for non-object JSON; each key is then read on its own and skipped if
        // it is absent or not an int.
        if (jsonData.IsObject == false) {
            return false;
        }

    if (jsonData.ContainsKey("u")){
            JsonData data_u = jsonData["u"];
            if (data_u.IsInt) {
                enable_flag =(int)data_u;
            }
        }

    if (jsonData.ContainsKey("k")){
            JsonData data_k = jsonData["k"];
            if (data_k.IsInt) {
                level_part_id =(int)data_k;
            }
        }

    if (jsonData.ContainsKey("w")){
            JsonData data_w = jsonData["w"];
            if (data_w.IsInt) {
                hp_factor =(int)data_w;
            }
        }

    // Example: {"c":30} sets copy_left_seconds to 30 and leaves the other three fields as they
    // were.
    if (jsonData.ContainsKey("c")){
            JsonData data_c = jsonData["c"];
            if (data_c.IsInt) {
                copy_left_seconds =(int)data_c;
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
            // Catches parse errors thrown by JsonMapper.ToObject and reports them as false after
            // logging.
            MyLogger.LogError(ex.ToString());
        }
        return false;
    }

    /*-------------------------------------------------------------*/
    // test code
    public void RandFillSelf()
    {
        enable_flag = ProtocolHelper.GetRandNumber();
        level_part_id = ProtocolHelper.GetRandNumber();
        hp_factor = ProtocolHelper.GetRandNumber();
        copy_left_seconds = ProtocolHelper.GetRandNumber();
    }

    public void ResetMsg()
    {
        // Restores the constructor defaults. Call it before DecodeFromJson when reusing an
        // instance so that stale values are cleared.
        enable_flag = 0;
        level_part_id = 0;
        hp_factor = 0;
        copy_left_seconds = 0;
    }

    public void VerifyFieldLength()
    {
    }

}
}
