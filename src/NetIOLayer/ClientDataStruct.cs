/*
 * Defines LitJson message classes for a client protocol, and every class has the same set of
 * methods. EncodeToJson writes the public fields under short one-letter keys and skips any field
 * that is zero, empty or Invalid. DecodeFromJson reads those keys back and assigns only values of
 * the expected JSON type. EncodeToString and DecodeFromString wrap these two for plain strings,
 * and the string decoder logs and returns false when parsing throws. VerifyFieldLength, which
 * encoding calls first, truncates over-long strings and lists in place, ResetMsg restores
 * constructor defaults, and RandFillSelf fills fields through ProtocolHelper. Decoding leaves
 * absent fields untouched and appends to lists, so a reused instance should be reset before
 * decoding.
 */
using System;
using System.Collections.Generic;
using LitJson;
using NetIOLayer;
namespace NetIOLayer
{
    /// <summary>
    /// Carries a user's tower progress as four ints under keys a, i, b and v; the two bitsets
    /// travel as plain signed JSON integers, so a value with bit 31 set is written as a negative
    /// number.
    /// </summary>
    public class SavePlayerTowerPassData
    {
        public int user_id;  //id	
        public int tower_max_pass_id;  //最高通关关卡id	1开始标号，0未通关一关
        /// <summary>
        /// Sent and received as a whole int; nothing in this class sets or tests individual bits.
        /// </summary>
        public int tower_pass_bitset0031_clear;  //关卡通关bitset(0~31位, 清零位 1改为0)
        public int tower_pass_bitset0031_const;  //关卡通关bitset(0~31位, 原值)
        
