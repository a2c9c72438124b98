/*
 * Fires bursts of bullets from a slot: Attack starts a coroutine that spawns bulletCount bullets,
 * each with a fire effect and sound, spaced by bulletDeltaTime. The coroutine runs on the owning
 * actor, so Stop and OnDisable end it explicitly, and mCo marks a burst in progress.
 */
using UnityEngine;
using System.Collections;

public class WeaponShooter : MonoBehaviour
{   
    public int bulletIndex;
    public int bulletCount = 1;
    public float bulletDeltaTime;
    public GameObject bulletPrefab;
    public Transform bulletLoadSlot;
    public string bulletLoadSlotBone;
    public AudioSource audioClip;
    public GameObject fireEffect;
    
    [HideInInspector]
    public Weapon weapon;
    
    Coroutine mCo;

    public void Init(Weapon _weapon)
    {
        weapon = _weapon;        
    }

    public virtual void OnDisable()
    {
        if (mCo != null)
        {
            // The coroutine belongs to the actor, so disabling this object would not stop it by
            // itself.
            weapon.actor.StopCoroutine(mCo);
            mCo = null;
        }
    }

    public virtual void Attack(EActorState state)
    {
        // A call made while a burst is running is ignored rather than queued.
        if (mCo == null)
        {
            mCo = weapon.actor.StartCoroutine(CoFire(state));
        }
    }

    public virtual void Stop()
    {
        if(mCo != null)
        {   
            weapon.actor.StopCoroutine(mCo);
            mCo = null;
        }
    }

    public void LoadBullet(EActorState state)
    {
        // 武器可能已销毁，需要判断防止空指针
        if (weapon != null)
        {
            // 发射器的射击特效
            if (fireEffect != null)
            {
                ResLoader.LoadInstance(fireEffect, GetSlot());
            }

            // 子弹
            Bullet bullet = ResLoader.LoadBullet(weapon.actor, weapon.actor.GetSkillRuntimeInfo(state), 
                bulletPrefab, GetSlot());

            if (bullet != null)
            {
                bullet.transform.localScale = Vector3.one; // 子弹scale
            }

            // 音效
            if (audioClip != null)
            {
                audioClip.Play();
            }
        }
    }

    IEnumerator CoFire(EActorState state)
    {
        WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();

        for (int i = 0; i < this.bulletCount; i++)
        {
            LoadBullet(state);

            // 等待子弹间隔时间
            yield return new WaitForSeconds(this.bulletDeltaTime);

            // 等待一帧
            yield return endOfFrame;
        }
        
        // Example: 3 bullets with delta 0.1 spawn near 0, 0.1 and 0.2 seconds, and mCo clears
        // after about 0.3 seconds plus a few frames.
        yield return endOfFrame;

        mCo = null;
    }

    public Transform GetSlot()
    {
        if(bulletLoadSlot != null)
        {
            return bulletLoadSlot;
        }
        else if(!string.IsNullOrEmpty(bulletLoadSlotBone))
        {
            // Order of preference is the explicit slot, then a named bone on the actor's model,
            // then this shooter's own transform.
            return weapon.actor.nodeModel.GetSlot(bulletLoadSlotBone);
        }

        return transform;
    }
}
