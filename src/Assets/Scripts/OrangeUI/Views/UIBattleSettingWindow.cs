/*
 * Runs the in-battle settings panel. On show it copies audio, quality, display, combat-behaviour,
 * targeting and skill-direction settings from DataCenterSetting into the controls, shows the PC or
 * mobile sections, and pauses the game in single-fight levels. Each control handler writes one
 * setting back, and the combat, targeting and skill-direction handlers also persist theirs to
 * PlayerPrefs as integers. A pause countdown driven by server time can be started from outside
 * with ShowPauseLeftTime and is cleared when the panel hides. OnExit asks for confirmation,
 * reports guide progress, leaves the copy map, then routes by the current domain.
 */
using System.Collections;

using UnityEngine;

public class UIBattleSettingWindow : UIWindow
{
    public UISlider musicVolumeSlider;
    public UISlider soundVolumeSlider;
    public UIToggle lowToggle;
    public UIToggle highToggle;
    public UIToggle fullScreenToggle;
    public UIToggle windowModeToggle;

    public UIToggle traceToggle;
    public UIToggle distanceToggle;
    public UIToggle fightToggle;
    public UIToggle shunToggle;
    public UIToggle skillAutoToggle;
    public UIToggle skillManualToggle;

    public UIToggle toggleAttackTargetLast;
    public UIToggle toggleAttackTargetNearest;
    public UIToggle toggleAttackTargetHPPercentLowest;
    public UIToggle toggleAttackTargetHPAbsoluteLowest;

    public UIToggle toggleSkillDirMouse;
    public UIToggle toggleSkillDirFront;
    public UIToggle toggleSkillDirTarget;

    public UILabel countDownLabel;
    public GameObject objSystemFullScreenPC;
    public GameObject objSystemWindowsPC;
    public GameObject objControllSkillDirMousePosPC;
    public GameObject objControllConfirmPC;
    public GameObject objControllShortKeyPC;
    public GameObject objControllConfirmMobile;

    /// <summary>
    /// Counts taps for OnSwitchDebug. It is reset on every show, so taps from an earlier opening
    /// don't count.
    /// </summary>
    int mSwitchDebugClickCount;

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        mSwitchDebugClickCount = 0;
        // During the final animation or a white screen the panel closes right away and none of the
        // setup below runs.
        if (SingletonObject<DataCenterBattle>.Get().GetIsFinalAnimation() || SingletonObject<DataCenterBattle>.Get().GetIsWhiteScreen())
        {
            Hide();
            return;
        }
        if (Util.IsMobile())
        {
            objControllConfirmMobile.SetActive(true);
        }
        else
        {
            objControllSkillDirMousePosPC.SetActive(true);
            objControllConfirmPC.SetActive(true);
            objControllShortKeyPC.SetActive(true);
        }
        musicVolumeSlider.value = SingletonObject<DataCenterSetting>.Get().GetMusicVolume();
        soundVolumeSlider.value = SingletonObject<DataCenterSetting>.Get().GetSoundVolume();
        // Each pair of toggles gets opposite startsActive values from one boolean, so exactly one
        // of the pair starts on.
        lowToggle.startsActive = !SingletonObject<DataCenterSetting>.Get().highQuality.value;
        highToggle.startsActive = SingletonObject<DataCenterSetting>.Get().highQuality.value;
        fullScreenToggle.startsActive = SingletonObject<DataCenterSetting>.Get().fullScreenMode.value;
        windowModeToggle.startsActive = !SingletonObject<DataCenterSetting>.Get().fullScreenMode.value;

        traceToggle.startsActive = SingletonObject<DataCenterSetting>.Get().traceOrKeepDistance.value;
        distanceToggle.startsActive = !SingletonObject<DataCenterSetting>.Get().traceOrKeepDistance.value;
        fightToggle.startsActive = SingletonObject<DataCenterSetting>.Get().fightOrShun.value;
        shunToggle.startsActive = !SingletonObject<DataCenterSetting>.Get().fightOrShun.value;
        skillAutoToggle.startsActive = SingletonObject<DataCenterSetting>.Get().skillAutoOrManual.value;
        skillManualToggle.startsActive = !SingletonObject<DataCenterSetting>.Get().skillAutoOrManual.value;

