/*
 * Allows timeline events only while the actor's motion reports running.
 */
using UnityEngine;

public class ModelEventTimeLineRun : ModelEventTimeLine
{

	protected override bool IsEventEnabled()
	{
		return base.IsEventEnabled() && actor != null && actor.motion != null && actor.motion.IsRunning();
	}
}
