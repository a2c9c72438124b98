/*
 * One actor row of the monster stats table: Parse runs the base parse and then reads a few
 * Chinese-named columns itself. Related rows in other Config tables (skills, default skin, sound
 * and hit feedback, shop order) are looked up on first use and cached per actor. monster_type
 * codes classify bosses, traps and transport doors.
 */
using UnityEngine;

public class ConfigActor : ConfigRowAutoParse
{
    public string name = "";
    public string icon = "";
    public float scale = 1;
    public float display_scale = 1.0f;
    public float radius = 1;
    public float height = 1;
    public int skill0ID = 0;
    public int skill1ID = 0;
    public int skill2ID = 0;
    public int skill3ID = 0;
    public int skill4ID = 0;
    public int skill5ID = 0;
    public int skill6ID = 0;
    public int level = 0;
    public int atk = 0;
    public int hp = 0;
    public int def = 0;
    public int critical = 0;
    public int dodge = 0;
    public int exp = 0;
    /// <summary>
    /// ConfigActorList.CollectActorByMonsterType filters on this column by its field name, so
    /// renaming the field breaks that query.
    /// </summary>
    [DBTableKeyIndex]
    public int monster_type;
    public float move_speed = 0;
    public string material = "";
    public float skillspeed0 = 1.0f;
    public StringList tags = new StringList();
    public string weaponName = "";
    public float birthWaitingTime = 0;		// 怪物出生之后的等待时间
    public string firstObtainMethod = "";
    public string birthEffect = "";        // 怪物出生特效
    public float dieWaitingTime = 0;       // 怪物死亡之后的等待时间
    public bool isHeadBarVisible = true;                // 是否操作场景隐藏头顶血条
    public bool isMinimapVisible = true;                // 是否显示在小地图上
    public bool isModelRotateEnabled = true;            // 是否允许模型转向
    public string desc = "";
    public float criticalEffect = 1f;       //暴击效果，相应暴击时，暴击值的倍数
    public int buy_direct = -1;           // 直接购买外观， 对应商店order表id

    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);

        csv.GetRowValue(line, "出生等待时间", out birthWaitingTime);
        csv.GetRowValue(line, "进场特效", out birthEffect);
        csv.GetRowValue(line, "头顶血条", out isHeadBarVisible);
        csv.GetRowValue(line, "地图图例", out isMinimapVisible);
        csv.GetRowValue(line, "模型可转向", out isModelRotateEnabled);
        csv.GetRowValue(line, "介绍", out desc);
        csv.GetRowValue(line, "首次获取途径", out firstObtainMethod);
        csv.GetRowValue(line, "死亡等待时间", out dieWaitingTime);
        csv.GetRowValue(line, "暴击效果", out criticalEffect);
    }

    /// <summary>
    /// Cache indexed by skill slot. Slots 7 to 9 fit in the array, but GetSkill returns 0 for them,
    /// so they cache the lookup of skill id 0.
    /// </summary>
    private ConfigSkill[] mSkillInfos = new ConfigSkill[10];

    public int GetSkill(int i)
    {
        switch (i)
        {
            case 0:
                return skill0ID;
            case 1:
                return skill1ID;
            case 2:
                return skill2ID;
            case 3:
                return skill3ID;
            case 4:
                return skill4ID;
            case 5:
                return skill5ID;
            case 6:
                return skill6ID;
        }

        return 0;
    }

    /// <summary>
    /// A slot whose lookup returned null is not remembered, so it is looked up again on the next
    /// call. Out-of-range indexes return null.
    /// </summary>
    public ConfigSkill GetSkillInfo(int i)
    {
        if (i >= 0 && i < this.mSkillInfos.Length)
        {
            if (this.mSkillInfos[i] == null)
            {
                this.mSkillInfos[i] = Config.Get().skill.Find(this.GetSkill(i));
            }
            return this.mSkillInfos[i];
        }

        return null;
    }

    public ConfigSkill GetSkillInfo(EActorSkill index)
    {
        return this.GetSkillInfo((int)index);
    }

    // 默认皮肤
    private ConfigSkin mDefaultSkin;
    public ConfigSkin GetDefaultSkin()
    {
        if (mDefaultSkin == null)
        {
            // The default skin is found by the actor's own id.
            mDefaultSkin = Config.Get().skin.FindSkin(id);
        }
        return mDefaultSkin;
    }

    private ConfigSoundFeedback mSoundFeedback;

    private ConfigHitEffectFeedBack mHitEffectFeedback;

    private ConfigShop mShopOrder;

    /// <summary>
    /// Sound and hit feedback rows are keyed by the actor's id. As with the other caches here, a
    /// null result is queried again on each call.
    /// </summary>
    public ConfigSoundFeedback GetSoundFeedback()
    {
        if (this.mSoundFeedback == null)
        {
            this.mSoundFeedback = Config.Get().sound_feedback.Find(id);
        }
        return this.mSoundFeedback;
    }

    public ConfigHitEffectFeedBack GetHitEffectFeedback()
    {
        if (this.mHitEffectFeedback == null)
        {
            this.mHitEffectFeedback = Config.Get().hiteffect_feedback.Find(id);
        }
        return this.mHitEffectFeedback;
    }

    /// <summary>
    /// Looks up the shop row by buy_direct, whose field default is -1.
    /// </summary>
    public ConfigShop GetShopOrder()
    {
        if (mShopOrder == null)
        {
            mShopOrder = Config.Get().shop.Find(buy_direct);
        }
        return mShopOrder;
    }

    // 角色的技能速度不能为0.0
    public float GetSkillSpeed0()
    {
        // Negative values also fall back: -0.5 gives 1, while 1.5 is returned as is.
        return skillspeed0 > 0 ? skillspeed0 : 1;
    }

    public bool IsBoss()
    {
        return this.monster_type == 5;
    }

    public bool IsTrap()
    {
        return this.monster_type == 2;
    }

    public bool IsTransportDoor()
    {
        return this.monster_type == 3;
    }
}
