/*
 * Moves an actor with a Unity NavMeshAgent and runs scripted displacements (blink, fast run,
 * hitback and parabolic jump) as coroutines. Every access to the agent goes through the protected
 * virtual Nav* methods, so a subclass can replace the agent with its own movement while the public
 * API such as StartMove, SetPos and IsRunning stays the same. Update rewrites the speed from the
 * actor's properties each frame. Once a move started by StartMove ends, Update hands control back
 * to auto-fight. All four displacement coroutines raise mIsMotionRunning, and the timed ones also
 * set mInterruptableTime; callers read these through IsMotionRunning and IsInterruptable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

// 位置移动器节点
public class ActorNodeMotion : ActorSubNode
{
    /// <summary>
    /// StartMove sets this and Update clears it once IsRunning turns false. It marks a move of ours
    /// that still needs its end-of-move cleanup, which is separate from what the agent itself
    /// reports.
    /// </summary>
    private bool mIsRunning = false;
    /// <summary>
    /// True while a blink, fast run, hitback or jump coroutine is driving the position.
    /// </summary>
    private bool mIsMotionRunning = false;

    private NavMeshAgent mNavAgent;
    /// <summary>
    /// IsInterruptable returns false until Time.time reaches this value. The fast run, hitback and
    /// jump coroutines set it to start time plus runTime and put it back to 0 when they finish.
    /// </summary>
    private float mInterruptableTime = 0;
    /// <summary>
    /// Handle of the running jump, kept so that a new MotionJumpTo can stop the previous one.
    /// </summary>
    private Coroutine mCoJumpTo;

    /// <summary>
    /// Reuses an agent already on the actor's object or adds one. The very high acceleration lets
    /// the agent reach its speed almost at once, and the speed of 99 is overwritten by SetSpeed in
    /// Awake and on every Update. The player's own actor does no avoidance and gets priority 2,
    /// while other actors avoid at low quality with priority 1.
    /// </summary>
    protected virtual void NavInit()
    {
        mNavAgent = actor.gameObject.GetComponent<NavMeshAgent>();
        if (mNavAgent == null)
        {
            mNavAgent = actor.gameObject.AddComponent<NavMeshAgent>();
        }

        if (mNavAgent != null)
        {
            mNavAgent.radius = 0.5f;        // 半径
            mNavAgent.height = actor.actorInfo.height;        // 高度
            mNavAgent.speed = 99;           // 移动速度
            mNavAgent.acceleration = 999;   // 加速度
            mNavAgent.angularSpeed = 720;   // 自动旋转角速度
            mNavAgent.obstacleAvoidanceType = (actor.isSelf ? ObstacleAvoidanceType.NoObstacleAvoidance : ObstacleAvoidanceType.LowQualityObstacleAvoidance);   // 避障类型
            mNavAgent.avoidancePriority = (actor.isSelf ? 2 : 1);       // 避障优先级, 数值越小越不会被推挤, 最大为99.
        }
    }

    protected virtual float NavGetRemainingDistance()
    {
        return mNavAgent.remainingDistance;
    }
    protected virtual Vector3 NavGetSteeringTarget()
    {
        return mNavAgent.steeringTarget;
    }
    protected virtual bool NavHasPath()
    {
        return (mNavAgent != null) && mNavAgent.hasPath;
    }
    protected virtual void NavSetSpeed(float f)
    {
        if (mNavAgent != null)
        {
            mNavAgent.speed = f;
        }
    }
    protected virtual float NavGetSpeed()
    {
        if (mNavAgent != null)
        {
            return mNavAgent.speed;
        }
        return 0;
    }
    protected virtual void NavSetEnabled(bool f)
    {
        if (mNavAgent != null)
        {
            mNavAgent.enabled = f;
        }
    }
    protected virtual bool NavIsRunning()
    {
        if (mNavAgent != null)
        {
            // A destination closer than 0.1 units counts as arrived even if the agent still holds
            // a path. For example, a destination 0.05 away returns false.
            if (Util.VecDis(mNavAgent.destination, actor.GetPos()) < 0.1f)
            {
                return false;
            }
            else
            {
                return mNavAgent.hasPath;
            }
        }
        return false;
    }
    protected virtual void NavStartMove(Vector3 dest)
    {
        // StartMove is the caller, and its IsFrozen check refuses when there is no agent, because
        // NavGetSpeed then returns 0.
        mNavAgent.isStopped = false;
        mNavAgent.SetDestination(dest);
    }
    protected virtual void NavStopMove()
    {
        if (mNavAgent != null && mNavAgent.enabled)
        {
            mNavAgent.isStopped = true;
            mNavAgent.ResetPath();
        }
    }
    protected virtual void NavSetPos(Vector3 pos)
    {
        if (mNavAgent != null)
        {
            // Warp relocates the agent itself; without an agent the transform is set directly.
            mNavAgent.Warp(pos);
        }
        else
        {
            actor.transform.position = pos;
        }
    }
    protected virtual void NavSetRotationEnable(bool f)
    {
        if (mNavAgent != null)
        {
            // Rotation is switched off by zeroing the agent's turn speed, and 720 restores the
            // value NavInit sets.
            mNavAgent.angularSpeed = (f ? 720 : 0);
        }
    }
    protected virtual bool NavIsRotationEnabled()
    {
        // With no agent, rotation counts as enabled.
        return (mNavAgent == null) || mNavAgent.angularSpeed > 0;
    }

    void Awake()
    {
        // Actors with no positive move_speed get no agent, so their speed stays 0 and StartMove
        // always refuses them.
        if (actor.actorInfo.move_speed > 0)
        {
            NavInit();
            SetSpeed(actor.actorInfo.move_speed);
        }
    }

    void ExtraRotation()
    {
        // Adds a smoothing turn toward the agent's next corner, on top of the agent's own turning,
        // only while a path is active and rotation is allowed. The Slerp factor is rotateSpeed *
        // deltaTime, so a rotateSpeed of 10 at 60 fps covers about a sixth of the remaining angle
        // each frame.
        if (actor.nodeModel.rotateSpeed > 0 && IsRunning() && NavIsRotationEnabled())
        {
            Vector3 moveDir = GetSteeringTarget() - transform.position;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moveDir), actor.nodeModel.rotateSpeed * Time.deltaTime);
        }
    }

    void LateUpdate()
    {
        ExtraRotation();
    }

    // 设置转向使能, 目前配合技能预设时暂时修改
    public void SetRotationEnable(bool f)
    {
        NavSetRotationEnable(f);
    }
    // 是否能转向
    public bool IsRotationEnabled()
    {
        return NavIsRotationEnabled();
    }

    // 位移
    public void SetPos(Vector3 pos)
    {
        NavSetPos(pos);
    }

    /// <summary>
    /// Speed 0 means frozen. Because Update refreshes the speed from properties every frame, being
    /// frozen follows the actor's current speed stat.
    /// </summary>
    public bool IsFrozen()
    {
        return (GetSpeed() == 0);
    }
    public float GetSpeed()
    {
        return NavGetSpeed();
    }
    public void SetSpeed(float f)
    {
        NavSetSpeed(f);
    }
    public float GetRemainingDistance()
    {
        return NavGetRemainingDistance();
    }
    public Vector3 GetSteeringTarget()
    {
        return NavGetSteeringTarget();
    }
    public bool IsRunning()
    {
        return NavIsRunning();
    }
    public void SetNavEnabled(bool f)
    {
        NavSetEnabled(f);
    }

    public void PlayerMove(Vector3 dest)
    {
        // Registers this node in autoFight.disableObjects; Update removes it when the move ends.
        if (actor.autoFight != null)
        {
            actor.autoFight.disableObjects.Add(this);// 移动中不再帮助玩家智能战斗
        }
        StartMove(dest);
    }

    public bool StartMove(Vector3 dest)
    {
        // While the speed is 0 this refuses, returns false and leaves mIsRunning untouched.
        if (IsFrozen())
        {
            return false;
        }
        NavStartMove(dest);
        mIsRunning = true;
        return true;
    }

    public void StopMove()
    {
        NavStopMove();
    }

    public bool HasPath()
    {
        return NavHasPath();
    }

    public void AdjustPos(Vector3 pos, float maxRange)
    {
        // Snaps only when drift exceeds maxRange. With maxRange 2, a position 3 units away stops
        // the path and warps there, while one 1.5 units away is ignored.
        if (Vector3.Distance(pos, actor.GetPos()) > maxRange)
        {
            StopMove();
            SetPos(pos);
        }
    }

    protected virtual void Update()
    {
        // Overwrites any speed set elsewhere through SetSpeed, every frame. For example, speed 4
        // with speedScale 1.5 gives 6.
        SetSpeed(actor.property.GetSpeed() * actor.property.speedScale);    // 每帧刷新移动速度

        if (mIsRunning)
        {
            // The flag is cleared as soon as the nav move has ended, so the auto-fight release
            // runs a single time per finished move.
            if (!IsRunning())
            {
                mIsRunning = false;
                if (actor.autoFight != null)
                {
                    actor.autoFight.disableObjects.Remove(this);// 移动结束后, 重新允许角色执行自动战斗
                }
            }
        }
    }

    public bool IsMotionRunning()
    {
        return mIsMotionRunning;
    }

    public bool IsInterruptable()
    {
        // For example, a fast run started at Time.time 10 with runTime 0.5 blocks interruption
        // until 10.5. The idle value 0 always passes.
        return Time.time >= mInterruptableTime;
    }

    public void MotionBlinkTo(EActorState state, float waitTime, Vector3 targetPos, PrefabLoaderInfo beginEffect, PrefabLoaderInfo endEffect, bool showGhost)
    {
        // A target inside an obstacle is replaced with the border point that Util.RaycastBorder
        // finds from the actor toward it.
        if (Util.IsObstacle(targetPos))
        {
            targetPos = Util.RaycastBorder(actor.GetPos(), targetPos);
        }
        StartCoroutine(CoMotionBlinkTo(state, waitTime, targetPos, beginEffect, endEffect, showGhost));
    }

    IEnumerator CoMotionBlinkTo(EActorState state, float waitTime, Vector3 targetPos, PrefabLoaderInfo beginEffect, PrefabLoaderInfo endEffect, bool showGhost)
    {
        mIsMotionRunning = true;

        beginEffect.Load(state, actor);
        if (showGhost)
        {
            actor.nodeModel.CloneCurFrame(actor.GetPos(), 0.5f);
        }
        // A waitTime of 0 or less teleports at once. Otherwise the actor is hidden for waitTime
        // seconds and then reappears at the target.
        if (waitTime <= 0)
        {
            SetPos(targetPos);
        }
        else
        {
            actor.SetVisible(false);
            yield return new WaitForSeconds(waitTime);
            SetPos(targetPos);
            actor.SetVisible(true);

            // If the actor died while hidden, the animator is put back into its death state after
            // the actor becomes visible again.
            if (actor.isDied)
            {
                actor.nodeModel.SetAnimatorDeath(true);
            }
        }
        endEffect.Load(state, actor);
        mIsMotionRunning = false;
    }

    public void MotionFastRun(EActorState state, float runTime, Vector3 targetPos, PrefabLoaderInfo beginEffect, PrefabLoaderInfo endEffect)
    {
        StartCoroutine(CoMotionFastRun(state, runTime, targetPos, beginEffect, endEffect));
    }

    IEnumerator CoMotionFastRun(EActorState state, float runTime, Vector3 targetPos, PrefabLoaderInfo beginEffect, PrefabLoaderInfo endEffect)
    {
        mIsMotionRunning = true;

        if (beginEffect != null)
        {
            beginEffect.Load(state, actor);
        }

        float curTime = 0;
        Vector3 fromPos = actor.GetPos();
        // Leaves a clone of the current pose at the start point.
        actor.nodeModel.CloneCurFrame(fromPos, 0.5f);
        var endOfFrame = new WaitForEndOfFrame();

        mInterruptableTime = Time.time + runTime;

        while (curTime < runTime)
        {
            // Death ends the dash where the actor stands, but the end effect still plays and the
            // flags still reset.
            if (actor.isDied)
            {
                break;
            }
            // Progress is taken before and after this frame's step, so the midpoint clone fires
            // only on the frame that crosses 0.5. For example, runTime 0.4 with curTime going from
            // 0.18 to 0.21 gives 0.45 to 0.525.
            float curProg = curTime / runTime;
            curTime += Time.deltaTime;
            float nextProg = curTime / runTime;

            if (curProg <= 0.5f && nextProg > 0.5f)
            {
                // 保持镜像动作, 保证玩家看到自己镜像与原像重叠, 之后在镜像距离到了预定距离时隐藏
                actor.nodeModel.CloneCurFrame(Vector3.Lerp(fromPos, targetPos, 0.5f), 1);
            }

            // Vector3.Lerp clamps progress to 1, so the last frame lands exactly on targetPos.
            SetPos(Vector3.Lerp(fromPos, targetPos, nextProg));
            yield return endOfFrame;
        }

        mInterruptableTime = 0;
        if (endEffect != null)
        {
            endEffect.Load(state, actor);
        }
        mIsMotionRunning = false;
    }

    public void MotionHitback(float runTime, Vector3 targetPos)
    {
        StartCoroutine(CoMotionHitback(runTime, targetPos));
    }

    IEnumerator CoMotionHitback(float runTime, Vector3 targetPos)
    {
        mIsMotionRunning = true;

        float curTime = 0;
        Vector3 fromPos = actor.GetPos();
        WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();

        mInterruptableTime = Time.time + runTime;
        while (curTime < runTime)
        {
            if (actor.isDied)
            {
                break;
            }
            curTime += Time.deltaTime;
            SetPos(Vector3.Lerp(fromPos, targetPos, curTime / runTime));
            yield return endOfFrame;
        }
        mInterruptableTime = 0;

        // Snaps to targetPos whether the loop finished or broke on death. With runTime 0 the loop
        // is skipped and this line is the whole move.
        SetPos(targetPos);
        mIsMotionRunning = false;
    }

    // forward 代表使用角色当前朝向: true-前 false-后
    public void MotionJumpTo(EActorState state, float runTime, Vector3 targetPos, float height, PrefabLoaderInfo beginEffect, PrefabLoaderInfo endEffect, bool forward)
    {
        // Only one jump drives the position at a time, because a new call stops the previous
        // coroutine before starting its own.
        if (mCoJumpTo != null)
        {
            StopCoroutine(mCoJumpTo);
        }
        mCoJumpTo = StartCoroutine(CoMotionJumpTo(state, runTime, targetPos, height, beginEffect, endEffect, forward));
    }

    IEnumerator CoMotionJumpTo(EActorState state, float runTime, Vector3 targetPos, float height, PrefabLoaderInfo beginEffect, PrefabLoaderInfo endEffect, bool forward)
    {
        mIsMotionRunning = true;

        if (beginEffect != null)
        {
            beginEffect.Load(state, actor);
        }

        float curTime = 0;
        Vector3 fromPos = actor.GetPos();
        Vector3 toPos = targetPos;
        Vector3 middlePos = Vector3.Lerp(fromPos, toPos, 0.5f);
        // The arc's peak is the horizontal midpoint raised to height, taken as an absolute y and
        // not as an offset from the start.
        middlePos.y = height;

        if (!forward)
        {
            // When jumping backward, the actor turns toward a point one unit beyond the start, on
            // the side away from the target.
            Vector3 backTargetPos = fromPos + (fromPos - toPos).normalized;
            actor.TurnToTargetPos(backTargetPos);
        }

        WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();

        mInterruptableTime = Time.time + runTime;
        // The agent stays disabled for the whole arc and is re-enabled before the final SetPos.
        SetNavEnabled(false);
        while (curTime < runTime)
        {
            curTime += Time.deltaTime;
            Vector3 pos = Util.ParaCurve(fromPos, middlePos, toPos, curTime / runTime);
            SetPos(pos);
            yield return endOfFrame;
        }
        SetNavEnabled(true);
        mInterruptableTime = 0;

        SetPos(targetPos);
        if (endEffect != null)
        {
            endEffect.Load(state, actor);
        }
        mIsMotionRunning = false;
    }
}
