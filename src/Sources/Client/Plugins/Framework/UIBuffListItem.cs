/*
 * Shows one buff in a buff list: its icon, its layer count when above one, and a cooldown fill
 * that Update refreshes every frame from the buff's time percent.
 */
using UnityEngine;

public class UIBuffListItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel  layer;
    public UISprite cdSprite;
    public TweenAlpha tweenAlpha;

    private Actor mActor = null;
    private Buff  mBuff = null;

    public Buff GetBuff()
    {
        return mBuff;
    }

    public void SetProperty(Actor actor, Buff buff)
    {
        mActor = actor;
        mBuff = buff;

        icon.SetBuff(buff.info);
        cdSprite.fillAmount = 0f;
        layer.gameObject.SetActive(buff.layer > 1);
        layer.text = buff.layer.ToString();

        // The alpha tween waits until three seconds remain: leftTime 10 gives a 7 second delay,
        // and any value at or under 3 starts it at once.
        float delay = Mathf.Max(buff.leftTime - 3f, 0f);
        tweenAlpha.delay = delay;
    }

    void Update()
    {
        if(mBuff != null)
        {
            cdSprite.fillAmount = mBuff.GetTimePercent();
        }
    }
}
