/*
 * Holds a large record in one JSON object with short single-character keys: team members, robots,
 * many integer ids, two address strings and a port, player counters, equipment and skill lists,
 * nested pet and archive data, and a sign string. EncodeToJson first runs VerifyFieldLength, which
 * cuts over-long lists and strings in place and calls the same check on each nested message. It
 * then writes only values that are non-empty or non-zero. DecodeFromJson looks each key up by name
 * and appends list items. Fields whose key is absent or holds the wrong type keep their current
 * values.
 */
using System;
using System.Collections.Generic;
using LitJson;


namespace NetIOLayer
{
public class EnterCopyMapToken
{
	/// <summary>
	/// These are the caps VerifyFieldLength enforces. List caps count elements, and string caps
	/// count chars as String.Length reports them.
	/// </summary>
	public static int team_member_list_max_len = 6;
	public static int robot_list_max_len = 6;
	public static int fight_public_ip_max_len = 32;
	public static int fight_private_ip_max_len = 32;
	public static int rand_str_max_len = 8;
	public static int nick_name_max_len = 64;
	public static int equip_list_max_len = 6;
	public static int skill_list_max_len = 3;
	public static int sign_max_len = 32;

	public List<FightTeamMember> team_member_list;
	public List<RobotInfo> robot_list;
	public int hall_id;
	public int user_id;
	public int team_id;
	public int avatar_id;
	public int agent_id;
	public int map_level_id;
	public int copy_map_id;
	public int self_camp_flag;
	public int fight_id;
	/// <summary>
	/// The two address strings are capped at 32 characters and written to the JSON as they are,
	/// unlike nick_name.
	/// </summary>
	public string fight_public_ip;
	public string fight_private_ip;
	public int fight_port;
	public int server_utc_time;
	public string rand_str;
	public int map_scene_id;
	public int player_level;
	public int player_exp;
	public int magic_diamond;
	public int magic_crystal;
	public int skin_id;
	public string nick_name;
	public int protocol_version;
	/// <summary>
	/// equip_list holds bare integers, while skill_list holds SkillInfo objects that encode
	/// themselves.
	/// </summary>
	public List<int> equip_list;
	public List<SkillInfo> skill_list;
	public int token_create_time;
	public int pass_this_map_in_history;
	public PetData pet_data;
	/// <summary>
	/// The nested messages are created in the constructor and never replaced, so encode, decode,
	/// reset and verify all work on these same instances.
	/// </summary>
	public MapArchiveData map_archive_data;
	public string sign;

	public EnterCopyMapToken()
	{
		team_member_list = new List<FightTeamMember>();
		robot_list = new List<RobotInfo>();
		hall_id = 0;
		user_id = 0;
		team_id = 0;
		avatar_id = 0;
		agent_id = 0;
		map_level_id = 0;
		copy_map_id = 0;
		self_camp_flag = 0;
		fight_id = 0;
		// Strings start empty rather than null, but the encoder still checks for null before
		// reading Length.
		fight_public_ip = "";
		fight_private_ip = "";
		fight_port = 0;
		server_utc_time = 0;
		rand_str = "";
		map_scene_id = 0;
		player_level = 0;
		player_exp = 0;
		magic_diamond = 0;
		magic_crystal = 0;
		skin_id = 0;
		nick_name = "";
		protocol_version = 0;
		equip_list = new List<int>();
		skill_list = new List<SkillInfo>();
		token_create_time = 0;
		pass_this_map_in_history = 0;
		pet_data = new PetData();
		map_archive_data = new MapArchiveData();
		sign = "";
	}

