using UnityEngine;

/// <summary>
/// 宠物属性表 只记录宠物升级的战力
/// </summary>
public class ConfigPetStats : ConfigRowAutoParse
{
    /// <summary>
    /// 宠物ID
    /// </summary>
    public int pet_id;

    /// <summary>
    /// 等级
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
    /// 暂时没用
    /// </summary>
    public int exp;

    /// <summary>
    /// 战力值
    /// </summary>
    public int force;

    private ConfigActor mPetActor;
    private ConfigShop mShopOrder;

    /// <summary>
    /// 获得宠物名字
    /// </summary>
    /// <returns></returns>
    public string GetPetName()
    {
        if (this.mPetActor == null)
        {
            this.mPetActor = SingletonObject<Config>.Get().monster_stats.Find(this.pet_id);
        }

        if (this.mPetActor != null)
        {
            return this.mPetActor.name;
        }

        return "";
    }

    /// <summary>
    /// 获得宠物资料
    /// </summary>
    /// <returns></returns>
    public ConfigActor GetActor()
    {
        if (this.mPetActor == null)
        {
            this.mPetActor = SingletonObject<Config>.Get().monster_stats.Find(this.pet_id);
        }

        return this.mPetActor;
    }

    /// <summary>
    /// 获得宠物对应的购买信息
    /// </summary>
    /// <returns></returns>
    public ConfigShop GetShopOrder()
    {
        if (this.mShopOrder == null && GetActor() != null)
        {
            this.mShopOrder = SingletonObject<Config>.Get().shop.Find(GetActor().buy_direct);
        }

        return this.mShopOrder;
    }

    /// <summary>
    /// 获得宠物暴击百分比
    /// </summary>
    /// <returns></returns>
    public float GetPetCritPercent()
    {
        if (this.critical > 0)
        {
            return 0.1f + 0.05f * Mathf.Log(this.critical * 0.1f);
        }

        return 0;
    }

    /// <summary>
    /// 宠物解锁
    /// </summary>
    /// <returns></returns>
    public string GetObtainMethod()
    {
        if (this.mPetActor == null)
        {
            this.mPetActor = SingletonObject<Config>.Get().monster_stats.Find(this.pet_id);
        }

        if (this.mPetActor != null)
        {
            return this.mPetActor.firstObtainMethod;
        }

        return "";
    }
}

/// <summary>
/// 宠物属性表列表 只记录宠物升级的战力
/// </summary>
public class ConfigPetStatsList : TConfigList<ConfigPetStats>
{

}
