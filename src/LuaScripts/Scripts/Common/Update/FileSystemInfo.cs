/// <summary>
/// Holds a file's name, size and md5 string, with empty and zero defaults.
/// </summary>
public class FileSystemInfo
{
    public string fileName = "";
    public int size = 0;
    public string md5 = "";
}
