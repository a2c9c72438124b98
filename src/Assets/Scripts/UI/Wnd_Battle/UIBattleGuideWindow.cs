/*
 * Runs the scripted tutorial on guide levels. Start picks one of four coroutines from the level
 * id. Each coroutine shows a configured hint, sends an action-point message through Net, then
 * suspends on a wait object until a battle condition holds. Most wait classes take a counter from
 * battle data when they are built and resume once it changes; the others poll a flag or a count
 * every frame. Start also hooks two battle-data callbacks that send messages for skill use and
 * damage, and OnDisable unhooks them. mHideSkillBar records whether the skill bar stays hidden and
 * is read through IsHideSkillBar.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Takes the wave index when it is built, which is at the yield, and resumes on any change to it; a
/// change made before the yield is not seen.
/// </summary>
public class WaitForMonsterWaveChanged : CustomYieldInstruction
{
    private int mCurWave;

    public WaitForMonsterWaveChanged()
    {
        mCurWave = SingletonObject<DataCenterBattle>.Get().monsterProgressCurIndex;
    }

    public override bool keepWaiting {
        get {
            return mCurWave == SingletonObject<DataCenterBattle>.Get().monsterProgressCurIndex;
        }
    }
}

/// <summary>
/// Resumes as soon as the scene reports at least one transport door.
/// </summary>
public class WaitForTransportDoor : CustomYieldInstruction
{
    public override bool keepWaiting {
        get {
            return SingletonObject<SceneObjectMgr>.Get().GetTransportDoorCount() <= 0;
        }
    }
}

/// <summary>
/// Resumes once the UI reports the given window as visible.
/// </summary>
public class WaitForWindowVisible : CustomYieldInstruction
{
    private EWindow mWindowType;

    public WaitForWindowVisible(EWindow win)
    {
        mWindowType = win;
    }

    public override bool keepWaiting {
        get {
            return !SingletonObject<UI>.Get().IsWindowVisible(mWindowType);
        }
    }
}

/// <summary>
/// Takes the skill-use count when it is built and resumes once the count differs, so only skill
/// uses after the yield count.
/// </summary>
public class WaitForSelfUseSkill : CustomYieldInstruction
{
    private int mCount;

    public WaitForSelfUseSkill()
    {
        mCount = SingletonObject<DataCenterBattleTmp>.Get().selfUseSkillCount.value;
    }

    public override bool keepWaiting {
        get {
            return SingletonObject<DataCenterBattleTmp>.Get().selfUseSkillCount.value == mCount;
        }
    }
}

/// <summary>
/// Resumes once the death count rises above the value taken when it was built; one more death is
/// enough.
/// </summary>
public class WaitForMonsterDie : CustomYieldInstruction
{
    private int mMonsterDieCount;

    public WaitForMonsterDie()
    {
        mMonsterDieCount = SingletonObject<DataCenterBattleTmp>.Get().monsterDieCount;
    }

    public override bool keepWaiting {
        get {
            return SingletonObject<DataCenterBattleTmp>.Get().monsterDieCount <= mMonsterDieCount;
        }
    }
}

/// <summary>
/// Polls the player actor every frame and resumes once the actor is in a transport door.
/// </summary>
public class WaitForSelfEnterTransportDoor : CustomYieldInstruction
{
    public override bool keepWaiting {
        get {
            return !SingletonObject<ActorMgr>.Get().selfActor.isInTransportDoor;
        }
    }
}

public class UIBattleGuideWindow : UIWindow
{
    public UILabel msgLabel;
    public UILabel msgLabelDown;
    private bool mHideSkillBar;

    // Use this for initialization
    IEnumerator Start () 
    {
        // Start runs as a coroutine and lives until the chosen level coroutine ends; on a
        // non-guide level the window only deactivates itself.
        if(SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
        {
            // Callbacks are added only on guide levels, and OnDisable removes them.
            SingletonObject<DataCenterBattleTmp>.Get().selfUseSkillCount.AddCB(OnSelfUseSkill);
            SingletonObject<DataCenterBattleTmp>.Get().monsterAccumulateDamage.AddCB(OnMonsterDamage);

            // The guide step is the level id modulo 10000, minus one: id 10003 gives 2 and runs
            // CoLevel2. An index outside 0 to 3 runs no coroutine.
            int index = SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo.id %10000 - 1;

            // The skill bar stays hidden for steps up to 2, and also for negative indexes;
            // CoLevel1 clears this before it shows the bar.
            mHideSkillBar = (index <= 2);

            if (index == 0)
            {
                yield return StartCoroutine(CoLevel0());
            }
            else if(index == 1)
            {
                yield return StartCoroutine(CoLevel1());
            }
            else if(index == 2)
            {
                yield return StartCoroutine(CoLevel2());
            }
            else if(index == 3)
            {
                yield return StartCoroutine(CoLevel3());
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    protected override void OnDisable()
    {
        base.OnDisable();

        // Get() is checked first because it may return null here.
        if(SingletonObject<DataCenterBattleTmp>.Get() != null)
        {
            SingletonObject<DataCenterBattleTmp>.Get().selfUseSkillCount.RemoveCB(OnSelfUseSkill);
            SingletonObject<DataCenterBattleTmp>.Get().monsterAccumulateDamage.RemoveCB(OnMonsterDamage);
        }
    }

    /// <summary>
    /// First step: it settles the control mode and places a move target, then moves the hint on
    /// when the wave changes, when a transport door appears and when the buff window opens.
    /// </summary>
    IEnumerator CoLevel0()
    {
        yield return null;

        // On mobile, mouse movement is switched off without asking; other platforms let the player
        // pick a mode in a window.
        if(Util.IsMobile())
        {
            SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(false);
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            // Yielding the handle waits for the window to load; the loop then checks every 0.5 s
            // until the window is closed or gone.
            AsyncShowWindow<UIGuideSelectCtrlModeWindow> showWin = SingletonObject<UI>.Get().ShowWindowCo<UIGuideSelectCtrlModeWindow>();
            yield return showWin;

            while (showWin.win != null && showWin.win.IsVisible())
            {
                yield return new WaitForSeconds(0.5f);
            }
        }

        //发送消息 进入引导关卡1
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.关卡引导行走, 0);
         
        // The loader keeps the move-target prefab until the wave changes, and then it is
        // destroyed.
        AsyncPrefabLoader guidePrefabLoader = new AsyncPrefabLoader("Prefabs", "GuideMoveToPoint");
        yield return guidePrefabLoader;

        // The hint variant follows the control mode: 0 with mouse movement, 2 on mobile, 1
        // otherwise. Each is an index into the row's variables.
        if(SingletonObject<DataCenterSetting>.Get().GetMoveMouseCtrl())
        {
            SetMsg(EGuideName.BattleMoveToPoint);
        }
        else if(Util.IsMobile())
        {
            SetMsg(EGuideName.BattleMoveToPoint, 2);
        }
        else
        {
            SetMsg(EGuideName.BattleMoveToPoint, 1);
        }
        //等待下一波怪
        yield return new WaitForMonsterWaveChanged();

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家输入行走指令, 0);

        if (guidePrefabLoader != null && guidePrefabLoader.obj)
        {
            ResLoader.DestroyObject(guidePrefabLoader.obj);
        }

        SetMsg(EGuideName.BattleStopMoveAndAttack);

        //发送消息 进入引导战斗
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.关卡引导战斗, 0);

        //等待传送门生成
        yield return new WaitForTransportDoor();

        SetMsg(EGuideName.BattleMoveToTransportDoor);

        //发送消息 找传送门引导
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.关卡引导下一关, 0);

        //等待抽完卡片
        yield return new WaitForWindowVisible(EWindow.UIBattleSelectBuffWindow);

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家输入移动指令, 0);

        SetMsg(EGuideName.BattleSelectBuff);

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.关卡引导选择buff, 0);

        Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.EnterGuideLevel1, 0);
    }

    /// <summary>
    /// Second step: it asks the player to attack. After a monster dies it pauses the game and shows
    /// the skill bar with a guide anchor, then unpauses once a skill is used. The step ends when
    /// the player enters a transport door.
    /// </summary>
    IEnumerator CoLevel1()
    {
        yield return null;

        SetMsg(EGuideName.BattleAttackEnemy);

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.关卡引导障碍, 0);

        //等待怪死了
        yield return new WaitForMonsterDie();

        SetMsg(EGuideName.BattleUseSkill);

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.关卡引导技能, 0);

        Util.SetPause(true);

        // The anchor component is not removed later in this coroutine.
        gameObject.AddComponent<UIGuideStartorUseSkill>().anchorType = UIGuideAnchor.EAnchorType.UseSkill;

        // The flag is cleared before the bar is shown, and the window load finishes before the
        // skill-use count is taken.
        mHideSkillBar = false;
        yield return new AsyncShowWindow(EWindow.UIBattleSkillBarWindow);

        //等待释放技能
        yield return new WaitForSelfUseSkill();

        SetMsg(EGuideName.NULL);

        Util.SetPause(false);

        //等待进入下一关
        yield return new WaitForSelfEnterTransportDoor();

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家触碰第二关传送门, 0);

        Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.EnterGuideLevel2, 0);
    }
	
    /// <summary>
    /// Shows the dodge hint for 8 seconds, then waits at the transport door and sends three
    /// messages in order.
    /// </summary>
    IEnumerator CoLevel2()
    {
        yield return null;

        SetMsg(EGuideName.BattleEscapeFromAttack);

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.关卡引导躲避技能, 0);

        yield return new WaitForSeconds(8.0f);
        SetMsg(EGuideName.NULL);

         //等待进入下一关
        yield return new WaitForSelfEnterTransportDoor();

        //发送消息 
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家清理全部怪物, 0);

        //发送消息
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家触碰第三关传送门, 0);

        Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.EnterGuideLevel3, 0);
    }


    /// <summary>
    /// Shows the boss hint on the lower label for 8 seconds, then clears it.
    /// </summary>
    IEnumerator CoLevel3()
    {
        yield return null;

        SetMsg(EGuideName.BattleAttackBoss, 0, false);

        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家触发boss引导, 0);

        yield return new WaitForSeconds(8.0f);
        SetMsg(EGuideName.NULL);

        Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.EnterGuideLevel4, 0);
    }

    /// <summary>
    /// Sends the message on every callback whose new count is positive, not only the first one.
    /// </summary>
    void OnSelfUseSkill(int prev, int cur)
    {
        if(cur > 0)
        {
            Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家释放技能, 0);
        }
    }

    /// <summary>
    /// Sends the message on every callback whose new accumulated damage is positive.
    /// </summary>
    void OnMonsterDamage(int prev, int cur)
    {
        if(cur > 0)
        {
            Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家首次造成伤害, 0);
        }
    }

    /// <summary>
    /// Member names double as guide-text keys, because SetMsg looks rows up by ToString().
    /// </summary>
    enum EGuideName
    {
        NULL,   //空
        BattleMoveToPoint,
        BattleStopMoveAndAttack,
        BattleMoveToTransportDoor,
        BattleSelectBuff,
        BattleAttackEnemy,
        BattleUseSkill,
        BattleEscapeFromAttack,
        BattleAttackBoss,
    }

    /// <summary>
    /// Writes text variant subIndex of the row named after guideName to both labels and shows only
    /// the top one or only the bottom one. If no row matches, or subIndex is past the end, both
    /// labels are hidden; SetMsg(NULL) clears the hint this way as long as no row is named NULL.
    /// </summary>
    void SetMsg(EGuideName guideName, int subIndex = 0, bool isTop = true)
    {
        ConfigGuideText row = SingletonObject<Config>.Get().guide_text.FindGuideText(guideName.ToString());

        if (row != null && subIndex < row.content.variables.Count)
        {
            string text = row.content.variables[subIndex].strValue;
            
            msgLabel.gameObject.SetActive(isTop);
            msgLabelDown.gameObject.SetActive(!isTop);
            msgLabel.text = text;
            msgLabelDown.text = text;
        }
        else
        {
            msgLabel.gameObject.SetActive(false);
            msgLabelDown.gameObject.SetActive(false);
        }
    }

    public bool IsHideSkillBar()
    {
        return this.mHideSkillBar;
    }
}
