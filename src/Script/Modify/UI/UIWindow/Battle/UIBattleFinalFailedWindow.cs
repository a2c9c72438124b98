/*
 * While the defeat window is shown, the lowest window layer and the skill joystick window are
 * faded to alpha 0.01. Both go back to 1 once the window hides. The joystick window is looked up
 * on every call and skipped if it is absent.
 */
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using NetIOLayer;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleFinalFailedWindow : UIWindow
{
    public UIBattleFinalFrontFailed front;
    public UIBattleFinalContentFailed content;

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        // 遮断场景内左上角俩图标的响应
        SingletonObject<UI>.Get().SetWindowsLayerAlpha(0.01f, EWindowLayer.Lowest);
        UIBattleSkillJoyStickWindow tempFind = SingletonObject<UI>.Get().FindWindow<UIBattleSkillJoyStickWindow>();
        if (tempFind != null)
        {
            tempFind.SetAlpha(0.01f);
        }
    }

    protected override void OnHideFinished()
    {
        base.OnHideFinished();
        // 去除遮断场景内左上角的俩图标
        SingletonObject<UI>.Get().SetWindowsLayerAlpha(1, EWindowLayer.Lowest);
        UIBattleSkillJoyStickWindow tempFind = SingletonObject<UI>.Get().FindWindow<UIBattleSkillJoyStickWindow>();
        if (tempFind != null)
        {
            tempFind.SetAlpha(1);
        }

    }
}
