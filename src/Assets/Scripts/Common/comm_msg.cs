/*
 * Team and fight-attribute message bodies that convert to and from compact JSON through LitJson,
 * each class with one-letter property keys of its own. Encoding first runs VerifyFieldLength,
 * which trims over-long strings and lists in place, then writes only fields that differ from zero,
 * empty or EResponseCode.Invalid. Decoding writes onto the existing object and leaves any missing
 * or mistyped key untouched, while list keys append to what is already held, so a reused instance
 * needs ResetMsg before DecodeFromJson or DecodeFromString. Nested members and list items are
 * handled by calling their own class's methods of the same names.
 */
using System;
using System.Collections.Generic;

namespace NetIOLayer
{
#region CreateTeamCmd
    /// <summary>
    /// Request body for creating a team. The constructor creates master and no method here replaces
    /// it, so ResetMsg, RandFillSelf and DecodeFromJson all work on that same TeamMemberData
    /// instance, and outside references to it see those changes.
    /// </summary>
    public class CreateTeamCmd
    {
        public int team_id;
        public TeamMemberData master;
        public int map_level_id;
        public int max_member_count;
        
        public CreateTeamCmd()
        {
            team_id = 0;
            master = new TeamMemberData();
            map_level_id = 0;
            max_member_count = 0;
        }
        
        /// <summary>
        /// Keys are "i" team_id, "u" master, "m" map_level_id and "v" max_member_count. A team_id
        /// of 0 writes no "i" key, so a freshly constructed receiver keeps its default 0 and cannot
        /// tell 0 from absent. The "u" key is always written, carrying whatever
        /// TeamMemberData.EncodeToJson emits.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            // Validation runs before the first write so that whatever it adjusts is what gets
            // serialized.
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //i
            if(this.team_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(this.team_id);
            }

            //u
            writer.WritePropertyName("u");
            this.master.EncodeToJson(writer);

            //m
            if(this.map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.map_level_id);
            }

            //v
            if(this.max_member_count != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(this.max_member_count);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the input is not a JSON object. Every other case returns true,
        /// even when keys are missing or have the wrong type, and even when the nested "u" decode
        /// fails, because that result is ignored. Example: {"i":"7","m":3} sets map_level_id to 3
        /// and leaves team_id as it was, since "7" is a string and fails IsInt.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //i
            if (jsonData.ContainsKey("i"))
            {
                LitJson.JsonData value = jsonData["i"];

                if (value.IsInt)
                {
                    this.team_id = (int)value;
                }
            }

            //u
            if (jsonData.ContainsKey("u"))
            {
                LitJson.JsonData value = jsonData["u"];

                this.master.DecodeFromJson(value);
            }

            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.map_level_id = (int)value;
                }
            }

            //v
            if (jsonData.ContainsKey("v"))
            {
                LitJson.JsonData value = jsonData["v"];

                if (value.IsInt)
                {
                    this.max_member_count = (int)value;
                }
            }

            return true;
        }

        /// <summary>
        /// Produces only the JSON object text with no message header, unlike the framed line that
        /// CS_HeartBeat_Ping.EncodeToString builds.
        /// </summary>
        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        /// <summary>
        /// Parse errors from JsonMapper.ToObject and any exception thrown during decoding are
        /// logged and turned into false. Fields assigned before the exception stay assigned, so on
        /// failure the object may be partly updated.
        /// </summary>
        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }
        
        /// <summary>
        /// Test helper that overwrites each scalar with ProtocolHelper.GetRandNumber and randomizes
        /// master in place.
        /// </summary>
        public void RandFillSelf()
        {
            team_id = ProtocolHelper.GetRandNumber();

            master.RandFillSelf();
            
            map_level_id = ProtocolHelper.GetRandNumber();

            max_member_count = ProtocolHelper.GetRandNumber();
        }
        
        /// <summary>
        /// Returns the scalars to their constructor defaults and resets master rather than
        /// reallocating it.
        /// </summary>
        public void ResetMsg()
        {
            team_id = 0;

            master.ResetMsg();
            
            map_level_id = 0;

            max_member_count = 0;
        }
        
        /// <summary>
        /// Only master can need trimming here, because the remaining fields are ints.
        /// </summary>
        public void VerifyFieldLength()
        {
            this.master.VerifyFieldLength();
        }
    };
