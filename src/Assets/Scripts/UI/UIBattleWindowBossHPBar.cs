/*
 * Boss health panel bound to one boss at a time. SetProperty unhooks any previous boss, subscribes
 * to HP and level changes on the new one, and fills in the name and icon. Clear removes those
 * callbacks and hides the panel. Each frame, Update leaves a living bound boss alone; otherwise it
 * clears and rebinds to an alive boss if BossMgr reports one.
 */
using UnityEngine;

public class UIBattleWindowBossHPBar : MonoBehaviour
{
    public UIWidget content;
    public UISlider sliderHP;
    public UILabel labelName;
    public UILabel labelHPValue;
    public UIIcon icon;
    public UILabel labelLevel;

    private Actor mBoss;

    public Actor GetBossActor()
    {
        return mBoss;
    }

    public void SetProperty(Actor boss)
    {
        // Rebinding the same boss returns early, so its callbacks are not added twice.
        if (mBoss == boss)
        {
            return;
        }

        // Clear deactivates the object; if it was active, OnDisable runs Clear again, which finds
        // mBoss already null.
        Clear();
        if (boss != null)
        {
            mBoss = boss;
            // The HP and level labels are not filled here; they change only when these values
            // raise their callbacks.
            mBoss.curHP.AddCB(OnBossHPChanged);
            mBoss.maxHP.AddCB(OnBossHPChanged);
            mBoss.property.level.AddCB(OnBossLevelChanged);

            this.labelName.text = mBoss.actorInfo.name;
            this.icon.SetActor(mBoss.actorInfo);
        }

        // The panel is shown even when boss is null.
        gameObject.SetActive(true);
    }

    void OnDisable()
    {
        Clear();
    }

    private void Clear()
    {
        if (mBoss != null)
        {
            mBoss.curHP.RemoveCB(OnBossHPChanged);
            mBoss.maxHP.RemoveCB(OnBossHPChanged);
            mBoss.property.level.RemoveCB(OnBossLevelChanged);
        }
        mBoss = null;
        gameObject.SetActive(false);
    }

    private void OnBossHPChanged(int prev, int cur)
    {
        if (mBoss != null)
        {
            labelHPValue.text = string.Format("{0}/{1}", mBoss.curHP.value, mBoss.maxHP.value);
            if (sliderHP != null)
            {
                sliderHP.value = (float)mBoss.curHP.value / (float)mBoss.maxHP.value;
            }
        }
    }

    private void OnBossLevelChanged(int prev, int cur)
    {
        if (mBoss != null)
        {
            labelLevel.text = string.Format("{0}级", mBoss.property.level.value);
        }
    }

    void Update()
    {
        if (mBoss != null && !mBoss.isDied)
        {
            return;
        }

        // Clear deactivates the object, so if no alive boss is bound here, Update stops running
        // until SetProperty shows the panel again.
        Clear();
        if (SingletonObject<BossMgr>.Get().HaveBoss())
        {
            Actor boss = SingletonObject<BossMgr>.Get().FindAliveBoss();
            if (boss != null)
            {
                SetProperty(boss);
            }
        }
    }
}