	public void EncodeToJson(JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
		// Arrays are written only when they are non-empty. Each member and each robot writes
		// itself as a nested object inside the array.
		if (team_member_list.Count > 0)
		{
			writer.WritePropertyName("l");
			writer.WriteArrayStart();
			foreach (FightTeamMember obj in team_member_list)
			{
				obj.EncodeToJson(writer);
			}
			writer.WriteArrayEnd();
		}
		if (robot_list.Count > 0)
		{
			writer.WritePropertyName("z");
			writer.WriteArrayStart();
			foreach (RobotInfo obj in robot_list)
			{
				obj.EncodeToJson(writer);
			}
			writer.WriteArrayEnd();
		}
		// Keys are written in the order the fields are declared. DecodeFromJson looks each key up
		// by name, so the order does not matter when reading.
		if (hall_id != 0)
		{
			writer.WritePropertyName("y");
			writer.Write(hall_id);
		}
		if (user_id != 0)
		{
			writer.WritePropertyName("a");
			writer.Write(user_id);
		}
		if (team_id != 0)
		{
			writer.WritePropertyName("w");
			writer.Write(team_id);
		}
		if (avatar_id != 0)
		{
			// Some keys are digits ("1", "2", "4", "5", "7", "8"). They are still JSON property
			// names, not array indexes, and must match exactly in DecodeFromJson.
			writer.WritePropertyName("5");
			writer.Write(avatar_id);
		}
		if (agent_id != 0)
		{
			writer.WritePropertyName("2");
			writer.Write(agent_id);
		}
		if (map_level_id != 0)
		{
			writer.WritePropertyName("m");
			writer.Write(map_level_id);
		}
		if (copy_map_id != 0)
		{
			writer.WritePropertyName("c");
			writer.Write(copy_map_id);
		}
		if (self_camp_flag != 0)
		{
			writer.WritePropertyName("x");
			writer.Write(self_camp_flag);
		}
		if (fight_id != 0)
		{
			writer.WritePropertyName("q");
			writer.Write(fight_id);
		}
		// Null and empty strings are both treated as absent. Decoding into a fresh instance then
		// gives the empty string, so null does not survive a round trip.
		if (fight_public_ip != null && fight_public_ip.Length != 0)
		{
			writer.WritePropertyName("p");
			writer.Write(fight_public_ip);
		}
		if (fight_private_ip != null && fight_private_ip.Length != 0)
		{
			writer.WritePropertyName("i");
			writer.Write(fight_private_ip);
		}
		if (fight_port != 0)
		{
			writer.WritePropertyName("o");
			writer.Write(fight_port);
		}
		if (server_utc_time != 0)
		{
			writer.WritePropertyName("t");
			writer.Write(server_utc_time);
		}
		if (rand_str != null && rand_str.Length != 0)
		{
			writer.WritePropertyName("u");
			writer.Write(rand_str);
		}
		if (map_scene_id != 0)
		{
			writer.WritePropertyName("b");
			writer.Write(map_scene_id);
		}
		if (player_level != 0)
		{
			writer.WritePropertyName("d");
			writer.Write(player_level);
		}
		if (player_exp != 0)
		{
			writer.WritePropertyName("f");
			writer.Write(player_exp);
		}
		if (magic_diamond != 0)
		{
			writer.WritePropertyName("r");
			writer.Write(magic_diamond);
		}
		if (magic_crystal != 0)
		{
			writer.WritePropertyName("1");
			writer.Write(magic_crystal);
		}
		if (skin_id != 0)
		{
			writer.WritePropertyName("h");
			writer.Write(skin_id);
		}
		if (nick_name != null && nick_name.Length != 0)
		{
			writer.WritePropertyName("n");
			// The nickname passes through ProtocolHelper.EncodeStringToBase64, and DecodeFromJson
			// reverses it with DecodeBase64ToString, so the two calls must change together. The
			// 64-character cap applies to the plain text before it is encoded.
			writer.Write(ProtocolHelper.EncodeStringToBase64(nick_name));
		}
		if (protocol_version != 0)
		{
			writer.WritePropertyName("v");
			writer.Write(protocol_version);
		}
		if (equip_list.Count > 0)
		{
			writer.WritePropertyName("e");
			writer.WriteArrayStart();
			foreach (int val in equip_list)
			{
				// Equipment ids are written as a bare integer array, so an id of 0 is kept here
				// even though zero scalar fields are dropped.
				writer.Write(val);
			}
			writer.WriteArrayEnd();
		}
		if (skill_list.Count > 0)
		{
			writer.WritePropertyName("s");
			writer.WriteArrayStart();
			foreach (SkillInfo obj in skill_list)
			{
				obj.EncodeToJson(writer);
			}
			writer.WriteArrayEnd();
		}
		if (token_create_time != 0)
		{
			writer.WritePropertyName("j");
			writer.Write(token_create_time);
		}
		if (pass_this_map_in_history != 0)
		{
			writer.WritePropertyName("4");
			writer.Write(pass_this_map_in_history);
		}
		// Pet and archive data are always written, even at their defaults, so keys 7 and 8 appear
		// in every token.
		writer.WritePropertyName("7");
		pet_data.EncodeToJson(writer);
		writer.WritePropertyName("8");
		map_archive_data.EncodeToJson(writer);
		if (sign != null && sign.Length != 0)
		{
			writer.WritePropertyName("g");
			writer.Write(sign);
		}
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(JsonData jsonData)
	{
		if (!jsonData.IsObject)
		{
			return false;
		}
		// Team members and robots are appended to the existing lists. Decoding into a used token
		// without ResetMsg adds to the old entries. No cap is applied on decode, so a 9-member
		// array gives 9 members until the next encode trims it.
		if (jsonData.ContainsKey("l"))
		{
			JsonData jsonData2 = jsonData["l"];
			if (jsonData2.IsArray)
			{
				for (int i = 0; i < jsonData2.Count; i++)
				{
					FightTeamMember fightTeamMember = new FightTeamMember();
					fightTeamMember.DecodeFromJson(jsonData2[i]);
					team_member_list.Add(fightTeamMember);
				}
			}
		}
		if (jsonData.ContainsKey("z"))
		{
			JsonData jsonData2 = jsonData["z"];
			if (jsonData2.IsArray)
			{
				for (int i = 0; i < jsonData2.Count; i++)
				{
					RobotInfo robotInfo = new RobotInfo();
					robotInfo.DecodeFromJson(jsonData2[i]);
					robot_list.Add(robotInfo);
				}
			}
		}
		if (jsonData.ContainsKey("y"))
		{
			JsonData jsonData3 = jsonData["y"];
			if (jsonData3.IsInt)
			{
				hall_id = (int)jsonData3;
			}
		}
		if (jsonData.ContainsKey("a"))
		{
			JsonData jsonData4 = jsonData["a"];
			if (jsonData4.IsInt)
			{
				user_id = (int)jsonData4;
			}
		}
		if (jsonData.ContainsKey("w"))
		{
			JsonData jsonData5 = jsonData["w"];
			if (jsonData5.IsInt)
			{
				team_id = (int)jsonData5;
			}
		}
		if (jsonData.ContainsKey("5"))
		{
			JsonData jsonData6 = jsonData["5"];
			if (jsonData6.IsInt)
			{
				avatar_id = (int)jsonData6;
			}
		}
		if (jsonData.ContainsKey("2"))
		{
			JsonData jsonData7 = jsonData["2"];
			if (jsonData7.IsInt)
			{
				agent_id = (int)jsonData7;
			}
		}
		if (jsonData.ContainsKey("m"))
		{
			JsonData jsonData8 = jsonData["m"];
			if (jsonData8.IsInt)
			{
				map_level_id = (int)jsonData8;
			}
		}
		if (jsonData.ContainsKey("c"))
		{
			JsonData jsonData9 = jsonData["c"];
			if (jsonData9.IsInt)
			{
				copy_map_id = (int)jsonData9;
			}
		}
		if (jsonData.ContainsKey("x"))
		{
			JsonData jsonData10 = jsonData["x"];
			if (jsonData10.IsInt)
			{
				self_camp_flag = (int)jsonData10;
			}
		}
		if (jsonData.ContainsKey("q"))
		{
			JsonData jsonData11 = jsonData["q"];
			if (jsonData11.IsInt)
			{
				fight_id = (int)jsonData11;
			}
		}
		// String keys need a JSON string. A number under p or i is ignored, and the field keeps
		// its value.
		if (jsonData.ContainsKey("p"))
		{
			JsonData jsonData12 = jsonData["p"];
			if (jsonData12.IsString)
			{
				fight_public_ip = (string)jsonData12;
			}
		}
		if (jsonData.ContainsKey("i"))
		{
			JsonData jsonData13 = jsonData["i"];
			if (jsonData13.IsString)
			{
				fight_private_ip = (string)jsonData13;
			}
		}
		if (jsonData.ContainsKey("o"))
		{
			JsonData jsonData14 = jsonData["o"];
			if (jsonData14.IsInt)
			{
				fight_port = (int)jsonData14;
			}
		}
		if (jsonData.ContainsKey("t"))
		{
			JsonData jsonData15 = jsonData["t"];
			if (jsonData15.IsInt)
			{
				server_utc_time = (int)jsonData15;
			}
		}
		if (jsonData.ContainsKey("u"))
		{
			JsonData jsonData16 = jsonData["u"];
			if (jsonData16.IsString)
			{
				rand_str = (string)jsonData16;
			}
		}
		if (jsonData.ContainsKey("b"))
		{
			JsonData jsonData17 = jsonData["b"];
			if (jsonData17.IsInt)
			{
				map_scene_id = (int)jsonData17;
			}
		}
		if (jsonData.ContainsKey("d"))
		{
			JsonData jsonData18 = jsonData["d"];
			if (jsonData18.IsInt)
			{
				player_level = (int)jsonData18;
			}
		}
		if (jsonData.ContainsKey("f"))
		{
			JsonData jsonData19 = jsonData["f"];
			if (jsonData19.IsInt)
			{
				player_exp = (int)jsonData19;
			}
		}
		if (jsonData.ContainsKey("r"))
		{
			JsonData jsonData20 = jsonData["r"];
			if (jsonData20.IsInt)
			{
				magic_diamond = (int)jsonData20;
			}
		}
		if (jsonData.ContainsKey("1"))
		{
			JsonData jsonData21 = jsonData["1"];
			if (jsonData21.IsInt)
			{
				magic_crystal = (int)jsonData21;
			}
		}
		if (jsonData.ContainsKey("h"))
		{
			JsonData jsonData22 = jsonData["h"];
			if (jsonData22.IsInt)
			{
				skin_id = (int)jsonData22;
			}
		}
		if (jsonData.ContainsKey("n"))
		{
			JsonData jsonData23 = jsonData["n"];
			if (jsonData23.IsString)
			{
				// A non-string under n leaves nick_name unchanged. A string is passed to the
				// Base64 decoder as it is.
				nick_name = ProtocolHelper.DecodeBase64ToString((string)jsonData23);
			}
		}
		if (jsonData.ContainsKey("v"))
		{
			JsonData jsonData24 = jsonData["v"];
			if (jsonData24.IsInt)
			{
				protocol_version = (int)jsonData24;
			}
		}
		if (jsonData.ContainsKey("e"))
		{
			JsonData jsonData25 = jsonData["e"];
			if (jsonData25.IsArray)
			{
				for (int i = 0; i < jsonData25.Count; i++)
				{
					// These elements are cast without a type check. A non-integer element makes
					// the LitJson cast throw, and DecodeFromString logs it and returns false, by
					// which point the earlier fields are already set.
					equip_list.Add((int)jsonData25[i]);
				}
			}
		}
		if (jsonData.ContainsKey("s"))
		{
			JsonData jsonData26 = jsonData["s"];
			if (jsonData26.IsArray)
			{
				for (int i = 0; i < jsonData26.Count; i++)
				{
					SkillInfo skillInfo = new SkillInfo();
					skillInfo.DecodeFromJson(jsonData26[i]);
					skill_list.Add(skillInfo);
				}
			}
		}
		if (jsonData.ContainsKey("j"))
		{
			JsonData jsonData27 = jsonData["j"];
			if (jsonData27.IsInt)
			{
				token_create_time = (int)jsonData27;
			}
		}
		if (jsonData.ContainsKey("4"))
		{
			JsonData jsonData28 = jsonData["4"];
			if (jsonData28.IsInt)
			{
				pass_this_map_in_history = (int)jsonData28;
			}
		}
		if (jsonData.ContainsKey("7"))
		{
			JsonData jsonData29 = jsonData["7"];
			// The results of the nested decoders are ignored, so a malformed pet or archive object
			// does not make the whole token fail.
			pet_data.DecodeFromJson(jsonData29);
		}
		if (jsonData.ContainsKey("8"))
		{
			JsonData jsonData30 = jsonData["8"];
			map_archive_data.DecodeFromJson(jsonData30);
		}
		if (jsonData.ContainsKey("g"))
		{
			JsonData jsonData31 = jsonData["g"];
			if (jsonData31.IsString)
			{
				sign = (string)jsonData31;
			}
		}
		// True means only that the root was an object. Individual fields may have been skipped.
		return true;
	}

	public string EncodeToString()
	{
		JsonWriter jsonWriter = new JsonWriter();
		EncodeToJson(jsonWriter);
		return jsonWriter.ToString();
	}

	/// <summary>
	/// Exceptions from parsing and from casts inside DecodeFromJson are both caught here and
	/// reported as false.
	/// </summary>
	public bool DecodeFromString(string msg)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(msg);
			return DecodeFromJson(jsonData);
		}
		catch (Exception arg)
		{
			MyLogger.LogError(arg.ToString());
		}
		return false;
	}

