/*
 * Avatar rows keyed by avatarID through GetKeyID. After the base parse, their values are read from
 * named columns (id, picture, name, and so on), and FindAvatar forwards to the base Find.
 */
using UnityEngine;

public class ConfigAvatar : ConfigRowAutoParse
{
    public int avatarID;
    public string avatarIcon;
    public string avatarName;
    public string avatarInfo;
    public int avatarQuality = 1;       // 1白 2绿 3蓝 4紫 5金
    public int shopOrderID = -1;       // 商店订单
    public int hide = 0;              // 是否对外隐藏: 0:对外显示，1:对外隐藏

    public override int GetKeyID()
    {
        return avatarID;
    }

    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);

        csv.GetRowValue(line, "id", out avatarID);
        csv.GetRowValue(line, "picture", out avatarIcon);
        csv.GetRowValue(line, "name", out avatarName);
        csv.GetRowValue(line, "简介", out avatarInfo);
        csv.GetRowValue(line, "quality", out avatarQuality);
        // The buy_direct column holds the shop order id, and -1 is the field default.
        csv.GetRowValue(line, "buy_direct", out shopOrderID);
        csv.GetRowValue(line, "隐藏", out hide);
    }
}

public class ConfigAvatarList : TConfigList<ConfigAvatar>
{
    public ConfigAvatar FindAvatar(int avatarID)
    {
        return this.Find(avatarID);
    }
}
