/*
 * Pairs a user id with that user's list of up to three skill ids and converts the pair to and from
 * JSON, using "i" for the id and "u" for the list. Encoding trims the list to three entries in
 * place before writing, and it omits a zero id or an empty list. Decoding appends each array
 * element to skill_list, so ResetMsg should run before an instance is reused.
 */
namespace NetIOLayer {
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class TeamMemberSkillMsg {
	/// <summary>
	/// The same three-skill limit as TeamMemberData.skill_list.
	/// </summary>
	public const int skill_list_max_len = 3;
	
    public int user_id;
    public List<int> skill_list;

    public TeamMemberSkillMsg() {
        user_id = 0;
        skill_list = new List<int>();
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        // Here "i" carries user_id, while "u" holds the skill array rather than an id.
        if (user_id != 0) {
            writer.WritePropertyName("i");
            writer.Write(user_id);
        }

        if (skill_list.Count > 0) {
            writer.WritePropertyName("u");
            writer.WriteArrayStart();
            foreach(int val_1 in skill_list) {
                writer.Write(val_1);
            }
            writer.WriteArrayEnd();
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
            JsonData arrayData_1 = jsonData["u"];
            if (arrayData_1.IsArray) {
                for (int i = 0; i < arrayData_1.Count; ++i)
                {
                    // Elements are cast without an IsInt check, so a non-integer entry throws, and
                    // the entries added before it are kept.
                    this.skill_list.Add((int)arrayData_1[i]);
                }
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
        for(int i_2 = 0; i_2 < TeamMemberSkillMsg.skill_list_max_len; ++i_2) {
            this.skill_list.Add(ProtocolHelper.GetRandNumber());
        }
    }

    public void ResetMsg() {
        this.user_id = 0;
        this.skill_list.Clear();
    }

    public void VerifyFieldLength() {
        if (skill_list.Count > skill_list_max_len) {
            MyLogger.LogError(this.ToString() + ".skill_list LengthOverFlow");
            int remove_start = skill_list_max_len;
            // With four skills, RemoveRange(3, 1) drops only the last one.
            skill_list.RemoveRange(remove_start, skill_list.Count - remove_start);
        }
    }
}

}
