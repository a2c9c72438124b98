using UnityEngine;

/// <summary>
/// 道具
/// </summary>
public class ConfigItem : ConfigRowAutoParse
{
    public string name;
    public string desc;
    public string icon;

    public string DropModel;

    public int unlock_skin;
    public int unlock_head_avatar;

    /// <summary>
    /// 等于0不充许
    /// 等于1是限定角色
    /// 大于1是召唤物ID
    /// </summary>
    public int unlock_pet;
    public int pet_add_exp;

    /// <summary>
    /// 道具页面是否不显示（现在只有皮肤道具需要选中不显示，其他后续有需求都在此添加） 1：不显示 0：显示
    /// </summary>
    public int hide_in_package;
    public int auto_use;

    public StringList recommend_level = new StringList();
};
public class ConfigItemList : TConfigList<ConfigItem>
{

};
