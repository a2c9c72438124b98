/*
 * Stores a full report entry (who reported whom, the report types, a free-text parameter, a time
 * and a server id) and converts it to and from a six-key JSON object. EncodeToJson first trims
 * report_type to ten items and report_param to 64 characters, then writes only the non-default
 * fields. DecodeFromJson fills only the fields whose key is present and of the expected kind, and
 * it appends array items to report_type. Unlike the nick names in the player messages,
 * report_param is written as plain JSON text with no Base64 step.
 */
namespace NetIOLayer {
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ReportIllegalRecord {
	public const int report_type_max_len = 10;
	/// <summary>
	/// Maximum report_param length in characters; longer text is cut on encode, not rejected.
	/// </summary>
	public const int report_param_max_len = 64;
	
    public int reporter_user_id;
    public int illegaler_user_id;
    public List<int> report_type;
    public string report_param;
    public int report_time;
    public int server_id;

    public ReportIllegalRecord() {
        reporter_user_id = 0;
        illegaler_user_id = 0;
        report_type = new List<int>();
        report_param = "";
        report_time = 0;
        server_id = 0;
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        if (reporter_user_id != 0) {
            // Key letters do not follow field initials, so readers must use this exact mapping:
            // "m" reporter, "g" reported user, "n" types, "u" param, "i" time, "s" server.
            writer.WritePropertyName("m");
            writer.Write(reporter_user_id);
        }

        if (illegaler_user_id != 0) {
            writer.WritePropertyName("g");
            writer.Write(illegaler_user_id);
        }

        if (report_type.Count > 0) {
            writer.WritePropertyName("n");
            writer.WriteArrayStart();
            foreach(int val_1 in report_type) {
                writer.Write(val_1);
            }
            writer.WriteArrayEnd();
        }

        // Null and empty strings are treated alike and omitted.
        if (report_param != null && report_param.Length > 0) {
            writer.WritePropertyName("u");
            writer.Write(report_param);
        }

        if (report_time != 0) {
            writer.WritePropertyName("i");
            writer.Write(report_time);
        }

        if (server_id != 0) {
            writer.WritePropertyName("s");
            writer.Write(server_id);
        }

        writer.WriteObjectEnd();
    }

    public bool DecodeFromJson(JsonData jsonData) {
        if (!jsonData.IsObject) {
            return false;
        }
        
        if (jsonData.ContainsKey("m")) {
            JsonData data_0 = jsonData["m"];
            if (data_0.IsInt) {
                this.reporter_user_id = ((int)data_0);
            }            
        }

        if (jsonData.ContainsKey("g")) {
            JsonData data_1 = jsonData["g"];
            if (data_1.IsInt) {
                this.illegaler_user_id = ((int)data_1);
            }            
        }

        if (jsonData.ContainsKey("n")) {
            JsonData arrayData_2 = jsonData["n"];
            if (arrayData_2.IsArray) {
                for (int i = 0; i < arrayData_2.Count; ++i)
                {
                    // There is no IsInt check per element, so a non-integer entry throws from the
                    // cast, and the types added before it stay in the list.
                    this.report_type.Add((int)arrayData_2[i]);
                }
            }
        }

        if (jsonData.ContainsKey("u")) {
            JsonData data_3 = jsonData["u"];
            if (data_3.IsString) {
                // Stored as received, with no length check; an overlong value is trimmed only when
                // this object is next encoded.
                this.report_param = ((string)data_3);
            }            
        }

        if (jsonData.ContainsKey("i")) {
            JsonData data_4 = jsonData["i"];
            if (data_4.IsInt) {
                this.report_time = ((int)data_4);
            }            
        }

        if (jsonData.ContainsKey("s")) {
            JsonData data_5 = jsonData["s"];
            if (data_5.IsInt) {
                this.server_id = ((int)data_5);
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
        this.reporter_user_id = ProtocolHelper.GetRandNumber();
        this.illegaler_user_id = ProtocolHelper.GetRandNumber();
        // Appends ten random types regardless of the current contents; call ResetMsg first to end
        // up with exactly ten.
        for(int i_1 = 0; i_1 < ReportIllegalRecord.report_type_max_len; ++i_1) {
            this.report_type.Add(ProtocolHelper.GetRandNumber());
        }
        this.report_param = ProtocolHelper.GenerateRandStr(64);
        this.report_time = ProtocolHelper.GetRandNumber();
        this.server_id = ProtocolHelper.GetRandNumber();
    }

    public void ResetMsg() {
        this.reporter_user_id = 0;
        this.illegaler_user_id = 0;
        this.report_type.Clear();
        this.report_param = "";
        this.report_time = 0;
        this.server_id = 0;
    }

    public void VerifyFieldLength() {
        if (report_type.Count > report_type_max_len) {
            MyLogger.LogError(this.ToString() + ".report_type LengthOverFlow");
            int remove_start = report_type_max_len;
            report_type.RemoveRange(remove_start, report_type.Count - remove_start);
        }
        if (report_param != null && report_param.Length > report_param_max_len) {
            MyLogger.LogError(this.ToString() + ".report_param LengthOverFlow");
            // A 100-character parameter keeps only characters 0 to 63.
            report_param = report_param.Substring(0, report_param_max_len);
        }
    }
}

}
