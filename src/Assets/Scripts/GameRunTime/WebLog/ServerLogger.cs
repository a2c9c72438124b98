/*
 * Defines two JSON message types for LitJson: a single event record and a status report that
 * carries a list of those records. Encoding first trims over-long strings and lists on the object
 * itself through VerifyFieldLength. It then writes only non-zero numbers and non-empty strings
 * under one-character keys. Decoding copies back whatever keys are present with the expected JSON
 * type and leaves every other field as it was. The report hands each list entry to the event type
 * for both directions, so event objects sit inside the report's "f" array. Because decoding never
 * clears and appends to the list, a reused instance needs ResetMsg before it is decoded again.
 */
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// One event record with two text fields and two integer fields; it is encoded on its own or as
    /// an element of ReportServerStatus.event_list.
    /// </summary>
    public class ServerEventLog
    {
        /// <summary>
        /// Written under key "u" and capped at event_name_max_len characters.
        /// </summary>
        public string event_name;
        /// <summary>
        /// Written under key "a" and capped at event_param_max_len characters.
        /// </summary>
        public string event_param;
        /// <summary>
        /// Written under key "c"; a value of zero is never written.
        /// </summary>
        public int event_time;
        /// <summary>
        /// Written under key "o"; a value of zero is never written.
        /// </summary>
        public int event_level;

        /// <summary>
        /// Strings start as empty rather than null, which the encoder treats the same as absent, so
        /// a fresh instance encodes as {}.
        /// </summary>
        public ServerEventLog()
        {
            this.event_name = "";
            this.event_param = "";
            this.event_time = 0;
            this.event_level = 0;
        }

        /// <summary>
        /// Appends this record as one JSON object to writer, which may already be inside an open
        /// array; the caller owns writer and reads the text afterwards.
        /// </summary>
        public void EncodeToJson(JsonWriter writer)
        {
            // Runs before anything is written, so over-long strings are cut on this object itself
            // and not only in the output; encoding is not read-only.
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            // Null and empty strings are both left out, so a decoder starting from a fresh
            // instance ends with "" for this field either way.
            if ((this.event_name != null) && (this.event_name.Length != 0))
            {
                writer.WritePropertyName("u");
                writer.Write(this.event_name);
            }
            if ((this.event_param != null) && (this.event_param.Length != 0))
            {
                writer.WritePropertyName("a");
                writer.Write(this.event_param);
            }
            // Zero is skipped, so on the receiving side a real zero cannot be told apart from a
            // field that was never set.
            if (this.event_time != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(this.event_time);
            }
            if (this.event_level != 0)
            {
                writer.WritePropertyName("o");
                writer.Write(this.event_level);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Fills fields from a parsed JSON value and returns false only when it is not an object,
        /// in which case nothing is changed.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            // A missing key or a value of the wrong JSON type leaves the field at its current
            // value instead of resetting it, so a reused instance can keep stale data unless
            // ResetMsg runs first.
            if (jsonData.ContainsKey("u"))
            {
                JsonData subObject = jsonData["u"];
                if (subObject.IsString)
                {
                    this.event_name = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData subObject = jsonData["a"];
                if (subObject.IsString)
                {
                    this.event_param = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData subObject = jsonData["c"];
                // IsInt is false for numbers LitJson holds as long or double, such as 3.5, so
                // those are ignored rather than cast.
                if (subObject.IsInt)
                {
                    this.event_time = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("o"))
            {
                JsonData subObject = jsonData["o"];
                if (subObject.IsInt)
                {
                    this.event_level = (int)subObject;
                }
            }
            // Returns true even when no key matched; for example "{}" succeeds and changes
            // nothing. Lengths are not checked here, only on the next encode.
            return true;
        }

        /// <summary>
        /// Encodes into a new JsonWriter's own buffer and returns its text; VerifyFieldLength runs
        /// as part of this.
        /// </summary>
        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            string result = writer.ToString();

            return result;
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                // JsonMapper.ToObject throws on malformed text, and the catch below turns that
                // into a logged error and a false result.
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Fills every field with generated values; the string lengths requested equal the
        /// 48-character limits.
        /// </summary>
        public void RandFillSelf()
        {
            this.event_name = ProtocolHelper.GenerateRandStr(48);
            this.event_param = ProtocolHelper.GenerateRandStr(48);
            this.event_time = ProtocolHelper.GetRandNumber();
            this.event_level = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            this.event_name = "";
            this.event_param = "";
            this.event_time = 0;
            this.event_level = 0;
        }

        /// <summary>
        /// Cuts any string longer than its limit to its first max_len characters and logs each
        /// overflow; a 60-character event_name keeps its first 48.
        /// </summary>
        public void VerifyFieldLength()
        {
            if ((this.event_name != null) && (this.event_name.Length > ServerEventLog.event_name_max_len))
            {
                // ToString is not overridden in this class, so the message reads
                // "NetIOLayer.ServerEventLog.event_name LengthOverFlow".
                MyLogger.LogError(this.ToString() + ".event_name LengthOverFlow");
                this.event_name = this.event_name.Substring(0, ServerEventLog.event_name_max_len);
            }
            if ((this.event_param != null) && (this.event_param.Length > ServerEventLog.event_param_max_len))
            {
                MyLogger.LogError(this.ToString() + ".event_param LengthOverFlow");
                this.event_param = this.event_param.Substring(0, ServerEventLog.event_param_max_len);
            }
        }


        /// <summary>
        /// Public, static and writable, so changing a limit moves both the check and the cut point
        /// for every instance at once.
        /// </summary>
        public static int event_name_max_len = 48;
        public static int event_param_max_len = 48;
    }
    /// <summary>
    /// Status report holding server fields plus a list of ServerEventLog entries, whose length
    /// checks, encoding and decoding it drives.
    /// </summary>
    public class ReportServerStatus
    {
        public int server_id;
        public string server_zone;
        public string server_name;
        public string server_version;
        public int server_up_time;
        public string listener_addr;
        public int session_count;
        public string ext_info;
        public string report_ip;
        public int report_time;
        /// <summary>
        /// Encoded under key "f" as a JSON array; must not be null, because the encoder and the
        /// length check read Count with no null check.
        /// </summary>
        public System.Collections.Generic.List<ServerEventLog> event_list;

        /// <summary>
        /// Creates the list here, so an instance built this way can encode or decode without
        /// further setup.
        /// </summary>
        public ReportServerStatus()
        {
            this.server_id = 0;
            this.server_zone = "";
            this.server_name = "";
            this.server_version = "";
            this.server_up_time = 0;
            this.listener_addr = "";
            this.session_count = 0;
            this.ext_info = "";
            this.report_ip = "";
            this.report_time = 0;
            this.event_list = new System.Collections.Generic.List<ServerEventLog>();
        }

        public void EncodeToJson(JsonWriter writer)
        {
            // Trims the list to its first event_list_max_len entries and each kept event's strings
            // before the object starts, so dropped events never reach the output.
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.server_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.server_id);
            }
            if ((this.server_zone != null) && (this.server_zone.Length != 0))
            {
                writer.WritePropertyName("d");
                writer.Write(this.server_zone);
            }
            if ((this.server_name != null) && (this.server_name.Length != 0))
            {
                writer.WritePropertyName("n");
                writer.Write(this.server_name);
            }
            if ((this.server_version != null) && (this.server_version.Length != 0))
            {
                writer.WritePropertyName("v");
                writer.Write(this.server_version);
            }
            if (this.server_up_time != 0)
            {
                // Keys are scoped to their own JSON object, so "u" here does not clash with the
                // "u" each nested event uses for its name.
                writer.WritePropertyName("u");
                writer.Write(this.server_up_time);
            }
            if ((this.listener_addr != null) && (this.listener_addr.Length != 0))
            {
                writer.WritePropertyName("a");
                writer.Write(this.listener_addr);
            }
            if (this.session_count != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(this.session_count);
            }
            if ((this.ext_info != null) && (this.ext_info.Length != 0))
            {
                writer.WritePropertyName("o");
                writer.Write(this.ext_info);
            }
            if ((this.report_ip != null) && (this.report_ip.Length != 0))
            {
                writer.WritePropertyName("i");
                writer.Write(this.report_ip);
            }
            if (this.report_time != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(this.report_time);
            }
            // An empty list writes no "f" key at all rather than an empty array.
            if (this.event_list.Count > 0)
            {
                writer.WritePropertyName("f");
                writer.WriteArrayStart();
                foreach(ServerEventLog subData in this.event_list)
                {
                    // Each event writes its own object into the open array, running its own
                    // VerifyFieldLength again on the way.
                    subData.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("m"))
            {
                JsonData subObject = jsonData["m"];
                if (subObject.IsInt)
                {
                    this.server_id = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                JsonData subObject = jsonData["d"];
                if (subObject.IsString)
                {
                    this.server_zone = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("n"))
            {
                JsonData subObject = jsonData["n"];
                if (subObject.IsString)
                {
                    this.server_name = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("v"))
            {
                JsonData subObject = jsonData["v"];
                if (subObject.IsString)
                {
                    this.server_version = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("u"))
            {
                JsonData subObject = jsonData["u"];
                if (subObject.IsInt)
                {
                    this.server_up_time = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                JsonData subObject = jsonData["a"];
                if (subObject.IsString)
                {
                    this.listener_addr = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                JsonData subObject = jsonData["c"];
                if (subObject.IsInt)
                {
                    this.session_count = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("o"))
            {
                JsonData subObject = jsonData["o"];
                if (subObject.IsString)
                {
                    this.ext_info = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("i"))
            {
                JsonData subObject = jsonData["i"];
                if (subObject.IsString)
                {
                    this.report_ip = (string)subObject;
                }
            }
            if (jsonData.ContainsKey("e"))
            {
                JsonData subObject = jsonData["e"];
                if (subObject.IsInt)
                {
                    this.report_time = (int)subObject;
                }
            }
            if (jsonData.ContainsKey("f"))
            {
                JsonData subObject = jsonData["f"];
                // A value under "f" that is not an array is ignored and the current list stays as
                // it is.
                if (subObject.IsArray)
                {
                    for (int i = 0; i < subObject.Count; i++)
                    {
                        ServerEventLog subData = new ServerEventLog();
                        // The element's result is not checked: a non-object element still adds an
                        // event with default fields, so the list grows by exactly the array's
                        // length.
                        subData.DecodeFromJson(subObject[i]);
                        // Appends to the existing list, so decoding twice into one instance
                        // doubles the events unless ResetMsg clears them between.
                        this.event_list.Add(subData);
                    }
                }
            }
            // The list may now exceed event_list_max_len; it is only trimmed on the next encode.
            return true;
        }

        public string EncodeToString()
        {
            JsonWriter writer = new JsonWriter();
            this.EncodeToJson(writer);
            string result = writer.ToString();

            return result;
        }

        /// <summary>
        /// Returns false and logs the exception text when parsing fails; otherwise returns the
        /// DecodeFromJson result.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (System.Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 100 generated events rather than replacing the list, so on a non-empty list the
        /// count passes the cap and the next encode trims it.
        /// </summary>
        public void RandFillSelf()
        {
            this.server_id = ProtocolHelper.GetRandNumber();
            this.server_zone = ProtocolHelper.GenerateRandStr(48);
            this.server_name = ProtocolHelper.GenerateRandStr(32);
            this.server_version = ProtocolHelper.GenerateRandStr(48);
            this.server_up_time = ProtocolHelper.GetRandNumber();
            this.listener_addr = ProtocolHelper.GenerateRandStr(48);
            this.session_count = ProtocolHelper.GetRandNumber();
            this.ext_info = ProtocolHelper.GenerateRandStr(1024);
            this.report_ip = ProtocolHelper.GenerateRandStr(48);
            this.report_time = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < 100; i++)
            {
                ServerEventLog subData = new ServerEventLog();
                subData.RandFillSelf();
                this.event_list.Add(subData);
            }
        }

        /// <summary>
        /// Clears the existing list in place instead of replacing it, so any other holder of the
        /// same list sees it emptied.
        /// </summary>
        public void ResetMsg()
        {
            this.server_id = 0;
            this.server_zone = "";
            this.server_name = "";
            this.server_version = "";
            this.server_up_time = 0;
            this.listener_addr = "";
            this.session_count = 0;
            this.ext_info = "";
            this.report_ip = "";
            this.report_time = 0;
            this.event_list.Clear();
        }

        /// <summary>
        /// Checks each string against its own limit, then the list length, then every kept event,
        /// so events past the cap are never examined.
        /// </summary>
        public void VerifyFieldLength()
        {
            if ((this.server_zone != null) && (this.server_zone.Length > ReportServerStatus.server_zone_max_len))
            {
                MyLogger.LogError(this.ToString() + ".server_zone LengthOverFlow");
                this.server_zone = this.server_zone.Substring(0, ReportServerStatus.server_zone_max_len);
            }
            if ((this.server_name != null) && (this.server_name.Length > ReportServerStatus.server_name_max_len))
            {
                MyLogger.LogError(this.ToString() + ".server_name LengthOverFlow");
                this.server_name = this.server_name.Substring(0, ReportServerStatus.server_name_max_len);
            }
            if ((this.server_version != null) && (this.server_version.Length > ReportServerStatus.server_version_max_len))
            {
                MyLogger.LogError(this.ToString() + ".server_version LengthOverFlow");
                this.server_version = this.server_version.Substring(0, ReportServerStatus.server_version_max_len);
            }
            if ((this.listener_addr != null) && (this.listener_addr.Length > ReportServerStatus.listener_addr_max_len))
            {
                MyLogger.LogError(this.ToString() + ".listener_addr LengthOverFlow");
                this.listener_addr = this.listener_addr.Substring(0, ReportServerStatus.listener_addr_max_len);
            }
            if ((this.ext_info != null) && (this.ext_info.Length > ReportServerStatus.ext_info_max_len))
            {
                MyLogger.LogError(this.ToString() + ".ext_info LengthOverFlow");
                this.ext_info = this.ext_info.Substring(0, ReportServerStatus.ext_info_max_len);
            }
            if ((this.report_ip != null) && (this.report_ip.Length > ReportServerStatus.report_ip_max_len))
            {
                MyLogger.LogError(this.ToString() + ".report_ip LengthOverFlow");
                this.report_ip = this.report_ip.Substring(0, ReportServerStatus.report_ip_max_len);
            }
            if (this.event_list.Count > ReportServerStatus.event_list_max_len)
            {
                MyLogger.LogError(this.ToString() + ".event_list LengthOverFlow");
                // Keeps the leading entries: with 130 events and a cap of 100 this calls
                // RemoveRange(100, 30) and drops the last 30.
                this.event_list.RemoveRange(ReportServerStatus.event_list_max_len, this.event_list.Count - ReportServerStatus.event_list_max_len);
            }
            foreach(ServerEventLog subData in this.event_list)
            {
                subData.VerifyFieldLength();
            }
        }


        /// <summary>
        /// Limits shared by every instance; RandFillSelf requests strings of these same lengths and
        /// exactly event_list_max_len events.
        /// </summary>
        public static int server_zone_max_len = 48;
        public static int server_name_max_len = 32;
        public static int server_version_max_len = 48;
        public static int listener_addr_max_len = 48;
        public static int ext_info_max_len = 1024;
        public static int report_ip_max_len = 48;
        public static int event_list_max_len = 100;
    }
}
