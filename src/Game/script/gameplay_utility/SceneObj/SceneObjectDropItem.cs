/*
 * Animates a dropped pickup from its spawn point to a landing point, later flies it into its
 * target actor, and destroys the item at the end. SetProperty registers the item with
 * SceneObjectMgr and starts one of two flights. CoDrop arcs the item to mLandPos and leaves a
 * light ring there. CoHitEffectDrop homes the item straight onto the actor and destroys it on
 * arrival. Collect, usually called through SceneObjectMgr, starts CoCollect only once: it waits on
 * any running drop coroutine, pauses, removes the ring and flies the item along an accelerating
 * arc to the actor's body slot. OnDisable plays an effect on the actor and clears the actor, the
 * coroutine handles and the ring.
 */
using System;
using System.Collections;
using UnityEngine;

public class SceneObjectDropItem : MonoBehaviour
{
    public GameObject lightEffectPrefab;
    public GameObject[] flyingEffects;
    public GameObject disableEffect;

    /// <summary>
    /// Actor the item belongs to. Each coroutine checks it before flying and stops, or destroys the
    /// item, when it is gone. OnDisable clears it.
    /// </summary>
    Actor mTargetActor;
    Animation[] mAnimations;
    Vector3 mLandPos;
    float mCurTime;
    float mMaxTime;
    bool mIsBossItem;
    bool mIsFromHit;
    Coroutine mCoDrop;
    Coroutine mCoCollect;
    /// <summary>
    /// Boss drops wait a random 0 to 3 seconds before flying and peak at a random height between 2
    /// and 8, so a burst of boss loot scatters instead of moving in step.
    /// </summary>
    float mMaxBossDropDelayTime = 3;
    float mMinBossDropHeight = 2;
    float mMaxBossDropHeight = 8;
    /// <summary>
    /// Ring effect spawned at the landing spot. It is removed before the collect flight and
    /// whenever the item is disabled.
    /// </summary>
    GameObject mLightObject;

    public Actor targetActor { get { return mTargetActor; } }

    void Awake()
    {
        // Animations are stopped here and played only when a drop flight begins, so the item sits
        // still during any pre-delay.
        mAnimations = gameObject.GetComponentsInChildren<Animation>();

        foreach (Animation anim in mAnimations)
        {
            anim.playAutomatically = false;
            anim.Stop();
        }
    }

    /// <summary>
    /// Call this once after spawning. preDelay applies only to the plain drop; the hit drop starts
    /// at the next end of frame.
    /// </summary>
    public void SetProperty(Actor target, Vector3 landPos, bool isBossItem, float preDelay, bool isFromHit)
    {
        mLandPos = landPos;
        mTargetActor = target;
        mIsBossItem = isBossItem;
        mIsFromHit = isFromHit;
        SingletonObject<SceneObjectMgr>.Get().AddDropItem(this);

        if (isFromHit)
        {
            mCoDrop = StartCoroutine(CoHitEffectDrop());
        }
        else
        {
            mCoDrop = StartCoroutine(CoDrop(preDelay));
        }
    }

    private void OnDisable()
    {
        // The effect plays only while a target is still bound. Clearing the target afterwards
        // makes Collect's guard refuse items that were already disabled.
        if (mTargetActor != null && disableEffect != null)
        {
            mTargetActor.PlayDropHitBodyEffect(disableEffect, transform.position);
        }

        mCoDrop = null;
        mCoCollect = null;
        mTargetActor = null;

        DestroyLightObject();
    }

