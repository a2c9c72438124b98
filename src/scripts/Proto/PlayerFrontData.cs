/*
 * Holds a player's displayed profile and progress values (one Base64-encoded nick_name plus
 * twenty-four integers) and converts them to and from a JSON object with one-letter keys.
 * EncodeToJson trims nick_name to nick_name_max_len via VerifyFieldLength, then writes only
 * non-zero integers and a non-empty name. DecodeFromJson reads each key back when it is present
 * with the expected type, and Base64-decodes the name. EncodeToString and DecodeFromString add
 * LitJson text handling, with errors logged and reported as false. RandFillSelf and ResetMsg fill
 * every field with random or default values.
 */
using System;

namespace NetIOLayer
{
    /// <summary>
    /// Fields are public and mutated in place. Keys missing from incoming JSON leave prior values
    /// untouched, so call ResetMsg before decoding into a reused instance if stale values must not
    /// survive.
    /// </summary>
    public class PlayerFrontData
    {
        /// <summary>
        /// Key i, as in PlayerBackendData; LoginSuccess uses u for its user_id.
        /// </summary>
        public int user_id = 0; //user_id
        /// <summary>
        /// Stored as plain text here and Base64-encoded only on the wire, under key n. The limit
        /// check counts string.Length, not encoded bytes.
        /// </summary>
        public string nick_name = ""; //角色名 最大64字节
        public int avatar_id = 0; //头像
        public int player_level = 0; //等级
        public int player_exp = 0; //经验
        /// <summary>
        /// Key g. The currency values are ordinary ints with no range checks here; negative values
        /// are still non-zero and get written.
        /// </summary>
        public int magic_crystal = 0; //水晶
        public int magic_diamond = 0; //魔钻
        public int ctrl_skin_id = 0; //角色皮肤
        public int ctrl_pet_id = 0; //宠物id
        public int ctrl_pet_combat_value = 0; //宠物战力
        /// <summary>
        /// Copied as a whole int; this class never tests or sets individual bits. Every bit
        /// survives the round trip, including bit 31, which makes the int negative but still
        /// non-zero, so it is still written.
        /// </summary>
        public int guide_bitset = 0; //新手引导
        public int recharge_bitset = 0; //充值标志
        /// <summary>
        /// Keys c and m. Note that m here is month_card2_expired, whereas PlayerBackendData uses m
        /// for max_sp_map_id.
        /// </summary>
        public int month_card1_expired = 0; //月卡1到期时间
        public int month_card2_expired = 0; //月卡2到期时间
        public int daily_sign_time = 0; //每日签到时间
        public int global_sign_count = 0; //签到天数
        public int total_achievement_point = 0; //成就点数
        /// <summary>
        /// Worked example: if bits 0 and 3 are set, the value is 1 + 8 = 9 and is written as "f":9.
        /// With no bits set, the value is 0 and the key is dropped.
        /// </summary>
        public int prize_achievement_bitset = 0; //获取奖励的成就，按位存0-31
        public int total_mission_point = 0; //每日任务点数
        /// <summary>
        /// Same layout as prize_achievement_bitset, written under key k. Clearing it to 0 removes
        /// the key from the encoded object.
        /// </summary>
        public int prize_mission_bitset = 0; //当天领奖的任务，按位存0-31
        public int tower_max_pass_id = 0; //尖塔，最大通关的关卡
        public int tower_daily_prize_time = 0; //尖塔，每日奖励领取时间
        /// <summary>
        /// Nothing in this class treats the const and clear sets differently; both are copied as
        /// plain ints, under keys q and v.
        /// </summary>
        public int tower_pass_bitset0031_const = 0; //尖塔，不会刷新的通关奖励
        public int tower_pass_bitset0031_clear = 0; //尖塔，会刷新的通关奖励
        public int chat_lock_end_time = 0; //聊天锁定时间

        public PlayerFrontData()
        {
            user_id = 0;
            nick_name = "";
            avatar_id = 0;
            player_level = 0;
            player_exp = 0;
            magic_crystal = 0;
            magic_diamond = 0;
            ctrl_skin_id = 0;
            ctrl_pet_id = 0;
            ctrl_pet_combat_value = 0;
            guide_bitset = 0;
            recharge_bitset = 0;
            month_card1_expired = 0;
            month_card2_expired = 0;
            daily_sign_time = 0;
            global_sign_count = 0;
            total_achievement_point = 0;
            prize_achievement_bitset = 0;
            total_mission_point = 0;
            prize_mission_bitset = 0;
            tower_max_pass_id = 0;
            tower_daily_prize_time = 0;
            tower_pass_bitset0031_const = 0;
            tower_pass_bitset0031_clear = 0;
            chat_lock_end_time = 0;
        }

