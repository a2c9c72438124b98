/*
 * Reacts to an actor being hit. OnHit flags the material list as hit, spawns a hit effect at the
 * impact point, shows one damage label, plays sounds and shakes the camera for critical hits by
 * the local player. Update counts the 0.2-second flash down and clears the hit flag when it runs
 * out.
 */
using UnityEngine;

public class ActorCodeHitted : ActorCode {

    /// <summary>
    /// Holds the seconds left on the hit flash; a new hit resets it to 0.2 rather than adding to
    /// it.
    /// </summary>
    private float mHitTime = 0;

	public void Update()
    {
        if (mHitTime > 0)
        {
            mHitTime -= Time.deltaTime;
            // Passes only on the frame the timer crosses zero, so the flag is cleared once.
            if (mHitTime <= 0)
            {
                actor.nodeMtrlList.SetIsHitted(false);
            }
        }
    }

    private string GetTargetHitEffectFeedback(Actor attacker)
    {
        if (attacker.actorInfo.GetHitEffectFeedback() != null)
        {
            return attacker.actorInfo.GetHitEffectFeedback().GetEffect(actor.actorInfo.material);
        }
        else
        {
            return "hit_effect_default";
        }
    }

    /// <summary>
    /// Because this is async void the caller does not wait, and everything after the awaited load
    /// runs only once the effect has loaded.
    /// </summary>
    public async void OnHit(Bullet bullet, Actor attacker, int damage, bool isCritical, bool isMiss, bool isKill, Vector3 point)
	{
        actor.nodeMtrlList.SetIsHitted(true);
        mHitTime = 0.2f;

        // Effect
        string prefabFromLocal = GetTargetHitEffectFeedback(attacker);

        // Sets the effect name by priority: the bullet's hitEffect entry for this actor's
        // material, else the attacker's feedback entry, else "hit_effect_default".
        if (bullet.hitEffect != null)
        {
            var hitEffectObj = bullet.hitEffect.GetEffect(actor.actorInfo.material);
            if (hitEffectObj != null)
            {
                prefabFromLocal = hitEffectObj.name;
            }
        }

        GameObject hitEffectedObj = null;

        // A local prefab on the bullet wins over the named effect and loads synchronously, with no
        // critical variant.
        if (bullet.localHitPrefab != null)
        {
            hitEffectedObj = ResLoader.LoadInstance(bullet.localHitPrefab);
            if (hitEffectedObj != null)
            {
                hitEffectedObj.transform.position = point;
            }
        }
        else
        {
            // Critical hits load the name with "_critical" appended, for example
            // "hit_effect_default_critical".
            hitEffectedObj = await ResLoader.LoadFromAllAsync("HitEffects", isCritical ? prefabFromLocal + "_critical" : prefabFromLocal, actor.nodeModel.GetSlot(EActorSlot.Body));
            if (hitEffectedObj != null)
            {
                hitEffectedObj.transform.position = point;
            }
        }

        // damage
        if (actor.property.absortHurt)
        {
            // Only one label shows, checked in this order: absorb, immunity, miss, kill, critical,
            // then plain damage.
            actor.nodeUI.ShowAbsorb();
        }
        else if (actor.property.immunityHurt)
        {
            actor.nodeUI.ShowImmunity();
        }
        else if (isMiss)
        {
            actor.nodeUI.ShowMiss();
        }
        else if (isKill)
        {
            actor.nodeUI.ShowKill();
        }
        else if (isCritical)
        {
            actor.nodeUI.ShowCritical(damage);
        }
        else
        {
            actor.nodeUI.ShowDamage(damage);
        }

        // Sound
        actor.PlayHitSound(attacker);

        if (attacker != null)
        {
            if (attacker.isSelf)
            {
                if (isCritical)
                    SingletonObject<CameraCtrl>.Get().nodeShake.BeginShake( ) ;
            }
        }

        if (actor.isSelf && !isMiss)
        {
            actor.PlaySentence("受击");
        }

        if (actor.nodeModel.hitFunc != null)
        {
            actor.nodeModel.hitFunc.OnHit(bullet, attacker, damage, isCritical, isMiss, isKill);
        }

        // Only monsters that can move (speed above zero) drop hit effects and add the damage to
        // the shared running total.
        if (actor.IsMonster() && actor.property.GetSpeed() > 0)
        {
            actor.DropHitEffect(attacker, false);
            SingletonObject<DataCenterBattleTmp>.Get().monsterAccumulateDamage.value += damage;
        }
    }
}
