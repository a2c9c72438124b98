/*
 * Homes a bullet on the skill's target actor each physics step, or flies it straight once the
 * target is missing or inactive.
 */
using UnityEngine;

public class BulletComponentTraceTarget : BulletComponent
{
    public float speed = 10;
    public float power = 10;

    void FixedUpdate()
    {
        Actor actor = mBullet.curSkillParameter.targetActor;
        if (actor != null && actor.IsActive())
        {
            Vector3 curDir = this.transform.forward;
            Vector3 powerDir = GetPowerDir();
            // With speed 10, power 10, heading (0,0,1) and the target along (1,0,0), the sum is
            // (10,0,10); rescaled to length 10, the bullet turns 45 degrees this step.
            Vector3 newDir = (curDir * speed + powerDir * power).normalized * speed;
            this.transform.forward = newDir;
            this.transform.position += newDir * Time.deltaTime;
        }
        else
        {
            this.transform.position += this.transform.forward * speed * Time.deltaTime;
        }
    }

    Vector3 GetPowerDir()
    {
        if (mBullet != null)
        {
            Vector3 v = mBullet.curSkillParameter.targetActor.GetPos() - this.transform.position;
            v.y = 0;
            v.Normalize();
            return v;
        }

        return this.transform.forward;
    }
}