        /// <summary>
        /// Compared with nick_name.Length in VerifyFieldLength. It is public and writable, so a
        /// change applies to every instance, while RandFillSelf keeps passing the literal 64.
        /// </summary>
        public static int nick_name_max_len = 64;

        /// <summary>
        /// Trims nick_name first, so encoding can change this object. Only non-zero ints and a
        /// non-empty name are written. For example, user_id 3, player_level 10 and nick_name "ab"
        /// with all else zero give {"i":3,"n":&lt;Base64 of ab&gt;,"l":10}, in the order of the
        /// writes below.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (user_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(user_id);
            }
            // A null or empty name is omitted entirely; a decoder that finds no n key keeps its
            // current nick_name.
            if (nick_name != null && nick_name.Length > 0)
            {
                writer.WritePropertyName("n");
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }
            if (avatar_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(avatar_id);
            }
            if (player_level != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(player_level);
            }
            // Ints are written as JSON numbers without conversion, so DecodeFromJson's IsInt check
            // accepts them back.
            if (player_exp != 0)
            {
                writer.WritePropertyName("e");
                writer.Write(player_exp);
            }
            if (magic_crystal != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(magic_crystal);
            }
            if (magic_diamond != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(magic_diamond);
            }
            if (ctrl_skin_id != 0)
            {
                writer.WritePropertyName("h");
                writer.Write(ctrl_skin_id);
            }
            if (ctrl_pet_id != 0)
            {
                writer.WritePropertyName("p");
                writer.Write(ctrl_pet_id);
            }
            if (ctrl_pet_combat_value != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(ctrl_pet_combat_value);
            }
            if (guide_bitset != 0)
            {
                writer.WritePropertyName("u");
                writer.Write(guide_bitset);
            }
            if (recharge_bitset != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(recharge_bitset);
            }
            // Expiry and timestamp fields such as these are plain ints here; zero means unset and
            // is not written.
            if (month_card1_expired != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(month_card1_expired);
            }
            if (month_card2_expired != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(month_card2_expired);
            }
            if (daily_sign_time != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(daily_sign_time);
            }
            if (global_sign_count != 0)
            {
                writer.WritePropertyName("o");
                writer.Write(global_sign_count);
            }
            if (total_achievement_point != 0)
            {
                writer.WritePropertyName("b");
                writer.Write(total_achievement_point);
            }
            if (prize_achievement_bitset != 0)
            {
                writer.WritePropertyName("f");
                writer.Write(prize_achievement_bitset);
            }
            if (total_mission_point != 0)
            {
                writer.WritePropertyName("j");
                writer.Write(total_mission_point);
            }
            if (prize_mission_bitset != 0)
            {
                writer.WritePropertyName("k");
                writer.Write(prize_mission_bitset);
            }
            // The tower fields use x, w, q and v. These letters must match the reads in
            // DecodeFromJson exactly, since no shared key table exists in this file.
            if (tower_max_pass_id != 0)
            {
                writer.WritePropertyName("x");
                writer.Write(tower_max_pass_id);
            }
            if (tower_daily_prize_time != 0)
            {
                writer.WritePropertyName("w");
                writer.Write(tower_daily_prize_time);
            }
            if (tower_pass_bitset0031_const != 0)
            {
                writer.WritePropertyName("q");
                writer.Write(tower_pass_bitset0031_const);
            }
            if (tower_pass_bitset0031_clear != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(tower_pass_bitset0031_clear);
            }
            if (chat_lock_end_time != 0)
            {
                writer.WritePropertyName("y");
                writer.Write(chat_lock_end_time);
            }
            // Closes the object even when nothing but the braces was written, so an all-default
            // instance encodes to {}.
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only for non-object input; otherwise it returns true, whether or not any
        /// key matched. Each field changes only when its key is present and of the right type. For
        /// example, {"l":"5"} leaves player_level as it was because the value is a string.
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
            if (jsonData.ContainsKey("n"))
            {
                LitJson.JsonData nick_nameJson = jsonData["n"];
                if (nick_nameJson.IsString)
                {
                    // Any exception from the Base64 decode propagates out of DecodeFromJson. By
                    // then user_id may already be updated, and only DecodeFromString catches the
                    // exception.
                    nick_name = ProtocolHelper.DecodeBase64ToString((string)nick_nameJson);
                }
            }
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData avatar_idJson = jsonData["a"];
                if (avatar_idJson.IsInt)
                {
                    avatar_id = (int)avatar_idJson;
                }
            }
            if (jsonData.ContainsKey("l"))
            {
                LitJson.JsonData player_levelJson = jsonData["l"];
                if (player_levelJson.IsInt)
                {
                    player_level = (int)player_levelJson;
                }
            }
            if (jsonData.ContainsKey("e"))
            {
                LitJson.JsonData player_expJson = jsonData["e"];
                if (player_expJson.IsInt)
                {
                    player_exp = (int)player_expJson;
                }
            }
            if (jsonData.ContainsKey("g"))
            {
                LitJson.JsonData magic_crystalJson = jsonData["g"];
                if (magic_crystalJson.IsInt)
                {
                    magic_crystal = (int)magic_crystalJson;
                }
            }
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData magic_diamondJson = jsonData["d"];
                if (magic_diamondJson.IsInt)
                {
                    magic_diamond = (int)magic_diamondJson;
                }
            }
            if (jsonData.ContainsKey("h"))
            {
                LitJson.JsonData ctrl_skin_idJson = jsonData["h"];
                if (ctrl_skin_idJson.IsInt)
                {
                    ctrl_skin_id = (int)ctrl_skin_idJson;
                }
            }
            if (jsonData.ContainsKey("p"))
            {
                LitJson.JsonData ctrl_pet_idJson = jsonData["p"];
                if (ctrl_pet_idJson.IsInt)
                {
                    ctrl_pet_id = (int)ctrl_pet_idJson;
                }
            }
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData ctrl_pet_combat_valueJson = jsonData["t"];
                if (ctrl_pet_combat_valueJson.IsInt)
                {
                    ctrl_pet_combat_value = (int)ctrl_pet_combat_valueJson;
                }
            }
            // Bitset values arrive as ints and are assigned whole; no bit masking happens on
            // decode.
            if (jsonData.ContainsKey("u"))
            {
                LitJson.JsonData guide_bitsetJson = jsonData["u"];
                if (guide_bitsetJson.IsInt)
                {
                    guide_bitset = (int)guide_bitsetJson;
                }
            }
            if (jsonData.ContainsKey("r"))
            {
                LitJson.JsonData recharge_bitsetJson = jsonData["r"];
                if (recharge_bitsetJson.IsInt)
                {
                    recharge_bitset = (int)recharge_bitsetJson;
                }
            }
            if (jsonData.ContainsKey("c"))
            {
                LitJson.JsonData month_card1_expiredJson = jsonData["c"];
                if (month_card1_expiredJson.IsInt)
                {
                    month_card1_expired = (int)month_card1_expiredJson;
                }
            }
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData month_card2_expiredJson = jsonData["m"];
                if (month_card2_expiredJson.IsInt)
                {
                    month_card2_expired = (int)month_card2_expiredJson;
                }
            }
            if (jsonData.ContainsKey("s"))
            {
                LitJson.JsonData daily_sign_timeJson = jsonData["s"];
                if (daily_sign_timeJson.IsInt)
                {
                    daily_sign_time = (int)daily_sign_timeJson;
                }
            }
            if (jsonData.ContainsKey("o"))
            {
                LitJson.JsonData global_sign_countJson = jsonData["o"];
                if (global_sign_countJson.IsInt)
                {
                    global_sign_count = (int)global_sign_countJson;
                }
            }
            if (jsonData.ContainsKey("b"))
            {
                LitJson.JsonData total_achievement_pointJson = jsonData["b"];
                if (total_achievement_pointJson.IsInt)
                {
                    total_achievement_point = (int)total_achievement_pointJson;
                }
            }
            if (jsonData.ContainsKey("f"))
            {
                LitJson.JsonData prize_achievement_bitsetJson = jsonData["f"];
                if (prize_achievement_bitsetJson.IsInt)
                {
                    prize_achievement_bitset = (int)prize_achievement_bitsetJson;
                }
            }
            if (jsonData.ContainsKey("j"))
            {
                LitJson.JsonData total_mission_pointJson = jsonData["j"];
                if (total_mission_pointJson.IsInt)
                {
                    total_mission_point = (int)total_mission_pointJson;
                }
            }
            if (jsonData.ContainsKey("k"))
            {
                LitJson.JsonData prize_mission_bitsetJson = jsonData["k"];
                if (prize_mission_bitsetJson.IsInt)
                {
                    prize_mission_bitset = (int)prize_mission_bitsetJson;
                }
            }
            if (jsonData.ContainsKey("x"))
            {
                LitJson.JsonData tower_max_pass_idJson = jsonData["x"];
                if (tower_max_pass_idJson.IsInt)
                {
                    tower_max_pass_id = (int)tower_max_pass_idJson;
                }
            }
            if (jsonData.ContainsKey("w"))
            {
                LitJson.JsonData tower_daily_prize_timeJson = jsonData["w"];
                if (tower_daily_prize_timeJson.IsInt)
                {
                    tower_daily_prize_time = (int)tower_daily_prize_timeJson;
                }
            }
            if (jsonData.ContainsKey("q"))
            {
                LitJson.JsonData tower_pass_bitset0031_constJson = jsonData["q"];
                if (tower_pass_bitset0031_constJson.IsInt)
                {
                    tower_pass_bitset0031_const = (int)tower_pass_bitset0031_constJson;
                }
            }
            if (jsonData.ContainsKey("v"))
            {
                LitJson.JsonData tower_pass_bitset0031_clearJson = jsonData["v"];
                if (tower_pass_bitset0031_clearJson.IsInt)
                {
                    tower_pass_bitset0031_clear = (int)tower_pass_bitset0031_clearJson;
                }
            }
            if (jsonData.ContainsKey("y"))
            {
                LitJson.JsonData chat_lock_end_timeJson = jsonData["y"];
                if (chat_lock_end_timeJson.IsInt)
                {
                    chat_lock_end_time = (int)chat_lock_end_timeJson;
                }
            }
            // Reaching here means the input was an object, even if every key was missing or
            // mistyped.
            return true;
        }

        /// <summary>
        /// A new JsonWriter per call keeps the result to exactly this one object.
        /// </summary>
        public string EncodeToString()
        {
            LitJson.JsonWriter writer = new LitJson.JsonWriter();
            EncodeToJson(writer);
            return writer.ToString();
        }

        /// <summary>
        /// JSON syntax errors and exceptions raised during field decoding both end up logged and
        /// reported as false. Fields set before the failure stay set.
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
        /// nick_name is requested at its 64 maximum. Any random int that comes back as 0 would be
        /// omitted when encoded.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            nick_name = ProtocolHelper.GenerateRandStr(64);
            avatar_id = ProtocolHelper.GetRandNumber();
            player_level = ProtocolHelper.GetRandNumber();
            player_exp = ProtocolHelper.GetRandNumber();
            magic_crystal = ProtocolHelper.GetRandNumber();
            magic_diamond = ProtocolHelper.GetRandNumber();
            ctrl_skin_id = ProtocolHelper.GetRandNumber();
            ctrl_pet_id = ProtocolHelper.GetRandNumber();
            ctrl_pet_combat_value = ProtocolHelper.GetRandNumber();
            guide_bitset = ProtocolHelper.GetRandNumber();
            recharge_bitset = ProtocolHelper.GetRandNumber();
            month_card1_expired = ProtocolHelper.GetRandNumber();
            month_card2_expired = ProtocolHelper.GetRandNumber();
            daily_sign_time = ProtocolHelper.GetRandNumber();
            global_sign_count = ProtocolHelper.GetRandNumber();
            total_achievement_point = ProtocolHelper.GetRandNumber();
            prize_achievement_bitset = ProtocolHelper.GetRandNumber();
            total_mission_point = ProtocolHelper.GetRandNumber();
            prize_mission_bitset = ProtocolHelper.GetRandNumber();
            tower_max_pass_id = ProtocolHelper.GetRandNumber();
            tower_daily_prize_time = ProtocolHelper.GetRandNumber();
            tower_pass_bitset0031_const = ProtocolHelper.GetRandNumber();
            tower_pass_bitset0031_clear = ProtocolHelper.GetRandNumber();
            chat_lock_end_time = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Restores constructor defaults, which EncodeToJson treats as absent, so a reset object
        /// encodes to {}.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;
            nick_name = "";
            avatar_id = 0;
            player_level = 0;
            player_exp = 0;
            magic_crystal = 0;
            magic_diamond = 0;
            ctrl_skin_id = 0;
            ctrl_pet_id = 0;
            ctrl_pet_combat_value = 0;
            guide_bitset = 0;
            recharge_bitset = 0;
            month_card1_expired = 0;
            month_card2_expired = 0;
            daily_sign_time = 0;
            global_sign_count = 0;
            total_achievement_point = 0;
            prize_achievement_bitset = 0;
            total_mission_point = 0;
            prize_mission_bitset = 0;
            tower_max_pass_id = 0;
            tower_daily_prize_time = 0;
            tower_pass_bitset0031_const = 0;
            tower_pass_bitset0031_clear = 0;
            chat_lock_end_time = 0;
        }

        /// <summary>
        /// nick_name is the only string field, so it is the only one checked. An over-long name,
        /// e.g. 80 chars, is logged and cut to its first 64 chars rather than rejected, and a null
        /// name is skipped. ToString is not overridden here, so the log line starts with the type's
        /// full name.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(nick_name != null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }
        }
    }//class PlayerFrontData

}// namespace NetIOLayer
