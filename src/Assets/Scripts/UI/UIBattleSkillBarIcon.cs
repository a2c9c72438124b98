/*
 * One skill slot in the battle skill bar. It binds a configured skill to a shortcut key and to
 * clicks, and casts the local actor's skill when that is allowed. It also shows the cooldown as a
 * fill amount plus a countdown number. SetProperty must run first, because it sets the window, key
 * index and skill that later calls read. EnterCD starts a cooldown that LateUpdate counts down on
 * each unpaused frame, and ResetSkillCD ends it at once. SyncFreezeSkillState greys the icon while
 * the actor is frozen.
 */
using UnityEngine;

public class UIBattleSkillBarIcon : UIIcon
{
    public UISprite cd;
    public UILabel shortKeyLabel;
    public GameObject gray;

    private UIBattleSkillBarWindow mWin;
    private float mLeftTime;
    private float mMaxTime;
    private UINumber mNumber;

    private ConfigSkill mSkillInfo;
    private EActorSkill mSkillType;

    private KeyCode mShortKey;

    private int mIndex;

    /// <summary>
    /// The index picks the shortcut as EShortKey.Skill1 plus index and also becomes the object
    /// name. If id has no config entry, mSkillInfo stays null and SetSkill is skipped.
    /// </summary>
    public void SetProperty(UIBattleSkillBarWindow win, EActorSkill skillIndex, int id, int index)
    {
        mWin = win;
        name = index.ToString();
        mIndex = index;
        mSkillType = skillIndex;
        mSkillInfo = SingletonObject<Config>.Get().skill.Find(id);
        if (mSkillInfo != null)
        {
            SetSkill(mSkillInfo);
        }

        SyncShortKey();
        SyncFreezeSkillState();
    }

    public ConfigSkill GetSkillInfo()
    {
        return mSkillInfo;
    }

    public int GetSkillID()
    {
        if (mSkillInfo != null)
        {
            return mSkillInfo.id;
        }

        return 0;
    }

    public void SyncShortKey()
    {
        mShortKey = SingletonObject<DataCenterSetting>.Get().GetShortKeyCode(EShortKey.Skill1 + mIndex);
        shortKeyLabel.text = Util.KeyCodeToString(mShortKey);
    }

    private void OnClick()
    {
        UseSkill();
    }

    public void UseSkill()
    {
        // The counter goes up before any check, so presses while paused, cooling or without a
        // skill are still counted.
        SingletonObject<DataCenterBattleTmp>.Get().selfUseSkillCount.value++;
        if (SingletonObject<LevelStartor>.Get().isPaused.value)
        {
            return;
        }

        Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        if (selfActor == null)
        {
            return;
        }

        if (IsCooling())
        {
            return;
        }

        if (mSkillInfo == null)
        {
            return;
        }

        // A frozen actor may cast only skills whose config sets ignoreLockBody.
        if (!selfActor.property.freeze)
        {
            selfActor.SelfUseSkill(mSkillType);
        }
        else if (selfActor.property.freeze && mSkillInfo.ignoreLockBody)
        {
            selfActor.SelfUseSkill(mSkillType);
        }
    }

    public void EnterCD(float leftTime, float maxTime)
    {
        ClearUINumber();

        mLeftTime = leftTime;
        mMaxTime = maxTime;

        // The number prefab loads asynchronously. It appears only once loading finishes, and then
        // shows the time left at that moment.
        ResLoader.LoadFromAllAsync<UINumber>(mWin.resPath, "UINumber", transform, (UINumber number)=>
        {
            mNumber = number;
            SyncUINumber();
        });
    }

    public bool IsCooling()
    {
        return mLeftTime > 0f;
    }

    void SyncUINumber()
    {
        if (mNumber != null)
        {
            // Rounds up, so with 2.3 seconds left the number shows 3.
            mNumber.SetProperty(Mathf.CeilToInt(mLeftTime));
        }
    }

    void ClearUINumber()
    {
        if (mNumber != null)
        {
            ResLoader.DestroyObject(mNumber.gameObject);
            mNumber = null;
        }
    }

    public EActorSkill GetSkillType()
    {
        return mSkillType;
    }

    private void Update()
    {
        if (Input.anyKeyDown && Input.GetKeyDown(mShortKey))
        {
            UseSkill();
        }
    }

    private void LateUpdate()
    {
        if (mLeftTime >= 0f && !SingletonObject<LevelStartor>.Get().isPaused.value)
        {
            mLeftTime -= Time.deltaTime;
            if (cd != null)
            {
                // With maxTime 5 and 2.3 seconds left, the fill is 0.46, so the overlay shrinks as
                // the cooldown runs out.
                cd.fillAmount = mLeftTime / mMaxTime;
            }
            if (mLeftTime <= 0f)
            {
                // Zeroing both values ends the cooldown, so IsCooling returns false and UseSkill
                // works again.
                mLeftTime = mMaxTime = 0.0f;
                ClearUINumber();
            }
            else
            {
                SyncUINumber();
            }
        }
    }

    public async void ResetSkillCD()
    {
        mLeftTime = 0.0f;
        mMaxTime = 0.0f;
        ClearUINumber();
        if (cd != null)
        {
            cd.fillAmount = 0.0f;
        }
        // Only the reset effect waits on loading, because the cooldown is already cleared before
        // the await.
        await ResLoader.LoadFromAllAsync(mWin.resPath, "ResetSkillIconParticle", transform);
    }

    public void SyncFreezeSkillState()
    {
        Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        // An icon without a skill counts as unable to ignore freeze, so it is greyed whenever the
        // actor is frozen.
        if (selfActor.property.freeze && (mSkillInfo == null || !mSkillInfo.ignoreLockBody))
        {
            gray.SetActive(true);
        }
        else
        {
            gray.SetActive(false);
        }
    }
}
