/*
 * Spawns and drives test actors by hand. CreateSelf builds the local hero through ActorMgr.
 * CreateDebugActor builds a monster at a scene marker and tracks it. Update maps keypad keys to
 * that monster's skills aimed at the hero, and F5 to F11 to the hero's own skills. The last
 * monster ID is saved in PlayerPrefs under "DebugActorID" and read back in Awake, so the
 * parameterless creators reuse it across sessions, and DontDestroyOnLoad keeps the tracked monster
 * reference across scene loads.
 */
using UnityEngine;

public class DebugActor : SingletonObject<DebugActor>
{
    /// <summary>
    /// Player ID passed to ActorMgr when CreateSelf builds the local hero.
    /// </summary>
    public int selfPlayerID = 1;
    /// <summary>
    /// ID used by the parameterless CreateDebugActor and CreateMonster; it stays 0 until
    /// PlayerPrefs or a successful creation sets it.
    /// </summary>
    private int mActorID = 0;
    private Actor mActor = null;
    public Actor actor
    {
        get { return mActor; }
        set { mActor = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        if (PlayerPrefs.HasKey("DebugActorID"))
        {
            mActorID = PlayerPrefs.GetInt("DebugActorID");
        }
    }

    /// <summary>
    /// Because this is async void, callers cannot await it or observe its exceptions. Net data is
    /// set before Init, and skills 0 to 5 and the actor level are set to 1 only after Init. If
    /// ActorMgr returns null, nothing else happens.
    /// </summary>
    public async void CreateSelf()
    {
        Actor self = await SingletonObject<ActorMgr>.Get().CreateSelf(selfPlayerID);
        if (self != null)
        {
            NetIOLayer.ActorData data = new NetIOLayer.ActorData();
            data.cur_hp = 100;
            data.max_hp = 100;
            data.is_self = 1;
            data.actor_type = NetIOLayer.EActorType.Hero;
            data.self_camp = 1;
            self.SetNetData(data);
            self.AddWeapon("Weapon0", 0);
            self.Init();
            self.property.SetSkillLevel(0, 1);
            self.property.SetSkillLevel(1, 1);
            self.property.SetSkillLevel(2, 1);
            self.property.SetSkillLevel(3, 1);
            self.property.SetSkillLevel(4, 1);
            self.property.SetSkillLevel(5, 1);
            self.property.SetActorLevel(1);
        }
    }

    public System.Threading.Tasks.Task<Actor> CreateDebugActor()
    {
        return CreateDebugActor(mActorID, true);
    }

    /// <summary>
    /// Unlike CreateDebugActor(), this leaves the previously tracked actor in the scene. The new
    /// actor still replaces it in mActor, so the old one stops getting keypad commands.
    /// </summary>
    public System.Threading.Tasks.Task<Actor> CreateMonster()
    {
        return CreateDebugActor(mActorID, false);
    }

    /// <summary>
    /// When removeActor is true, the tracked actor is removed before the new one loads, even if
    /// that load then fails. On success the actor becomes a monster in camp -1 with 100 of 100 HP,
    /// is placed at the DebugSlot, becomes the tracked actor, and its id is saved to PlayerPrefs.
    /// On failure the task yields null and the stored ID stays unchanged.
    /// </summary>
    public async System.Threading.Tasks.Task<Actor> CreateDebugActor(int id, bool removeActor)
    {
        if (actor != null && removeActor)
        {
            SingletonObject<ActorMgr>.Get().RemoveActorImmediate(actor);
        }

        Actor act = await SingletonObject<ActorMgr>.Get().CreateActor(id);
        if (act != null)
        {
            NetIOLayer.ActorData data = new NetIOLayer.ActorData();
            data.is_self = 0;
            data.actor_type = NetIOLayer.EActorType.Monster;
            data.self_camp = -1;
            data.cur_hp = 100;
            data.max_hp = 100;
            act.SetNetData(data);
            act.Init();
            Vector3 dir = UnityEngine.Random.insideUnitCircle * 50.0f;
            act.SetPos(FindDebugSlot());
            mActor = act;
            mActorID = id;
            PlayerPrefs.SetInt("DebugActorID", mActorID);
        }
        return act;
    }

    /// <summary>
    /// Falls back to the world origin when the scene has no object named "DebugSlot".
    /// </summary>
    private Vector3 FindDebugSlot()
    {
        GameObject obj = GameObject.Find("DebugSlot");
        if (obj != null)
        {
            return obj.transform.position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// The hero is fetched every frame, so keys follow whichever actor ActorMgr currently reports.
    /// With no hero, keypad attacks still fire with a null target, and Keypad0 aims at the origin.
    /// </summary>
    private void Update()
    {
        Actor self = SingletonObject<ActorMgr>.Get().selfActor;
        if (mActor != null)
        {
            if (Input.GetKeyUp(KeyCode.Keypad0))
            {
                mActor.AttackTarget(self, EActorSkill.Skill0, self != null ? self.GetPos() : Vector3.zero);
            }
            if (Input.GetKeyUp(KeyCode.Keypad1))
            {
                mActor.AttackTarget(self, EActorSkill.Skill1);
            }
            if (Input.GetKeyUp(KeyCode.Keypad2))
            {
                mActor.AttackTarget(self, EActorSkill.Skill2);
            }
            if (Input.GetKeyUp(KeyCode.Keypad3))
            {
                mActor.AttackTarget(self, EActorSkill.Skill3);
            }
            if (Input.GetKeyUp(KeyCode.Keypad4))
            {
                mActor.AttackTarget(self, EActorSkill.Skill4);
            }
            if (Input.GetKeyUp(KeyCode.Keypad5))
            {
                mActor.AttackTarget(self, EActorSkill.Skill5);
            }
            if (Input.GetKeyUp(KeyCode.Keypad6))
            {
                mActor.AttackTarget(self, EActorSkill.Skill6);
            }
            if (Input.GetKeyUp(KeyCode.Delete))
            {
                mActor.SetVisible(!mActor.IsVisible());
            }
        }
        if (self != null)
        {
            if (Input.GetKeyUp(KeyCode.F5))
            {
                self.AttackTarget(null, EActorSkill.Skill0, Vector3.zero);
            }
            if (Input.GetKeyUp(KeyCode.F6))
            {
                self.SelfUseSkill(EActorSkill.Skill1);
            }
            if (Input.GetKeyUp(KeyCode.F7))
            {
                self.SelfUseSkill(EActorSkill.Skill2);
            }
            if (Input.GetKeyUp(KeyCode.F8))
            {
                self.SelfUseSkill(EActorSkill.Skill3);
            }
            if (Input.GetKeyUp(KeyCode.F9))
            {
                self.SelfUseSkill(EActorSkill.Skill4);
            }
            if (Input.GetKeyUp(KeyCode.F10))
            {
                self.SelfUseSkill(EActorSkill.Skill5);
            }
            if (Input.GetKeyUp(KeyCode.F11))
            {
                self.SelfUseSkill(EActorSkill.Skill6);
            }
            // Delete is also checked in the monster block above, so one press toggles the
            // visibility of both actors together.
            if (Input.GetKeyUp(KeyCode.Delete))
            {
                self.SetVisible(!self.IsVisible());
            }
        }
    }
}
