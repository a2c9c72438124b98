/*
 * Base class for actor helpers. OnRegister binds the owning actor, and the actor then calls the
 * lifecycle hooks.
 */
using UnityEngine;

public class ActorCode
{
	protected Actor actor;

	protected Transform transform;
	protected GameObject gameObject;

	public void OnRegister(Actor _actor)
	{
		actor = _actor;
		transform = actor.transform;
		gameObject = actor.gameObject;
	}

	public virtual void OnInit()
	{ }

	public virtual void OnInitFinished()
	{ }

	public virtual void OnDestroy()
	{ }
}
