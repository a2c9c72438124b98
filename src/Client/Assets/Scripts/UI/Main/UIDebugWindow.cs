/*
 * Debug overlay that shows the frame rate, graphics device info and the local player's combat
 * stats, with toggles for post effects, outlines and anti-aliasing.
 */
using UnityEngine;

public class UIDebugWindow : UIWindow
{
    public UILabel fpsLabel;
    public UILabel graphicBandLabel;
    public UILabel graphicMemLabel;
    public UIToggle togglePost;
    public UIToggle toggleOutline;
    public UIToggle toggleAA;

	public UILabel 攻击;
	public UILabel 生命;
	public UILabel 暴击;
	public UILabel 闪避;

    public UILabel 防御;
    public UILabel 攻速;
    public UILabel 暴击率;
    public UILabel 闪避率;
    public UILabel 速度;

    /// <summary>
    /// Frames counted and seconds elapsed since the last FPS update.
    /// </summary>
    private int mFrameCount;
    private float mFrameAccumTime;

    

    protected override void LateUpdate()
    {
        base.LateUpdate();

        mFrameCount++;
        mFrameAccumTime += Time.deltaTime;

        // FPS is averaged over 60 frames: 60 frames in 1.5 seconds shows fps:40, and then both
        // counters reset.
        if (mFrameCount >= 60) {
            int fps = (int)(mFrameCount / mFrameAccumTime);
            fpsLabel.text = "fps:" + fps;

            mFrameCount = 0;
            mFrameAccumTime = 0;
        }

        var player = SingletonObject<ActorMgr>.Get().selfActor;

        // Stats refresh every frame; with no local player, the labels keep their last text.
        if (player != null)
        {
            攻击.text = "攻击:" + (int)player.property.GetAtk();
            生命.text = "生命:" + (int)player.property.GetHP();
            暴击.text = "暴击:" + player.property.GetCritical();
            闪避.text = "闪避:" + player.property.GetDodge();

            防御.text = "防御:" + player.property.GetDefence();
            攻速.text = "攻速:" + player.property.GetAttackSpeed();
            暴击率.text = "暴击率:" + player.property.GetCriticalPercent()*100;
            闪避率.text = "闪避率:" + player.property.GetDodgePercent()*100;
            速度.text = "速度:" + player.property.GetSpeed();
        }
    }

    protected override void OnShowFinished()
    {
        base.OnShowFinished();

        // Settings toggles are synced on show, but the AA toggle always starts on, whatever
        // QualitySettings currently holds.
        togglePost.value = SingletonObject<DataCenterSetting>.Get().enablePostEffect.value;
        toggleOutline.value = SingletonObject<DataCenterSetting>.Get().enableOutline.value;
        toggleAA.value = true;

        graphicBandLabel.text = SystemInfo.graphicsDeviceName;
        graphicMemLabel.text = SystemInfo.graphicsMemorySize.ToString();
    }

    public void OnTogglePostChanged()
    {
        SingletonObject<DataCenterSetting>.Get().enablePostEffect.value = togglePost.value;
    }

    public void OnToggleOutlineChanged()
    {
        SingletonObject<DataCenterSetting>.Get().enableOutline.value = toggleOutline.value;
    }

    public void OnToggleAAChanged()
    {
        // 4 is the MSAA sample count; 0 turns anti-aliasing off.
        QualitySettings.antiAliasing = toggleAA.value ? 4 : 0;
    }
}
