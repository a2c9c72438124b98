/*
 * Describes one team member (identity, nick name, avatar, level, combat value, skin, up to three
 * skill ids and a team member state) and serialises it as a JSON object with one-letter keys.
 * Encoding first enforces the 64-character name limit and the three-skill limit on the object
 * itself. It then writes only the fields that differ from their defaults, Base64-encoding the nick
 * name and writing the state as its integer value. Decoding reverses each present key: it decodes
 * the name from Base64, appends skill ids to skill_list and casts the state integer back to
 * ETeamMemberState. ResetMsg restores the constructor defaults, including state Invalid, and is
 * needed before reusing an object for a decode.
 */
namespace NetIOLayer {
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class TeamMemberData {
	public const int nick_name_max_len = 64;
	public const int skill_list_max_len = 3;
	
    public int user_id;
    public string nick_name;
    public int avatar_id;
    public int player_level;
    public int combat_value;
    public int skin_id;
    public List<int> skill_list;
    /// <summary>
    /// Defaults to ETeamMemberState.Invalid, which acts as the "not set" value and is never written
    /// to JSON.
    /// </summary>
    public ETeamMemberState team_member_state;

    public TeamMemberData() {
        user_id = 0;
        nick_name = "";
        avatar_id = 0;
        player_level = 0;
        combat_value = 0;
        skin_id = 0;
        skill_list = new List<int>();
        team_member_state = ETeamMemberState.Invalid;
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        if (user_id != 0) {
            writer.WritePropertyName("u");
            writer.Write(user_id);
        }

        if (nick_name != null && nick_name.Length > 0) {
            writer.WritePropertyName("n");
            // Base64 is applied after the 64-character check, so the limit concerns the plain
            // name.
            writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
        }

        if (avatar_id != 0) {
            writer.WritePropertyName("a");
            writer.Write(avatar_id);
        }

        if (player_level != 0) {
            writer.WritePropertyName("l");
            writer.Write(player_level);
        }

        if (combat_value != 0) {
            writer.WritePropertyName("c");
            writer.Write(combat_value);
        }

        if (skin_id != 0) {
            writer.WritePropertyName("s");
            writer.Write(skin_id);
        }

        if (skill_list.Count > 0) {
            writer.WritePropertyName("e");
            writer.WriteArrayStart();
            foreach(int val_1 in skill_list) {
                writer.Write(val_1);
            }
            writer.WriteArrayEnd();
        }

        // Only a state other than Invalid is written, so a decoder that already holds a state
        // keeps it when the sender's state is Invalid.
        if (team_member_state != ETeamMemberState.Invalid) {
            writer.WritePropertyName("t");
            // The enum is sent as its underlying integer; the JSON carries no name.
            writer.Write(((int)team_member_state));
        }

        writer.WriteObjectEnd();
    }

    public bool DecodeFromJson(JsonData jsonData) {
        if (!jsonData.IsObject) {
            return false;
        }
        
        if (jsonData.ContainsKey("u")) {
            JsonData data_0 = jsonData["u"];
            if (data_0.IsInt) {
                this.user_id = ((int)data_0);
            }            
        }

        if (jsonData.ContainsKey("n")) {
            JsonData data_1 = jsonData["n"];
            if (data_1.IsString) {
                this.nick_name = ProtocolHelper.DecodeBase64ToString((string)data_1);
            }            
        }

        if (jsonData.ContainsKey("a")) {
            JsonData data_2 = jsonData["a"];
            if (data_2.IsInt) {
                this.avatar_id = ((int)data_2);
            }            
        }

        if (jsonData.ContainsKey("l")) {
            JsonData data_3 = jsonData["l"];
            if (data_3.IsInt) {
                this.player_level = ((int)data_3);
            }            
        }

        if (jsonData.ContainsKey("c")) {
            JsonData data_4 = jsonData["c"];
            if (data_4.IsInt) {
                this.combat_value = ((int)data_4);
            }            
        }

        if (jsonData.ContainsKey("s")) {
            JsonData data_5 = jsonData["s"];
            if (data_5.IsInt) {
                this.skin_id = ((int)data_5);
            }            
        }

        if (jsonData.ContainsKey("e")) {
            JsonData arrayData_6 = jsonData["e"];
            if (arrayData_6.IsArray) {
                for (int i = 0; i < arrayData_6.Count; ++i)
                {
                    // Skill ids are appended without a per-item IsInt check, so a non-integer item
                    // throws from the cast. More than three items are kept until the next encode
                    // trims them.
                    this.skill_list.Add((int)arrayData_6[i]);
                }
            }
        }

        if (jsonData.ContainsKey("t")) {
            JsonData data_7 = jsonData["t"];
            if (data_7.IsInt) {
                // Any integer is accepted and cast, because a C# enum cast does not check for a
                // declared member; unknown values pass through unchanged.
                this.team_member_state = ((ETeamMemberState)(int)data_7);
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
        this.nick_name = ProtocolHelper.GenerateRandStr(64);
        this.avatar_id = ProtocolHelper.GetRandNumber();
        this.player_level = ProtocolHelper.GetRandNumber();
        this.combat_value = ProtocolHelper.GetRandNumber();
        this.skin_id = ProtocolHelper.GetRandNumber();
        // Adds exactly skill_list_max_len (3) random ids after any existing ones.
        for(int i_8 = 0; i_8 < TeamMemberData.skill_list_max_len; ++i_8) {
            this.skill_list.Add(ProtocolHelper.GetRandNumber());
        }
    }

    public void ResetMsg() {
        this.user_id = 0;
        this.nick_name = "";
        this.avatar_id = 0;
        this.player_level = 0;
        this.combat_value = 0;
        this.skin_id = 0;
        this.skill_list.Clear();
        this.team_member_state = ETeamMemberState.Invalid;
    }

    public void VerifyFieldLength() {
        if (nick_name != null && nick_name.Length > nick_name_max_len) {
            MyLogger.LogError(this.ToString() + ".nick_name LengthOverFlow");
            nick_name = nick_name.Substring(0, nick_name_max_len);
        }
        if (skill_list.Count > skill_list_max_len) {
            MyLogger.LogError(this.ToString() + ".skill_list LengthOverFlow");
            int remove_start = skill_list_max_len;
            // With five skills, RemoveRange(3, 2) keeps the first three.
            skill_list.RemoveRange(remove_start, skill_list.Count - remove_start);
        }
    }
}

}
