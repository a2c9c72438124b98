/// <summary>
/// Contract for config tables: load from text, binary or given content, unload, and write binary.
/// </summary>
public interface IConfigList
{
    void LoadText(string tableName);

    void LoadBinary(string tableName);

    void LoadContent(string path, string content);

    void Unload();

    void BinaryWrite(string name);
}