    IEnumerator CoDrop(float preDelay)
    {
        // This is a real-time wait, so time scale does not stretch preDelay. The boss delay below
        // uses scaled time.
        yield return new WaitForSecondsRealtime(preDelay);
        yield return new WaitForEndOfFrame();
        if (mTargetActor == null)
        {
            yield break;
        }

        float randDelay = mIsBossItem ? UnityEngine.Random.Range(0, mMaxBossDropDelayTime) : 0;
        yield return new WaitForSeconds(randDelay);

        foreach (Animation anim in mAnimations)
        {
            anim.Play();
        }

        mTargetActor.PlayAudioClip("coins");

        var fromPos = transform.position;
        var toPos = mLandPos;
        // Because toPos is mLandPos, the apex sits horizontally over the landing point and only
        // its height is chosen. Ordinary items rise to world height 2.
        Vector3 middlePos = (toPos + mLandPos) * 0.5f;
        middlePos.y = mIsBossItem ? UnityEngine.Random.Range(mMinBossDropHeight, mMaxBossDropHeight) : 2;//高点
        var dropTime = 0f;
        var dropMaxTime = mIsFromHit ? 0.2f : 0.5f;
        var endOfFrame = new WaitForEndOfFrame();

        SetFlyingEffects(true);
        // t runs from 0 toward 1 over dropMaxTime. The loop exits before t reaches 1, and the snap
        // after the loop puts the item exactly on toPos.
        while (true)
        {
            dropTime += Time.deltaTime;
            if (dropTime >= dropMaxTime)
                break;
            var t = dropTime / dropMaxTime;
            var pos = Util.ParaCurve(fromPos, middlePos, toPos, t);
            transform.position = pos;
            yield return endOfFrame;
        }

        transform.position = toPos;
        SetFlyingEffects(false);

        if (lightEffectPrefab != null)
        {
            mLightObject = ResLoader.LoadInstance(lightEffectPrefab);

            if (mLightObject != null)
            {
                mLightObject.transform.Reset();
                mLightObject.transform.position = transform.position;
            }
        }

        // Clearing the handle lets CoCollect skip waiting once the drop is over.
        mCoDrop = null;
    }

    IEnumerator CoHitEffectDrop()
    {
        yield return new WaitForEndOfFrame();
        if (mTargetActor == null)
        {
            yield break;
        }

        float randDelay = mIsBossItem ? UnityEngine.Random.Range(0, mMaxBossDropDelayTime) : 0;
        yield return new WaitForSeconds(randDelay);

        foreach (Animation anim in mAnimations)
        {
            anim.Play();
        }

        mTargetActor.PlayAudioClip("coins");

        var toPos = mTargetActor.GetPos();
        // The flight starts 0.6 above the spawn point. The aim is refreshed every frame to one
        // unit above the actor, so the item homes in on a moving target.
        var fromPos = transform.position + Vector3.up * 0.6f;
        Vector3 middlePos = mLandPos;
        middlePos.y = mIsBossItem ? UnityEngine.Random.Range(mMinBossDropHeight, mMaxBossDropHeight) : 2;//高点
        var dropTime = 0f;
        // The flight lasts a quarter of a second per unit of distance and never less than one
        // second: 8 units gives 2 seconds, 2 units gives 1 second.
        var dropMaxTime = Mathf.Max(Vector3.Distance(fromPos, toPos) / 4, 1);
        var endOfFrame = new WaitForEndOfFrame();

        SetFlyingEffects(true);
        while (true)
        {
            if (mTargetActor == null)
            {
                // The target was lost mid-flight, so the item is discarded rather than landing
                // anywhere.
                ResLoader.DestroyObject(gameObject);
                break;
            }
            toPos = mTargetActor.GetPos() + Vector3.up;
            dropTime += Time.deltaTime;
            if (dropTime >= dropMaxTime)
                break;
            var t = dropTime / dropMaxTime;
            var pos = Util.ParaCurve(fromPos, middlePos, toPos, t);
            transform.position = pos;
            yield return endOfFrame;
        }

        transform.position = toPos;
        SetFlyingEffects(false);

        if (lightEffectPrefab != null) {
            mLightObject = ResLoader.LoadInstance(lightEffectPrefab);

            if (mLightObject != null) {
                mLightObject.transform.Reset();
                mLightObject.transform.position = transform.position;
            }
        }

        // Hit drops end here, so they never wait for Collect.
        ResLoader.DestroyObject(gameObject);
        mCoDrop = null;
    }

