/*
 * Encodes a list of ports, plus a seconds counter, as nested JSON. Each port has an integer id, a
 * nested Position and a target id. PVPTransferPortInfo writes its list as an array under key t by
 * asking each PVPTransferPort to write itself, and each port passes its position on to Position.
 * VerifyFieldLength runs at the start of every EncodeToJson and goes down the same chain, cutting
 * the port list to 10 before any element is written. Decoding walks the same tree the other way,
 * creating a new port for each array element.
 */
using System;
using System.Collections.Generic;
using LitJson;


namespace NetIOLayer
{
public class PVPTransferPort
{
	public int port_id;
	public Position pos;
	public int target_part_id;

	public PVPTransferPort()
	{
		port_id = 0;
		pos = new Position();
		target_part_id = 0;
	}

	public void EncodeToJson(JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
		if (port_id != 0)
		{
			writer.WritePropertyName("t");
			writer.Write(port_id);
		}
		// The position is written even when all its fields are zero, unlike the integer fields, so
		// key a is present in every encoded port.
		writer.WritePropertyName("a");
		pos.EncodeToJson(writer);
		if (target_part_id != 0)
		{
			writer.WritePropertyName("h");
			writer.Write(target_part_id);
		}
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(JsonData jsonData)
	{
		if (!jsonData.IsObject)
		{
			return false;
		}
		if (jsonData.ContainsKey("t"))
		{
			JsonData jsonData2 = jsonData["t"];
			if (jsonData2.IsInt)
			{
				port_id = (int)jsonData2;
			}
		}
		if (jsonData.ContainsKey("a"))
		{
			JsonData jsonData3 = jsonData["a"];
			// Position decodes into the instance the constructor created. Its result is not
			// checked, so a malformed position still leaves the port decoded.
			pos.DecodeFromJson(jsonData3);
		}
		if (jsonData.ContainsKey("h"))
		{
			JsonData jsonData4 = jsonData["h"];
			if (jsonData4.IsInt)
			{
				target_part_id = (int)jsonData4;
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
		port_id = ProtocolHelper.GetRandNumber();
		pos.RandFillSelf();
		target_part_id = ProtocolHelper.GetRandNumber();
	}

	public void ResetMsg()
	{
		port_id = 0;
		pos.ResetMsg();
		target_part_id = 0;
	}

	public void VerifyFieldLength()
	{
		pos.VerifyFieldLength();
	}
}

public class PVPTransferPortInfo
{
	public static int transfer_port_list_max_len = 10;

	public List<PVPTransferPort> transfer_port_list;
	public int left_seconds;

	public PVPTransferPortInfo()
	{
		transfer_port_list = new List<PVPTransferPort>();
		left_seconds = 0;
	}

	public void EncodeToJson(JsonWriter writer)
	{
		VerifyFieldLength();
		writer.WriteObjectStart();
		// An empty list writes no key at all. On decode, a missing key leaves the list as it was.
		if (transfer_port_list.Count > 0)
		{
			writer.WritePropertyName("t");
			writer.WriteArrayStart();
			foreach (PVPTransferPort pvptransferPort in transfer_port_list)
			{
				pvptransferPort.EncodeToJson(writer);
			}
			writer.WriteArrayEnd();
		}
		if (left_seconds != 0)
		{
			writer.WritePropertyName("s");
			writer.Write(left_seconds);
		}
		writer.WriteObjectEnd();
	}

	public bool DecodeFromJson(JsonData jsonData)
	{
		if (!jsonData.IsObject)
		{
			return false;
		}
		if (jsonData.ContainsKey("t"))
		{
			JsonData jsonData2 = jsonData["t"];
			if (jsonData2.IsArray)
			{
				for (int i = 0; i < jsonData2.Count; i++)
				{
					// Each element is appended, so decoding into a non-empty list adds to it
					// instead of replacing it. ResetMsg clears the list first.
					PVPTransferPort pvptransferPort = new PVPTransferPort();
					pvptransferPort.DecodeFromJson(jsonData2[i]);
					transfer_port_list.Add(pvptransferPort);
				}
			}
		}
		if (jsonData.ContainsKey("s"))
		{
			JsonData jsonData3 = jsonData["s"];
			if (jsonData3.IsInt)
			{
				left_seconds = (int)jsonData3;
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
		for (int i = 0; i < 10; i++)
		{
			PVPTransferPort item = new PVPTransferPort();
			item.RandFillSelf();
			transfer_port_list.Add(item);
		}
		left_seconds = ProtocolHelper.GetRandNumber();
	}

	public void ResetMsg()
	{
		transfer_port_list.Clear();
		left_seconds = 0;
	}

	public void VerifyFieldLength()
	{
		// Trims in place, so encoding changes the object. With 13 ports, RemoveRange(10, 3) keeps
		// ports 0 to 9, and the overflow is logged with the type's fully qualified name from
		// Object.ToString.
		if (transfer_port_list.Count > transfer_port_list_max_len)
		{
			MyLogger.LogError(base.ToString() + ".transfer_port_list LengthOverFlow");
			transfer_port_list.RemoveRange(10, transfer_port_list.Count - 10);
		}
		using (List<PVPTransferPort>.Enumerator enumerator = transfer_port_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				PVPTransferPort pvptransferPort = enumerator.Current;
				pvptransferPort.VerifyFieldLength();
			}
		}
	}
}
}
