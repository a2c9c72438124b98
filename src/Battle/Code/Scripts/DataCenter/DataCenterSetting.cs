/*
 * Holds the player's client settings and stores each of them in PlayerPrefs: audio volumes,
 * graphics and screen options, combat and mouse-control preferences, shortcut keys and the last
 * feedback time. Load restores every stored value, with a default for keys that are missing. Only
 * after that does it attach the handlers for quality, outline and full-screen changes. Those
 * handlers apply a change to Unity's quality, screen or shader settings and save it, while the
 * volume, mouse-mode and feedback-time setters save as they assign. Shortcut keys live in an array
 * indexed by EShortKey and are saved only when SaveShortKeys is called.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;
using Random = UnityEngine.Random;
using NetIOLayer;

/// <summary>
/// 快捷键枚举
/// </summary>
public enum EShortKey
{
    MoveU,          // 前
    MoveD,          // 后
    MoveL,          // 左
    MoveR,          // 右
    Skill1,         // 技能1
    Skill2,         // 技能2
    Skill3,         // 技能3
}

/// <summary>
/// 设置数据
/// </summary>
public class DataCenterSetting : SingletonObject<DataCenterSetting>
{
    /// <summary>
    /// Both volumes start at 0.75 and keep that value when nothing has been saved.
    /// </summary>
    float mMusicVolume = 0.75f;                         // 音乐音量
    float mSoundVolume = 0.75f;                         // 音效音量

    #region 以下为UI数据的绑定
    public ValueDelegate<bool> highQuality = new ValueDelegate<bool>();                 // 高画质
    public ValueDelegate<bool> enableOutline = new ValueDelegate<bool>();               // 描边
    public ValueDelegate<bool> enablePostEffect = new ValueDelegate<bool>();            // 后效
    public ValueDelegate<bool> fullScreenMode = new ValueDelegate<bool>();              // 全屏模式
    public ValueDelegate<bool> traceOrKeepDistance = new ValueDelegate<bool>();         // 普通攻击是跟踪还是保持攻击距离
    public ValueDelegate<bool> fightOrShun = new ValueDelegate<bool>();                 // 遇到敌人的时候是战斗还是躲开
    public ValueDelegate<bool> skillAutoOrManual = new ValueDelegate<bool>();           // 技能是自动还是手动
    public ValueDelegate<ETargetSelect> attackTargetSelect = new ValueDelegate<ETargetSelect>();        // 攻击目标自动选择
    public ValueDelegate<ESkillDirSelect> skillDirSelect = new ValueDelegate<ESkillDirSelect>();        // 技能施放的方向
    public ValueDelegate<bool> mouseCtrlMoveLeftKey = new ValueDelegate<bool>();                        // 鼠标控制移动使用左键
    public ValueDelegate<bool> mouseCtrlMoveRightKey = new ValueDelegate<bool>();                       // 鼠标控制移动使用右键
    public ValueDelegate<bool> mouseCtrlSelectLeftKey = new ValueDelegate<bool>();                      // 鼠标控制选择目标使用左键
    public ValueDelegate<bool> mouseCtrlSelectRightKey = new ValueDelegate<bool>();                     // 鼠标控制选择目标使用右键
    #endregion

    /// <summary>
    /// 鼠标控制移动模式
    /// </summary>
    bool mMoveMouseCtrl = true;

    /// <summary>
    /// Sized Skill3 + 1 so that every EShortKey, used as an int, has a slot. This depends on Skill3
    /// staying the last member.
    /// </summary>
    private KeyCode[] shortKeyCodes = new KeyCode[(int)EShortKey.Skill3 + 1];             // 快捷键

    /// <summary>
    /// 载入保存的配置
    /// </summary>
    /// 
    public void Load()
    {
        // Volumes go through their setters, which save the value again and pass it to SoundMgr.
        if (PlayerPrefs.HasKey("SettingMusicVolume"))
            SetMusicVolume(PlayerPrefs.GetFloat("SettingMusicVolume"));

        if (PlayerPrefs.HasKey("SettingSoundVolume"))
            SetSoundVolume(PlayerPrefs.GetFloat("SettingSoundVolume"));

        // Booleans are stored as ints: 1 reads as true and any other value as false. Most missing
        // keys default to true; the two right-button mouse options default to false.
        if (PlayerPrefs.HasKey("SettingHighQuality"))
            highQuality.value = PlayerPrefs.GetInt("SettingHighQuality") == 1 ? true : false;
        else
            highQuality.value = true; // 默认高质量

        if (PlayerPrefs.HasKey("SettingFullScreenMode"))
            fullScreenMode.value = PlayerPrefs.GetInt("SettingFullScreenMode") == 1 ? true : false;
        else
            fullScreenMode.value = true;

        // With no stored key, the mouse-control mode keeps its field default of true.
        if (PlayerPrefs.HasKey("SettingMoveMouseCtrl"))
        {
            SetMoveMouseCtrl(PlayerPrefs.GetInt("SettingMoveMouseCtrl") == 1 ? true : false);
        }

        if (PlayerPrefs.HasKey("TraceOrKeepDistance"))
            traceOrKeepDistance.value = PlayerPrefs.GetInt("TraceOrKeepDistance") == 1 ? true : false;
        else
            traceOrKeepDistance.value = true;

        if (PlayerPrefs.HasKey("FightOrShun"))
            fightOrShun.value = PlayerPrefs.GetInt("FightOrShun") == 1 ? true : false;
        else
            fightOrShun.value = true;

        if (PlayerPrefs.HasKey("SkillAutoOrManual"))
            skillAutoOrManual.value = PlayerPrefs.GetInt("SkillAutoOrManual") == 1 ? true : false;
        else
            skillAutoOrManual.value = true;

        // Enums are stored as their int values and cast straight back.
        if (PlayerPrefs.HasKey("attackTargetSelect"))
            attackTargetSelect.value = (ETargetSelect)PlayerPrefs.GetInt("attackTargetSelect");
        else
            attackTargetSelect.value = ETargetSelect.Nearest;

        if (PlayerPrefs.HasKey("skillDirSelect"))
            skillDirSelect.value = (ESkillDirSelect)PlayerPrefs.GetInt("skillDirSelect");
        else
            skillDirSelect.value = ESkillDirSelect.TargetPos;

        if (PlayerPrefs.HasKey("mouseCtrlMoveLeftKey"))
            mouseCtrlMoveLeftKey.value = PlayerPrefs.GetInt("mouseCtrlMoveLeftKey") == 1 ? true : false;
        else
            mouseCtrlMoveLeftKey.value = true;

        if (PlayerPrefs.HasKey("mouseCtrlMoveRightKey"))
            mouseCtrlMoveRightKey.value = PlayerPrefs.GetInt("mouseCtrlMoveRightKey") == 1 ? true : false;
        else
            mouseCtrlMoveRightKey.value = false;

        if (PlayerPrefs.HasKey("mouseCtrlSelectLeftKey"))
            mouseCtrlSelectLeftKey.value = PlayerPrefs.GetInt("mouseCtrlSelectLeftKey") == 1 ? true : false;
        else
            mouseCtrlSelectLeftKey.value = true;

        if (PlayerPrefs.HasKey("mouseCtrlSelectRightKey"))
            mouseCtrlSelectRightKey.value = PlayerPrefs.GetInt("mouseCtrlSelectRightKey") == 1 ? true : false;
        else
            mouseCtrlSelectRightKey.value = false;


        // The user id is appended to the key, so each account on the device keeps its own feedback
        // time. The id used is whatever GateHelper returns when Load runs.
        if (PlayerPrefs.HasKey("SettingSubmitAdviceUTCTime" + GateHelper.GetUserId()))
            SetSubmitAdviceUTCTime(PlayerPrefs.GetInt("SettingSubmitAdviceUTCTime" + GateHelper.GetUserId()));

        // 默认开启后效
        enablePostEffect.value = true;
        // 描边
        enableOutline.value = true;

        // The handlers are attached only after all the values above are assigned, so none of them
        // is registered while those assignments run.
        highQuality.AddCB(new ValueDelegate<bool>.OnValueChanged(OnQualityChanged));
        enableOutline.AddCB(new ValueDelegate<bool>.OnValueChanged(OnOutlineChanged));
        fullScreenMode.AddCB(new ValueDelegate<bool>.OnValueChanged(OnFullScreenModeChanged));
        LoadShortKeys();
    }

    /// <summary>
    /// Full screen uses the largest resolution; windowed mode uses 70% of it in each dimension.
    /// </summary>
    private void OnFullScreenModeChanged(bool prev, bool cur)
    {
        PlayerPrefs.SetInt("SettingFullScreenMode", cur ? 1 : 0);
        SetResolution(cur ? 1.0f : 0.7f, cur);
        Screen.fullScreen = cur;
    }

    void SetResolution(float w, bool fullScreen)
    {
        Resolution resoltion = new Resolution();
        if (FindResolution(w, ref resoltion))
        {
            Screen.SetResolution(resoltion.width, resoltion.height, fullScreen);
        }
    }

    /// <summary>
    /// Treats the last entry of Screen.resolutions as the full size. A factor of 1 or more returns
    /// that size unchanged. A smaller factor scales width and height and cuts off the fraction,
    /// e.g. 0.5 on 1920x1080 gives 960x540. With an empty list it returns false, and SetResolution
    /// then does nothing.
    /// </summary>
    bool FindResolution(float w, ref Resolution ret)
    {
        Resolution[] resolutions = Screen.resolutions;
        if (resolutions.Length > 0)
        {
            Resolution full = Screen.resolutions[Screen.resolutions.Length - 1];
            if (w >= 1.0f)
            {
                ret = full;
                return true;
            }
            else
            {
                ret.width = (int)(full.width * w);
                ret.height = (int)(full.height * w);
                return true;
            }
        }
        else
            return false;
    }

    private void OnOutlineChanged(bool prev, bool cur)
    {
        // Sets the global shader LOD cap to 600 on every change, whatever the new value is.
        Shader.globalMaximumLOD = 600;
    }

    /// <summary>
    /// High quality picks level 2 on mobile and level 1 elsewhere; low picks level 0 on both. The
    /// same value is also written to enablePostEffect and enableOutline, then to the screen
    /// resolution, and then saved.
    /// </summary>
    private void OnQualityChanged(bool prev, bool cur)
    {
        if (Util.IsMobile())
        {
            QualitySettings.SetQualityLevel(cur ? 2 : 0);
        }
        else
        {
            QualitySettings.SetQualityLevel(cur ? 1 : 0);
        }
        enablePostEffect.value = cur;
        enableOutline.value = cur;
        Util.SetResolution(cur);
        PlayerPrefs.SetInt("SettingHighQuality", cur ? 1 : 0);
    }

    // 取得背景音乐音量
    public float GetMusicVolume()
    {
        return mMusicVolume;
    }

    // 设置背景音乐音量
    public void SetMusicVolume(float value)
    {
        // Saves on every call, including when Load passes back the value it just read. SoundMgr is
        // updated only if it already exists.
        mMusicVolume = value;
        PlayerPrefs.SetFloat("SettingMusicVolume", mMusicVolume);
        if (SingletonObject<SoundMgr>.Get() != null)
        {
            SingletonObject<SoundMgr>.Get().SetMusicVolume(value);
        }
    }

    // 取得音效效音量
    public float GetSoundVolume()
    {
        return mSoundVolume;
    }

    // 设置音效音量
    public void SetSoundVolume(float value)
    {
        mSoundVolume = value;
        PlayerPrefs.SetFloat("SettingSoundVolume", mSoundVolume);
        if (SingletonObject<SoundMgr>.Get() != null)
        {
            SingletonObject<SoundMgr>.Get().SetSoundVolume(value);
        }
    }


    /// <summary>
    /// 获取鼠标控制模式
    /// </summary>
    /// <returns></returns>
    public bool GetMoveMouseCtrl()
    {
        return mMoveMouseCtrl;
    }

    /// <summary>
    /// 设置鼠标控制模式。
    /// </summary>
    /// <param name="value">true表示鼠标控制模式；false表示按键控制模式。</param>
    public void SetMoveMouseCtrl(bool value)
    {
        // Saved right away, unlike the shortcut keys, which wait for SaveShortKeys.
        mMoveMouseCtrl = value;
        PlayerPrefs.SetInt("SettingMoveMouseCtrl", mMoveMouseCtrl ? 1 : 0); // 保存到本地文件
    }

    /// <summary>
    /// 保存设置的快捷键。
    /// </summary>
    public void SaveShortKeys()
    {
        // Each key is saved under "Setting" plus the enum name, e.g. "SettingSkill1", which is the
        // same key LoadShortKey reads.
        for (int i = 0; i < shortKeyCodes.Length; i++)
        {
            EShortKey keyIndex = (EShortKey)i;
            PlayerPrefs.SetString("Setting" + keyIndex.ToString(), Util.KeyCodeToString(shortKeyCodes[i]));
        }
    }

    /// <summary>
    /// 装载快捷键。
    /// </summary>
    private void LoadShortKeys()
    {
        // Defaults are W, S, A and D for movement and 1 to 3 for skills. They apply only when no
        // key is stored.
        LoadShortKey(EShortKey.MoveU, "W");
        LoadShortKey(EShortKey.MoveD, "S");
        LoadShortKey(EShortKey.MoveL, "A");
        LoadShortKey(EShortKey.MoveR, "D");
        LoadShortKey(EShortKey.Skill1, "1");
        LoadShortKey(EShortKey.Skill2, "2");
        LoadShortKey(EShortKey.Skill3, "3");
    }

    /// <summary>
    /// 设置一个快捷键。
    /// </summary>
    /// <param name="keyIndex"></param>
    /// <param name="code"></param>
    public void SetShortKey(EShortKey keyIndex, KeyCode code)
    {
        shortKeyCodes[(int)keyIndex] = code;
    }

    /// <summary>
    /// 通过枚举获取快捷键的显示文字。
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetShortKey(EShortKey key)
    {
        int keyIndex = (int)key;
        // An index at or past the array length gives an empty string instead of a key name.
        if (keyIndex < shortKeyCodes.Length)
        {
            string ret = Util.KeyCodeToString(shortKeyCodes[keyIndex]);
            return ret;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// 获取快捷键的键值。
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public KeyCode GetShortKeyCode(EShortKey key)
    {
        int keyIndex = (int)key;
        // Same bound as GetShortKey, but it returns KeyCode.None for an index outside the array.
        if (keyIndex < shortKeyCodes.Length)
        {
            return shortKeyCodes[keyIndex];
        }
        else
        {
            return KeyCode.None;
        }
    }

    /// <summary>
    /// 装载一个快捷键。
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    void LoadShortKey(EShortKey key, string defaultValue)
    {
        // A stored but empty string keeps what the slot already holds, which on first load is
        // KeyCode.None, not the default key.
        string preKeyName = "Setting" + key.ToString();
        if (PlayerPrefs.HasKey(preKeyName))
        {
            string s = PlayerPrefs.GetString(preKeyName);
            if (!string.IsNullOrEmpty(s) && s.Length > 0)
            {
                SetShortKey(key, Util.StringToKeyCode(s));
            }
        }
        else
        {
            SetShortKey(key, Util.StringToKeyCode(defaultValue));
        }
    }

    /// <summary>
    /// Cached copy of the feedback time. SubmitAdviceUTCTime reloads it from PlayerPrefs on every
    /// call.
    /// </summary>
    int mSubmitAdviceUTCTime;                        // 提交反馈的时间

    /// <summary>
    /// 读取到玩家上次提交反馈的时间。
    /// </summary>
    /// <returns></returns>
    public int SubmitAdviceUTCTime()
    {
        // PlayerPrefs.GetInt returns 0 when nothing is stored for this user.
        mSubmitAdviceUTCTime = PlayerPrefs.GetInt("SettingSubmitAdviceUTCTime" + GateHelper.GetUserId());
        return mSubmitAdviceUTCTime;
    }

    /// <summary>
    /// 设置玩家本次提交反馈的时间。
    /// </summary>
    /// <param name="value"></param>
    public void SetSubmitAdviceUTCTime(int value)
    {
        mSubmitAdviceUTCTime = value;
        PlayerPrefs.SetInt("SettingSubmitAdviceUTCTime" + GateHelper.GetUserId(), mSubmitAdviceUTCTime);
    }

}
