/// <summary>
/// Carries one captured log entry: message, stack trace and Unity log level.
/// </summary>
public class DataLog
{
    public string condition;
    public string stackTrace;
    public UnityEngine.LogType type;
}
