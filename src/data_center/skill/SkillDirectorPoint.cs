/*
 * Point-target indicator. It scales the range ring by range, and scales the point marker by
 * directorRadius only when that is positive. Each frame, after the base rotation, the marker moves
 * to the battle joystick point in world space.
 */
using UnityEngine;
public class SkillDirectorPoint : SkillDirector
{
    public GameObject rangeNode;
    public GameObject pointNode;
    protected override void OnSetProperty()
    {
        rangeNode.transform.localScale = Vector3.one * mSkillInfo.range;
        if (mSkillInfo.directorRadius > 0)
        {
            pointNode.transform.localScale = Vector3.one * mSkillInfo.directorRadius;
        }
    }
    protected override void Update()
    {
        base.Update();
        pointNode.transform.position = SingletonObject<DataCenterBattle>.Get().skillJoyStickPoint;
    }
}
