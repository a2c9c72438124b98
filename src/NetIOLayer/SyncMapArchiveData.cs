/* This file is auto-generated, DONNOT modify it manually, but some id or types to comply with the server define. */
using System;
using LitJson;
namespace NetIOLayer{
public class SyncMapArchiveData
{
	//用户id
	public int user_id;
	//战斗id
	public int fight_id;
	//关卡id
	public int copy_map_id;
	//buff层数列表
	public string buff_layer_list;
	//获取所有已捡起物品
	public string copy_item_list;
/// <summary>
/// Every field defaults to 0 or the empty string, matching ResetMsg and the values EncodeToJson
/// omits.
/// </summary>
public SyncMapArchiveData() {
        user_id = 0;
        fight_id = 0;
        copy_map_id = 0;
        buff_layer_list = "";
        copy_item_list = "";
    }

    // msg -> json
    public void EncodeToJson(JsonWriter writer) {
        // Truncates both list strings in place before writing, so the written lists hold at most
        // 640 and 256 characters.
        VerifyFieldLength();
        writer.WriteObjectStart();
        // Zero ids are skipped, so on a new instance a user_id of 0 and a missing user_id decode
        // the same.
        if (user_id != 0)
        {
            writer.WritePropertyName("a");
            writer.Write(user_id);
        }
        if (fight_id != 0)
        {
            writer.WritePropertyName("y");
            writer.Write(fight_id);
        }
        if (copy_map_id != 0)
        {
            writer.WritePropertyName("c");
            writer.Write(copy_map_id);
        }
        // Unlike the nickname fields in the other classes, the two list strings are written as
        // plain JSON strings without ProtocolHelper encoding.
        if (buff_layer_list != null && buff_layer_list.Length != 0)
        {
            writer.WritePropertyName("s");
            writer.Write(buff_layer_list);
        }
        if (copy_item_list != null && copy_item_list.Length != 0)
        {
            writer.WritePropertyName("i");
            writer.Write(copy_item_list);
        }
        writer.WriteObjectEnd();
    }

    //json -> msg
    public bool DecodeFromJson(JsonData jsonData) {
        // Any JSON object returns true, even one with no known keys; only other JSON types return
        // false.
        if (jsonData.IsObject == false) {
            return false;
        }

    if (jsonData.ContainsKey("a")){
            JsonData data_a = jsonData["a"];
            if (data_a.IsInt) {
                user_id =(int)data_a;
            }
        }

    if (jsonData.ContainsKey("y")){
            JsonData data_y = jsonData["y"];
            if (data_y.IsInt) {
                fight_id =(int)data_y;
            }
        }

    if (jsonData.ContainsKey("c")){
            JsonData data_c = jsonData["c"];
            if (data_c.IsInt) {
                copy_map_id =(int)data_c;
            }
        }

    // List strings are copied as received. No length limit is applied on decode, only when
    // encoding.
    if (jsonData.ContainsKey("s")){
            JsonData data_s = jsonData["s"];
            if (data_s.IsString) {
                buff_layer_list =(string)data_s;
            }
        }

    if (jsonData.ContainsKey("i")){
            JsonData data_i = jsonData["i"];
            if (data_i.IsString) {
                copy_item_list =(string)data_i;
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
            // Exceptions from parsing, such as those from malformed text, are logged and reported
            // as false.
            MyLogger.LogError(ex.ToString());
        }
        return false;
    }

    /// <summary>
    /// These static limits are shared by all instances and read by both VerifyFieldLength and
    /// RandFillSelf.
    /// </summary>
    public static int buff_layer_list_max_len = 640;//buff层数列表 默认max长度
    public static int copy_item_list_max_len = 256;//获取所有已捡起物品 默认max长度

    /*-------------------------------------------------------------*/


    // test code
    public void RandFillSelf()
    {
        user_id = ProtocolHelper.GetRandNumber();
        fight_id = ProtocolHelper.GetRandNumber();
        copy_map_id = ProtocolHelper.GetRandNumber();
        buff_layer_list = ProtocolHelper.GenerateRandStr(buff_layer_list_max_len);
        copy_item_list = ProtocolHelper.GenerateRandStr(copy_item_list_max_len);
    }

    public void ResetMsg()
    {
        // Call this before decoding into a reused instance, because DecodeFromJson does not clear
        // fields whose keys are missing.
        user_id = 0;
        fight_id = 0;
        copy_map_id = 0;
        buff_layer_list = "";
        copy_item_list = "";
    }

    public void VerifyFieldLength()
    {
        // Example: a 700-character buff_layer_list is logged and replaced by its first 640
        // characters. copy_item_list is checked separately against 256.
        if (buff_layer_list != null && buff_layer_list.Length > buff_layer_list_max_len)
        {
            // ToString here is the default object one, so the log line begins with the type name.
            MyLogger.LogError(ToString() + ".buff_layer_list LengthOverFlow");
            buff_layer_list = buff_layer_list.Substring(0, buff_layer_list_max_len);
        }
        if (copy_item_list != null && copy_item_list.Length > copy_item_list_max_len)
        {
            MyLogger.LogError(ToString() + ".copy_item_list LengthOverFlow");
            copy_item_list = copy_item_list.Substring(0, copy_item_list_max_len);
        }
    }

}
}