        ETargetSelect targetSelect = SingletonObject<DataCenterSetting>.Get().attackTargetSelect.value;
        // One toggle per ETargetSelect value; a value matching none of them leaves all four off.
        toggleAttackTargetLast.startsActive = targetSelect == ETargetSelect.LastAttackTarget;
        toggleAttackTargetNearest.startsActive = targetSelect == ETargetSelect.Nearest;
        toggleAttackTargetHPPercentLowest.startsActive = targetSelect == ETargetSelect.HPPercentLowest;
        toggleAttackTargetHPAbsoluteLowest.startsActive = targetSelect == ETargetSelect.HPValueLowest;

        ESkillDirSelect skillSelect = SingletonObject<DataCenterSetting>.Get().skillDirSelect.value;
        toggleSkillDirMouse.startsActive = skillSelect == ESkillDirSelect.MousePos;
        toggleSkillDirFront.startsActive = skillSelect == ESkillDirSelect.FrontPos;
        toggleSkillDirTarget.startsActive = skillSelect == ESkillDirSelect.TargetPos;

        // Single-fight levels set both the pause flag and timeScale, and OnHideFinished undoes
        // both. Other levels hide the countdown label because no pause is active.
        if (SingletonObject<DataCenterLevel>.Get().mapLevelInfo != null && SingletonObject<DataCenterLevel>.Get().mapLevelInfo.IsSingleFight())
        {
            Util.SetPause(true);
            Time.timeScale = 0;
        }
        else
        {
            countDownLabel.gameObject.SetActive(false);
        }

