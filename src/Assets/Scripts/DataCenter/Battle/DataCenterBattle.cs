/*
 * Keeps per-battle client state: scene and wave progress counters, the auto-fight toggle, a
 * countdown timer, star lists for the result screen, matchmaking flags and skill joystick values.
 * Update ticks the countdown only while the level is in the battle domain. SavePrevData and
 * TryShowPlayerLevelUpWindow work as a pair. The first takes one snapshot of the selected hero's
 * stats, and the second consumes it, showing a level-up window when the level has changed.
 */
using UnityEngine;
using System.Collections.Generic;
using NetIOLayer;

public class DataCenterBattle : SingletonObject<DataCenterBattle>
{
    public int sceneProgressTotal = 1;
    public int sceneProgressCurIndex = 1;
    public ValueDelegate<bool> autoFight = new ValueDelegate<bool>();

    // 怪物波数 总数与当前波数
    public int monsterProgressTotal = 1;
    public int monsterProgressCurIndex = 1;

    public float battleLeftTime = 0f;

    // 战斗结算界面显示 所需服务器数据
    public List<int> big_star_list = new List<int>();
    public List<int> small_star_list = new List<int>();

    void Update()
    {
        if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle)
        {
            if (battleLeftTime > 0.0f)
            {
                // Unscaled delta time keeps the countdown at real speed even when Time.timeScale
                // slows or pauses the game. An overshoot, such as 0.5 left minus 0.7, is clamped
                // to 0.
                battleLeftTime -= Time.unscaledDeltaTime;

                if (battleLeftTime < 0.0f)
                    battleLeftTime = 0f;
            }
        }
    }

    private bool mIsPrevDataSaved = false;
    private int mPrevLevel = 0;
    private int mPrevHP = 0;
    private int mPrevAtk = 0;
    private int mPrevDef = 0;
    private int mPrevCrit = 0;
    private int mPrevDodge = 0;
    
    /// <summary>
    /// Only the first call after a consume takes effect, so repeated calls keep the earliest
    /// snapshot. Crit and dodge are stored as truncated percent, so 0.125 becomes 12.
    /// </summary>
    public void SavePrevData()
    {
        DataHero myhero = SingletonObject<DataCenterHero>.Get().selectedHero;
        if (myhero != null && myhero.levelInfo != null && !mIsPrevDataSaved)
        {
            mIsPrevDataSaved = true;
            // Syncs equipment first so the snapshot includes equipped bonuses.
            myhero.SyncEquipProperty();
            mPrevLevel = myhero.level.value;
            mPrevHP = (int)myhero.GetHP();
            mPrevAtk = (int)myhero.GetAtk();
            mPrevDef = (int)myhero.GetDefence();
            mPrevCrit = (int)(myhero.GetCriticalPercent()*100);
            mPrevDodge = (int)(myhero.GetDodgePercent()*100);
        }
    }

    public void TryShowPlayerLevelUpWindow()
    {
        DataHero myhero = SingletonObject<DataCenterHero>.Get().selectedHero;
        if (myhero != null && mIsPrevDataSaved)
        {
            myhero.SyncEquipProperty();
            // Clears the flag before comparing, so the snapshot is used once whether or not the
            // window appears.
            mIsPrevDataSaved = false;
            if (myhero.level.value != mPrevLevel)
            {
                UIInterface.ShowPlayerLevelUpProperties(myhero, mPrevLevel, mPrevHP, mPrevAtk, mPrevDef, mPrevCrit, mPrevDodge);
            }
        }
    }

    // 用于跟踪当前有没有正在匹配中
    private bool mIsMatching = false;

    // 匹配到的时候的动画是否播放过
    private bool mIsFinalAnimation = false;

    // 用于标记当前有没有处于匹配到的白屏阶段
    private bool mIsWhiteScreen = false;

    public void SetIsMatching(bool f) { mIsMatching = f; }

    public bool GetIsMatching() { return mIsMatching; }

    public void ResetMatchingValue() { mIsMatching = false; }

    public void SetIsFinalAnimation(bool f) { mIsFinalAnimation = f; }

    public bool GetIsFinalAnimation() { return mIsFinalAnimation; }

    public void SetIsWhiteScreen(bool f) { mIsWhiteScreen = f; }

    public bool GetIsWhiteScreen() { return mIsWhiteScreen; }
    public int prevSelectedBuffID = 0; // 上一次选中的buffID
    public bool showSelectLevelWindow = false;


    //战斗中摇杆相关的变量
    public Vector3 skillJoyStickVec = Vector3.zero;
    public float skillJoyStickRatio = 0f;
    public bool useSkillJoyStickModified = false;
    public Vector3 skillJoyStickPoint = Vector3.zero;
    public Vector3 GetTargetAnchorPos(float radius)
    {
        // Scales the stick direction by radius and ratio; for example (1,0,0) × 100 × 0.5 gives
        // (50,0,0).
        return skillJoyStickVec * radius * skillJoyStickRatio;
    }
}