#endregion

#region CreateTeamRst
    /// <summary>
    /// Reply to team creation. response_code starts as EResponseCode.Invalid, so a code that was
    /// never set is left out of the JSON and a receiver that gets no "r" key keeps Invalid.
    /// </summary>
    public class CreateTeamRst
    {
        public TeamMemberData master;
        public int map_level_id;
        public int team_id;
        public EResponseCode response_code;
        
        public CreateTeamRst()
        {
            master = new TeamMemberData();
            map_level_id = 0;
            team_id = 0;
            response_code = EResponseCode.Invalid;
        }
        
        /// <summary>
        /// Uses the same keys as CreateTeamCmd for the shared fields ("u" master, "m" map_level_id,
        /// "i" team_id). response_code is written under "r" as its Int32 value unless it equals
        /// Invalid.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //u
            writer.WritePropertyName("u");
            this.master.EncodeToJson(writer);

            //m
            if(this.map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.map_level_id);
            }

            //i
            if(this.team_id != 0)
            {
                writer.WritePropertyName("i");
                writer.Write(this.team_id);
            }

            //r
            if(this.response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                writer.Write((Int32)this.response_code);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// The keys are read independently, so their order in the incoming object does not matter.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //u
            if (jsonData.ContainsKey("u"))
            {
                LitJson.JsonData value = jsonData["u"];

                this.master.DecodeFromJson(value);
            }

            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.map_level_id = (int)value;
                }
            }

            //i
            if (jsonData.ContainsKey("i"))
            {
                LitJson.JsonData value = jsonData["i"];

                if (value.IsInt)
                {
                    this.team_id = (int)value;
                }
            }

            //r
            if (jsonData.ContainsKey("r"))
            {
                LitJson.JsonData value = jsonData["r"];

                if (value.IsInt)
                {
                    // The integer is cast straight to EResponseCode, so a number with no named
                    // enum member is kept as that raw value.
                    this.response_code = (EResponseCode)(int)value;
                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }
        
        /// <summary>
        /// Randomizes master, map_level_id and team_id; response_code keeps its current value.
        /// </summary>
        public void RandFillSelf()
        {
            master.RandFillSelf();
            
            map_level_id = ProtocolHelper.GetRandNumber();

            team_id = ProtocolHelper.GetRandNumber();
        }
        
        /// <summary>
        /// Besides the other fields, this puts response_code back to Invalid, so a reset reply
        /// encodes without an "r" key.
        /// </summary>
        public void ResetMsg()
        {
            master.ResetMsg();
            
            map_level_id = 0;

            team_id = 0;
            
            response_code = EResponseCode.Invalid;
        }
        
        public void VerifyFieldLength()
        {
            this.master.VerifyFieldLength();
        }
    };
#endregion

#region JoinTeamCmd
    /// <summary>
    /// Request to join a team. Here team_id travels under "m", the key that other classes in this
    /// namespace use for map_level_id, so key letters must always be read per class.
    /// </summary>
    public class JoinTeamCmd
    {
        public TeamMemberData member;
        public int team_id;
        
        public JoinTeamCmd()
        {
            member = new TeamMemberData();
            team_id = 0;
        }
        
        /// <summary>
        /// The output holds at most two keys: "u" is always present and "m" appears only for a
        /// non-zero team_id.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //u
            writer.WritePropertyName("u");
            this.member.EncodeToJson(writer);

            //m
            if(this.team_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.team_id);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A JSON object with neither key still returns true and leaves both fields unchanged.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //u
            if (jsonData.ContainsKey("u"))
            {
                LitJson.JsonData value = jsonData["u"];

                this.member.DecodeFromJson(value);
            }

            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.team_id = (int)value;
                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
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
            member.RandFillSelf();
            
            team_id = ProtocolHelper.GetRandNumber();
        }
        
        public void ResetMsg()
        {
            member.ResetMsg();
            
            team_id = 0;
        }
        
        public void VerifyFieldLength()
        {
            this.member.VerifyFieldLength();
        }
    };
