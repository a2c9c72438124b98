/// <summary>
/// Plain holder for a web call's result code, message and user id.
/// </summary>
public class DataWebInterfaceResult {
    public string ret;
    public string msg;
    public int userId;
}
