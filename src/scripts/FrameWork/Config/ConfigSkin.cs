/// <summary>
/// Holds one skin row, keyed by skin_id, and converts between hero and skin IDs. A hero's default
/// skin ID is heroID * 1000 + 1.
/// </summary>
public class ConfigSkin : ConfigRowAutoParse
{
    public int skin_id;    //皮肤ID
    public int monster_id;  //怪物ID
    public string model = "";  //模型
    public string name = "";     //名字
    public int quality; //品质
    public string unlock_type; //解锁类型
    public string display_model = "";

    public override int GetKeyID()
    {
        return skin_id;
    }

    public static int HeroIDToDefaultSkinID(int heroID)
    {
        return heroID * 1000 + 1;
    }

    /// <summary>
    /// Integer division drops the skin number, so 7001 and 7002 both give hero 7.
    /// </summary>
    public static int SkinIDToHeroID(int skinID)
    {
        return skinID / 1000;
    }
}

public class ConfigSkinList : TConfigList<ConfigSkin>
{
    /// <summary>
    /// Takes a role ID and returns that role's default skin; role 7 looks up 7001.
    /// </summary>
    public ConfigSkin FindSkin(int role_id)
    {
        int skin_id = ConfigSkin.HeroIDToDefaultSkinID(role_id);
        return this.FindSkinBySkinID(skin_id);
    }

    public ConfigSkin FindSkinBySkinID(int skin_id)
    {
        return Find(skin_id);
    }
}
