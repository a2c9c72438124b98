/*
 * Converts four integer values to and from a compact JSON object, the same way the other message
 * types here do. EncodeToJson writes only non-zero values, under keys a, n, u and m.
 * DecodeFromJson reads back each key whose value is an integer. The string wrappers add a
 * JsonWriter on the way out, and on the way in they parse with JsonMapper and log any failure.
 */
using System;
using LitJson;


namespace NetIOLayer
{
public class FSCreateCopyMapMsg
{
	public int copy_map_id;
	public int expired_time;
	public int use_seat_count;
	public int map_level_id;

	public FSCreateCopyMapMsg()
	{
		copy_map_id = 0;
		expired_time = 0;
		use_seat_count = 0;
		map_level_id = 0;
	}

	public void EncodeToJson(JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
		// The keys are single letters that do not match the field names. Key m carries
		// map_level_id here and in the other messages shown.
		if (copy_map_id != 0)
		{
			writer.WritePropertyName("a");
			writer.Write(copy_map_id);
		}
		if (expired_time != 0)
		{
			writer.WritePropertyName("n");
			writer.Write(expired_time);
		}
		if (use_seat_count != 0)
		{
			writer.WritePropertyName("u");
			writer.Write(use_seat_count);
		}
		if (map_level_id != 0)
		{
			writer.WritePropertyName("m");
			writer.Write(map_level_id);
		}
		writer.WriteObjectEnd();
	}

	/// <summary>
	/// A field whose key is missing keeps its current value, so call ResetMsg first when reusing an
	/// instance.
	/// </summary>
	public bool DecodeFromJson(JsonData jsonData)
	{
		if (!jsonData.IsObject)
		{
			return false;
		}
		if (jsonData.ContainsKey("a"))
		{
			JsonData jsonData2 = jsonData["a"];
			if (jsonData2.IsInt)
			{
				copy_map_id = (int)jsonData2;
			}
		}
		if (jsonData.ContainsKey("n"))
		{
			JsonData jsonData3 = jsonData["n"];
			if (jsonData3.IsInt)
			{
				expired_time = (int)jsonData3;
			}
		}
		if (jsonData.ContainsKey("u"))
		{
			JsonData jsonData4 = jsonData["u"];
			if (jsonData4.IsInt)
			{
				use_seat_count = (int)jsonData4;
			}
		}
		if (jsonData.ContainsKey("m"))
		{
			JsonData jsonData5 = jsonData["m"];
			if (jsonData5.IsInt)
			{
				map_level_id = (int)jsonData5;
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
		copy_map_id = ProtocolHelper.GetRandNumber();
		expired_time = ProtocolHelper.GetRandNumber();
		use_seat_count = ProtocolHelper.GetRandNumber();
		map_level_id = ProtocolHelper.GetRandNumber();
	}

	public void ResetMsg()
	{
		copy_map_id = 0;
		expired_time = 0;
		use_seat_count = 0;
		map_level_id = 0;
	}

	public void VerifyFieldLength()
	{
	}
}
}