#endregion

#region JoinTeamRst
    /// <summary>
    /// Join reply. team_id is keyed "t" here while CreateTeamRst uses "i", so the two replies
    /// cannot be decoded with each other's key map.
    /// </summary>
    public class JoinTeamRst
    {
        public TeamMemberData member;
        public int map_level_id;
        public int team_id;
        public EResponseCode response_code;
        
        public JoinTeamRst()
        {
            member = new TeamMemberData();
            map_level_id = 0;
            team_id = 0;
            response_code = EResponseCode.Invalid;
        }
        
        /// <summary>
        /// Same omission rules as CreateTeamRst: zero ints and an Invalid response_code are
        /// dropped, and "u" is always written.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //u
            writer.WritePropertyName("u");
            this.member.EncodeToJson(writer);

            //m
            if(this.map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.map_level_id);
            }

            //t
            if(this.team_id != 0)
            {
                writer.WritePropertyName("t");
                writer.Write(this.team_id);
            }

            //r
            if(this.response_code != EResponseCode.Invalid)
            {
                writer.WritePropertyName("r");
                writer.Write((Int32)this.response_code);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// An "r" value that is not an integer is skipped, leaving response_code as it was, which
        /// is Invalid on a fresh or reset object.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //u
            if (jsonData.ContainsKey("u"))
            {
                LitJson.JsonData value = jsonData["u"];

                this.member.DecodeFromJson(value);
            }

            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.map_level_id = (int)value;
                }
            }

            //t
            if (jsonData.ContainsKey("t"))
            {
                LitJson.JsonData value = jsonData["t"];

                if (value.IsInt)
                {
                    this.team_id = (int)value;
                }
            }

            //r
            if (jsonData.ContainsKey("r"))
            {
                LitJson.JsonData value = jsonData["r"];

                if (value.IsInt)
                {
                    this.response_code = (EResponseCode)(int)value;
                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }
        
        /// <summary>
        /// Randomizes member, map_level_id and team_id; response_code keeps its current value.
        /// </summary>
        public void RandFillSelf()
        {
            member.RandFillSelf();
            
            map_level_id = ProtocolHelper.GetRandNumber();

            team_id = ProtocolHelper.GetRandNumber();
        }
        
        public void ResetMsg()
        {
            member.ResetMsg();
            
            map_level_id = 0;

            team_id = 0;
            
            response_code = EResponseCode.Invalid;
        }
        
        public void VerifyFieldLength()
        {
            this.member.VerifyFieldLength();
        }
    };
#endregion

