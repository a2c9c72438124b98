/*
 * Sizes a direction strip: its width is directorRadius, or 1 when that is not positive, and its
 * length is 1.6 times range, so range 5 gives 8.
 */
using UnityEngine;
public class SkillDirectorDir : SkillDirector
{
    public SpriteRenderer sprite;
    protected override void OnSetProperty()
    {
        float width = mSkillInfo.directorRadius > 0 ? mSkillInfo.directorRadius : 1;
        sprite.size = new Vector2(width, 1.6f * mSkillInfo.range);
    }
}
