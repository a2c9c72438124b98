/// <summary>
/// Tip rows keyed by tip_id through GetKeyID; FindTip just forwards the id to the base Find.
/// </summary>
public class ConfigAddictionPreventionTip : ConfigRowAutoParse
{
    public int tip_id;
    public string content;

    public override int GetKeyID()
    {
        return tip_id;
    }
}

public class ConfigAddictionPreventionTipList : TConfigList<ConfigAddictionPreventionTip>
{
    public ConfigAddictionPreventionTip FindTip(int id)
    {
        return this.Find(id);
    }
}