#region TeamMatchMember
    /// <summary>
    /// Per-player snapshot sent inside a match request. The static limits cap nick_name at 64
    /// characters and skill_list at 3 entries; they are public, non-readonly statics, so changing
    /// one alters trimming and RandFillSelf for every instance.
    /// </summary>
    public class TeamMatchMember
    {
        public static int nick_name_max_len = 64;
        public static int skill_list_max_len = 3;

        public int user_id;
        public int gate_id;
        public int client_session_id;
        public string nick_name;
        public int avatar_id;
        public int player_level;
        public int skin_id;
        public List<int> skill_list;
        public int combat_value;
        
        public TeamMatchMember()
        {
            user_id = 0;
            gate_id = 0;
            client_session_id = 0;
            nick_name = "";
            avatar_id = 0;
            player_level = 0;
            skin_id = 0;
            skill_list = new List<int>();
            combat_value = 0;
        }
        
        /// <summary>
        /// Ints are omitted when 0, nick_name when null or empty, and skill_list when it has no
        /// entries. Skills are written as a plain JSON array of numbers in list order under "e".
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //m
            if(this.user_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.user_id);
            }

            //g
            if(this.gate_id != 0)
            {
                writer.WritePropertyName("g");
                writer.Write(this.gate_id);
            }

            //c
            if(this.client_session_id != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(this.client_session_id);
            }

            //n
            if(this.nick_name != null && this.nick_name.Length != 0)
            {
                writer.WritePropertyName("n");
                // The nickname goes through ProtocolHelper.EncodeStringToBase64, so DecodeFromJson
                // must keep the matching DecodeBase64ToString. The 64-character cap applies to the
                // raw string before this conversion, not to the written text.
                writer.Write(ProtocolHelper.EncodeStringToBase64(this.nick_name));
            }

            //a
            if(this.avatar_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.avatar_id);
            }

            //l
            if(this.player_level != 0)
            {
                writer.WritePropertyName("l");
                writer.Write(this.player_level);
            }

            //s
            if(this.skin_id != 0)
            {
                writer.WritePropertyName("s");
                writer.Write(this.skin_id);
            }

            //e
            if(this.skill_list.Count > 0)
            {
                //Write Array Start
                writer.WritePropertyName("e");
                writer.WriteArrayStart();

                //Write Array Member
                foreach (Int32 aMember in this.skill_list)
                {
                    writer.Write(aMember);
                }
                
                //Write Array End
                writer.WriteArrayEnd();
            }

            //v
            if(this.combat_value != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(this.combat_value);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Mirrors EncodeToJson key for key. Nothing here applies nick_name_max_len or
        /// skill_list_max_len, so oversized input is kept until the next EncodeToJson trims it.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.user_id = (int)value;
                }
            }

            //g
            if (jsonData.ContainsKey("g"))
            {
                LitJson.JsonData value = jsonData["g"];

                if (value.IsInt)
                {
                    this.gate_id = (int)value;
                }
            }

            //c
            if (jsonData.ContainsKey("c"))
            {
                LitJson.JsonData value = jsonData["c"];

                if (value.IsInt)
                {
                    this.client_session_id = (int)value;
                }
            }

            //n
            if (jsonData.ContainsKey("n"))
            {
                LitJson.JsonData value = jsonData["n"];

                // A non-string "n" value is ignored and the current nick_name stays.
                if (value.IsString)
                {
                    this.nick_name = ProtocolHelper.DecodeBase64ToString((string)value);
                }
            }

            //a
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData value = jsonData["a"];

                if (value.IsInt)
                {
                    this.avatar_id = (int)value;
                }
            }

            //l
            if (jsonData.ContainsKey("l"))
            {
                LitJson.JsonData value = jsonData["l"];

                if (value.IsInt)
                {
                    this.player_level = (int)value;
                }
            }

            //s
            if (jsonData.ContainsKey("s"))
            {
                LitJson.JsonData value = jsonData["s"];

                if (value.IsInt)
                {
                    this.skin_id = (int)value;
                }
            }

            //e
            if (jsonData.ContainsKey("e"))
            {
                LitJson.JsonData value = jsonData["e"];

                if (value.IsArray)
                {
                    // Elements are appended to the current skill_list without clearing it, so
                    // decoding [4,5] into an object already holding [1] gives [1,4,5]. Elements
                    // are cast directly, without the IsInt test the scalar keys use.
                    for(int i_1 = 0; i_1 < value.Count;i_1++)
                    {
                        this.skill_list.Add((int)value[i_1]);
                    }

                }
            }

            //v
            if (jsonData.ContainsKey("v"))
            {
                LitJson.JsonData value = jsonData["v"];

                if (value.IsInt)
                {
                    this.combat_value = (int)value;
                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }
        
        /// <summary>
        /// Appends skill_list_max_len random skills to whatever list is present. Called twice
        /// without ResetMsg, the list holds 6 skills, which the next VerifyFieldLength cuts back to
        /// 3.
        /// </summary>
        public void RandFillSelf()
        {
            user_id = ProtocolHelper.GetRandNumber();

            gate_id = ProtocolHelper.GetRandNumber();

            client_session_id = ProtocolHelper.GetRandNumber();

            // The random nickname is requested with nick_name_max_len as its size argument.
            nick_name = ProtocolHelper.GenerateRandStr(TeamMatchMember.nick_name_max_len);

            avatar_id = ProtocolHelper.GetRandNumber();

            player_level = ProtocolHelper.GetRandNumber();

            skin_id = ProtocolHelper.GetRandNumber();

            for(int i_1 = 0; i_1 < TeamMatchMember.skill_list_max_len; ++i_1)
            {
                skill_list.Add(ProtocolHelper.GetRandNumber());
            }
            
            combat_value = ProtocolHelper.GetRandNumber();
        }
        
        /// <summary>
        /// Empties skill_list in place instead of replacing the list object.
        /// </summary>
        public void ResetMsg()
        {
            user_id = 0;

            gate_id = 0;

            client_session_id = 0;

            nick_name = "";

            avatar_id = 0;

            player_level = 0;

            skin_id = 0;

            skill_list.Clear();
            
            combat_value = 0;
        }
        
        /// <summary>
        /// Trims in place and logs each overflow. Example: a 70-character nick_name keeps
        /// characters 0 to 63, and a skill_list of 5 keeps its first 3 through RemoveRange(3, 2). A
        /// null nick_name is left null.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(this.nick_name != null && this.nick_name.Length > TeamMatchMember.nick_name_max_len)
            {
                MyLogger.LogError(this.ToString() + ".nick_name LengthOverFlow");
                this.nick_name = this.nick_name.Substring(0, TeamMatchMember.nick_name_max_len);
            }

            if(this.skill_list.Count > TeamMatchMember.skill_list_max_len)
            {
                MyLogger.LogError(this.ToString() + ".skill_list LengthOverFlow");
                this.skill_list.RemoveRange(TeamMatchMember.skill_list_max_len, this.skill_list.Count - TeamMatchMember.skill_list_max_len);
            }
        }
    };
