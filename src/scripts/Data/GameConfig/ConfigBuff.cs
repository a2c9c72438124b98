/// <summary>
/// Buff rows: Parse reads each field from its CSV column itself, without calling the base parse. It
/// fills three effect slots through ParseEffect, which builds the column names from the slot
/// number. ConfigBuffEffectInfo holds one effect name with three StringVariable parameters, and
/// ConfigBuffList adds nothing to TConfigList.
/// </summary>
public class ConfigBuff : ConfigRowAutoParse
{
    public string name;
    public string type;                   // buff类型
    public string from;                   // 常见来源
    public int isHide;                    // 是否隐藏
    public float duration;                // 持续时间

    public int maxLayer = 1;              // 最大叠加层数
    public int groupID;                   // buff组
    public int order;                     // 组内优先级
    public EBuffSlot buffSlot;            // buff位置
    public string icon = "monster_325";   // Icon
    public string tip;                    // Tip
    public string effectPrefab = "";      // EffectPrefab
    public string effectSlot;
    public string effectOrient;
    public ConfigBuffEffectInfo effect1 = new ConfigBuffEffectInfo();
    public ConfigBuffEffectInfo effect2 = new ConfigBuffEffectInfo();
    public ConfigBuffEffectInfo effect3 = new ConfigBuffEffectInfo();

    public override void Parse(CSV csv, int line)
    {
        // The id comes from the buffid column. Since base.Parse is not called, any field not read
        // here keeps its initial value.
        csv.GetRowValue(line, "buffid", out id);
        csv.GetRowValue(line, "name", out name);
        csv.GetRowValue(line, "buff类型", out this.type);
        csv.GetRowValue(line, "常见来源", out this.from);
        csv.GetRowValue(line, "是否隐藏", out this.isHide);
        csv.GetRowValue(line, "持续时间", out this.duration);
        csv.GetRowValue(line, "buff组", out this.groupID);
        csv.GetRowValue(line, "组内优先级", out this.order);
        csv.GetRowValue(line, "最大叠加层数", out this.maxLayer);
        csv.GetRowValue(line, "buff位置", out this.buffSlot);
        csv.GetRowValue(line, "Icon", out this.icon);
        csv.GetRowValue(line, "Tip", out this.tip);
        csv.GetRowValue(line, "EffectPrefab", out this.effectPrefab);

        // Slot 2, for instance, reads the columns 效果2, 效果2参数1, 效果2参数2 and 效果2参数3.
        this.ParseEffect(csv, line, 1, ref effect1);
        this.ParseEffect(csv, line, 2, ref effect2);
        this.ParseEffect(csv, line, 3, ref effect3);
        csv.GetRowValue(line, "EffectSlot", out this.effectSlot);
        csv.GetRowValue(line, "EffectOrient", out this.effectOrient);
    }

    /// <summary>
    /// Writes into the instance the field already holds, so a, b and c must be non-null, which
    /// their initializers provide.
    /// </summary>
    private void ParseEffect(CSV csv, int line, int index, ref ConfigBuffEffectInfo effectInfo)
    {
        csv.GetRowValue(line, string.Format("效果{0}", index), out effectInfo.effect);
        csv.GetRowValue(line, string.Format("效果{0}参数1", index), out effectInfo.a.content);
        csv.GetRowValue(line, string.Format("效果{0}参数2", index), out effectInfo.b.content);
        csv.GetRowValue(line, string.Format("效果{0}参数3", index), out effectInfo.c.content);
    }
}

/// <summary>
/// Filled by ConfigBuff.ParseEffect rather than by a Parse of its own.
/// </summary>
public class ConfigBuffEffectInfo : ConfigRowAutoParse
{
    public string effect;
    public StringVariable a = new StringVariable();
    public StringVariable b = new StringVariable();
    public StringVariable c = new StringVariable();
}

public class ConfigBuffList : TConfigList<ConfigBuff>
{
}