        // Advice buttons appear only when GateHelper reports a nonzero user id.
        bool hasUser = NetIOLayer.GateHelper.GetUserId() != 0;
        if (adviceBtns != null)
        {
            foreach (UIButton btn in adviceBtns)
            {
                btn.gameObject.SetActive(hasUser);
            }
        }
        // Exactly one of the two policy tables is shown, chosen by whether the channel asks for
        // permissions; each is skipped if unassigned.
        bool askPermission = SingletonObject<ChannelBase>.Get().ShouldAskPermission();
        if (tablePolicy != null)
        {
            tablePolicy.SetActive(askPermission);
        }
        if (tableNoPolicy != null)
        {
            tableNoPolicy.SetActive(!askPermission);
        }
    }

    protected override void OnHideFinished()
    {
        base.OnHideFinished();
        if (SingletonObject<DataCenterLevel>.Get().mapLevelInfo != null && SingletonObject<DataCenterLevel>.Get().mapLevelInfo.IsSingleFight())
        {
            Util.SetPause(false);
            Time.timeScale = 1;
            // Stops a running countdown so it can't update the label after the panel closes.
            if (mPauseLeftTimeCo != null)
            {
                StopCoroutine(mPauseLeftTimeCo);
            }
            mPauseLeftTime = 0;
            countDownLabel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slider changes go straight to DataCenterSetting on each change callback.
    /// </summary>
    public void OnMusicVolumeChanged()
    {
        SingletonObject<DataCenterSetting>.Get().SetMusicVolume(musicVolumeSlider.value);
    }
    public void OnSoundVolumeChanged()
    {
        SingletonObject<DataCenterSetting>.Get().SetSoundVolume(soundVolumeSlider.value);
    }
    /// <summary>
    /// Quality and display mode change only the in-memory setting here; this window makes no
    /// PlayerPrefs write for them.
    /// </summary>
    public void OnQualityHigh()
    {
        SingletonObject<DataCenterSetting>.Get().highQuality.value = true;
    }
    public void OnQualityLow()
    {
        SingletonObject<DataCenterSetting>.Get().highQuality.value = false;
    }
    public void OnFullScreen()
    {
        SingletonObject<DataCenterSetting>.Get().fullScreenMode.value = true;
    }
    public void OnWindowMode()
    {
        SingletonObject<DataCenterSetting>.Get().fullScreenMode.value = false;
    }
    public void ShowPauseLeftTime(int leftTime)
    {
        mPauseLeftTime = leftTime;
        // The start time is recorded so the coroutine measures elapsed server time rather than
        // counting frames.
        mPauseRecordUTC = NetIOLayer.GateHelper.GetServerUTCTime();
        countDownLabel.gameObject.SetActive(true);
        // Any previous countdown is stopped first, so repeated calls restart the count rather than
        // run two at once.
        if (mPauseLeftTimeCo != null)
        {
            StopCoroutine(mPauseLeftTimeCo);
        }
        mPauseLeftTimeCo = StartCoroutine(CountDownPerSec());
    }
    IEnumerator CountDownPerSec()
    {
        // Example: leftTime is 10, recorded at server time 500. The first pass subtracts 0 and
        // shows 10; if the next pass sees 501, it shows 9. Subtracting the measured gap keeps the
        // count right even if a pass is delayed.
        while (mPauseLeftTime > 0)
        {
            mPauseLeftTime -= NetIOLayer.GateHelper.GetServerUTCTime() - mPauseRecordUTC;
            mPauseRecordUTC = NetIOLayer.GateHelper.GetServerUTCTime();
            countDownLabel.text = "剩余暂停时间：" + mPauseLeftTime + "秒";
            // WaitForSecondsRealtime is needed because timeScale is 0 during a single-fight pause,
            // which would stall scaled waits.
            yield return new WaitForSecondsRealtime(1);
        }
        // The loop ends once the value reaches zero or below, and then the label is hidden.
        countDownLabel.gameObject.SetActive(false);
        yield return null;
    }
    int mPauseLeftTime;
    int mPauseRecordUTC;
    Coroutine mPauseLeftTimeCo;
    public void OnExit()
    {
        var msg = "确认退出吗";
        // Later checks override earlier ones: the multiplayer warning wins over the guide-level
        // text, which wins over the default prompt.
        if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle && SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
        {
            msg = "确认退出新手关吗";
        }
        if (SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIMultiPlayerInfoWindow))
        {
            msg = "多人模式退出后会留下队友独自战斗，你是否要退出？";
        }
        // Everything inside the callback runs only if the player confirms.
        SingletonObject<UI>.Get().ShowConfirmWindow(msg, () =>
        {
            if (SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
            {
                Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.PassGuideLevel);
            }

            var levelInfo = SingletonObject<DataCenterLevel>.Get().mapLevelInfo;
            // The first-time multiplayer quit action point and guide bit are sent only while that
            // bit reads as unset.
            if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle && levelInfo != null
                && !levelInfo.IsSingleFight() && !Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.FirstTimeQuitMultiMatch))
            {
                Net.Get().SendCG_ActionPoint_Msg(EClientPoint.首次多人狩猎主动退出, 0);
                Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.FirstTimeQuitMultiMatch);
            }

            // The exit command is sent in every domain before the scene change.
            Net.Get().SendCF_PVP_ExitCopyMap_Cmd();

            // Login quits the application. Lobby clears the policy agreement and loads login. Any
            // other domain clears showSelectLevelWindow and calls LoadReturn.
            if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Login)
            {
                Application.Quit();
            }
            else if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Lobby)
            {
                SingletonObject<DataCenterPermission>.Get().AgreedPolicy = false;
                ResLoader.LoadLogin();
            }
            else
            {
                SingletonObject<DataCenterBattle>.Get().showSelectLevelWindow = false;
                ResLoader.LoadReturn();
            }
        });
    }
    public void OnTraceToggleChanged()
    {
        // Each combat handler writes the in-memory setting and a PlayerPrefs int: 1 for the first
        // option and 0 for the second.
        SingletonObject<DataCenterSetting>.Get().traceOrKeepDistance.value = true;
        PlayerPrefs.SetInt("TraceOrKeepDistance", 1);
    }
    public void OnDistanceToggle()
    {
        SingletonObject<DataCenterSetting>.Get().traceOrKeepDistance.value = false;
        PlayerPrefs.SetInt("TraceOrKeepDistance", 0);
    }
    public void OnFightToggle()
    {
        SingletonObject<DataCenterSetting>.Get().fightOrShun.value = true;
        PlayerPrefs.SetInt("FightOrShun", 1);
    }
    public void OnShunToggle()
    {
        SingletonObject<DataCenterSetting>.Get().fightOrShun.value = false;
        PlayerPrefs.SetInt("FightOrShun", 0);
    }
    public void OnSkillAutoToggle()
    {
        SingletonObject<DataCenterSetting>.Get().skillAutoOrManual.value = true;
        PlayerPrefs.SetInt("SkillAutoOrManual", 1);
    }
    public void OnSkillManualToggle()
    {
        SingletonObject<DataCenterSetting>.Get().skillAutoOrManual.value = false;
        PlayerPrefs.SetInt("SkillAutoOrManual", 0);
    }

    public void OnAttackTargetLast()
    {
        // The stored integers are literals, not casts of ETargetSelect, so they stay 0 to 3 in
        // toggle order whatever the enum values are.
        SingletonObject<DataCenterSetting>.Get().attackTargetSelect.value = ETargetSelect.LastAttackTarget;
        PlayerPrefs.SetInt("attackTargetSelect", 0);
    }
    public void OnAttackTargetNearest()
    {
        SingletonObject<DataCenterSetting>.Get().attackTargetSelect.value = ETargetSelect.Nearest;
        PlayerPrefs.SetInt("attackTargetSelect", 1);
    }
    public void OnAttackTargetHPPercentLowest()
    {
        SingletonObject<DataCenterSetting>.Get().attackTargetSelect.value = ETargetSelect.HPPercentLowest;
        PlayerPrefs.SetInt("attackTargetSelect", 2);
    }
    public void OnAttackTargetHPAbsoluteLowest()
    {
        SingletonObject<DataCenterSetting>.Get().attackTargetSelect.value = ETargetSelect.HPValueLowest;
        PlayerPrefs.SetInt("attackTargetSelect", 3);
    }

    public void OnSkillDirMouse()
    {
        // Skill direction is stored the same way, as literals 0 to 2.
        SingletonObject<DataCenterSetting>.Get().skillDirSelect.value = ESkillDirSelect.MousePos;
        PlayerPrefs.SetInt("skillDirSelect", 0);
    }
    public void OnSkillDirFront()
    {
        SingletonObject<DataCenterSetting>.Get().skillDirSelect.value = ESkillDirSelect.FrontPos;
        PlayerPrefs.SetInt("skillDirSelect", 1);
    }
    public void OnSkillDirTarget()
    {
        SingletonObject<DataCenterSetting>.Get().skillDirSelect.value = ESkillDirSelect.TargetPos;
        PlayerPrefs.SetInt("skillDirSelect", 2);
    }

    public async void OnShortKey()
    {
        // Opens the shortcut key editor, whose OK button saves the bindings and refreshes the
        // skill bar.
        await SingletonObject<UI>.Get().ShowWindowAsync<UIBattleSettingShortKeyWindow>();
    }
    public async void OnDebug()
    {
        await SingletonObject<UI>.Get().ShowWindowAsync<UIDebugWindow>();
    }

    public async void OnGMCmd()
    {
        // The GM window opens only when the client setting enables it; otherwise the call does
        // nothing.
        if (Constant.clientSetting.gmCmdEnabled)
        {
            await SingletonObject<UI>.Get().ShowWindowAsync<UIGMCmdWindow>();
        }
    }
    public GameObject tablePolicy;
    public GameObject tableNoPolicy;
    public UIButton[] adviceBtns;
    public void OnPrivacyPolicy()
    {
        // Nothing opens when the server gives no URL for the key.
        var url = SingletonObject<DataCenterServer>.Get().GetPolicyURL("PrivacyPolicyURL");
        if (!string.IsNullOrEmpty(url))
        {
            SingletonObject<UI>.Get().ShowWebBrowser("隐私政策", url);
        }
    }
    public void OnUserAgreement()
    {
        var url = SingletonObject<DataCenterServer>.Get().GetPolicyURL("UserAgreementURL");
        if (!string.IsNullOrEmpty(url))
        {
            SingletonObject<UI>.Get().ShowWebBrowser("用户协议", url);
        }
    }

    public void OnShowPermission()
    {
        SingletonObject<UI>.Get().ShowWindow(EWindow.UIPermissionSettingWindow);
    }

    public void OnSubmitAdvice()
    {
        SingletonObject<UI>.Get().ShowWindow(EWindow.UIBattleSubmitAdviceWindow);
    }
    public void OnSwitchDebug()
    {
        mSwitchDebugClickCount++;
        // The fifth tap flips Constant.debugMode, resets the count and shows a notice of the new
        // state.
        if (mSwitchDebugClickCount >= 5)
        {
            mSwitchDebugClickCount = 0;
            Constant.debugMode = !Constant.debugMode;
            if (Constant.debugMode)
            {
                UIInterface.ShowMsg("开始调试模式", 3.0f);
            }
            else
            {
                UIInterface.ShowMsg("关闭调试模式", 3.0f);
            }
        }
    }
}
