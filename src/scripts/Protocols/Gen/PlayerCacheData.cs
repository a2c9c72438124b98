/*
 * Carries a player's cached profile (id, nick name, avatar, level, refresh time and highest combat
 * value) and maps it to a JSON object with one-letter keys. Only nick_name is transformed on the
 * wire: EncodeToJson writes it through ProtocolHelper.EncodeStringToBase64, DecodeFromJson
 * reverses it with DecodeBase64ToString, and the integers go out as they are. Zero and empty
 * values are skipped on encode, and absent keys leave fields untouched on decode. To get an exact
 * copy, decode into a fresh object or one that ResetMsg has cleared.
 */
namespace NetIOLayer {
using System;
using UnityEngine;
using LitJson;

public class PlayerCacheData {
	/// <summary>
	/// Limit in characters on the plain nick_name. It is checked before Base64 encoding, so the
	/// encoded text can be longer.
	/// </summary>
	public const int nick_name_max_len = 64;
	
    public int user_id;
    public string nick_name;
    public int avatar_id;
    public int player_level;
    public int online_refresh_time;
    public int max_combat_value;

    public PlayerCacheData() {
        user_id = 0;
        nick_name = "";
        avatar_id = 0;
        player_level = 0;
        online_refresh_time = 0;
        max_combat_value = 0;
    }

    public void EncodeToJson(JsonWriter writer) {
		// Runs first, so an overlong nick_name is shortened on this object itself and not just in
		// the output.
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        if (user_id != 0) {
            writer.WritePropertyName("u");
            writer.Write(user_id);
        }

        // A null nick name and an empty one are both omitted; the decoder then keeps its own
        // current value.
        if (nick_name != null && nick_name.Length > 0) {
            writer.WritePropertyName("n");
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

        if (online_refresh_time != 0) {
            writer.WritePropertyName("o");
            writer.Write(online_refresh_time);
        }

        if (max_combat_value != 0) {
            writer.WritePropertyName("c");
            writer.Write(max_combat_value);
        }

        writer.WriteObjectEnd();
    }

    public bool DecodeFromJson(JsonData jsonData) {
        if (!jsonData.IsObject) {
            return false;
        }
        
        if (jsonData.ContainsKey("u")) {
            JsonData data_0 = jsonData["u"];
            // A non-integer value under "u" is silently ignored and the field keeps its previous
            // value; decoding still returns true.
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

        if (jsonData.ContainsKey("o")) {
            JsonData data_4 = jsonData["o"];
            if (data_4.IsInt) {
                this.online_refresh_time = ((int)data_4);
            }            
        }

        if (jsonData.ContainsKey("c")) {
            JsonData data_5 = jsonData["c"];
            if (data_5.IsInt) {
                this.max_combat_value = ((int)data_5);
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
            // DecodeFromJson returns false only when the parsed root is not an object; parse
            // errors and failed casts end in the catch below.
            return DecodeFromJson(jsonData);
        }
        catch (Exception e) {
            MyLogger.LogError(e.ToString());
        }
        return false;
    }

    public void RandFillSelf() {
        this.user_id = ProtocolHelper.GetRandNumber();
        // Asks for 64 characters, the same figure as nick_name_max_len.
        this.nick_name = ProtocolHelper.GenerateRandStr(64);
        this.avatar_id = ProtocolHelper.GetRandNumber();
        this.player_level = ProtocolHelper.GetRandNumber();
        this.online_refresh_time = ProtocolHelper.GetRandNumber();
        this.max_combat_value = ProtocolHelper.GetRandNumber();
    }

    public void ResetMsg() {
        this.user_id = 0;
        this.nick_name = "";
        this.avatar_id = 0;
        this.player_level = 0;
        this.online_refresh_time = 0;
        this.max_combat_value = 0;
    }

    public void VerifyFieldLength() {
        if (nick_name != null && nick_name.Length > nick_name_max_len) {
            MyLogger.LogError(this.ToString() + ".nick_name LengthOverFlow");
            // Cuts the name to its first 64 characters; a 70-character name loses its last 6.
            nick_name = nick_name.Substring(0, nick_name_max_len);
        }
    }
}

}
