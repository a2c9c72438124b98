/*
 * Tracks per-skill cooldowns as a start time plus a duration, keyed by skill ID. SelfEnterCD
 * starts a cooldown only for the player's own actor, using its configured value, and mirrors it to
 * the skill bar UI.
 */
using System.Collections.Generic;
using UnityEngine;

// <summary>技能CD时间</summary>
public class ActorCodeSkillCD : ActorCode
{
	private class SkillCD
	{
		public int skillID = 0;
		public float beginTime = 0.0f;
		public float duration = 0.0f;
	}

	private Dictionary<int, SkillCD> mSkillCDs = new Dictionary<int, SkillCD>();

	public void EnterCD(int skillID, float maxTime)
	{
		var skillCD = FindSkillCD(skillID);
		if (skillCD == null)
		{
			skillCD = new SkillCD();
		}
		skillCD.skillID = skillID;
		skillCD.beginTime = Time.time;
		skillCD.duration = maxTime;
		// Entering again reuses the existing entry and restarts its timer from now.
		mSkillCDs[skillID] = skillCD;
	}

	public bool IsSkillCooling(int skillID)
	{
		var skillCD = FindSkillCD(skillID);
		// A skill cools while less than duration has passed: begin 5 with duration 3 stays cooling
		// until time 8.
		return skillCD != null && Time.time - skillCD.beginTime < skillCD.duration;
	}

	public void ResetSkillCD(int skillID)
	{
		var skillCD = FindSkillCD(skillID);
		if (skillCD != null)
		{
			// With beginTime at 0 the elapsed time becomes Time.time itself, so the skill stops
			// cooling once game time exceeds its duration.
			skillCD.beginTime = 0.0f;
		}
	}

	private SkillCD FindSkillCD(int id)
	{
		return mSkillCDs.ContainsKey(id) ? mSkillCDs[id] : null;
	}

	public void SelfEnterCD(EActorSkill index)
	{
		if (!actor.isSelf)
		{
			return;
		}

		float cd = actor.property.GetSkillCD(index);
		// A cooldown of zero or less starts nothing and sends nothing to the UI.
		if (cd > 0)
		{
			EnterCD((int)index, cd);
			actor.nodeUI.SelfEnterCD(index, cd);
		}
	}
}
