/*
 * Queued actor commands carry a start time and an actor, and Do either moves the actor over a
 * given duration or starts an attack.
 */
using UnityEngine;

public class ActorCmdBase
{
	public int id;
	public float time;
	public Actor actor;
	public Vector3 pos;

	public virtual void Do() { }
}

public class ActorCmdRun : ActorCmdBase
{
	public Vector3 targetPos;
	public float duration;

	/// <summary>
	/// Cancels the current skill and sets speed so the move takes the given duration; for example,
	/// a distance of 6 over 2 seconds gives speed 3.
	/// </summary>
	public override void Do()
	{
		base.Do();

		// 命令技能中断
		actor.SetCurSkillType(EActorSkill.Null);  //停止技能

		// 修改速度
		float speed = Util.VecDis(actor.GetPos(), targetPos) / duration;
		actor.motion.SetSpeed(speed);

		// 启动
		actor.motion.StartMove(targetPos);
	}
}

public class ActorCmdSkill : ActorCmdBase
{
	public Actor targetActor;
	public EActorSkill skillType;
	public Vector3 targetPos;

	public override void Do()
	{
		base.Do();

		actor.AttackTarget(targetActor, skillType, targetPos);
	}
}
