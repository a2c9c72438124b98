/// <summary>
/// 角色属性
/// </summary>
public class ConfigCharacterStat : ConfigRowAutoParse
{
    /// <summary>
    /// 角色等级
    /// </summary>
    public int level;

    /// <summary>
    /// 攻击力
    /// </summary>
    public int atk;

    /// <summary>
    /// 生命值
    /// </summary>
    public int hp;

    /// <summary>
    /// 防御力
    /// </summary>
    public int def;

    /// <summary>
    /// 暴击值
    /// </summary>
    public int critical;

    /// <summary>
    /// 闪避值
    /// </summary>
    public int dodge;

    /// <summary>
    /// 经验值
    /// </summary>
    public int exp;

    /// <summary>
    /// 战力值
    /// </summary>
    public int force;

    /// <summary>
    /// 直接升级到此级别后，额外获得奖励
    /// </summary>
    public KeyValueList rewards;

    public override int GetKeyID()
    {
        return level;
    }
};

/// <summary>
/// 角色属性列表
/// </summary>
public class ConfigCharacterStatList : TConfigList<ConfigCharacterStat>
{

}
