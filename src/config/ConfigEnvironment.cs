/*
 * Holds an environment row with a display name, icon and description, and a list that looks one up
 * by id through the base Find.
 */
using UnityEngine;

/// <summary>
/// 副本环境
/// </summary>
public class ConfigEnvironment : ConfigRowAutoParse
{
    public string name;
    public string icon;
    public string desc;
}


/// <summary>
/// 副本环境列表
/// </summary>
public class ConfigEnvironmentList : TConfigList<ConfigEnvironment>
{
    public ConfigEnvironment FindEnvironment(int id)
    {
        return Find(id);
    }
}
