/*
 * Multiplies together speed factors registered under arbitrary owner keys and writes the product
 * to the actor's speed scale. Every add, remove or clear recomputes the whole product.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorCodeSpeedModifier : ActorCode
{
	private Dictionary<object, float> mSpeedModifiers = new Dictionary<object, float>();

	public void Clear()
	{
		mSpeedModifiers.Clear();
		SyncSpeedModifier();
	}

	public void AddSpeedModifier(object modifier, float value)
	{
		// Adding again with the same key replaces that owner's earlier factor instead of stacking
		// it.
		mSpeedModifiers[modifier] = value;
		SyncSpeedModifier();
	}

	public void RemoveSpeedModifier(object modifier)
	{
		mSpeedModifiers.Remove(modifier);
		SyncSpeedModifier();
	}

	private void SyncSpeedModifier()
	{
		// calc speed modifier
		float modifier = 1.0f;
		foreach (var mod in mSpeedModifiers)
		{
			modifier *= mod.Value;
		}

		// Fixbug: 速度缩放为负数时可能会出现卡死的情况
		modifier = Mathf.Clamp(modifier, 0, 3);

		// bugfix 中速度 被冰atbi冻住时 此时解除技能锁定状态(包括禁止状态字段),则会解除冰冻
		// 策划需求:只要有控制就不允许移动
		if (actor.motion.IsFrozen())
		{
			actor.motion.StopMove();
		}

		// sync speed modifier
		actor.property.speedScale = modifier;
	}
}
