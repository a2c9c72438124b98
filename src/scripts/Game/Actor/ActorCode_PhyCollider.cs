/*
 * Gives the actor a CharacterController sized from its actor info once initialization finishes,
 * and lets other code toggle it. Actors with a zero radius or height get no collider, and toggling
 * then does nothing.
 */
using UnityEngine;

// <summary>物理碰撞组件</summary>
public class ActorNodePhyCollider : ActorCode
{
	private Collider mPhyCollider;

	public override void OnInitFinished()
	{
		base.OnInitFinished();
		LoadPhysics();
	}

	private void LoadPhysics()
	{
		var info = actor.actorInfo;
		if (mPhyCollider == null)
		{
			if (info.radius > 0 && info.height > 0)
			{
				var character = gameObject.AddComponent<UnityEngine.CharacterController>();
				character.radius = info.radius;
				character.height = info.height;
				// Putting the center at half height makes the capsule's base sit on the actor's
				// origin.
				character.center = new Vector3(0.0f, character.height * 0.5f, 0.0f);
				mPhyCollider = character;
			}
		}
	}

	public void SetPhyColliderEnabled(bool f)
	{
		if (mPhyCollider != null)
		{
			mPhyCollider.enabled = f;
		}
	}
}
