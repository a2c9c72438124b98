/*
 * Carries a user id and a skin id, encoded as "i" and "u", and converts them to and from JSON.
 * Neither field has a length limit, so VerifyFieldLength does nothing. A value of 0 for either
 * field is left out of the output and therefore cannot overwrite an existing value on decode.
 */
namespace NetIOLayer {
using System;
using UnityEngine;
using LitJson;

public class TeamMemberSkinMsg {
	
    public int user_id;
    public int skin_id;

    public TeamMemberSkinMsg() {
        user_id = 0;
        skin_id = 0;
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        if (user_id != 0) {
            writer.WritePropertyName("i");
            writer.Write(user_id);
        }

        // "u" holds the skin id here, not a user id.
        if (skin_id != 0) {
            writer.WritePropertyName("u");
            writer.Write(skin_id);
        }

        writer.WriteObjectEnd();
    }

    public bool DecodeFromJson(JsonData jsonData) {
        if (!jsonData.IsObject) {
            return false;
        }
        
        if (jsonData.ContainsKey("i")) {
            JsonData data_0 = jsonData["i"];
            if (data_0.IsInt) {
                this.user_id = ((int)data_0);
            }            
        }

        if (jsonData.ContainsKey("u")) {
            JsonData data_1 = jsonData["u"];
            if (data_1.IsInt) {
                // A non-integer "u" value is silently skipped, and decoding still returns true.
                this.skin_id = ((int)data_1);
            }            
        }

        return true;
    }

    public string EncodeToString() {
        // 将本实体类对象编码为Json字符串，
        JsonWriter writer = new JsonWriter();
        EncodeToJson(writer);
        return writer.ToString();
    }

    public bool DecodeFromString(string msg) {
        try {
            // 将Json字符串解码并赋值到本实体类对象中，
            JsonData jsonData = JsonMapper.ToObject(msg);
            return DecodeFromJson(jsonData);
        }
        catch (Exception e) {
            MyLogger.LogError(e.ToString());
        }
        return false;
    }

    public void RandFillSelf() {
        this.user_id = ProtocolHelper.GetRandNumber();
        this.skin_id = ProtocolHelper.GetRandNumber();
    }

    public void ResetMsg() {
        this.user_id = 0;
        this.skin_id = 0;
    }

    /// <summary>
    /// Empty because neither field is a string or a list; EncodeToJson still calls it.
    /// </summary>
    public void VerifyFieldLength() {
    }
}

}
