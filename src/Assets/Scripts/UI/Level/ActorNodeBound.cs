/*
 * Puts the actor's bound collider on its own ActorBound layer.
 */
using UnityEngine;

public class ActorNodeBound : ActorSubNode 
{

	void Start ()
	{
		gameObject.layer = LayerMask.NameToLayer("ActorBound");
	}
}
