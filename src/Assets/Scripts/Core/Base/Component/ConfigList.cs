/// <summary>
/// Base config table row. Parse reads only the id column, defaulting to 0, and GetKeyID returns
/// that id; the link and binary hooks are empty.
/// </summary>
public class ConfigRow
{
	public int id;

	public virtual void Parse(CSV csv, int line)
	{
		csv.GetRowValue(line, "id", out id, 0);
	}

	public virtual void LinkInfo() { }
	public virtual int GetKeyID()
	{
		return id;
	}

	public virtual void BinaryRead(System.IO.BinaryReader reader)
	{
	}

	public virtual void BinaryWrite(System.IO.BinaryWriter writer)
	{

	}
}
