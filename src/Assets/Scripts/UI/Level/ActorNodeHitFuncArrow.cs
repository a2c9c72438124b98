/*
 * On every hit, spawns the prefab under slot, turned to match the bullet's rotation. Nothing
 * happens unless both prefab and slot are set.
 */
using UnityEngine;

public class ActorNodeHitFuncArrow : ActorNodeHitFunc 
{
	public GameObject	prefab;
	public Transform	slot;


	public override void OnHit(Bullet bullet, Actor attacker, int damage, bool isCritical, bool isMiss, bool isKill)
	{
		base.OnHit(bullet, attacker, damage, isCritical, isMiss, isKill);

		if (prefab != null && slot != null)
		{
			GameObject go = ResLoader.LoadInstance(prefab, slot);
			if (go != null)
			{
				go.transform.rotation = bullet.transform.rotation;
			}
		}
	}
}