#endregion

#region TeamEnterMatchCmd
    /// <summary>
    /// A team's request to enter matching, carrying up to member_list_max_len (6) TeamMatchMember
    /// entries as an array of objects under "n". In this class team_id uses key "a".
    /// </summary>
    public class TeamEnterMatchCmd
    {
        public static int member_list_max_len = 6;
        
        public int map_level_id;
        public int team_id;
        public List<TeamMatchMember> member_list;
        
        public TeamEnterMatchCmd()
        {
            map_level_id = 0;
            team_id = 0;
            member_list = new List<TeamMatchMember>();
        }
        
        /// <summary>
        /// Each member writes its own nested object inside the array, after its own
        /// VerifyFieldLength has already run through this object's check.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //m
            if(this.map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.map_level_id);
            }

            //a
            if(this.team_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.team_id);
            }

            //n
            if(this.member_list.Count > 0)
            {
                //Write Array Start
                writer.WritePropertyName("n");
                writer.WriteArrayStart();

                //Write Array Member
                foreach (TeamMatchMember aMember in this.member_list)
                {
                    aMember.EncodeToJson(writer);
                }
                
                //Write Array End
                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Like the other decoders, this appends to member_list and does not reset map_level_id or
        /// team_id first.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.map_level_id = (int)value;
                }
            }

            //a
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData value = jsonData["a"];

                if (value.IsInt)
                {
                    this.team_id = (int)value;
                }
            }

            //n
            if (jsonData.ContainsKey("n"))
            {
                LitJson.JsonData value = jsonData["n"];

                // Each element is decoded into a new TeamMatchMember and then appended. That
                // item's false return for a non-object element is ignored, so an element such as 5
                // still adds a member with all default fields.
                if (value.IsArray)
                {
                    for(int i_1 = 0; i_1 < value.Count;i_1++)
                    {
                        TeamMatchMember item = new TeamMatchMember();
                        item.DecodeFromJson(value[i_1]);
                        this.member_list.Add(item);
                    }

                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }
        
        /// <summary>
        /// Appends six randomized members to the existing list, each with its own random skills and
        /// nickname.
        /// </summary>
        public void RandFillSelf()
        {
            map_level_id = ProtocolHelper.GetRandNumber();

            team_id = ProtocolHelper.GetRandNumber();

            for(int i_1 = 0; i_1 < TeamEnterMatchCmd.member_list_max_len; ++i_1)
            {
                TeamMatchMember member_list_item = new TeamMatchMember();
                member_list_item.RandFillSelf();
                member_list.Add(member_list_item);
            }
        }
        
        /// <summary>
        /// Clearing the list drops the member objects rather than resetting each one.
        /// </summary>
        public void ResetMsg()
        {
            map_level_id = 0;

            team_id = 0;

            member_list.Clear();
        }
        
        /// <summary>
        /// The list is cut to six first, then each remaining member trims its own nick_name and
        /// skill_list, so dropped members are never checked. Example: 8 members gives
        /// RemoveRange(6, 2), keeping the first six.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(this.member_list.Count > TeamEnterMatchCmd.member_list_max_len)
            {
                MyLogger.LogError(this.ToString() + ".member_list LengthOverFlow");
                this.member_list.RemoveRange(TeamEnterMatchCmd.member_list_max_len, this.member_list.Count - TeamEnterMatchCmd.member_list_max_len);
            }

            foreach (TeamMatchMember item in this.member_list)
            {
                item.VerifyFieldLength();
            }
        }
    };
