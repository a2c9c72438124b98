/*
 * Holds queued commands for one actor and runs them on FixedUpdate, in the order they were pushed,
 * once their time is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActorCodeCmdMgr : ActorCode
{
	Queue<ActorCmdBase> mCmds = new Queue<ActorCmdBase>();

	void PushCmd(ActorCmdBase cmd)
	{
		cmd.actor = actor;
		mCmds.Enqueue(cmd);
	}

	public void PushMoveCmd(Vector3 targetPos, float duration)
	{
		var cmd = new ActorCmdRun();
		cmd.targetPos = targetPos;
		cmd.duration = duration;

		PushCmd(cmd);
	}

	public void PushSkillCmd(Vector3 curPos, EActorSkill skillType, Actor targetActor, Vector3 targetPos)
	{
		var cmd = new ActorCmdSkill();
		cmd.pos = curPos;
		cmd.skillType = skillType;
		cmd.targetActor = targetActor;
		cmd.targetPos = targetPos;

		PushCmd(cmd);
	}

	/// <summary>
	/// The pushers never set time, so it stays 0 and every queued command runs on the next step. A
	/// command whose time is still in the future blocks the commands behind it.
	/// </summary>
	public void FixedUpdate()
	{
		// 每帧获取当前的命令，如果时间到则激活
		while (mCmds.Count > 0)
		{
			var cur = mCmds.Peek();
			if (Time.time >= cur.time)
			{
				cur.Do();
				mCmds.Dequeue();
			}
			else
			{
				break;
			}
		}
	}
}