        public SavePlayerTowerPassData()
        {
            // Zero is the value EncodeToJson treats as absent for every field here, so a fresh
            // instance encodes as {}.
            user_id =0;
            tower_max_pass_id =0;
            tower_pass_bitset0031_clear =0;
            tower_pass_bitset0031_const =0;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            // Encoding normalises fields first; here there is nothing to trim, but the call keeps
            // the same order as the classes that do truncate.
            VerifyFieldLength();
            writer.WriteObjectStart();
            // A zero field is left out entirely, so the receiver sees no key and keeps its own
            // value; e.g. tower_max_pass_id 0 produces no i key at all.
            if (user_id!=0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            if (tower_max_pass_id!=0)
            {
                writer.WritePropertyName("i");
                writer.Write(tower_max_pass_id);
            }
            if (tower_pass_bitset0031_clear!=0)
            {
                writer.WritePropertyName("b");
                writer.Write(tower_pass_bitset0031_clear);
            }
            if (tower_pass_bitset0031_const!=0)
            {
                writer.WritePropertyName("v");
                writer.Write(tower_pass_bitset0031_const);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the root is not a JSON object; missing keys and non-int values
        /// are skipped silently and the method still returns true, leaving those fields as they
        /// were before the call.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("a"))
            {
                JsonData tmpData = jsonData["a"];
                if (tmpData.IsInt)
                {
                    // The IsInt guard means only int-typed JsonData reaches this explicit
                    // conversion; a string or fractional value under a is ignored.
                    user_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("i"))
            {
                JsonData tmpData = jsonData["i"];
                if (tmpData.IsInt)
                {
                    tower_max_pass_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("b"))
            {
                JsonData tmpData = jsonData["b"];
                if (tmpData.IsInt)
                {
                    tower_pass_bitset0031_clear = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("v"))
            {
                JsonData tmpData = jsonData["v"];
                if (tmpData.IsInt)
                {
                    tower_pass_bitset0031_const = (int) tmpData;
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            // The parameterless JsonWriter collects its output internally and ToString returns it,
            // so each call yields exactly one JSON object for this message.
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                // The whole string is parsed into a JsonData tree before any field is assigned, so
                // a parse exception leaves this object unchanged.
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, and callers only see the false return; a
                // well-formed non-object such as an array instead returns false from
                // DecodeFromJson without logging.
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Replaces every field with a value from ProtocolHelper.GetRandNumber; no relation between
        /// the maximum pass id and the bitsets is kept.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            tower_max_pass_id = ProtocolHelper.GetRandNumber();
            tower_pass_bitset0031_clear = ProtocolHelper.GetRandNumber();
            tower_pass_bitset0031_const = ProtocolHelper.GetRandNumber();
            
        }

        /// <summary>
        /// Restores the same all-zero state the constructor sets, after which EncodeToString
        /// returns {}.
        /// </summary>
        public void ResetMsg()
        {
            user_id =0;
            tower_max_pass_id =0;
            tower_pass_bitset0031_clear =0;
            tower_pass_bitset0031_const =0;
        }

        /// <summary>
        /// This class has no string or list to bound, so the method does nothing; EncodeToJson
        /// still calls it.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Pairs a user id with a nickname; here the name is written as raw text under key p with no
    /// Base64 step, unlike SetNickNameMsg and SetPetNickCmd, so each end must treat this class's
    /// key as plain text.
    /// </summary>
    public class SavePlayerNickName
    {
        public int user_id;  //id	
        public string nick_name;  //昵称
        /// <summary>
        /// Length limit in UTF-16 chars, used by VerifyFieldLength to truncate and passed to
        /// GenerateRandStr by RandFillSelf; it is static and not readonly, so changing it affects
        /// every instance.
        /// </summary>
        public static int nick_name_max_len = 64;
        
        public SavePlayerNickName()
        {
            user_id =0;
            // Starts empty rather than null; EncodeToJson skips both.
            nick_name = "";
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            // Because truncation happens here, encoding can shorten nick_name on this object
            // itself, not only in the output.
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (user_id!=0)
            {
                writer.WritePropertyName("a");
                writer.Write(user_id);
            }
            if (nick_name !=null && nick_name.Length > 0)
            {
                writer.WritePropertyName("p");
                writer.Write(nick_name);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("a"))
            {
                JsonData tmpData = jsonData["a"];
                if (tmpData.IsInt)
                {
                    user_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("p"))
            {
                JsonData tmpData = jsonData["p"];
                // A non-string p is ignored and nick_name keeps its previous value; a decoded name
                // is not length-checked until the next encode.
                if (tmpData.IsString)
                {
                    nick_name = (string) tmpData;
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();
            nick_name = ProtocolHelper.GenerateRandStr(nick_name_max_len);
        }

        public void ResetMsg()
        {
            user_id =0;
            nick_name = "";
        }

        /// <summary>
        /// Keeps the first nick_name_max_len chars and logs an error; e.g. a 70-char name keeps
        /// chars 0 to 63 and loses the last 6.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (nick_name !=null && nick_name.Length > nick_name_max_len)
            {
                // The class does not override ToString, so this prints the type's full name,
                // giving a log line like NetIOLayer.SavePlayerNickName.nick_name LengthOverFlow.
                MyLogger.LogError(this.ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }
        }
    }

    /// <summary>
    /// Asks for a skill upgrade on one role, with role_id under r and skill_index under s; a zero
    /// in either is left out.
    /// </summary>
    public class SkillLevelUpCmd
    {
        public int role_id;  //英雄id	
        public int skill_index;  //技能	1左键技能2右键技能3buff技能
        
        public SkillLevelUpCmd()
        {
            role_id =0;
            skill_index =0;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (role_id!=0)
            {
                writer.WritePropertyName("r");
                writer.Write(role_id);
            }
            if (skill_index!=0)
            {
                writer.WritePropertyName("s");
                writer.Write(skill_index);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    role_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("s"))
            {
                JsonData tmpData = jsonData["s"];
                if (tmpData.IsInt)
                {
                    skill_index = (int) tmpData;
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Random skill_index values are not limited to the slots named in the field comment.
        /// </summary>
        public void RandFillSelf()
        {
            role_id = ProtocolHelper.GetRandNumber();
            skill_index = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            role_id =0;
            skill_index =0;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Same shape as SkillLevelUpCmd, and equip_part even uses the same key s, so only the message
    /// type tells the receiver which field the number belongs to.
    /// </summary>
    public class EquipLevelUpCmd
    {
        public int role_id;  //英雄id	
        public int equip_part;  //装备部位	1头盔2武器3项链4手镯5铠甲6戒指
        
        public EquipLevelUpCmd()
        {
            role_id =0;
            equip_part =0;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (role_id!=0)
            {
                writer.WritePropertyName("r");
                writer.Write(role_id);
            }
            if (equip_part!=0)
            {
                writer.WritePropertyName("s");
                writer.Write(equip_part);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    role_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("s"))
            {
                JsonData tmpData = jsonData["s"];
                if (tmpData.IsInt)
                {
                    equip_part = (int) tmpData;
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            role_id = ProtocolHelper.GetRandNumber();
            equip_part = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            role_id =0;
            equip_part =0;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Purchase request with goods_id under g and goods_num under n; a zero count is omitted and
    /// reads back as 0 only on a fresh or reset instance.
    /// </summary>
    public class BuyGoodsCmd
    {
        public int goods_id;  //物品id	
        public int goods_num;  //购买个数	
        
        public BuyGoodsCmd()
        {
            goods_id =0;
            goods_num =0;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (goods_id!=0)
            {
                writer.WritePropertyName("g");
                writer.Write(goods_id);
            }
            // Only zero is skipped; negative counts are written as they are.
            if (goods_num!=0)
            {
                writer.WritePropertyName("n");
                writer.Write(goods_num);
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsInt)
                {
                    goods_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("n"))
            {
                JsonData tmpData = jsonData["n"];
                if (tmpData.IsInt)
                {
                    goods_num = (int) tmpData;
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            goods_id = ProtocolHelper.GetRandNumber();
            goods_num = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            goods_id =0;
            goods_num =0;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Reply form of BuyGoodsCmd using the same g and n keys plus response_code under r, so a
    /// BuyGoodsCmd decoding this JSON would still fill goods_id and goods_num and ignore r.
    /// </summary>
    public class BuyGoodsMsg
    {
        public int goods_id;  //物品id	
        public int goods_num;  //购买个数	
        public EResponseCode response_code;
        
        public BuyGoodsMsg()
        {
            goods_id =0;
            goods_num =0;
            // Invalid is both the default and the value EncodeToJson treats as not set.
            response_code = EResponseCode.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (goods_id!=0)
            {
                writer.WritePropertyName("g");
                writer.Write(goods_id);
            }
            if (goods_num!=0)
            {
                writer.WritePropertyName("n");
                writer.Write(goods_num);
            }
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                // The enum goes on the wire as its underlying int.
                writer.Write(((int)response_code));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsInt)
                {
                    goods_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("n"))
            {
                JsonData tmpData = jsonData["n"];
                if (tmpData.IsInt)
                {
                    goods_num = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    // Any int is cast to the enum, including numbers with no named member, because
                    // C# enum casts do not check the value.
                    response_code = (EResponseCode) ((int) tmpData);
                }
            }
            
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// response_code is not randomized and keeps whatever value it had.
        /// </summary>
        public void RandFillSelf()
        {
            goods_id = ProtocolHelper.GetRandNumber();
            goods_num = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            goods_id =0;
            goods_num =0;
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Carries a skin id under g and a response code under r, following the BuyGoodsMsg pattern
    /// with one data field.
    /// </summary>
    public class SetCtrlSkinMsg
    {
        public int skin_id;  //皮肤id	
        public EResponseCode response_code;
        
        public SetCtrlSkinMsg()
        {
            skin_id =0;
            response_code = EResponseCode.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (skin_id!=0)
            {
                writer.WritePropertyName("g");
                writer.Write(skin_id);
            }
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                writer.Write(((int)response_code));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsInt)
                {
                    skin_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    response_code = (EResponseCode) ((int) tmpData);
                }
            }
            
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Only skin_id is randomized; response_code stays as it was.
        /// </summary>
        public void RandFillSelf()
        {
            skin_id = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            skin_id =0;
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Same layout as SetCtrlSkinMsg, with avatar_id under g.
    /// </summary>
    public class SetAvatarMsg
    {
        public int avatar_id;  //头像id	
        public EResponseCode response_code;
        
        public SetAvatarMsg()
        {
            avatar_id =0;
            response_code = EResponseCode.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (avatar_id!=0)
            {
                writer.WritePropertyName("g");
                writer.Write(avatar_id);
            }
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                writer.Write(((int)response_code));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsInt)
                {
                    avatar_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    response_code = (EResponseCode) ((int) tmpData);
                }
            }
            
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            avatar_id = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            avatar_id =0;
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Carries a nickname under g as EncodeStringToBase64 output, magic_diamond under d and
    /// response_code under r.
    /// </summary>
    public class SetNickNameMsg
    {
        public string nick_name;  //玩家昵称	
        public int magic_diamond;  //魔晶
        /// <summary>
        /// Checked against the plain nickname before EncodeStringToBase64 runs, not against the
        /// encoded text written under g.
        /// </summary>
        public static int nick_name_max_len = 64;  //昵称最大长度
        public EResponseCode response_code;
        
        public SetNickNameMsg()
        {
            nick_name = "";
            magic_diamond =0;
            response_code = EResponseCode.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (nick_name !=null && nick_name.Length > 0)
            {
                writer.WritePropertyName("g");
                // The JSON value under g is the helper's encoded form, not the raw name;
                // DecodeFromJson passes the g string through DecodeBase64ToString.
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }
            if (magic_diamond!=0)
            {
                writer.WritePropertyName("d");
                writer.Write(magic_diamond);
            }
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                writer.Write(((int)response_code));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsString)
                {
                    // The length limit is not applied on decode, so a longer decoded name stays
                    // intact until the next EncodeToJson truncates it.
                    nick_name = ProtocolHelper.DecodeBase64ToString((string) tmpData);
                }
            }
            if(jsonData.ContainsKey("d"))
            {
                JsonData tmpData = jsonData["d"];
                if (tmpData.IsInt)
                {
                    magic_diamond = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    response_code = (EResponseCode) ((int) tmpData);
                }
            }
            
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// response_code is not randomized.
        /// </summary>
        public void RandFillSelf()
        {
            nick_name = ProtocolHelper.GenerateRandStr(nick_name_max_len);
            magic_diamond = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            nick_name = "";
            magic_diamond =0;
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
            if (nick_name !=null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(this.ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }
        }
    }

    /// <summary>
    /// Carries the selected pet id under g, its combat value under p and response_code under r.
    /// </summary>
    public class SetCtrlPetMsg
    {
        public int pet_id;  //宠物id	
        public int pet_combat_value;  //宠物战斗力
        public EResponseCode response_code;
        
        public SetCtrlPetMsg()
        {
            pet_id =0;
            pet_combat_value =0;
            response_code = EResponseCode.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (pet_id!=0)
            {
                writer.WritePropertyName("g");
                writer.Write(pet_id);
            }
            // A combat value of 0 looks the same on the wire as one that was never set.
            if (pet_combat_value!=0)
            {
                writer.WritePropertyName("p");
                writer.Write(pet_combat_value);
            }
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                writer.Write(((int)response_code));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsInt)
                {
                    pet_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("p"))
            {
                JsonData tmpData = jsonData["p"];
                if (tmpData.IsInt)
                {
                    pet_combat_value = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    response_code = (EResponseCode) ((int) tmpData);
                }
            }
            
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            pet_id = ProtocolHelper.GetRandNumber();
            pet_combat_value = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            pet_id =0;
            pet_combat_value =0;
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Names a pet under g and lists ItemUnit entries under p, written as a JSON array of each
    /// item's own encoded object.
    /// </summary>
    public class FeedPetExpItemCmd
    {
        public int pet_id;  //宠物id	
        public List<ItemUnit> item_list;
        /// <summary>
        /// Static cap on item_list; longer lists are cut back to this many entries on encode, and
        /// RandFillSelf appends exactly this many.
        /// </summary>
        public static int item_list_max_len = 30;
        
        public FeedPetExpItemCmd()
        {
            pet_id =0;
            // The list is created here; encode, decode, verify and reset all use it directly.
            item_list = new List<ItemUnit>();
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (pet_id!=0)
            {
                writer.WritePropertyName("g");
                writer.Write(pet_id);
            }
            // An empty list writes no p key at all rather than an empty array.
            if (item_list.Count > 0)
            {
                writer.WritePropertyName("p");
                writer.WriteArrayStart();
                foreach (ItemUnit it in item_list)
                {
                    // Each ItemUnit writes its own object inside the open array, so list order is
                    // wire order.
                    it.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsInt)
                {
                    pet_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("p"))
            {
                JsonData tmpData = jsonData["p"];
                // Each array element becomes a new ItemUnit; the return of its DecodeFromJson is
                // not checked, so a malformed element still adds an entry.
                if (tmpData.IsArray)
                {
                    for (int i = 0; i < tmpData.Count; i++)
                    {
                        var tmpvalue = new ItemUnit();
                        tmpvalue.DecodeFromJson(tmpData[i]);
                        // Items are appended to the existing list, so decoding into an instance
                        // that already holds items keeps the old ones in front; call ResetMsg
                        // first for a clean decode. The cap is not enforced here.
                        item_list.Add(tmpvalue);
                    }
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends item_list_max_len random items after any already present; e.g. 5 existing plus
        /// 30 new gives 35, and the next encode drops the last 5.
        /// </summary>
        public void RandFillSelf()
        {
            pet_id = ProtocolHelper.GetRandNumber();
            for (int i = 0; i < item_list_max_len; i++)
            {
                var tmpvalue = new ItemUnit();
                tmpvalue.RandFillSelf();
                item_list.Add(tmpvalue);
            }
        }

        public void ResetMsg()
        {
            pet_id =0;
            // Clear keeps the same list object, so any other reference to it also sees it empty.
            item_list.Clear();
        }

        /// <summary>
        /// Trims the list first, then lets each remaining ItemUnit bound its own fields.
        /// </summary>
        public void VerifyFieldLength()
        {
            if (item_list.Count > item_list_max_len)
            {
                MyLogger.LogError(this.ToString() + ".item_list LengthOverFlow");
                // RemoveRange(start, count) keeps the first item_list_max_len entries; with 35
                // items it removes 5 starting at index 30.
                item_list.RemoveRange(item_list_max_len,item_list.Count - item_list_max_len);
            }
            foreach( ItemUnit it in item_list)
            {
                it.VerifyFieldLength();
            }
        }
    }

    /// <summary>
    /// Renames a pet, with pet_id under d, the nickname under g passed through EncodeStringToBase64
    /// as in SetNickNameMsg, and response_code under r.
    /// </summary>
    public class SetPetNickCmd
    {
        public int pet_id;  //宠物id	
        public string nick_name;  //昵称
        public static int nick_name_max_len = 64;
        public EResponseCode response_code;
        
        public SetPetNickCmd()
        {
            pet_id =0;
            nick_name = "";
            response_code = EResponseCode.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (pet_id!=0)
            {
                writer.WritePropertyName("d");
                writer.Write(pet_id);
            }
            // VerifyFieldLength has already run, so at most nick_name_max_len chars are passed to
            // the encoder.
            if (nick_name !=null && nick_name.Length > 0)
            {
                writer.WritePropertyName("g");
                writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
            }
            if (response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                writer.Write(((int)response_code));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("d"))
            {
                JsonData tmpData = jsonData["d"];
                if (tmpData.IsInt)
                {
                    pet_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsString)
                {
                    // No length check on decode; truncation waits for the next encode.
                    nick_name = ProtocolHelper.DecodeBase64ToString((string) tmpData);
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    response_code = (EResponseCode) ((int) tmpData);
                }
            }
            
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            pet_id = ProtocolHelper.GetRandNumber();
            nick_name = ProtocolHelper.GenerateRandStr(nick_name_max_len);
        }

        public void ResetMsg()
        {
            pet_id =0;
            nick_name = "";
            response_code = EResponseCode.Invalid;
        }

        public void VerifyFieldLength()
        {
            if (nick_name !=null && nick_name.Length > nick_name_max_len)
            {
                MyLogger.LogError(this.ToString() + ".nick_name LengthOverFlow");
                nick_name = nick_name.Substring(0, nick_name_max_len);
            }
        }
    }

    /// <summary>
    /// One obtained-item entry with item_id under d, item_num under g and obtain_item_type under r;
    /// ObtainItemList uses it as its element type.
    /// </summary>
    public class ObtainItemGrid
    {
        public int item_id; 
        public int item_num; 
        public EObtainItemType obtain_item_type;
        
        public ObtainItemGrid()
        {
            item_id =0;
            item_num =0;
            obtain_item_type = EObtainItemType.Invalid;
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            if (item_id!=0)
            {
                writer.WritePropertyName("d");
                writer.Write(item_id);
            }
            if (item_num!=0)
            {
                writer.WritePropertyName("g");
                writer.Write(item_num);
            }
            // Compared with 0 rather than a named member, so the type is omitted whenever its
            // underlying value is zero.
            if (obtain_item_type != 0)
            {
                writer.WritePropertyName("r");
                writer.Write(((int)obtain_item_type));
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("d"))
            {
                JsonData tmpData = jsonData["d"];
                if (tmpData.IsInt)
                {
                    item_id = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("g"))
            {
                JsonData tmpData = jsonData["g"];
                if (tmpData.IsInt)
                {
                    item_num = (int) tmpData;
                }
            }
            if(jsonData.ContainsKey("r"))
            {
                JsonData tmpData = jsonData["r"];
                if (tmpData.IsInt)
                {
                    // As with response codes, any int is accepted as an EObtainItemType.
                    obtain_item_type = (EObtainItemType) ((int) tmpData);
                }
            }
            
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// obtain_item_type is not randomized and keeps its current value.
        /// </summary>
        public void RandFillSelf()
        {
            item_id = ProtocolHelper.GetRandNumber();
            item_num = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg()
        {
            item_id =0;
            item_num =0;
            obtain_item_type = EObtainItemType.Invalid;
        }

        /// <summary>
        /// Nothing to bound; ObtainItemList.VerifyFieldLength still calls it on each element.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    }

    /// <summary>
    /// Wraps a list of ObtainItemGrid under key d, with the same rules as
    /// FeedPetExpItemCmd.item_list: appended on decode, trimmed on encode.
    /// </summary>
    public class ObtainItemList
    {
        public List<ObtainItemGrid> data_array;
        /// <summary>
        /// Static cap shared by all instances.
        /// </summary>
        public static int data_array_max_len = 30;
        
        public ObtainItemList()
        {
            data_array = new List<ObtainItemGrid>();
        }
        
        public void EncodeToJson(JsonWriter writer)
        {
            VerifyFieldLength();
            writer.WriteObjectStart();
            // With no entries, the output is just {}.
            if (data_array.Count > 0)
            {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (ObtainItemGrid it in data_array)
                {
                    it.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData)
        {
            if(jsonData.IsObject == false)
            {
                return false;
            }
            if(jsonData.ContainsKey("d"))
            {
                JsonData tmpData = jsonData["d"];
                if (tmpData.IsArray)
                {
                    // Elements are decoded in array order into new grids and appended; a
                    // non-object element leaves its grid at constructor defaults, because
                    // ObtainItemGrid.DecodeFromJson returns false before reading any key, and that
                    // grid is still added.
                    for (int i = 0; i < tmpData.Count; i++)
                    {
                        var tmpvalue = new ObtainItemGrid();
                        tmpvalue.DecodeFromJson(tmpData[i]);
                        data_array.Add(tmpvalue);
                    }
                }
            }
            return true;
        }
        
        public string EncodeToString()
        {
            var jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf()
        {
            // Appends data_array_max_len random grids after any existing entries, so a non-empty
            // list grows past the cap until the next encode trims it.
            for (int i = 0; i < data_array_max_len; i++)
            {
                var tmpvalue = new ObtainItemGrid();
                tmpvalue.RandFillSelf();
                data_array.Add(tmpvalue);
            }
        }

        public void ResetMsg()
        {
            // Empties the list in place rather than replacing it.
            data_array.Clear();
        }

        public void VerifyFieldLength()
        {
            if (data_array.Count > data_array_max_len)
            {
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                // e.g. with 31 entries this is RemoveRange(30, 1), which drops only the last grid.
                data_array.RemoveRange(data_array_max_len,data_array.Count - data_array_max_len);
            }
            // Each remaining grid runs its own VerifyFieldLength, which has nothing to trim in
            // ObtainItemGrid.
            foreach( ObtainItemGrid it in data_array)
            {
                it.VerifyFieldLength();
            }
        }
    }
}
