using UnityEngine;

/// <summary>
/// 表现反馈, 根据角色 ID 和 材质类别来查看击中特效
/// </summary>
public class ConfigHitEffectFeedBack : ConfigRowAutoParse
{
    /// <summary>
    /// 角色 ID
    /// </summary>
    public int monster_id;

    /// <summary>
    /// 人类型的材质类别
    /// </summary>
    public string men;

    /// <summary>
    /// 石头类型的材质类别
    /// </summary>
    public string stone;

    /// <summary>
    /// 木头类型的材质类别
    /// </summary>
    public string wood;
    
    /// <summary>
    /// 水晶类型的材质类别
    /// </summary>
    public string water;
    
    /// <summary>
    /// 灵魂类型的材质类别
    /// </summary>
    public string soul;

    public override int GetKeyID()
    {
        return this.monster_id;
    }

    public string GetEffect(string mtrl)
    {
        if (mtrl == "men")
        {
            return this.men;
        }
        else if (mtrl == "stone")
        {
            return this.stone;
        }
        else if (mtrl == "wood")
        {
            return this.wood;
        }
        else if (mtrl == "water")
        {
            return this.water;
        }
        else if (mtrl == "soul")
        {
            return this.soul;
        }

        return "";
    }
}
