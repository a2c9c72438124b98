/*
 * Holds sixteen integer counters and timestamps for one player and converts them to and from a
 * JSON object keyed by single letters. EncodeToJson writes only the non-zero fields, so an
 * all-zero instance encodes as an empty object. DecodeFromJson reads each key back only when it is
 * present and integer-typed, and otherwise keeps the current value. EncodeToString and
 * DecodeFromString add LitJson text parsing, with errors logged and reported as false.
 * RandFillSelf and ResetMsg set every field to random numbers or zero, and VerifyFieldLength has
 * nothing to check because there are no string fields.
 */
using System;

namespace NetIOLayer
{
    /// <summary>
    /// Fields are public and changed in place. Because absent keys leave old values, decoding into
    /// a reused instance merges, so call ResetMsg before DecodeFromJson to get exactly what the
    /// JSON says.
    /// </summary>
    public class PlayerBackendData
    {
        /// <summary>
        /// Written under key i here, whereas LoginSuccess writes its user_id under u; key letters
        /// only have meaning within one class.
        /// </summary>
        public int user_id = 0; //user_id
        public int max_sp_map_id = 0; //次数用完的特殊关卡的最大通过关卡
        public int max_sp_reach_time = 0; //次数用完的特殊关卡的最大到达时间
        public int last_fight_time = 0; //上次关卡挑战的时间
        public int total_fight_seconds = 0; //总关卡时间
        public int today_fight_seconds = 0; //今日关卡时间
        public int online_refresh_time = 0; //在线刷新时间
        public int today_online_seconds = 0; //今日在线时间
        /// <summary>
        /// Held as int like every other field here, so DecodeFromJson accepts it only when the JSON
        /// value passes the IsInt check.
        /// </summary>
        public int global_online_seconds = 0; //全局在线时间，即当前号从注册以来的总在线时间
        public int last_pay_time = 0; //上次充值时间
        /// <summary>
        /// Like the other totals, zero is indistinguishable from absent on the wire, since
        /// EncodeToJson drops zero values.
        /// </summary>
        public int month_total_pay = 0; //本月充值总额
        public int global_total_pay = 0; //总充值金额
        public int all_srv_mail_sn = 0; //全服邮件的序列号
        public int mission_refresh_time = 0; //日常任务刷新时间
        public int tower_next_reset_time = 0; //尖塔重置时间
        public int max_combat_value = 0; //最大战力

        public PlayerBackendData()
        {
            user_id = 0;
            max_sp_map_id = 0;
            max_sp_reach_time = 0;
            last_fight_time = 0;
            total_fight_seconds = 0;
            today_fight_seconds = 0;
            online_refresh_time = 0;
            today_online_seconds = 0;
            global_online_seconds = 0;
            last_pay_time = 0;
            month_total_pay = 0;
            global_total_pay = 0;
            all_srv_mail_sn = 0;
            mission_refresh_time = 0;
            tower_next_reset_time = 0;
            max_combat_value = 0;
        }

