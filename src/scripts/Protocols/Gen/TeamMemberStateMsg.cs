/*
 * Reports a user's team member state as a JSON object, with the user id under "i" and the state's
 * integer value under "u". ETeamMemberState.Invalid serves as the unset value: the constructor and
 * ResetMsg set it, and EncodeToJson omits it. Decoding casts any integer back to the enum without
 * checking it against the declared members.
 */
namespace NetIOLayer {
using System;
using UnityEngine;
using LitJson;

public class TeamMemberStateMsg {
	
    public int user_id;
    public ETeamMemberState state;

    public TeamMemberStateMsg() {
        user_id = 0;
        state = ETeamMemberState.Invalid;
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        if (user_id != 0) {
            writer.WritePropertyName("i");
            writer.Write(user_id);
        }

        if (state != ETeamMemberState.Invalid) {
            writer.WritePropertyName("u");
            // The enum goes out as its underlying integer.
            writer.Write(((int)state));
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
                // The cast accepts any integer, so unknown values become undeclared enum values
                // rather than Invalid.
                this.state = ((ETeamMemberState)(int)data_1);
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
    }

    public void ResetMsg() {
        this.user_id = 0;
        this.state = ETeamMemberState.Invalid;
    }

    /// <summary>
    /// There are no strings or lists to bound, so there is nothing to check.
    /// </summary>
    public void VerifyFieldLength() {
    }
}

}
