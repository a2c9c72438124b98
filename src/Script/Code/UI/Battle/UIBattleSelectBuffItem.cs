/*
 * One buff choice card in the buff selection window. SetProperty hides the card's name, property
 * panel and clicks. The window then runs CoRun, CoRunToLeft and CoRunProperty in turn to reveal
 * the icon, slide it left and show the properties. A click is forwarded to the window, which calls
 * SendMsg to report the chosen buff id.
 */
using System.Collections;
using UnityEngine;

public class UIBattleSelectBuffItem : UIIcon
{
	public UILabel labelName;
	public UITexture textureSelected;
    public UITexture scrollIcon;
    public GameObject effect;
    public UIButton boxCollider;
    public UILabel descLabel;
    public UIWidget nodeIcon;
    public UIWidget nodeProperty;
    public AudioClip clipIconRunLeft;
    public AudioClip clipPropRunLeft;

    UIBattleSelectBuffWindow mWin;
    ConfigBuff mBuffInfo;
    float mRunTime;

    public ConfigBuff GetBuffInfo()
    {
        return mBuffInfo;
    }

    public void SetProperty(UIBattleSelectBuffWindow win, ConfigBuff buff, float runTime)
    {
        mWin = win;
        mBuffInfo = buff;
        mRunTime = runTime;
        SetBuff(buff);
        labelName.text = buff.name;
        // The name stays nearly invisible and clicks stay off until EnableIcon runs after the roll
        // time.
        labelName.alpha = 0.01f;
        descLabel.text = buff.tip;
        scrollIcon.gameObject.SetActive(true);
        boxCollider.enabled = false;
        nodeProperty.alpha = 0f;
    }

    /// <summary>
    /// Resets the icon, waits this card's roll time, then reveals it; play decides whether the roll
    /// sound plays.
    /// </summary>
    public IEnumerator CoRun(bool play)
    {
        nodeIcon.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(mRunTime);
        if (play)
        {
            SingletonObject<SoundMgr>.Get()?.PlaySound("buff选择滚动");
        }
        EnableIcon();
    }

    public IEnumerator CoRunToLeft()
    {
        // Slides the icon to x = -150 over 0.2 seconds and plays its clip once the slide ends.
        TweenPosition.Begin(nodeIcon.gameObject, 0.2f, new Vector3(-150, 0f, 0f));
        yield return new WaitForSeconds(0.2f);
        SingletonObject<SoundMgr>.Get().PlayAudioClip(clipIconRunLeft, 1);
    }

    public IEnumerator CoRunProperty()
    {
        // Tweens the property panel's alpha and moves it to the origin over 0.2 seconds, then
        // plays its clip.
        float time = 0.2f;
        TweenAlpha.Begin(nodeProperty.gameObject, time, 1, 0);
        TweenPosition.Begin(nodeProperty.gameObject, time, Vector3.zero);
        yield return new WaitForSeconds(0.2f);
        SingletonObject<SoundMgr>.Get().PlayAudioClip(clipPropRunLeft, 1);
    }

    public void OnClickThis()
    {
        mWin.SetSelectedBuff(this);
    }

    public void SendMsg()
	{
		if(mBuffInfo != null)
        {
            Net.Get().SendCF_PVP_ChoseSceneRewardBuffId_Msg(mBuffInfo.id);
        }
	}

    /// <summary>
    /// Shows the name at full alpha, hides the scroll icon and enables clicks; the particle effect
    /// plays only if one is assigned.
    /// </summary>
    private void EnableIcon()
    {
        labelName.alpha = 1f;
        scrollIcon.gameObject.SetActive(false);
        boxCollider.enabled = true;
        if (effect != null)
        {
            SingletonObject<UI>.Get().PlayUIParticle(effect, tex.transform);
        }
    }
}
