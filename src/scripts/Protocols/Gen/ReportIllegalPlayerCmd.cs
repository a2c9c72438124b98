/*
 * Describes a report against one user, with the reported user id under "u" and a list of integer
 * report types under "n". EncodeToJson trims the list to ten entries before writing it, and
 * DecodeFromJson appends the decoded types to the current list. Default values are not written,
 * and missing keys leave fields untouched.
 */
namespace NetIOLayer {
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ReportIllegalPlayerCmd {
	public const int report_type_max_len = 10;
	
    public int illegal_user_id;
    public List<int> report_type;

    public ReportIllegalPlayerCmd() {
        illegal_user_id = 0;
        report_type = new List<int>();
    }

    public void EncodeToJson(JsonWriter writer) {
		VerifyFieldLength();

        writer.WriteObjectStart();
        
        // An id of 0 produces no "u" key at all.
        if (illegal_user_id != 0) {
            writer.WritePropertyName("u");
            writer.Write(illegal_user_id);
        }

        if (report_type.Count > 0) {
            writer.WritePropertyName("n");
            writer.WriteArrayStart();
            foreach(int val_1 in report_type) {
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
        
        if (jsonData.ContainsKey("u")) {
            JsonData data_0 = jsonData["u"];
            if (data_0.IsInt) {
                this.illegal_user_id = ((int)data_0);
            }            
        }

        if (jsonData.ContainsKey("n")) {
            JsonData arrayData_1 = jsonData["n"];
            if (arrayData_1.IsArray) {
                for (int i = 0; i < arrayData_1.Count; ++i)
                {
                    // Unlike the scalar field, each element is cast without an IsInt check. A
                    // non-integer element makes the cast throw, which DecodeFromString catches and
                    // logs after the earlier elements have already been added.
                    this.report_type.Add((int)arrayData_1[i]);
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
        this.illegal_user_id = ProtocolHelper.GetRandNumber();
        // Appends exactly ten random types after any existing ones.
        for(int i_1 = 0; i_1 < ReportIllegalPlayerCmd.report_type_max_len; ++i_1) {
            this.report_type.Add(ProtocolHelper.GetRandNumber());
        }
    }

    public void ResetMsg() {
        this.illegal_user_id = 0;
        this.report_type.Clear();
    }

    public void VerifyFieldLength() {
        if (report_type.Count > report_type_max_len) {
            MyLogger.LogError(this.ToString() + ".report_type LengthOverFlow");
            int remove_start = report_type_max_len;
            // Keeps the first ten; with 12 entries, RemoveRange(10, 2) drops the last two.
            report_type.RemoveRange(remove_start, report_type.Count - remove_start);
        }
    }
}

}
