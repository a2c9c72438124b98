/*
 * Shows an anti-addiction play-time notice whose text comes from a config tip found by id. On
 * confirm the window hides and, when asked to, reloads login unless the domain is already Login.
 */
using UnityEngine;

/// <summary>
/// 防沉迷持续时间提示框
/// </summary>
public class UIAddictionPreventionWindow : UIWindow
{
    public UILabel textLabel;
    bool mReturnToLoginUI = false;

    public void SetWindowsInfo(int tipId, bool returnLoginUI)
    {
        mReturnToLoginUI = returnLoginUI;
        // An unknown tip id leaves the label's previous text.
        ConfigAddictionPreventionTip conf = SingletonObject<Config>.Get().addiction_prevention_tips.FindTip(tipId);
        if (conf != null)
        {
            SetText(conf.content);
        }
    }

    public void SetText(string text)
    {
        textLabel.text = text;
    }

    public void OnConfirm()
    {
        Hide();
        if (mReturnToLoginUI && SingletonObject<LevelStartor>.Get().domain != LevelStartor.EDomain.Login)
        {
            ResLoader.LoadLogin();
        }
    }
}