#endregion

#region TeamBaseInfo
    /// <summary>
    /// Team summary keyed "m" map_level_id, "a" team_id and "n" captain_user_id; an all-zero
    /// instance encodes as an empty object.
    /// </summary>
    public class TeamBaseInfo
    {
        public int map_level_id;
        public int team_id;
        public int captain_user_id;
        
        public TeamBaseInfo()
        {
            map_level_id = 0;
            team_id = 0;
            captain_user_id = 0;
        }
        
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //m
            if(this.map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.map_level_id);
            }

            //a
            if(this.team_id != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.team_id);
            }

            //n
            if(this.captain_user_id != 0)
            {
                writer.WritePropertyName("n");
                writer.Write(this.captain_user_id);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Any subset of the three keys may be present; the absent ones keep their current values.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.map_level_id = (int)value;
                }
            }

            //a
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData value = jsonData["a"];

                if (value.IsInt)
                {
                    this.team_id = (int)value;
                }
            }

            //n
            if (jsonData.ContainsKey("n"))
            {
                LitJson.JsonData value = jsonData["n"];

                if (value.IsInt)
                {
                    this.captain_user_id = (int)value;
                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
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
            map_level_id = ProtocolHelper.GetRandNumber();

            team_id = ProtocolHelper.GetRandNumber();

            captain_user_id = ProtocolHelper.GetRandNumber();
        }
        
        public void ResetMsg()
        {
            map_level_id = 0;

            team_id = 0;

            captain_user_id = 0;
        }
        
        /// <summary>
        /// Empty because the class has only int fields, none of which has a length limit;
        /// EncodeToJson still calls it so every class follows the same encode sequence.
        /// </summary>
        public void VerifyFieldLength()
        {
        }
    };
#endregion