	/// <summary>
	/// Appends exactly the cap count to each list (6 members, 6 robots, 6 equipment ids, 3 skills),
	/// so after a reset no list is trimmed. Without a reset the lists grow past their caps, and the
	/// next encode trims them. Strings are requested at their cap lengths.
	/// </summary>
	public void RandFillSelf()
	{
		for (int i = 0; i < 6; i++)
		{
			FightTeamMember fightTeamMember = new FightTeamMember();
			fightTeamMember.RandFillSelf();
			team_member_list.Add(fightTeamMember);
		}
		for (int i = 0; i < 6; i++)
		{
			RobotInfo robotInfo = new RobotInfo();
			robotInfo.RandFillSelf();
			robot_list.Add(robotInfo);
		}
		hall_id = ProtocolHelper.GetRandNumber();
		user_id = ProtocolHelper.GetRandNumber();
		team_id = ProtocolHelper.GetRandNumber();
		avatar_id = ProtocolHelper.GetRandNumber();
		agent_id = ProtocolHelper.GetRandNumber();
		map_level_id = ProtocolHelper.GetRandNumber();
		copy_map_id = ProtocolHelper.GetRandNumber();
		self_camp_flag = ProtocolHelper.GetRandNumber();
		fight_id = ProtocolHelper.GetRandNumber();
		fight_public_ip = ProtocolHelper.GenerateRandStr(32);
		fight_private_ip = ProtocolHelper.GenerateRandStr(32);
		fight_port = ProtocolHelper.GetRandNumber();
		server_utc_time = ProtocolHelper.GetRandNumber();
		rand_str = ProtocolHelper.GenerateRandStr(8);
		map_scene_id = ProtocolHelper.GetRandNumber();
		player_level = ProtocolHelper.GetRandNumber();
		player_exp = ProtocolHelper.GetRandNumber();
		magic_diamond = ProtocolHelper.GetRandNumber();
		magic_crystal = ProtocolHelper.GetRandNumber();
		skin_id = ProtocolHelper.GetRandNumber();
		nick_name = ProtocolHelper.GenerateRandStr(64);
		protocol_version = ProtocolHelper.GetRandNumber();
		for (int i = 0; i < 6; i++)
		{
			equip_list.Add(ProtocolHelper.GetRandNumber());
		}
		for (int i = 0; i < 3; i++)
		{
			SkillInfo skillInfo = new SkillInfo();
			skillInfo.RandFillSelf();
			skill_list.Add(skillInfo);
		}
		token_create_time = ProtocolHelper.GetRandNumber();
		pass_this_map_in_history = ProtocolHelper.GetRandNumber();
		pet_data.RandFillSelf();
		map_archive_data.RandFillSelf();
		sign = ProtocolHelper.GenerateRandStr(32);
	}

