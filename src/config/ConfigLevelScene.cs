/*
 * Holds the scene layout for one part of a level: map list, building, map size and transfer gate
 * items.
 */
using UnityEngine;
using System;

/// <summary>
/// 关卡场景布置
/// </summary>
public class ConfigLevelScene : ConfigRowAutoParse
{
    public int level;
    public int level_part;
    public string maplist = "";
    public string building = "";
    public int mapX;
    public int mapY;
    public StringList TransferGateItem = new StringList();

    public bool IsDark()
    {
        // A scene is dark only when "_dark" appears somewhere in the building name. The match is
        // case-sensitive.
        return this.building.Contains("_dark");
    }
};
public class ConfigLevelSceneList : TConfigList<ConfigLevelScene>
{

};
