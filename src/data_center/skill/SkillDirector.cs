/*
 * Skill aiming indicator. SetProperty places it half a unit above its parent, stores the skill
 * config, resets the tint and calls the OnSetProperty hook, which subclasses override for their
 * own sizing. Update points it along the battle joystick vector every frame.
 */
using UnityEngine;

public class SkillDirector : MonoBehaviour
{
    protected ConfigSkill mSkillInfo;
    public virtual void SetProperty(ConfigSkill skillInfo)
    {
        transform.localPosition = new Vector3(0, 0.5f, 0);
        mSkillInfo = skillInfo;
        SetRed(false);

        OnSetProperty();
    }
    protected virtual void OnSetProperty()
    {
        transform.localScale = Vector3.one * mSkillInfo.range;
    }
    protected virtual void Update()
    {
        transform.forward = SingletonObject<DataCenterBattle>.Get().skillJoyStickVec;
    }
    public SpriteRenderer[] spriteList;
    /// <summary>
    /// Tints every sprite in spriteList red or white. spriteList must be assigned before
    /// SetProperty, which calls this.
    /// </summary>
    public void SetRed(bool isRed)
    {
        foreach (var s in spriteList)
        {
            s.color = isRed ? Color.red : Color.white;
        }
    }
}
