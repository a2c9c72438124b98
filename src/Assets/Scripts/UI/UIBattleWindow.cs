/*
 * Main battle HUD for the local actor. Showing it saves and resets battle data, attaches the boss
 * bar to a live boss, and shows the player UID. Separate handlers refresh name and avatar, HP,
 * experience and level. They ignore their prev and cur arguments and reread the values from the
 * self actor. ShowTransportClock starts a countdown that Update ticks down and shows in whole
 * seconds.
 */
using UnityEngine;

public class UIBattleWindow : UIWindow
{
    public UILabel labelName;
    public UILabel labelLevel;
    public UIIcon heroIcon;
    public UISlider hpSlider;
    public UILabel hpLabel;
    public UIBuffListPanel buffListPanel;
    public UISlider expSlider;
    public UILabel expLabel;
    public UIBattleWindowBossHPBar bossHPBar;
    public UIWidget highWave;
    public AudioSource highWaveBGM;
    public UILabel transportClock;
    public UILabel labelUID;

    private float mTransportClockLeftSeconds;

    protected override void OnShowFinished()
    {
        base.OnShowFinished();

        SingletonObject<DataCenterBattle>.Get().SavePrevData();
        SingletonObject<DataCenterBattle>.Get().ResetMatchingValue();

        // If no boss is alive, the bar is left as it is here; the bar's own Update keeps looking
        // for one.
        Actor actor = SingletonObject<BossMgr>.Get().FindAliveBoss();
        if (actor != null)
        {
            bossHPBar.SetProperty(actor);
            bossHPBar.gameObject.SetActive(true);
        }

        this.labelUID.text = string.Format("猎人编号:{0}", new object[] { SingletonObject<DataCenterPlayerInfo>.Get().uid.value });
    }

    public void Sync()
    {
        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
        if (actor != null)
        {
            if (labelName != null)
            {
                this.labelName.text = actor.GetUserName();
            }
            if (heroIcon != null)
            {
                ConfigAvatar info = SingletonObject<Config>.Get().avatar.FindAvatar(actor.avatarID);
                if (info != null)
                {
                    heroIcon.SetAvatar(info);
                }
            }
        }
    }

    public void OnSelfHPChanged(int prev, int cur)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
        if (actor != null)
        {
            // Fraction of max HP: 250 of 1000 sets the slider to 0.25 and the label to 250/1000.
            this.hpSlider.value = (float)actor.curHP.value / (float)actor.maxHP.value;
            this.hpLabel.text = string.Format("{0}/{1}", actor.curHP.value, actor.maxHP.value);
        }
    }

    public void OnSelfExpChanged(int prev, int cur)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
        if (actor != null)
        {
            // The exp cap is truncated to an int; 30 exp against a cap of 120 gives 0.25 and the
            // label 30/120.
            int cap = (int)actor.property.GetLevelMaxExp();
            int value = actor.exp.value;
            this.expSlider.value = (float)value / cap;
            this.expLabel.text = string.Format("{0}/{1}", value, cap);
        }
    }

    public void OnSelfLevelChanged(int prev, int cur)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
        if (actor != null)
        {
            this.labelLevel.text = actor.property.level.value.ToString();
        }
    }

    public void ShowHighWave(bool isBoss)
    {
        this.highWave.gameObject.SetActive(true);
        // Reveals the warning widget and its audio object while pausing the camera's background
        // music.
        this.highWaveBGM.gameObject.SetActive(true);

        if (SingletonObject<CameraCtrl>.Get() != null)
        {
            SingletonObject<CameraCtrl>.Get().PauseBGM();
        }

        Actor self = SingletonObject<ActorMgr>.Get().selfActor;
        if (self != null)
        {
            self.PlaySentence("警示");
        }
    }

    public void ShowTransportClock(int leftSeconds)
    {
        // Only stores the seconds and shows the label; Update does the ticking.
        mTransportClockLeftSeconds = leftSeconds;
        transportClock.gameObject.SetActive(true);
    }

    protected override void Update()
    {
        base.Update();
        // Counts down only while time remains. The value is floored at 0 and shown truncated, so
        // 2.7 s shows 2. Once it reaches 0, the label stays at 0 and stops updating.
        if (mTransportClockLeftSeconds > 0f)
        {
            mTransportClockLeftSeconds -= Time.deltaTime;
            if (mTransportClockLeftSeconds <= 0f)
            {
                mTransportClockLeftSeconds = 0f;
            }
            transportClock.text = ((int)mTransportClockLeftSeconds).ToString();
        }
    }
}
