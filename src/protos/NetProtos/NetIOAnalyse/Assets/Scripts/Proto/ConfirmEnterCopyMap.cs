/*
 * Converts six integer ids to and from a JSON object with one-letter keys, using LitJson.
 * EncodeToString creates a JsonWriter and passes it to EncodeToJson, which writes only the fields
 * that are non-zero. DecodeFromString parses the text and hands the tree to DecodeFromJson, which
 * copies each key whose value is an integer. Zero fields are left out when writing, and absent
 * keys leave fields untouched when reading. So a zero survives a round trip only if the receiving
 * instance is fresh or has been reset.
 */
using System;
using LitJson;


namespace NetIOLayer
{
public class ConfirmEnterCopyMapMsg
{
	public int user_id;
	public int fight_id;
	public int hall_id;
	public int copy_map_id;
	public int map_level_id;
	public int pull_map_archive;

	public ConfirmEnterCopyMapMsg()
	{
		user_id = 0;
		fight_id = 0;
		hall_id = 0;
		copy_map_id = 0;
		map_level_id = 0;
		pull_map_archive = 0;
	}

	public void EncodeToJson(JsonWriter writer)
	{
		// This does nothing for this type, because every field is an integer, so encoding never
		// changes the object.
		VerifyFieldLength();
		writer.WriteObjectStart();
		// A zero field is skipped, so the reader must rely on its own zero default. For example,
		// user_id 0 with fight_id 7 encodes as {"f":7}.
		if (user_id != 0)
		{
			writer.WritePropertyName("d");
			writer.Write(user_id);
		}
		if (fight_id != 0)
		{
			writer.WritePropertyName("f");
			writer.Write(fight_id);
		}
		if (hall_id != 0)
		{
			writer.WritePropertyName("h");
			writer.Write(hall_id);
		}
		if (copy_map_id != 0)
		{
			writer.WritePropertyName("c");
			writer.Write(copy_map_id);
		}
		if (map_level_id != 0)
		{
			writer.WritePropertyName("m");
			writer.Write(map_level_id);
		}
		if (pull_map_archive != 0)
		{
			writer.WritePropertyName("p");
			writer.Write(pull_map_archive);
		}
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(JsonData jsonData)
	{
		// Returns false only when the root is not an object. A key that holds a non-integer is
		// ignored without any message, and the field keeps its previous value.
		if (!jsonData.IsObject)
		{
			return false;
		}
		if (jsonData.ContainsKey("d"))
		{
			JsonData jsonData2 = jsonData["d"];
			if (jsonData2.IsInt)
			{
				user_id = (int)jsonData2;
			}
		}
		if (jsonData.ContainsKey("f"))
		{
			JsonData jsonData3 = jsonData["f"];
			if (jsonData3.IsInt)
			{
				fight_id = (int)jsonData3;
			}
		}
		if (jsonData.ContainsKey("h"))
		{
			JsonData jsonData4 = jsonData["h"];
			if (jsonData4.IsInt)
			{
				hall_id = (int)jsonData4;
			}
		}
		if (jsonData.ContainsKey("c"))
		{
			JsonData jsonData5 = jsonData["c"];
			if (jsonData5.IsInt)
			{
				copy_map_id = (int)jsonData5;
			}
		}
		if (jsonData.ContainsKey("m"))
		{
			JsonData jsonData6 = jsonData["m"];
			if (jsonData6.IsInt)
			{
				map_level_id = (int)jsonData6;
			}
		}
		if (jsonData.ContainsKey("p"))
		{
			JsonData jsonData7 = jsonData["p"];
			if (jsonData7.IsInt)
			{
				pull_map_archive = (int)jsonData7;
			}
		}
		return true;
	}

	public string EncodeToString()
	{
		JsonWriter jsonWriter = new JsonWriter();
		EncodeToJson(jsonWriter);
		return jsonWriter.ToString();
	}

	public bool DecodeFromString(string msg)
	{
		// Parse errors from JsonMapper, and anything thrown while decoding, are logged and
		// returned as false instead of being thrown.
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

	public void RandFillSelf()
	{
		user_id = ProtocolHelper.GetRandNumber();
		fight_id = ProtocolHelper.GetRandNumber();
		hall_id = ProtocolHelper.GetRandNumber();
		copy_map_id = ProtocolHelper.GetRandNumber();
		map_level_id = ProtocolHelper.GetRandNumber();
		pull_map_archive = ProtocolHelper.GetRandNumber();
	}

	public void ResetMsg()
	{
		user_id = 0;
		fight_id = 0;
		hall_id = 0;
		copy_map_id = 0;
		map_level_id = 0;
		pull_map_archive = 0;
	}

	public void VerifyFieldLength()
	{
	}
}
}
