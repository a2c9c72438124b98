/*
 * Base class for buff effect pieces: each effect keeps the actor it acts on, its owning buff and
 * its config row, and exposes empty virtual hooks that a subclass overrides as needed. New turns a
 * config name into a fresh subclass instance, and the caller then fills in the shared fields. A
 * subclass that skips a hook does nothing for that event, because every base hook is empty.
 */
using UnityEngine;

/// <summary>
/// 每个效果功能点（的基类）
/// _Buff:参数说明-----配表
/// _Type：[有index]
/// _Parameter1,_DataType1,_Parameter2......-最多四个
/// </summary>
public class BuffEffect
{
    /// <summary>
    /// Actor the effect changes; BuffEffect_ImmunityHurt checks it for null before writing to it,
    /// so an effect with no actor assigned does nothing.
    /// </summary>
    public Actor actor;
    public Buff buff;
    /// <summary>
    /// Config row for this effect; New leaves it null, so it must be assigned after creation.
    /// </summary>
    public ConfigBuffEffectInfo info;

    /// <summary>
    /// Empty by default; a subclass applies its change here and undoes it in Leave, as
    /// BuffEffect_ImmunityHurt does with immunityHurt.
    /// </summary>
    public virtual void Enter()
    {
    }

    public virtual void Leave()
    {
    }

    /// <summary>
    /// Empty by default; only subclasses that override it do anything per update.
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// Both OnTrigger overloads are empty here, so calling either on a subclass that overrides
    /// neither has no effect.
    /// </summary>
    public virtual void OnTrigger()
    {
    }

    public virtual void OnTrigger(Actor target)
    {
    }

    
    /// <summary>
    /// Matches the whole string exactly, "BuffEffect_" prefix and case included, and each case name
    /// equals the class it creates. Any other string, including null, matches no case and returns
    /// null, so callers must check the result.
    /// </summary>
    public static BuffEffect New(string name)
    {
        // Starts as null so that an unmatched name falls through the switch and returns null.
        BuffEffect effect = null;
      
        switch (name)
        {
            //---------场景染色
            case "BuffEffect_场景染色":
                effect = new BuffEffect_场景染色();
                break;
            //---------隐藏碰撞盒
            case "BuffEffect_隐藏碰撞盒":
                effect = new BuffEffect_隐藏碰撞盒();
                break;
           //---------链接
            case "BuffEffect_链接":
                effect = new BuffEffect_链接();
                break;
            //---------减伤率变更值
            case "BuffEffect_减伤率变更值":
                effect = new BuffEffect_减伤率变更值();
                break;
            //---------暴击效果变更值
            case "BuffEffect_暴击效果变更值":
                effect = new BuffEffect_暴击效果变更值();
                break;
           //---------隐身
            case "BuffEffect_隐身":
                effect = new BuffEffect_隐身();
                break;
           //---------攻速变更比
            case "BuffEffect_攻速变更比":
                effect = new BuffEffect_攻速变更比();
                break;
            //---------弹射
            case "BuffEffect_弹射":
                effect = new BuffEffect_弹射();
                break;
            //---------免疫伤害状态-123
            case "BuffEffect_ImmunityHurt":
                effect = new BuffEffect_ImmunityHurt();
                break;
            //---------加载武器-124
            case "BuffEffect_加载武器":
                effect = new BuffEffect_加载武器();
                break;
            //---------锁足久-125
            case "BuffEffect_锁足":
                effect = new BuffEffect_锁足();
                break;
            //---------定身
            case "BuffEffect_定身":
                effect = new BuffEffect_定身();
                break;
            //---------正向箭矢
            case "BuffEffect_正向箭矢":
                effect = new BuffEffect_正向箭矢();
                break;
            //---------侧向箭矢
            case "BuffEffect_侧向箭矢":
                effect = new BuffEffect_侧向箭矢();
                break;
            //---------穿透目标
            case "BuffEffect_穿透目标":
                effect = new BuffEffect_穿透目标();
                break;
            //---------攻击变更比
            case "BuffEffect_攻击变更比":
                effect = new BuffEffect_攻击变更比();
                break;
            //---------暴击率变更值
            case "BuffEffect_暴击率变更值":
                effect = new BuffEffect_暴击率变更值();
                break;
            //---------防御变更比
            case "BuffEffect_防御变更比":
                effect = new BuffEffect_防御变更比();
                break;
            //---------闪避率变更值
            case "BuffEffect_闪避率变更值":
                effect = new BuffEffect_闪避率变更值();
                break;
            //---------冷却时间变更比
            case "BuffEffect_冷却时间变更比":
                effect = new BuffEffect_冷却时间变更比();
                break;
            //---------移速变更比
            case "BuffEffect_移速变更比":
                effect = new BuffEffect_移速变更比();
                break;
            //---------生命上限变更比
            case "BuffEffect_生命上限变更比":
                effect = new BuffEffect_生命上限变更比();
                break;
            //---------缩小
            case "BuffEffect_缩小":
                effect = new BuffEffect_缩小();
                break;
            case "BuffEffect_护盾":
                effect = new BuffEffect_护盾();
                break;
            case "BuffEffect_Trigger":
                effect = new BuffEffect_Trigger();
                break;
        }
        // The new instance has actor, buff and info all still null; they stay unset until the
        // caller assigns them.
        return effect;
    }
}