#region SwitchTeamMapLevelIdCmd
    /// <summary>
    /// Carries a new map_level_id and max_member_count under "m" and "v", the same keys
    /// CreateTeamCmd uses for those two values.
    /// </summary>
    public class SwitchTeamMapLevelIdCmd
    {
        public int map_level_id;
        public int max_member_count;
        
        public SwitchTeamMapLevelIdCmd()
        {
            map_level_id = 0;
            max_member_count = 0;
        }
        
        /// <summary>
        /// Example: map_level_id 12 with max_member_count 0 writes {"m":12}, and the receiver's
        /// max_member_count stays at whatever it already held.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //m
            if(this.map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.map_level_id);
            }

            //v
            if(this.max_member_count != 0)
            {
                writer.WritePropertyName("v");
                writer.Write(this.max_member_count);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns true for any JSON object, including one with neither key, which changes nothing.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.map_level_id = (int)value;
                }
            }

            //v
            if (jsonData.ContainsKey("v"))
            {
                LitJson.JsonData value = jsonData["v"];

                if (value.IsInt)
                {
                    this.max_member_count = (int)value;
                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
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
            map_level_id = ProtocolHelper.GetRandNumber();

            max_member_count = ProtocolHelper.GetRandNumber();
        }
        
        public void ResetMsg()
        {
            map_level_id = 0;

            max_member_count = 0;
        }
        
        public void VerifyFieldLength()
        {
        }
    };
#endregion
#region FightAttributeData
    /// <summary>
    /// Per-map-level set of ratio adjustments for monsters and players, keyed "h", "a", "c" and "d"
    /// besides "m". The values are sent exactly as the ints given.
    /// </summary>
    public class FightAttributeData
    {
        public int map_level_id;
        public int monster_hp_chg_ratio;
        public int monster_atk_chg_ratio;
        public int player_cirtical_chg_ratio;
        public int player_dodge_chg_ratio;
        
        public FightAttributeData()
        {
            map_level_id = 0;
            monster_hp_chg_ratio = 0;
            monster_atk_chg_ratio = 0;
            player_cirtical_chg_ratio = 0;
            player_dodge_chg_ratio = 0;
        }
        
        /// <summary>
        /// As with the other int-only classes, a ratio of 0 is dropped from the output, so on a
        /// fresh object 0 and absent decode to the same value.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //m
            if(this.map_level_id != 0)
            {
                writer.WritePropertyName("m");
                writer.Write(this.map_level_id);
            }

            //h
            if(this.monster_hp_chg_ratio != 0)
            {
                writer.WritePropertyName("h");
                writer.Write(this.monster_hp_chg_ratio);
            }

            //a
            if(this.monster_atk_chg_ratio != 0)
            {
                writer.WritePropertyName("a");
                writer.Write(this.monster_atk_chg_ratio);
            }

            //c
            if(this.player_cirtical_chg_ratio != 0)
            {
                writer.WritePropertyName("c");
                writer.Write(this.player_cirtical_chg_ratio);
            }

            //d
            if(this.player_dodge_chg_ratio != 0)
            {
                writer.WritePropertyName("d");
                writer.Write(this.player_dodge_chg_ratio);
            }

            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Each ratio is taken only when its value is an integer; a string or fractional value
        /// leaves the field unchanged.
        /// </summary>
        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //m
            if (jsonData.ContainsKey("m"))
            {
                LitJson.JsonData value = jsonData["m"];

                if (value.IsInt)
                {
                    this.map_level_id = (int)value;
                }
            }

            //h
            if (jsonData.ContainsKey("h"))
            {
                LitJson.JsonData value = jsonData["h"];

                if (value.IsInt)
                {
                    this.monster_hp_chg_ratio = (int)value;
                }
            }

            //a
            if (jsonData.ContainsKey("a"))
            {
                LitJson.JsonData value = jsonData["a"];

                if (value.IsInt)
                {
                    this.monster_atk_chg_ratio = (int)value;
                }
            }

            //c
            if (jsonData.ContainsKey("c"))
            {
                LitJson.JsonData value = jsonData["c"];

                if (value.IsInt)
                {
                    this.player_cirtical_chg_ratio = (int)value;
                }
            }

            //d
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData value = jsonData["d"];

                if (value.IsInt)
                {
                    this.player_dodge_chg_ratio = (int)value;
                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }
        
        /// <summary>
        /// Test helper; the random ratios carry no meaning and only exercise the encoding.
        /// </summary>
        public void RandFillSelf()
        {
            map_level_id = ProtocolHelper.GetRandNumber();

            monster_hp_chg_ratio = ProtocolHelper.GetRandNumber();

            monster_atk_chg_ratio = ProtocolHelper.GetRandNumber();

            player_cirtical_chg_ratio = ProtocolHelper.GetRandNumber();

            player_dodge_chg_ratio = ProtocolHelper.GetRandNumber();
        }
        
        public void ResetMsg()
        {
            map_level_id = 0;

            monster_hp_chg_ratio = 0;

            monster_atk_chg_ratio = 0;

            player_cirtical_chg_ratio = 0;

            player_dodge_chg_ratio = 0;
        }
        
        public void VerifyFieldLength()
        {
        }
    };
