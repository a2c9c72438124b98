/*
 * Forwards animation-event names from the Animator's object to the model's TriggerEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class ActorNodeEventReceiver : ActorSubNode
{
	void OnAnimationEvent(string eventName)
	{
		if (actor != null)
		{
			actor.nodeModel.TriggerEvent(eventName);
		}
	}
}
