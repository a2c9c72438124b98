/*
 * Runs a projectile from spawn to removal: Awake caches child effects, components and colliders,
 * and gives each collider a helper that reports back to the bullet. The spawner calls Init, which
 * resets per-shot state and then calls BulletReady on every cached BulletComponent, so movement
 * components read the final position and forward. Colliders feed actors into OnCollide, which
 * checks camp, hit limits and duplicates, damages through Attack and may start a reflect chain.
 * Movement components, lifetime expiry and hit limits all end in DestroyEffect, which runs once,
 * spawns follow-up bullets and fires destroy events.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Seconds of life: copied into mCurLife by Init, and once mLocalTime reaches it Update calls
    /// DestroyEffect.
    /// </summary>
    public float life;

    public bool usePlayerDir;
    /// <summary>
    /// When above zero, actors that stay in contact are hit again every this many seconds.
    /// </summary>
    public float hitDeltaTime;

    /// <summary>
    /// Hit limit used by GetMaxHitNum unless the owner's penetrateTarget is positive; Init and
    /// BulletComponentReflectCount only ever raise it.
    /// </summary>
    public int hitNum = 1;
    public bool hitDestroy = true;

    public AudioClip hitAudio;
    public float hitAudioVolume = 1;

    public GameObject onDestroyPrefab;

    /// <summary>
    /// Spawn parent for onDestroyPrefab; the bullet's own transform is used when this is null.
    /// </summary>
    public Transform onDestroyPrefabSlot;

    public float colliderLife;
    /// <summary>
    /// When false, Init moves the bullet under ResLoader.DefaultSlot so it stops following whatever
    /// spawned it.
    /// </summary>
    public bool isLocal;
    public bool ignoreDamage;
    public GameObject onHitWallPrefab;

    /// <summary>
    /// Objects moved under ResLoader.DefaultSlot in DestroyEffect, before the bullet object is
    /// removed.
    /// </summary>
    public GameObject[] unattach;

    /// <summary>
    /// Gates both the wall raycast in BulletComponentMove and the wall reaction in OnCollideWall.
    /// </summary>
    public bool collideShelter = true;
    /// <summary>
    /// Delay before colliders are switched on; Init switches them off when this is positive.
    /// </summary>
    public float colliderDelayEnableTime;

    private BulletLoader[] mBulletLoaders;
    private float mCurLife;
    private float mInitTime;
    /// <summary>
    /// Seconds since Init or the last ResetBullet; compared with mCurLife.
    /// </summary>
    private float mLocalTime;
    /// <summary>
    /// Countdown to the next repeat hit; OnCollide restarts it after every hit.
    /// </summary>
    private float mHitDeltaTime;
    /// <summary>
    /// Makes DestroyEffect run only once per Init.
    /// </summary>
    private bool mDestroyed;
    private float mCurColliderDelayEnableTime;
    /// <summary>
    /// Time.time of the last Attack; zero means no attack since Init or the last reset.
    /// </summary>
    private float mCollideTime;

    /// <summary>
    /// Returns colliderLife when it is non-zero, otherwise the current life.
    /// </summary>
    private float GetColliderLife()
    {
        if (colliderLife != 0)
        {
            return colliderLife;
        }

        return mCurLife;
    }

    /// <summary>
    /// Actors currently in contact. Duplicates are not filtered, and Remove drops one entry only.
    /// </summary>
    private List<Actor> mCollideActors = new List<Actor>();
    /// <summary>
    /// Actors already damaged in the current hit window; each repeat tick and each ResetBullet
    /// clear it.
    /// </summary>
    private List<Actor> mHittedActors = new List<Actor>();

    [HideInInspector]
    public SkillRuntimeInfo curSkillParameter = new SkillRuntimeInfo();

    [HideInInspector]
    public BulletComponentMove moveObject;
    [HideInInspector]
    public BulletComponentBezierCurve curveObject;

    [HideInInspector]
    public Actor owner;
    [HideInInspector]
    public int camp;
    [HideInInspector]
    public int reflectCount;
    public GameObject localHitPrefab;

    private BulletComponent[] mBulletComponents;
    private BulletEventTimeLine[] mBulletEventTimeLines;

    private ParticleSystem[] mParticleSystems;
    private TrailRenderer[] mTrailRenders;
    private List<BulletCollider> mBulletColliders = new List<BulletCollider>();

    /// <summary>
    /// When positive, the bullet resets its life and hit list this many seconds after its last
    /// attack.
    /// </summary>
    public float collideResetTime = 0;
    /// <summary>
    /// Read in Awake to pick the collider helper type, so it must be set on the prefab.
    /// </summary>
    public bool useCollidePoint = false;

    /// <summary>
    /// Added at runtime on the first hit that starts a bounce chain, and destroyed in OnDisable so
    /// a reused bullet starts without it.
    /// </summary>
    private BulletComponentReflect mReflect = null;
    private BulletComponentHitEffect mHitEffect;

    public BulletComponentHitEffect hitEffect { get { return mHitEffect; } }

    /// <summary>
    /// Components are gathered with includeInactive, so disabled ones still get BulletReady.
    /// Effects, loaders, timelines and colliders are gathered from active objects only.
    /// </summary>
    void Awake()
    {
        mTrailRenders = GetComponentsInChildren<TrailRenderer>();
        mParticleSystems = GetComponentsInChildren<ParticleSystem>();
        mBulletComponents = GetComponentsInChildren<BulletComponent>(true);
        mBulletLoaders = GetComponentsInChildren<BulletLoader>();
        mHitEffect = GetComponent<BulletComponentHitEffect>();

        mBulletEventTimeLines = GetComponentsInChildren<BulletEventTimeLine>();

        Collider[] colliders = GetComponentsInChildren<Collider>();
        if (colliders != null)
        {
            foreach (Collider col in colliders)
            {
                // Every collider gets its own helper that points back to this bullet, and the
                // helpers are kept for EnableCollider.
                BulletCollider bullcol = null;
                if(useCollidePoint)
                    bullcol =col.gameObject.AddComponent<BulletCollisionCollider>();
                else
                    bullcol =col.gameObject.AddComponent<BulletTriggerCollider>();

                bullcol.bullet = this;
                mBulletColliders.Add(bullcol);
            }
        }
    }

    /// <summary>
    /// Removing the runtime reflect component lets the next Init start from plain movement.
    /// </summary>
    private void OnDisable()
    {
        if(mReflect != null)
        {
            Destroy(mReflect);
            mReflect = null;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(SkillRuntimeInfo parameter)
    {
        // Any exception is logged and swallowed, so the bullet can be left partly initialised.
        try
        {
            if (parameter.user == null || parameter.user.gameObject == null)
            {
                Debug.LogError("paramete user is null");
            }

            mInitTime = Time.time;

            mCollideActors.Clear();
            mHittedActors.Clear();
            mDestroyed = false;


            owner = parameter.user;

            mCurLife = life;
            mLocalTime = 0;
            mHitDeltaTime = 0;

            // The owner's reflect count raises hitNum so the bounces are not cut short. For
            // example, hitNum 1 with reflectCount 3 gives 3.
            reflectCount = owner.property.reflectCount;
            hitNum = Mathf.Max(hitNum, reflectCount);

            mCurColliderDelayEnableTime = 0;

            curSkillParameter = parameter;

            if (owner != null)
            {
                camp = owner.GetCamp();

                if (usePlayerDir)
                {
                    transform.forward = owner.GetForwardDir();
                }
            }

            if (!isLocal)
            {
                transform.parent = ResLoader.DefaultSlot();
            }

            //子弹组件初始化
            if (mBulletComponents != null)
            {
                for (int i = 0; i < mBulletComponents.Length; ++i)
                {
                    // Runs after the parent and direction are set, because movement components
                    // record position and forward in BulletReady.
                    mBulletComponents[i].BulletReady(this);
                }
            }

            //技能释放-粒子特效
            if (mParticleSystems != null)
            {
                for (int i = 0; i < mParticleSystems.Length; ++i)
                {
                    // Clears particles left over from an earlier use of this object.
                    mParticleSystems[i].Clear();
                }
            }

            //技能释放-轨迹特效
            if (mTrailRenders != null)
            {
                for (int i = 0; i < mTrailRenders.Length; ++i)
                {
                    mTrailRenders[i].Clear();
                }
            }

            if (colliderDelayEnableTime > 0)
            {
                // Colliders stay off until Update has counted up colliderDelayEnableTime.
                EnableCollider(false);
            }

            TriggerEvents(BulletEventTimeLine.EEventType.BulletCreate);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Timeline events always fire. The impact effect and removal happen only for a bullet moving
    /// at positive speed or one on a Bezier curve, because &amp;&amp; binds tighter than || in the
    /// condition.
    /// </summary>
    public void OnCollideWall()
    {
        TriggerEvents(BulletEventTimeLine.EEventType.BulletCollideWall);
        if (collideShelter)
        {
            if (null != moveObject && moveObject.speed > 0 || null != curveObject)
            {
                PlayHitWallEffect();
                DestroyEffect();
            }    
        }
    }

    /// <summary>
    /// Three separate timers run here: life with repeat hits, the delayed collider switch-on and
    /// the collide reset.
    /// </summary>
    void Update()
    {
        mLocalTime += Time.deltaTime;

        if (mLocalTime < mCurLife)
        {
            if (hitDeltaTime > 0 && mCollideActors.Count > 0)
            {
                mHitDeltaTime -= Time.deltaTime;
                if (mHitDeltaTime <= 0)
                {
                    // Example with hitDeltaTime 0.5: a hit at contact sets the countdown to 0.5.
                    // Half a second later the hit list is cleared and every actor still in contact
                    // is hit again.
                    mHitDeltaTime = hitDeltaTime;
                    mHittedActors.Clear();

                    Hit();
                }
            }
        }
        else
        {
            // Called every frame after expiry, but the mDestroyed guard makes the later calls do
            // nothing.
            DestroyEffect();
        }


        // Counts up only until the threshold is reached, so colliders are switched on exactly
        // once.
        if(colliderDelayEnableTime>0 && mCurColliderDelayEnableTime < colliderDelayEnableTime)
        {
            mCurColliderDelayEnableTime += Time.deltaTime;
            if(mCurColliderDelayEnableTime >= colliderDelayEnableTime)
            {
                EnableCollider(true);
            }
        }

        if (collideResetTime > 0)
        {
            // Takes effect only after at least one Attack, measured from the most recent one.
            if(mCollideTime > 0 && Time.time - mCollideTime >= collideResetTime)
            {
                ResetBullet();
            }
        }
    }

    //子弹重置，目前用在逆鳞龙迅刺切割穿透上，与子弹切入方式有关
    private void ResetBullet()
    {
        mCollideTime = 0;
        mLocalTime = 0;
        mHitDeltaTime = 0;
        mHittedActors.Clear();
    }

    /// <summary>
    /// Lifts a bullet whose height is in the range -0.05 to below 0.05 up to 0.05. For example y =
    /// 0 becomes 0.05, while y = -0.06 is left alone.
    /// </summary>
    private void LateUpdate()
    {
        if(transform.position.y >= -0.05f && transform.position.y <0.05f)
        {
            Vector3 v = transform.position;
            v.y = 0.05f;
            transform.position = v;
        }
    }

    //隔一段时间才启用碰撞组件
    private void EnableCollider(bool f)
    {
        foreach (BulletCollider collider in mBulletColliders)
        {
            if (collider.gameObject == gameObject)
            {
                foreach (Collider col in GetComponents<Collider>())
                {
                    col.enabled = f;
                }
            }
            else
            {
                collider.gameObject.SetActive(f);
            }
        }
    }

    /// <summary>
    /// 碰撞
    /// </summary>
    private void Hit()
    {
        for (int i = 0; i < mCollideActors.Count; ++i)
        {
            this.OnCollide(mCollideActors[i], transform.position);
        }
    }

    /// <summary>
    /// 加入目标
    /// </summary>
    /// <param name="target"></param>
    public void AddCollideActor(Actor target)
    {
        mCollideActors.Add(target);
    }

    public void RemoveCollideActor(Actor actor)
    {
        mCollideActors.Remove(actor);
    }

    public void AddHittedActor(Actor hitted)
    {
        mHittedActors.Add(hitted);
    }

    public void RemoveHittedActor(Actor hitted)
    {
        mHittedActors.Remove(hitted);
    }

    /// <summary>
    /// Also used by BulletComponentReflect to skip the target that started the chain.
    /// </summary>
    public bool IsActorHitted(Actor actor)
    {
        return mHittedActors.Contains(actor);
    }

    /// <summary>
    /// 目标碰撞
    /// </summary>
    /// <param name="target"></param>
    public void OnCollide(Actor target, Vector3 point)
    {
        if (owner == null)
        {
            return;
        }

        //友军无法伤害
        if ( owner != null && target != null && target.GetCamp() != camp && !target.isDied && !ignoreDamage)
        {
            if (mHittedActors.Count >= GetMaxHitNum())
            {
                return;
            }

            if (mHittedActors.Contains(target))
                return;

            // Direct hits always use target index 0; bounce hits pass their own index through the
            // public overload.
            Attack(owner, target, point, 0);

            if (mBulletComponents != null && target != null)
            {
                foreach (var component in mBulletComponents)
                {
                    component.OnHitTarget(target);
                }
            }

            //播放碰撞音效
            if (hitAudio)
            {
                target.PlayAudioClip(hitAudio, hitAudioVolume);
            }
            // Recording the target here, before a reflect chain starts, makes the chain skip
            // damaging this target again when it arrives.
            mHittedActors.Add(target);

            // Restarts the repeat countdown so the next repeat tick comes a full interval after
            // this hit.
            if (hitDeltaTime > 0)
            {
                mHitDeltaTime = hitDeltaTime;
            }

            // Bouncing needs straight-line movement: the reflect component takes over positioning,
            // and the move component is disabled so the two do not fight.
            if(reflectCount > 0 && moveObject != null && mReflect == null)
            {
                mReflect = gameObject.AddComponent<BulletComponentReflect>();
                mReflect.BulletReady(this);
                mReflect.StartReflect(target);
                moveObject.enabled = false;
            }

            //销毁
            if (hitDestroy && mHittedActors.Count >= GetMaxHitNum())
            {
                DestroyEffect();
            }
        }
    }

    /// <summary>
    /// 加载销毁特效
    /// </summary>
    public void DestroyEffect()
    {
        if (mDestroyed)
            return;

        mDestroyed = true;

        //取消绑定
        for (int i = 0, count = unattach.Length; i < count; ++i)
        {
            GameObject go = unattach[i];
            if (go != null)
            {
                go.transform.parent = ResLoader.DefaultSlot();
            }
        }

        //创建消失子弹
        if (onDestroyPrefab != null)
        {
            // The follow-up bullet is spawned at the slot, then moved under the default slot with
            // its local rotation reset.
            Transform slot = onDestroyPrefabSlot != null ? onDestroyPrefabSlot : transform;
            Bullet newBullet = ResLoader.LoadBullet(owner, curSkillParameter, onDestroyPrefab, slot);
            if (newBullet != null)
            {
                newBullet.transform.parent = ResLoader.DefaultSlot();
                newBullet.transform.localRotation = Quaternion.identity;
            }
        }

        if (mBulletLoaders.Length != 0)
        {
            foreach (var loader in mBulletLoaders)
            {
                if (loader != null)
                {
                    if (owner != null)
                    {
                        // Each loader is aimed with Util.TurnTo at the owner's position, then its
                        // forward is negated to reverse that direction before it fires.
                        Util.TurnTo(loader.transform, owner.GetPos());
                    }

                    loader.transform.forward *= -1;
                    loader.Load(curSkillParameter);
                }
            }
        }

        TriggerEvents(BulletEventTimeLine.EEventType.BulletDestroy);

        ResLoader.DestroyObject(gameObject);
    }

    // 命中后，子弹自己生成另一个子弹
    public GameObject CreateBullet(GameObject prefab)
    {
        if (prefab != null)
        {
            Bullet newBullet = ResLoader.LoadBullet(owner, curSkillParameter, prefab, transform);
            if (newBullet != null)
            {
                newBullet.transform.parent = ResLoader.DefaultSlot();
                newBullet.transform.forward = transform.forward;
                return newBullet.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// localHitPrefab is used first; otherwise the owner's stone effect path is loaded
    /// asynchronously. Position and rotation are read from this bullet only after the load
    /// finishes.
    /// </summary>
    public async void PlayHitWallEffect()
    {
        GameObject go = null;
        if(localHitPrefab != null)
        {
            go = ResLoader.LoadInstance(localHitPrefab);
        }
        else if (owner != null && owner.actorInfo != null && owner.actorInfo.GetHitEffectFeedback() != null)
        {
            string path = owner.actorInfo.GetHitEffectFeedback().GetEffect("stone");
            go = await ResLoader.LoadFromAllAsync("HitEffects", path, (Transform)null);
        }
        if (go != null)
        {
            go.transform.position = this.transform.position;
            go.transform.rotation = this.transform.rotation;
        }
    }

    /// <summary>
    /// 获取剩余射程
    /// </summary>
    public float maxRange
    {
        // The skill's range, clamped so it is never negative; BulletComponentMove uses it as the
        // flight distance.
        get
        {
            float unitRange = curSkillParameter.range;
            float range = unitRange;
            return Mathf.Max(0, range);
        }
    }

    /// <summary>
    /// A positive penetrateTarget on the owner replaces hitNum entirely, even when it is smaller.
    /// For example, hitNum 3 with penetrateTarget 1 gives 1.
    /// </summary>
    public int GetMaxHitNum()
    {
        if (owner.property.penetrateTarget <= 0)
        {
            return hitNum;
        }

        return owner.property.penetrateTarget;
    }

    public float leftTime
    {
        get
        {
            return mLocalTime;
        }
    }

    private bool IsHited(Actor actor)
    {
        foreach (var target in mCollideActors)
        {
            if (target == actor)
            {
                return true;
            }
        }

        return false;
    }

    public void Attack(Actor target, Vector3 point, int targetIndex = 0)
    {
        Attack(owner, target, point, targetIndex);
    }

    /// <summary>
    /// 攻击
    /// </summary>
    /// <param name="target"></param>
    private void Attack(Actor user, Actor target, Vector3 point, int targetIndex = 0)
    {
        if (LevelStartor.Get().isPaused.value)
        {
            return;
        }

        if(target.IsPet()|| target.IsNPC())
        {
            return;
        }

        //当前这个子弹是哪个角色释放的，有这个角色产生的随机伤害组做为目标
        ActorRandGroup randGroup = user.randGroup;
        // The owner's random group is computed for this user and target; its crit, miss and offset
        // results are read below.
        randGroup.Calc(user, target);

        bool critical = randGroup.isCritical;
        bool missing = randGroup.isMissing;

        float damage = 0;
        if (critical)
        {
            damage = user.property.GetCriticalDamage(target);
        }
        else
        {
            damage = user.property.GetHitDamage(target);
        }


        //攻击参数
        float skillDamageParam = user.property.GetSkillDamageParam((int)curSkillParameter.skillIndex);
        damage *= skillDamageParam;

        int damageOffset = randGroup.damageOffset;
        damage += damageOffset;

        target.OnHit(this, user, (int)damage, critical, missing, false, point);

        if (user.IsHitSender())
        {
            // Sends the random group start index, so the hit can be reproduced elsewhere with the
            // same random sequence.
            Net.Get().SendCF_PVP_SyncSkillHitTarget_Cmd(user.GetGlobalID(), curSkillParameter.skillIndex, target.GetGlobalID(), 
                randGroup.startIndex, targetIndex);
        }

        // Starts the window that collideResetTime measures.
        mCollideTime = Time.time;
    }

    /// <summary>
    /// Fires every cached timeline of the matching type; timelines that were inactive at Awake were
    /// never cached.
    /// </summary>
    public void TriggerEvents(BulletEventTimeLine.EEventType eventType)
    {
        foreach (var timeLine in mBulletEventTimeLines)
        {
            if(timeLine.eventType == eventType)
            {
                timeLine.TriggerEvents();
            }
        }
    }
}





/// <summary>
/// Base for bullet behaviours. Bullet.Init calls BulletReady on each one, and Bullet.OnCollide
/// calls OnHitTarget after each damaging hit.
/// </summary>
public class BulletComponent : MonoBehaviour
{
    protected Bullet mBullet;

    public virtual void BulletReady(Bullet _bullet)
    {
        mBullet = _bullet;
        // Re-enables the component, so behaviours start running once the bullet is initialised.
        enabled = true;
    }

    public virtual void OnHitTarget(Actor target)
    {
    }
}






public class BulletComponentBezierCurve : BulletComponent
{
    /// <summary>
    /// 贝塞尔曲线是相对于子弹还是角色坐标空间
    /// </summary>
    public enum ESlot
    {
        Bullet,
        Actor,
    }

    public ESlot slot = ESlot.Bullet;

    /// <summary>
    /// 贝塞尔曲线预制体
    /// </summary>
    public GameObject bezierCurvePrefab;

    /// <summary>
    /// 偏移
    /// </summary>
    public Vector3 offset;

    /// <summary>
    /// 最大时间
    /// </summary>
    public float maxTime = 1;

    private BezierSolution.BezierSpline mBezierSpline;
    private float mCurTime;

    public override void BulletReady(Bullet _bullet)
    {
        base.BulletReady(_bullet);
        // Registering the curve lets OnCollideWall recognise this bullet as moving.
        _bullet.curveObject = this;

        // The spline is created at the bullet or at the owner, then reparented to the default slot
        // so it stays where it was placed.
        mBezierSpline = ResLoader.LoadInstance<BezierSolution.BezierSpline>(bezierCurvePrefab, slot == ESlot.Bullet ? transform : mBullet.owner.transform);
        if(mBezierSpline != null)
            mBezierSpline.transform.parent = ResLoader.DefaultSlot();

        mCurTime = 0;
    }

    void Update()
    {
        if (mCurTime < maxTime && mBezierSpline != null)
        {
            // The spline parameter is elapsed time over maxTime. For example, with maxTime 1 and
            // 0.25 s elapsed, the bullet sits at GetPoint(0.25) and faces GetPoint(0.26).
            transform.position = mBezierSpline.GetPoint(mCurTime / maxTime) + offset;

            Vector3 toPos = mBezierSpline.GetPoint((mCurTime / maxTime) + 0.01f) + offset;

            transform.forward = toPos - transform.position;

            mCurTime += Time.deltaTime;
            // Reaching the end of the curve ends the bullet.
            if (mBullet != null && mCurTime >= maxTime)
            {
                mBullet.DestroyEffect();
            }
        }
    }

    /// <summary>
    /// The spline instance belongs to this component and is removed with it.
    /// </summary>
    private void OnDisable()
    {
        if(mBezierSpline != null)
        {
            ResLoader.DestroyObject(mBezierSpline.gameObject);
            mBezierSpline = null;
        }
    }
}






/// <summary>
/// Flies from the current position to the skill's target point along a gravity arc, landing after
/// time seconds.
/// </summary>
public class BulletComponentGravityCurve : BulletComponent
{
    public float time = 3;
    public float gravity = -10;

    public float g = -10;
    public GameObject landRegion;
    public GameObject landEffect;

    private Vector3 pointA;
    private Vector3 pointB;

    private Vector3 speed;
    private Vector3 Gravity;
    private Vector3 mLastPos;

    private float mLife;
    private GameObject mLandRegion;
    private float dTime;

    private void Update()
    {
        mLife -= Time.deltaTime;
        if (mLife <= 0)
        {
            OnLand();
        }
    }

    private void FixedUpdate()
    {
        mLastPos = this.transform.position;

        // Gravity velocity grows by gravity * fixedDeltaTime each physics step and is added on top
        // of the constant launch velocity, giving an approximately parabolic path.
        Gravity.y = this.gravity * (dTime += Time.fixedDeltaTime);//重力
        this.transform.position += speed * Time.fixedDeltaTime;//速度
        this.transform.position += Gravity * Time.fixedDeltaTime;//带上重力

        // Faces along the last step's displacement, so the bullet points along its path.
        Vector3 v = this.transform.position - mLastPos;
        v.Normalize();
        this.transform.forward = v;
    }

    public void SetProperty(Vector3 from, Vector3 to)
    {
        mLife = time;

        pointA = from;
        pointB = to;
        this.transform.position = pointA;

        // Launch velocity is chosen so that velocity * time + gravity * time² / 2 lands on the
        // target. For example, with time 3, gravity -10 and equal heights, vy = 15. A 6 unit
        // horizontal gap gives 2 units per second.
        this.speed = new Vector3((pointB.x - pointA.x) / time, (pointB.y - pointA.y) / time - 0.5f * gravity * time, (pointB.z - pointA.z) / time);
        Gravity = Vector3.zero;
        dTime = 0;

        if (landRegion != null)
        {
            mLandRegion = ResLoader.LoadInstance(landRegion);
            if (mLandRegion != null)
            {
                mLandRegion.transform.position = to;
            }
        }
    }

    /// <summary>
    /// Landing happens when the life timer runs out, not on contact; it spawns the effect, ends the
    /// bullet and shakes the camera for the local player's own bullets.
    /// </summary>
    private void OnLand()
    {
        LoadEffect(transform.position);
        mBullet.DestroyEffect();

        if (mBullet.owner.isSelf)
        {
            CameraCtrl.Get().nodeShake.BeginShake();
        }
    }

    /// <summary>
    /// The land effect is spawned as a bullet, so it inherits the owner and skill parameters; the
    /// landing marker is removed.
    /// </summary>
    private void LoadEffect(Vector3 pos)
    {
        if (landEffect)
        {
            GameObject go = null;

            go = mBullet.CreateBullet(landEffect);
            if (go != null)
            {
                go.transform.position = pos + Vector3.up * 0.2f;
                go.transform.rotation = Quaternion.identity;
            }
        }

        if (mLandRegion != null)
        {
            ResLoader.DestroyObject(mLandRegion);
            mLandRegion = null;
        }
    }

    public override void BulletReady(Bullet _bullet)
    {
        base.BulletReady(_bullet);

        SetProperty(transform.position, _bullet.curSkillParameter.autoPos);
    }
}






public class BulletComponentHitEffect : BulletComponent
{
    public GameObject defaultMtrl;
    public GameObject men;
    public GameObject stone;
    public GameObject wood;
    public GameObject water;
    public GameObject soul;

    /// <summary>
    /// Returns the prefab whose exact key matches and is assigned, otherwise defaultMtrl, which may
    /// itself be null.
    /// </summary>
    public GameObject GetEffect(string mtrl)
    {
        if(mtrl == "men" && men != null)
        {
            return men;
        }

        if (mtrl == "stone" && stone != null)
        {
            return stone;
        }

        if (mtrl == "wood" && wood != null)
        {
            return wood;
        }

        if (mtrl == "water" && water != null)
        {
            return water;
        }

        if (mtrl == "soul" && soul != null)
        {
            return soul;
        }

        return defaultMtrl;
    }

}







/// <summary>
/// Moves in a straight line at constant speed from the spawn point to maxRange ahead, or to the
/// first wall hit.
/// </summary>
public class BulletComponentMove : BulletComponent
{
    /// <summary>
    /// 直线飞行的速度
    /// </summary>
    public float speed;
    public bool collideUnwalkable;

    private Vector3 mFrom;
    private Vector3 mTo;
    private float mMaxTime;
    private float mCurTime;
    private bool mHitWall;

    private void Update()
    {
        if (mCurTime < mMaxTime)
        {
            mCurTime += Time.deltaTime;
            transform.position = Vector3.Lerp(mFrom, mTo, mCurTime / mMaxTime);
        }

        // DestroyEffect runs first, so the DestroyEffect inside OnCollideWall does nothing, while
        // its events and impact effect still play.
        if (mBullet != null && mCurTime >= mMaxTime)
        {
            mBullet.DestroyEffect();
            if(mHitWall)
                mBullet.OnCollideWall();
        }
    }

    public override void BulletReady(Bullet bullet)
    {
        base.BulletReady(bullet);

        bullet.moveObject = this;

        mFrom = transform.position;
        // Example: range 10 and speed 20 give 0.5 s of flight; a wall 4 units away shortens this
        // to 0.2 s.
        mTo = mFrom + transform.forward * bullet.maxRange;

        Vector3 hit = Vector3.zero;
        mHitWall = false;
        if (bullet.collideShelter && UtilPhy.RayCastWall(mFrom, mTo, ref hit))
        {
            mTo = hit;
            mHitWall = true;
        }

        mMaxTime = Util.VecDis(mFrom, mTo) / speed;
        mCurTime = 0;
    }
}






public class BulletComponentParaCurve : BulletComponent
{
    /// <summary>
    /// 飞到半空中的时间
    /// </summary>
    public float delay;

    public bool collideWall = true;
    public float speed;
    /// <summary>
    /// 着落点范围
    /// </summary>
    public GameObject landRegion;
    /// <summary>
    /// 落地特效
    /// </summary>
    public GameObject landEffect;
    /// <summary>
    /// 范围内随机半径
    /// </summary>
    public float randRadius;
    /// <summary>
    /// 高度最小值
    /// </summary>
    public float heightMin = 3;
    /// <summary>
    /// 高度最大值
    /// </summary>
    public float heightMax = 8;

    /// <summary>
    /// 震动距离
    /// </summary>
    public float shakeCameraRange = 5;

    public bool shakeCameraEnable;
    /// <summary>
    /// 震动强度
    /// </summary>
    public float shakeCameraPower = 0.3f;

    private Vector3 mFrom;
    private Vector3 mTo;
    private Vector3 mMiddle;
    private float mV;
    private float mT;
    private float mMaxT;
    private GameObject mLandRegion;
    private float mDelayTime;
    private TweenRotation mTweenRotation;

    void Awake()
    {
    }

    /// <summary>
    /// With a delay, flight is postponed and the rotation tween stays off until SetProperty runs.
    /// </summary>
    public override void BulletReady(Bullet bullet)
    {
        base.BulletReady(bullet);

        mTweenRotation = GetComponentInChildren<TweenRotation>();

        mDelayTime = delay;

        if (delay <= 0)
        {
            SetProperty();
        }
        else
        {
            if (mTweenRotation != null)
            {
                mTweenRotation.enabled = false;
            }
        }
    }

    void Update()
    {
        // During the delay nothing moves. On the frame the delay ends, flight setup and the first
        // step happen together.
        if (mDelayTime > 0)
        {
            mDelayTime -= Time.deltaTime;
            if (mDelayTime <= 0)
            {
                SetProperty();
            }
            else
            {
                return;
            }
        }

        if (mT < mMaxT)
        {
            mT += Time.deltaTime;
            if (mT < mMaxT)
            {
                transform.position = GetCurPos(mT / mMaxT);

                // Looks one frame ahead, clamped to the end of the curve, to set the facing
                // direction.
                float toT = mT + Time.deltaTime;
                if (toT > mMaxT)
                {
                    toT = mMaxT;
                }

                Vector3 dir = GetCurPos(toT / mMaxT) - transform.position;
                dir.Normalize();
                transform.forward = dir;
            }
            else
            {
                // Snaps to the exact landing point before landing.
                transform.position = mTo;
                OnLand();
            }
        }
    }

    private void OnLand()
    {
        LoadEffect(transform.position);
        mBullet.TriggerEvents(BulletEventTimeLine.EEventType.BulletLand);
        mBullet.DestroyEffect();

        Actor mainPlayerActor = ActorMgr.Get().selfActor;
        // Shakes the camera only when the local player's actor is within shakeCameraRange of the
        // landing point.
        if (shakeCameraEnable && Util.VecDis(mainPlayerActor.GetPos(), transform.position) < shakeCameraRange)
        {
            CameraCtrl.Get().nodeShake.BeginShake(0.2f, shakeCameraPower, false);
        }
    }

    private void LoadEffect(Vector3 pos)
    {
        if (landEffect)
        {
            GameObject go = null;

            go = mBullet.CreateBullet(landEffect);
            if (go != null)
            {
                go.transform.position = pos + Vector3.up * 0.2f;
                go.transform.rotation = Quaternion.identity;

                // Notifies any receiver on the spawned effect; no receiver is required.
                go.SendMessage("OnLanded", SendMessageOptions.DontRequireReceiver);
            }
        }

        if(mLandRegion != null)
        {
            ResLoader.DestroyObject(mLandRegion);
            mLandRegion = null;
        }
    }

    private void SetProperty()
    {
        mFrom = transform.position;
        mTo = CalcLandPos();

        // up is the landing point raised to launch height, so flight time depends on horizontal
        // distance only.
        Vector3 up = new Vector3(mTo.x, mFrom.y, mTo.z);
        mMiddle = Vector3.Lerp(mFrom, up, 0.5f) + new Vector3(0, mFrom.y - mTo.y, 0) * 0.5f;

        // The computed midpoint height is replaced by a height set by distance; Mathf.Lerp clamps,
        // so 8 units or more gives heightMax. With the defaults, 4 units gives 5.5.
        mMiddle.y = Mathf.Lerp(heightMin, heightMax, Util.VecDis(mFrom, mTo) / 8);

        // Example: 6 units at speed 5 gives 1.2 s, while 2 units would give 0.4 s and is raised to
        // the 0.6 s minimum.
        mMaxT = Mathf.Max((up - mFrom).magnitude / speed, 0.6f);

        mT = 0;

        // Detaching lets the arc play out in world space, independent of the spawner.
        transform.parent = null;

        if(landRegion != null)
        {
            mLandRegion = ResLoader.LoadInstance(landRegion);
            if(mLandRegion != null)
            {
                mLandRegion.transform.position = mTo;

                Util.TurnToNegative(mLandRegion.transform, mFrom);

                // Marks the locked target with the time the landing marker appeared.
                if (mBullet.curSkillParameter.targetActor != null)
                {
                    mBullet.curSkillParameter.targetActor.lockedByEnemyTime = Time.time;
                }
            }
        }

        if (mTweenRotation != null)
        {
            mTweenRotation.enabled = true;
        }

        if (mMaxT == 0)
        {
            OnLand();
        }
    }

    Vector3 CalcLandPos()
    {
        if(randRadius > 0)
        {
            // Picks a random point around the target, snapped to the NavMesh within 10 units
            // across all areas; if sampling fails, the raw point is kept.
            Vector3 v = Util.RandPos(mBullet.curSkillParameter.autoPos, randRadius);
            UnityEngine.AI.NavMeshHit hitPoint;
            if(UnityEngine.AI.NavMesh.SamplePosition(v, out hitPoint, 10, -1))
            {
                v = hitPoint.position;
            }
            return v;
        }

        return mBullet.curSkillParameter.autoPos;
    }

    Vector3 GetCurPos(float w)
    {
        return Util.ParaCurve(mFrom, mMiddle, mTo, w);
    }
}







/// <summary>
/// Added by Bullet.OnCollide. It flies the bullet through a precomputed list of targets and hits
/// each one on arrival.
/// </summary>
public class BulletComponentReflect : BulletComponent
{
    List<Actor> mTargetPath = new List<Actor>();
    private Vector3 mFromPos;
    private Actor mNextActor;
    private float mCurTime;
    private float mMaxTime;
    /// <summary>
    /// Height captured at BulletReady; every bounce segment keeps the bullet at this height.
    /// </summary>
    private float mY;
    private int mTargetIndex;

    void Update()
    {
        if(mNextActor == null)
        {
            PopNextActor();
        }

        if(mNextActor != null)
        {
            mCurTime += Time.deltaTime;            
            // The end point follows the target's current position, so a moving target is still
            // reached within the planned time.
            Vector3 pos = Vector3.Lerp(mFromPos, mNextActor.GetPos(), mCurTime / mMaxTime);
            pos.y = mY;
            transform.position = pos;

            Util.TurnTo(transform, mNextActor.GetPos());

            if (mCurTime >= mMaxTime)
            {
                if(!mBullet.IsActorHitted(mNextActor))
                {
                    // The first target was already recorded as hit by OnCollide, so only the
                    // bounce targets take damage here.
                    mBullet.Attack(mNextActor, transform.position, mTargetIndex);
                }
                mNextActor = null;
            }
        }
        else
        {
            // With no targets left, the bullet ends.
            mBullet.DestroyEffect();
        }
    }

    public override void BulletReady(Bullet bullet)
    {
        base.BulletReady(bullet);
        mY = bullet.transform.position.y;
    }

    public void StartReflect(Actor first)
    {
        // Candidates are chosen greedily by distance from the bullet's current position, excluding
        // those already chosen. A search that finds nothing adds no entry, so the path can be
        // shorter than count.
        int count = mBullet.reflectCount;
        mTargetPath.Add(first);
        for (int i = 0; i < count; i++)
        {
            Actor actor = FindNextTarget();
            if(actor != null)
            {
                mTargetPath.Add(actor);
            }
        }

        Util.SetXZ(mBullet.transform, first.transform);
    }

    void PopNextActor()
    {
        // Each segment starts from wherever the bullet is now.
        mFromPos = mBullet.transform.position;

        if(mTargetPath.Count>0)
        {
            mNextActor = mTargetPath[0];
            mTargetPath.RemoveAt(0);
        }

        if (mNextActor != null)
        {
            mCurTime = 0;
            // Segment time is distance over the move component's speed, so bounces travel at the
            // straight-flight speed.
            mMaxTime = Util.VecDis(mFromPos, mNextActor.GetPos()) / mBullet.moveObject.speed;
            Util.TurnTo(transform, mNextActor.GetPos());
            // Counts up on every pop, so the first target gets 1 and the bounce targets get 2, 3
            // and so on.
            mTargetIndex++;
        }
    }

    /// <summary>
    /// Returns the nearest visible, living enemy monster that is not a trap and not already hit or
    /// queued, or null.
    /// </summary>
    Actor FindNextTarget()
    {
        float dis = float.MaxValue;
        Actor actor = null;
        foreach (Actor target in ActorMgr.Get().GetActorList())
        {
            if (target.IsMonster() && !target.isDied && !mBullet.IsActorHitted(target) && !mTargetPath.Contains(target))
            {
                if(!target.IsEnemy(mBullet.owner)) continue;
                
                //守卫球不会被弹射
                if (target.IsTrap()) continue;

                if(!target.IsVisible())continue;

                float cur = Util.VecDis(transform.position, target.GetPos());
                if (cur < dis)
                {
                    dis = cur;
                    actor = target;
                }
            }
        }

        return actor;
    }
}






/// <summary>
/// Init sets reflectCount from the owner before it calls BulletReady, so this value overrides it;
/// hitNum is raised to match.
/// </summary>
public class BulletComponentReflectCount : BulletComponent
{
    public int count = 3;

    public override void BulletReady(Bullet _bullet)
    {
        base.BulletReady(_bullet);
        _bullet.reflectCount = count;
        _bullet.hitNum = Mathf.Max(_bullet.hitNum, count);
    }
}
