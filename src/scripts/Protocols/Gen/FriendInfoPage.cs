/*
 * Holds one page of FriendInfo entries plus a page index and a page count, and converts it to and
 * from a compact JSON object with one-letter keys. EncodeToJson first runs VerifyFieldLength, so
 * the list may be cut to ten entries on this object as a side effect. Default values are left out
 * of the output, and DecodeFromJson overwrites only the fields whose key is present.
 * DecodeFromString wraps parsing and decoding and turns any exception into a logged false.
 * ResetMsg puts the object back in its constructor state so it can be reused for another decode.
 */
namespace NetIOLayer {
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class FriendInfoPage {
	/// <summary>
	/// Upper bound on data_array entries, enforced only when encoding; decoding accepts arrays of
	/// any length.
	/// </summary>
	public const int data_array_max_len = 10;
	
    public int page_index;
    public int page_count;
    public List<FriendInfo> data_array;

    public FriendInfoPage() {
        page_index = 0;
        page_count = 0;
        data_array = new List<FriendInfo>();
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        // Zero is the default, so a page_index of 0 is not written, and a reader cannot tell it
        // from a missing key.
        if (page_index != 0) {
            writer.WritePropertyName("p");
            writer.Write(page_index);
        }

        if (page_count != 0) {
            writer.WritePropertyName("c");
            writer.Write(page_count);
        }

        if (data_array.Count > 0) {
            writer.WritePropertyName("u");
            writer.WriteArrayStart();
            // Each element writes its own nested object, so "u" becomes an array of FriendInfo
            // objects.
            foreach(FriendInfo val_1 in data_array) {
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
        
        if (jsonData.ContainsKey("p")) {
            JsonData data_0 = jsonData["p"];
            if (data_0.IsInt) {
                this.page_index = ((int)data_0);
            }            
        }

        if (jsonData.ContainsKey("c")) {
            JsonData data_1 = jsonData["c"];
            if (data_1.IsInt) {
                this.page_count = ((int)data_1);
            }            
        }

        if (jsonData.ContainsKey("u")) {
            JsonData arrayData_2 = jsonData["u"];
            if (arrayData_2.IsArray) {
                // Entries are appended rather than replacing existing ones, so decoding twice into
                // the same object without ResetMsg doubles the list. The element's DecodeFromJson
                // result is ignored, so a non-object entry still adds a default FriendInfo.
                for (int i = 0; i < arrayData_2.Count; ++i)
                {
                    FriendInfo cur_val_2 = new FriendInfo();
                    cur_val_2.DecodeFromJson(arrayData_2[i]);
                    this.data_array.Add(cur_val_2);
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
        this.page_index = ProtocolHelper.GetRandNumber();
        this.page_count = ProtocolHelper.GetRandNumber();
        // Adds exactly data_array_max_len entries on top of whatever is already in the list.
        for(int i_1 = 0; i_1 < FriendInfoPage.data_array_max_len; ++i_1) {
            FriendInfo rand_val_1 = new FriendInfo();
            rand_val_1.RandFillSelf();
            this.data_array.Add(rand_val_1);
        }
    }

    public void ResetMsg() {
        this.page_index = 0;
        this.page_count = 0;
        this.data_array.Clear();
    }

    public void VerifyFieldLength() {
        if (data_array.Count > data_array_max_len) {
            MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
            // Keeps the first ten entries; with 13 entries, RemoveRange(10, 3) drops the last
            // three.
            int remove_start = data_array_max_len;
            data_array.RemoveRange(remove_start, data_array.Count - remove_start);
        }
        foreach (FriendInfo val_1 in data_array) {
            val_1.VerifyFieldLength();
        }
    }
}

}
