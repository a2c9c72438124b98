/*
 * Wraps a list of up to seven PlayerInfoCard entries under the single key "u" and converts it to
 * and from JSON. Each card encodes and decodes itself, and VerifyFieldLength recurses into the
 * cards after trimming the list. An empty list produces just "{}".
 */
namespace NetIOLayer {
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class RecommandFriendList {
	/// <summary>
	/// Limit enforced by VerifyFieldLength during encode; decoding accepts longer arrays.
	/// </summary>
	public const int data_array_max_len = 7;
	
    public List<PlayerInfoCard> data_array;

    public RecommandFriendList() {
        data_array = new List<PlayerInfoCard>();
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        // An empty list omits the key entirely, so an encoded empty list reads back as "no key"
        // and leaves the target list unchanged.
        if (data_array.Count > 0) {
            writer.WritePropertyName("u");
            writer.WriteArrayStart();
            foreach(PlayerInfoCard val_1 in data_array) {
                val_1.EncodeToJson(writer);
            }
            writer.WriteArrayEnd();
        }

        writer.WriteObjectEnd();
    }

    public bool DecodeFromJson(JsonData jsonData) {
        if (!jsonData.IsObject) {
            return false;
        }
        
        if (jsonData.ContainsKey("u")) {
            JsonData arrayData_0 = jsonData["u"];
            if (arrayData_0.IsArray) {
                // Cards are appended to the existing list, so call ResetMsg before reusing the
                // object for a decode.
                for (int i = 0; i < arrayData_0.Count; ++i)
                {
                    PlayerInfoCard cur_val_0 = new PlayerInfoCard();
                    cur_val_0.DecodeFromJson(arrayData_0[i]);
                    this.data_array.Add(cur_val_0);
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
        for(int i_0 = 0; i_0 < RecommandFriendList.data_array_max_len; ++i_0) {
            PlayerInfoCard rand_val_0 = new PlayerInfoCard();
            rand_val_0.RandFillSelf();
            this.data_array.Add(rand_val_0);
        }
    }

    public void ResetMsg() {
        this.data_array.Clear();
    }

    public void VerifyFieldLength() {
        if (data_array.Count > data_array_max_len) {
            MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
            int remove_start = data_array_max_len;
            // With 9 cards, RemoveRange(7, 2) keeps the first seven; each surviving card is then
            // checked by its own VerifyFieldLength.
            data_array.RemoveRange(remove_start, data_array.Count - remove_start);
        }
        foreach (PlayerInfoCard val_1 in data_array) {
            val_1.VerifyFieldLength();
        }
    }
}

}