    /// <summary>
    /// Toggles trail effects during flights. Null entries are skipped, and an empty or unset array
    /// does nothing.
    /// </summary>
    void SetFlyingEffects(bool f)
    {
        if (flyingEffects == null || flyingEffects.Length == 0)
        {
            return;
        }

        foreach (var effect in flyingEffects)
        {
            if (effect == null)
            {
                continue;
            }
            effect.SetActive(f);
        }
    }

    public void Collect()
    {
        // The guard makes repeated calls harmless and ignores items whose actor was cleared.
        if (mCoCollect == null && mTargetActor != null)
        {
            mCoCollect = StartCoroutine(CoCollect());
        }
    }

    void DestroyLightObject()
    {
        if (mLightObject != null)
        {
            ResLoader.DestroyObject(mLightObject);
            mLightObject = null;
        }
    }

    IEnumerator CoCollect()
    {
        // Yielding on a running Coroutine waits for it to finish, so the item lands before it is
        // collected.
        if (mCoDrop != null)
            yield return mCoDrop;

        if (mTargetActor != null)
        {
            mCurTime = 0;
            // Flight time is a tenth of a second per unit between the actor and the landing point,
            // and at least 0.8 s: 20 units gives 2 s, 5 units gives 0.8 s.
            mMaxTime = Mathf.Max(Util.VecDis(mTargetActor.GetPos(), mLandPos) / 10, 0.8f);//定义一个固定的弹出去时间

            // The pause before flying is 1 s plus 0.2 s per unit, capped at 2 s: 2 units gives 1.4
            // s, 10 units gives 2 s.
            var collectTime = 1 + Util.VecDis(mTargetActor.GetPos(), mLandPos) / 5;
            collectTime = Mathf.Min(collectTime, 2);
            yield return new WaitForSeconds(collectTime);

            var endOfFrame = new WaitForEndOfFrame();

            mTargetActor.PlayAudioClip("coins_fly_way");
            SetFlyingEffects(true);

            float accel = 1.0f;
            float accelWeight = 0f;

            // The optional config value DropItemAccel sets how fast the flight clock speeds up.
            // Without it accelWeight stays 0 and the flight runs at constant speed.
            ConfigWordParam ncp = SingletonObject<Config>.Get().local_param.FindParam("DropItemAccel");
            if (ncp != null)
            {
                accelWeight = ncp.value.floatValue;
            }

            //飞过去之前把光圈干掉
            DestroyLightObject();

            while (true)
            {
                // This is a scaled clock: each frame adds deltaTime times accel, and accel grows
                // by deltaTime times accelWeight. With a positive weight, the item reaches the
                // actor in less than mMaxTime seconds.
                mCurTime += Time.deltaTime * accel;
                accel += Time.deltaTime * accelWeight;
                if (mCurTime >= mMaxTime)
                    break;
                var t = mCurTime / mMaxTime;
                // The target is read again every frame from the body slot, so the arc bends toward
                // a moving actor. The apex height 5 is a fixed world height.
                var toPos = mTargetActor.nodeModel.GetSlot(EActorSlot.Body).position;
                Vector3 middlePos = (toPos + mLandPos) * 0.5f;
                middlePos.y = 5;//高点
                var pos = Util.ParaCurve(mLandPos, middlePos, toPos, t);
                transform.position = pos;
                yield return endOfFrame;
            }

            SetFlyingEffects(false);

            if (mTargetActor != null)
            {
                mTargetActor.PlayAudioClip("coins_collect_loop_1scut");
            }
        }

        // Reached both after the flight and when the actor was already gone, so a collected item
        // always removes itself.
        ResLoader.DestroyObject(gameObject);
    }
}