#endregion

#region FightAttributeDataList
    /// <summary>
    /// Wrapper holding up to data_array_max_len (100) FightAttributeData entries under key "d";
    /// with no entries it encodes as an empty object.
    /// </summary>
    public class FightAttributeDataList
    {
        public static int data_array_max_len = 100;
        
        public List<FightAttributeData> data_array;
        
        public FightAttributeDataList()
        {
            data_array = new List<FightAttributeData>();
        }
        
        /// <summary>
        /// Each entry writes a nested object, omitting its own zero fields, so entries can differ
        /// in which keys they carry.
        /// </summary>
        public void EncodeToJson(LitJson.JsonWriter writer)
        {
            VerifyFieldLength();
            
            writer.WriteObjectStart();
            
            //d
            if(this.data_array.Count > 0)
            {
                //Write Array Start
                writer.WritePropertyName("d");
                writer.WriteArrayStart();

                //Write Array Member
                foreach (FightAttributeData aMember in this.data_array)
                {
                    aMember.EncodeToJson(writer);
                }
                
                //Write Array End
                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(LitJson.JsonData jsonData)
        {
            if (!jsonData.IsObject)
            {
                return false;
            }
            
            //d
            if (jsonData.ContainsKey("d"))
            {
                LitJson.JsonData value = jsonData["d"];

                if (value.IsArray)
                {
                    // Items are added after any existing entries, and a non-object element still
                    // adds a zeroed FightAttributeData, as in TeamEnterMatchCmd.
                    for(int i_1 = 0; i_1 < value.Count;i_1++)
                    {
                        FightAttributeData item = new FightAttributeData();
                        item.DecodeFromJson(value[i_1]);
                        this.data_array.Add(item);
                    }

                }
            }

            return true;
        }

        public string EncodeToString()
        {
            var writer = new LitJson.JsonWriter();
            this.EncodeToJson(writer);

            return writer.ToString();
        }

        public bool DecodeFromString(string msg)
        {
            try
            {
                var jsonData = LitJson.JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            }
            catch (Exception e)
            {
                MyLogger.LogError(e.ToString());
            }

            return false;
        }
        
        /// <summary>
        /// Always appends exactly 100 random entries: on an empty list that reaches the cap, and on
        /// a non-empty one the next encode trims back to 100, keeping the oldest entries.
        /// </summary>
        public void RandFillSelf()
        {
            for(int i_1 = 0; i_1 < FightAttributeDataList.data_array_max_len; ++i_1)
            {
                FightAttributeData data_array_item = new FightAttributeData();
                data_array_item.RandFillSelf();
                data_array.Add(data_array_item);
            }
        }
        
        public void ResetMsg()
        {
            data_array.Clear();
        }
        
        /// <summary>
        /// Example: 130 entries gives RemoveRange(100, 30), leaving indices 0 to 99; each remaining
        /// item's VerifyFieldLength is then called, and for FightAttributeData it does nothing.
        /// </summary>
        public void VerifyFieldLength()
        {
            if(this.data_array.Count > FightAttributeDataList.data_array_max_len)
            {
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                this.data_array.RemoveRange(FightAttributeDataList.data_array_max_len, this.data_array.Count - FightAttributeDataList.data_array_max_len);
            }

            foreach (FightAttributeData item in this.data_array)
            {
                item.VerifyFieldLength();
            }
        }
    };
#endregion
}