	/// <summary>
	/// Clears the lists and resets the nested messages in place instead of creating new ones, so
	/// the instances made by the constructor stay in use.
	/// </summary>
	public void ResetMsg()
	{
		team_member_list.Clear();
		robot_list.Clear();
		hall_id = 0;
		user_id = 0;
		team_id = 0;
		avatar_id = 0;
		agent_id = 0;
		map_level_id = 0;
		copy_map_id = 0;
		self_camp_flag = 0;
		fight_id = 0;
		fight_public_ip = "";
		fight_private_ip = "";
		fight_port = 0;
		server_utc_time = 0;
		rand_str = "";
		map_scene_id = 0;
		player_level = 0;
		player_exp = 0;
		magic_diamond = 0;
		magic_crystal = 0;
		skin_id = 0;
		nick_name = "";
		protocol_version = 0;
		equip_list.Clear();
		skill_list.Clear();
		token_create_time = 0;
		pass_this_map_in_history = 0;
		pet_data.ResetMsg();
		map_archive_data.ResetMsg();
		sign = "";
	}

	public void VerifyFieldLength()
	{
		// Each list is trimmed before its elements are checked, so removed entries are never
		// checked. For example, 8 robots become the first 6, and only those 6 run their own
		// VerifyFieldLength.
		if (team_member_list.Count > team_member_list_max_len)
		{
			MyLogger.LogError(base.ToString() + ".team_member_list LengthOverFlow");
			team_member_list.RemoveRange(6, team_member_list.Count - 6);
		}
		using (List<FightTeamMember>.Enumerator enumerator = team_member_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				FightTeamMember fightTeamMember = enumerator.Current;
				fightTeamMember.VerifyFieldLength();
			}
		}
		if (robot_list.Count > robot_list_max_len)
		{
			MyLogger.LogError(base.ToString() + ".robot_list LengthOverFlow");
			robot_list.RemoveRange(6, robot_list.Count - 6);
		}
		using (List<RobotInfo>.Enumerator enumerator = robot_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				RobotInfo robotInfo = enumerator.Current;
				robotInfo.VerifyFieldLength();
			}
		}
		if (fight_public_ip != null && fight_public_ip.Length > fight_public_ip_max_len)
		{
			MyLogger.LogError(base.ToString() + ".fight_public_ip LengthOverFlow");
			// Substring keeps the leading characters, so a 40-character value becomes its first
			// 32. One error is logged for each field that is cut.
			fight_public_ip = fight_public_ip.Substring(0, fight_public_ip_max_len);
		}
		if (fight_private_ip != null && fight_private_ip.Length > fight_private_ip_max_len)
		{
			MyLogger.LogError(base.ToString() + ".fight_private_ip LengthOverFlow");
			fight_private_ip = fight_private_ip.Substring(0, fight_private_ip_max_len);
		}
		if (rand_str != null && rand_str.Length > rand_str_max_len)
		{
			MyLogger.LogError(base.ToString() + ".rand_str LengthOverFlow");
			rand_str = rand_str.Substring(0, rand_str_max_len);
		}
		if (nick_name != null && nick_name.Length > nick_name_max_len)
		{
			MyLogger.LogError(base.ToString() + ".nick_name LengthOverFlow");
			nick_name = nick_name.Substring(0, nick_name_max_len);
		}
		if (equip_list.Count > equip_list_max_len)
		{
			MyLogger.LogError(base.ToString() + ".equip_list LengthOverFlow");
			equip_list.RemoveRange(6, equip_list.Count - 6);
		}
		if (skill_list.Count > skill_list_max_len)
		{
			MyLogger.LogError(base.ToString() + ".skill_list LengthOverFlow");
			skill_list.RemoveRange(3, skill_list.Count - 3);
		}
		// Skills are checked after being trimmed to 3. equip_list needs no check per element
		// because it holds integers.
		using (List<SkillInfo>.Enumerator enumerator = skill_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SkillInfo skillInfo = enumerator.Current;
				skillInfo.VerifyFieldLength();
			}
		}
		// Pet and archive data are always checked here, matching the fact that they are always
		// encoded.
		pet_data.VerifyFieldLength();
		map_archive_data.VerifyFieldLength();
		// Sign is checked last, but like every other cap it is checked before anything is written,
		// because EncodeToJson calls this method first.
		if (sign != null && sign.Length > sign_max_len)
		{
			MyLogger.LogError(base.ToString() + ".sign LengthOverFlow");
			sign = sign.Substring(0, sign_max_len);
		}
	}
}
}
