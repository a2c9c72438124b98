/*
 * Base hit hook; does nothing until a subclass overrides OnHit.
 */
using UnityEngine;

public class ActorNodeHitFunc : ActorSubNode
{
	public virtual void OnHit(Bullet bullet, Actor attacker, int damage, bool isCritical, bool isMiss, bool isKill)
	{
	
	}
}
