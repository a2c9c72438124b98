/*
 * Spawns the prefab under the set slot, or the actor's model slot for actorSlot. It is set up as a
 * bullet only when the state's skill info has a user.
 */
using UnityEngine;

public class PrefabLoaderInfo : MonoBehaviour
{
	public EActorSlot		actorSlot;
	public Transform		slot;
	public GameObject		prefab;


	public void Load(EActorState state, Actor actor)
	{
		if (actor != null)
		{
			Transform slot = this.slot;
			if (slot == null)
			{
				slot = actor.nodeModel.GetSlot(actorSlot);
			}

			GameObject bullet = null;
			if (slot != null)
			{
				bullet = ResLoader.LoadInstance(prefab, slot);
			}

			SkillRuntimeInfo info = actor.GetSkillRuntimeInfo(state);
			if (info != null && info.user != null && bullet != null)
			{
				ResLoader.InitBullet(bullet, info);
			}
		}
	}
}
