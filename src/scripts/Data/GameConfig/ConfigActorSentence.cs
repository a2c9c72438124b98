/// <summary>
/// Speech bubble rows and their list. Find matches both id and bubble type, so one id can carry a
/// row per type; it returns the first match or null.
/// </summary>
public class ConfigActorSentence : ConfigRowAutoParse
{
    public int percent;       // 触发机率
    public float cd;
    public string type = "";  // 气泡类型，对应气泡朝向
    public string desc = "";  // 气泡文本
    public StringList sound = new StringList();
}

public class ConfigActorSentenceList : TConfigList<ConfigActorSentence>
{
    public ConfigActorSentence Find(int id, string type)
    {
        foreach (ConfigActorSentence element in mTable)
        {
            if (element.id == id && element.type == type)
                return element;
        }
        return null;
    }
}
