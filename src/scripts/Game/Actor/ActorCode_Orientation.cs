/*
 * Keeps an actor's facing on the horizontal plane and lets a timed lock block turning. Every
 * turning path ends in SetForwardDir, which does nothing while the lock is active. These paths
 * turn toward a point, an actor, an attack or skill target, or the initial direction. The class
 * also gives the point one unit ahead and picks random nearby positions.
 */
using UnityEngine;

/// <summary>主要处理角色朝向的脚本</summary>
public class ActorCodeOrientation : ActorCode
{
	public Vector3 orignalBornPosInLevel;
	public Vector3 initPosition;
	public Vector3 initTowardsPoint;
	/// <summary>
	/// Game time (Time.time) when the rotation lock expires; 0 means no lock has ever been set.
	/// </summary>
	private float mLockTime;

	public Vector3 GetForwardDir()
	{
		return transform.forward;
	}

	public void SetForwardDir(Vector3 dir)
	{
		// 如果旋转被锁定, 则不允许改变方向
		if (IsRotateLocked())
		{
			return;
		}
		transform.forward = dir;
	}

	public Vector3 GetFrontPos()
	{
		// transform.forward has unit length, so this is the point exactly one unit in front of the
		// actor.
		return actor.GetPos() + GetForwardDir();
	}

	public void LockRotate(float duration)
	{
		// A new lock can only extend the current one: locking for 2s at time 10 and then for 1s at
		// time 10.5 keeps the expiry at 12.
		var lockTime = Time.time + duration;
		if (lockTime > mLockTime)
		{
			mLockTime = lockTime;
		}
	}

	public bool IsRotateLocked()
	{
		return mLockTime > 0 && Time.time < mLockTime;
	}

	public Vector3 RandPos(float r)
	{
		if (actor.navBorderDetector != null)
		{
			return actor.navBorderDetector.FindRandPos(r);
		}

		return Util.RandPos(actor.GetPos(), r);
	}

	public void TurnToTargetPos(Vector3 targetPos)
	{
		var dir = targetPos - actor.GetPos();
		// Dropping y before normalizing keeps the actor upright. A target at the same XZ spot
		// leaves a zero vector, and then no turn happens.
		dir.y = 0;
		dir.Normalize();
		if (dir.magnitude > 0)
		{
			SetForwardDir(dir);
		}
	}

	public void TurnToTargetActor(Actor targetActor)
	{
		if (targetActor != null && targetActor != actor)
		{
			TurnToTargetPos(targetActor.GetPos());
		}
	}

	public void TurnToTarget(EActorState state)
	{
		// 有指定目标, 向着目标
		var actor = this.actor.GetAttackTarget(state);
		if (actor != null)
		{
			TurnToTargetActor(actor);
		}
		else
		{
			// 无指定目标, 向着技能目标点
			var skillInfo = this.actor.GetSkillRuntimeInfo(state);
			// A zero target position counts as no target point, so the facing is left as it is.
			Vector3 pos = skillInfo.targetPos;
			if (pos != Vector3.zero)
			{
				TurnToTargetPos(pos);
				if (this.actor.property.IsSkillBackToTargetPos(skillInfo.skillIndex))
				{
					// Skills flagged this way end up facing away from the target point by
					// reversing the direction just set. Both calls pass the lock check, so a
					// locked actor does neither.
					SetForwardDir(-transform.forward);
				}
			}
		}
	}

	public void ResetToInitialRotation()
	{
		Vector3 dir = initTowardsPoint;
		dir.y = 0;
		dir.Normalize();
		SetForwardDir(dir);
	}
}