        /// <summary>
        /// Zero means absent: a field is written only when it is non-zero. For example, user_id 12
        /// and max_combat_value 900 with all else zero produce {"i":12,"d":900}. Negative values
        /// are non-zero and are written.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // Key letters do not follow field names (max_combat_value is d, global_total_pay is
            // l), so any key change must be made identically in DecodeFromJson.
            if (user_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(user_id);
            }
            if (max_sp_map_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(max_sp_map_id);
            }
            if (max_sp_reach_time != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(max_sp_reach_time);
            }
            if (last_fight_time != 0)
            {
                writer.WritePropertyName("f");
                writer.Write(last_fight_time);
            }
            if (total_fight_seconds != 0)
            {
                writer.WritePropertyName("b");
                writer.Write(total_fight_seconds);
            }
            if (today_fight_seconds != 0)
            {
                writer.WritePropertyName("h");
                writer.Write(today_fight_seconds);
            }
            if (online_refresh_time != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(online_refresh_time);
            }
            if (today_online_seconds != 0)
            {
                writer.WritePropertyName("y");
                writer.Write(today_online_seconds);
            }
            if (global_online_seconds != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(global_online_seconds);
            }
            if (last_pay_time != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(last_pay_time);
            }
            if (month_total_pay != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(month_total_pay);
            }
            if (global_total_pay != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(global_total_pay);
            }
            if (all_srv_mail_sn != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(all_srv_mail_sn);
            }
            if (mission_refresh_time != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(mission_refresh_time);
            }
            if (tower_next_reset_time != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(tower_next_reset_time);
            }
            if (max_combat_value != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(max_combat_value);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only for input that is not an object. A value that fails IsInt, such as
        /// {"m":"3"}, is skipped and max_sp_map_id stays as it was. Since zeros are never encoded,
        /// decoding can only set a field to 0 if the sender writes an explicit 0.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            if (jsonData.ContainsKey("i"))
            {
                LitJson.JsonData user_idJson = jsonData["i"];
                if (user_idJson.IsInt)
                {
                    user_id = (int)user_idJson;
                }
            }
            // Each block repeats the same pattern: check that the key exists, check that it is an
            // int, then assign. A new field needs a matching block here and in EncodeToJson, using
            // the same letter.
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData max_sp_map_idJson = jsonData["m"];
                if (max_sp_map_idJson.IsInt)
                {
                    max_sp_map_id = (int)max_sp_map_idJson;
                }
            }
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData max_sp_reach_timeJson = jsonData["t"];
                if (max_sp_reach_timeJson.IsInt)
                {
                    max_sp_reach_time = (int)max_sp_reach_timeJson;
                }
            }
            if (jsonData.ContainsKey("f"))
            {
                LitJson.JsonData last_fight_timeJson = jsonData["f"];
                if (last_fight_timeJson.IsInt)
                {
                    last_fight_time = (int)last_fight_timeJson;
                }
            }
            if (jsonData.ContainsKey("b"))
            {
                LitJson.JsonData total_fight_secondsJson = jsonData["b"];
                if (total_fight_secondsJson.IsInt)
                {
                    total_fight_seconds = (int)total_fight_secondsJson;
                }
            }
            if (jsonData.ContainsKey("h"))
            {
                LitJson.JsonData today_fight_secondsJson = jsonData["h"];
                if (today_fight_secondsJson.IsInt)
                {
                    today_fight_seconds = (int)today_fight_secondsJson;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                LitJson.JsonData online_refresh_timeJson = jsonData["r"];
                if (online_refresh_timeJson.IsInt)
                {
                    online_refresh_time = (int)online_refresh_timeJson;
                }
            }
            if (jsonData.ContainsKey("y"))
            {
                LitJson.JsonData today_online_secondsJson = jsonData["y"];
                if (today_online_secondsJson.IsInt)
                {
                    today_online_seconds = (int)today_online_secondsJson;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                LitJson.JsonData global_online_secondsJson = jsonData["g"];
                if (global_online_secondsJson.IsInt)
                {
                    global_online_seconds = (int)global_online_secondsJson;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                LitJson.JsonData last_pay_timeJson = jsonData["p"];
                if (last_pay_timeJson.IsInt)
                {
                    last_pay_time = (int)last_pay_timeJson;
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData month_total_payJson = jsonData["a"];
                if (month_total_payJson.IsInt)
                {
                    month_total_pay = (int)month_total_payJson;
                }
            }
            if (jsonData.ContainsKey("l"))
            {
                LitJson.JsonData global_total_payJson = jsonData["l"];
                if (global_total_payJson.IsInt)
                {
                    global_total_pay = (int)global_total_payJson;
                }
            }
            if (jsonData.ContainsKey("s"))
            {
                LitJson.JsonData all_srv_mail_snJson = jsonData["s"];
                if (all_srv_mail_snJson.IsInt)
                {
                    all_srv_mail_sn = (int)all_srv_mail_snJson;
                }
            }
            if (jsonData.ContainsKey("e"))
            {
                LitJson.JsonData mission_refresh_timeJson = jsonData["e"];
                if (mission_refresh_timeJson.IsInt)
                {
                    mission_refresh_time = (int)mission_refresh_timeJson;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                LitJson.JsonData tower_next_reset_timeJson = jsonData["c"];
                if (tower_next_reset_timeJson.IsInt)
                {
                    tower_next_reset_time = (int)tower_next_reset_timeJson;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData max_combat_valueJson = jsonData["d"];
                if (max_combat_valueJson.IsInt)
                {
                    max_combat_value = (int)max_combat_valueJson;
                }
            }
            // Reaching here means the input was an object, whatever the individual keys held.
            return true;
        }

        /// <summary>
        /// A fresh JsonWriter per call yields a string containing exactly this one object, or {}
        /// when every field is zero.
        /// </summary>
        public string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Parse exceptions are logged and turned into false. A successfully parsed non-object also
        /// returns false, via DecodeFromJson.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Every field gets a random number; any that come out as 0 would be left out by
        /// EncodeToJson.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            max_sp_map_id = ProtocolHelper.GetRandNumber();
            max_sp_reach_time = ProtocolHelper.GetRandNumber();
            last_fight_time = ProtocolHelper.GetRandNumber();
            total_fight_seconds = ProtocolHelper.GetRandNumber();
            today_fight_seconds = ProtocolHelper.GetRandNumber();
            online_refresh_time = ProtocolHelper.GetRandNumber();
            today_online_seconds = ProtocolHelper.GetRandNumber();
            global_online_seconds = ProtocolHelper.GetRandNumber();
            last_pay_time = ProtocolHelper.GetRandNumber();
            month_total_pay = ProtocolHelper.GetRandNumber();
            global_total_pay = ProtocolHelper.GetRandNumber();
            all_srv_mail_sn = ProtocolHelper.GetRandNumber();
            mission_refresh_time = ProtocolHelper.GetRandNumber();
            tower_next_reset_time = ProtocolHelper.GetRandNumber();
            max_combat_value = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Sets the same zeros as the constructor, after which EncodeToJson produces {}.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;
            max_sp_map_id = 0;
            max_sp_reach_time = 0;
            last_fight_time = 0;
            total_fight_seconds = 0;
            today_fight_seconds = 0;
            online_refresh_time = 0;
            today_online_seconds = 0;
            global_online_seconds = 0;
            last_pay_time = 0;
            month_total_pay = 0;
            global_total_pay = 0;
            all_srv_mail_sn = 0;
            mission_refresh_time = 0;
            tower_next_reset_time = 0;
            max_combat_value = 0;
        }

        /// <summary>
        /// There are no string fields, so no limits apply and the body is empty. EncodeToJson still
        /// calls it first, matching the other message classes.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }//class PlayerBackendData

}// namespace NetIOLayer
