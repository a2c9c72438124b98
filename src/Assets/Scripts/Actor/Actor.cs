/*
 * Builds a game character out of plain ActorCode helpers and forwards almost every public call to
 * one of them. Awake creates the helpers in a fixed order and keeps them in a list. SetProperty
 * attaches the model and then runs each helper's OnInit. Init loads motion and UI and ends with
 * each helper's OnInitFinished, so it relies on nodeModel from SetProperty and reads the born
 * position that SetNetData writes. Update, LateUpdate and FixedUpdate tick only a few helpers.
 * Four observable NPC values share callbacks that re-check IsInteractable and raise activate or
 * deactivate events.
 */
using NetIOLayer;
using System.Collections.Generic;
using UnityEngine;

// 渲染层的Actor基类，是Pet,Hero,Monster,NPC之类的父类
// 注意：游戏中所有Actor的逻辑行为都是在Actor类和外部其他模块共同处理的，
// 也就是Actor类中的代码所在的逻辑线程和外部其他模块的逻辑也许不一样（如怪物类中的代码和技能中的代码执行）

public class Actor : MonoBehaviour
{
	// CONST ///////////////////////////////////////////////

	// PUBLIC //////////////////////////////////////////////

	public float initTime;
	/// <summary>
	/// SetPetData builds a pet only when this is true; every other actor gets a null pet.
	/// </summary>
	public bool isSelf = false;                         //是否是自己
	public ConfigActor actorInfo = null;

	public float lockedByEnemyTime = 0.0f;      //被仇恨锁定的时间

	public EGroundMtrl curGroundMtrl = EGroundMtrl.BuShu;     //当前地面

	public EActorSkill curSkillType = EActorSkill.Null;   //当前攻击的技能类型

	public bool isControlClosed = false;            //operate wether has been closed

	public bool showBossAppearAnimation = false;      //just used for show boss appear animation

	public bool isDied = false;                    // flag: died is already sent (once)

	/// <summary>
	/// Filled from actorInfo in SetProperty; Init then sets its level to 1.
	/// </summary>
	public DataHero property = new DataHero();
	public bool idleExitStop = true;

	/// <summary>
	/// Written by SetNetData; GetHPPercent divides curHP by maxHP.
	/// </summary>
	public ValueDelegateInt curHP = new ValueDelegateInt();
	public ValueDelegateInt maxHP = new ValueDelegateInt();
	public ValueDelegateInt exp = new ValueDelegateInt();

	/// <summary>
	/// Set through SetDirect in SetPetData, either to a new DataPet built from the map-enter token
	/// or to null.
	/// </summary>
	public RefValueDelegate<DataPet> curPet = new RefValueDelegate<DataPet>();

	public bool isForDisplay = false;			//是否为显示角色
	public bool isInTransportDoor = false;          //是否在传送门里面
	public ConfigLevelNPC npcConfigAttr = null;

	public SceneTriggerNPC npcTrigger = null;

	/// <summary>
	/// Written by SetTransportInterval from the world parameter; it keeps its previous value if
	/// that parameter is missing.
	/// </summary>
	public ValueDelegate<float> transportInterval = new ValueDelegate<float>();           // 传送间隙，第一次传送可以用（防止创建角色直接传送）
	public ValueDelegateFloat transportCDSeconds = new ValueDelegateFloat();             // 传送cd读秒

	/// <summary>
	/// Each of these interaction values has a change callback added in AddAllInteractStateCB, so
	/// every write re-evaluates IsInteractable.
	/// </summary>
	public ValueDelegateInt interactiveLeftCount = new ValueDelegateInt();               // NPC交互剩余次数
	public ValueDelegateFloat interactiveCDSeconds = new ValueDelegateFloat();            // NPC交互CD读秒
	public ValueDelegateInt isActivated = new ValueDelegateInt();

	public ValueDelegateInt npcID = new ValueDelegateInt();                              // NPC id，用于隔行扫描
	public ValueDelegateInt npcStateValue = new ValueDelegateInt();                      // NPC显示状态值，用于隔行扫描

	public ActorTransportDoorTrigger transportDoorTrigger = null;           //传送门触发器
	public List<ActorNodeDieClose> actorNodeDieCloseList = new List<ActorNodeDieClose>();  //die close node list

	// logic node
	#region Node

	// visual part
	public ActorNodeModel nodeModel = null;
	/// <summary>
	/// Assigned in Awake through RegisterCode, so it is non-null from then on.
	/// </summary>
	public ActorCodeMaterialList nodeMtrlList = null;
	public ActorCodeBuffList nodeBuffList = null;

	public ActorNodeNavBorderDetector navBorderDetector = null;
	public BTRoot autoFight = null;

	/// <summary>
	/// Cleared by SetVisible when a hidden actor becomes visible again.
	/// </summary>
	private ActorCodeSpeedModifier mNodeSpeedModifier;

	private ActorCodeOrientation mNodeOrientation;
	private ActorCodeAudio mActorNodeAudio;

	private ActorNodePhyCollider mPhyCollider = null;
	/// <summary>
	/// Stays null until Init runs LoadMotion, so SetPos, StopMoveController and the run command
	/// need Init to have run first.
	/// </summary>
	public ActorNodeMotion motion;
	private ActorCodeSkillCD mSkillCD;

	/// <summary>
	/// Holds the same list object that SetNetData received; GetCarrySkillList returns it as is.
	/// </summary>
	private List<SkillInfo> mCarrySkillList;

	public int avatarID = 0;

	#endregion

	// PRIVATE /////////////////////////////////////////////
	private int mGlobalID = 0;    //全局ID
	/// <summary>
	/// Stays Hero until SetNetData overwrites it; every Is* type check compares against it.
	/// </summary>
	private NetIOLayer.EActorType mActorType = NetIOLayer.EActorType.Hero;   //NPC类型

	private int mSelfCamp = 0;   //自己所属阵营 
	private string mNickName = "";      //名字

	private ActorCodeOnEvent mActorOnEvent;
	private ActorCodeHitted mHitted;

	//relief infos
	public ActorCodeUI nodeUI = null;

	public ActorCodeWeaponMgr nodeWeaponMgr = null;

	private ActorCodeBattle mNodeBattle;

	private ActorCodeInteraction mNodeInteraction;

	private ActorNodeMoveController mMoveController = null;
	private ActorNodeReleaseMonster mActorNodeReleaseMonster = null;

	/// <summary>
	/// Kept in registration order, which is also the order of the OnInit, OnInitFinished and
	/// OnDestroy calls.
	/// </summary>
	private List<ActorCode> mActorCodeList = new List<ActorCode>();

	[HideInInspector]
	public Vector3 debugServerPos = new Vector3();

	// 可见性
	private bool mIsVisible = true;

	// 其他可见性
	private ActorCodeCmdMgr mNodeCmdMgr;
	private ActorCodeVisibility mNodeVisibility;

	// random group
	public ActorRandGroup randGroup = new ActorRandGroup();


	// FUNCTION //////////////////////////////////////////////
	void Awake()
	{
		// Reads the Config singleton, so that singleton must exist before Awake; it starts the
		// random group at group 0, index 0.
		SetRandGroup(0, 0);

		// Each helper is created, bound to this actor and appended to mActorCodeList in this
		// order.
		mNodeOrientation = RegisterCode<ActorCodeOrientation>();
		mActorNodeAudio = RegisterCode<ActorCodeAudio>();
		mPhyCollider = RegisterCode<ActorNodePhyCollider>();
		mSkillCD = RegisterCode<ActorCodeSkillCD>();
		mActorOnEvent = RegisterCode<ActorCodeOnEvent>();
		mNodeBattle = RegisterCode<ActorCodeBattle>();
		mHitted = RegisterCode<ActorCodeHitted>();
		mNodeCmdMgr = RegisterCode<ActorCodeCmdMgr>();
		mNodeVisibility = RegisterCode<ActorCodeVisibility>();
		mNodeSpeedModifier = RegisterCode<ActorCodeSpeedModifier>();
		mNodeInteraction = RegisterCode<ActorCodeInteraction>();
		nodeBuffList = RegisterCode<ActorCodeBuffList>();
		nodeWeaponMgr = RegisterCode<ActorCodeWeaponMgr>();
		nodeMtrlList = RegisterCode<ActorCodeMaterialList>();
		nodeUI = RegisterCode<ActorCodeUI>();
	}

	/// <summary>
	/// Lets every registered helper run its own teardown when the GameObject is destroyed.
	/// </summary>
	void OnDestroy()
	{
		OnCodeDestroy();
	}

	/// <summary>
	/// Only these five helpers tick every frame; the rest act only when one of the wrapper methods
	/// calls them.
	/// </summary>
	void Update()
	{
		mActorOnEvent.Update();
		mNodeBattle.Update();
		mHitted.Update();
		nodeBuffList.Update();
		mNodeInteraction.Update();
	}

	/// <summary>
	/// Material updates run after all Update calls in the frame.
	/// </summary>
	void LateUpdate()
	{
		nodeMtrlList.LateUpdate();
	}

	/// <summary>
	/// Queued move and skill commands are drained on the physics step, not on each rendered frame.
	/// </summary>
	void FixedUpdate()
	{
		mNodeCmdMgr.FixedUpdate();
	}

	/// <summary>
	/// Builds a helper with its parameterless constructor, gives it this actor through OnRegister
	/// and appends it to the list used by the lifecycle loops.
	/// </summary>
	T RegisterCode<T>() where T : ActorCode, new()
	{
		T code = new T();
		code.OnRegister(this);

		mActorCodeList.Add(code);

		return code;
	}

	/// <summary>
	/// Called at the end of SetProperty.
	/// </summary>
	void OnCodeInit()
	{
		foreach (ActorCode code in mActorCodeList)
		{
			code.OnInit();
		}
	}

	/// <summary>
	/// Called at the end of Init, after motion, UI, level and callbacks are set up.
	/// </summary>
	void OnCodeInitFinished()
	{
		foreach (ActorCode code in mActorCodeList)
		{
			code.OnInitFinished();
		}
	}

	void OnCodeDestroy()
	{
		foreach (ActorCode code in mActorCodeList)
		{
			code.OnDestroy();
		}
	}

	// LOGIC ///////////////////////////////////////////////////////

	public void SetProperty(ActorNodeModel _model, ConfigActor _info, bool _isActorDisplay)
	{
		// For example, with scale 1.5 a normal actor's model gets localScale (1.5, 1.5, 1.5); a
		// display actor uses display_scale instead.
		actorInfo = _info;
		isForDisplay = _isActorDisplay;

		property.Init(actorInfo);

		nodeModel = _model;
		nodeModel.transform.parent = transform;
		nodeModel.transform.Reset();
		nodeModel.transform.localScale = isForDisplay ? 
			Vector3.one * _info.display_scale : Vector3.one * _info.scale;

		nodeModel.BindAnimator();

		// Runs after nodeModel is assigned and its animator bound, so each helper's OnInit can see
		// the model.
		OnCodeInit();
	}

	/// <summary>
	/// Needs nodeModel from SetProperty, because both LoadMotion and SetWorldSlots read it.
	/// </summary>
	public void Init()
	{
		initTime = Time.time;

		// Clears any skill type that is left over before the actor starts.
		SetCurSkillType(EActorSkill.Null);

		SetPetData();

		// Must run before any motion call, because it creates motion.
		LoadMotion();
		nodeUI.LoadUIHeadBar();
		nodeUI.LoadUIMiniMapPoint();
		nodeUI.LoadUIPet();

		//默认1级
		property.SetActorLevel(1);

		// Reloads the transport interval from config each time Init runs.
		SetTransportInterval();

		// RemoveAllInteractStateCB undoes this registration.
		AddAllInteractStateCB();

		// model
		nodeModel.SetWorldSlots(mNodeOrientation.orignalBornPosInLevel);

		// Helpers see OnInitFinished only after everything above is in place.
		OnCodeInitFinished();

		// add water wave
		if (SingletonObject<SceneSetting>.Get() != null)
		{
			// Reached only when a SceneSetting exists; otherwise no water wave is added and
			// curGroundMtrl keeps its BuShu default.
			if (SingletonObject<SceneSetting>.Get().haveWater)
			{
				gameObject.AddComponent<ActorNodeWaterWave>();
			}
			curGroundMtrl = SingletonObject<SceneSetting>.Get().groundMat;
		}
	}


	// 可见性

	public bool IsVisible()
	{
		return mIsVisible;
	}

	/// <summary>
	/// Showing or hiding toggles both the model GameObject and the head bar.
	/// </summary>
	public void SetVisible(bool f)
	{
		// Resets only on a hidden-to-visible change: speed modifiers are cleared, rotation is
		// re-enabled and the skill is cleared. Calling SetVisible(true) on an actor that is
		// already visible skips this reset.
		if (!mIsVisible && f)
		{
			mNodeSpeedModifier.Clear();
			motion.SetRotationEnable(true);
			SetCurSkillType(EActorSkill.Null);
		}

		mIsVisible = f;

		nodeModel.gameObject.SetActive(f);

		nodeUI.SetHeadBarVisible(f);
	}

	/// <summary>
	/// The method is async void, so the caller does not wait: autoFight stays null, and
	/// navBorderDetector is not added, until the load finishes.
	/// </summary>
	public async void LoadBehaviourTree()
	{
		autoFight = await ResLoader.LoadFromAllAsync<BTRoot>("Prefabs", "BehaviourTree", transform);
		navBorderDetector = gameObject.AddComponent<ActorNodeNavBorderDetector>();
	}

	/// <summary>
	/// Reads the transform directly, while SetPos goes through motion.
	/// </summary>
	public Vector3 GetPos()
	{
		return transform.position;
	}

	/// <summary>
	/// Requires motion, which exists only after Init.
	/// </summary>
	public void SetPos(Vector3 pos)
	{
		motion.SetPos(pos);
	}

	public void SetTriggers()
	{
		SetTransportDoorTrigger();
		SetNPCTrigger();
	}

	public void OpenInterrupt()
	{
		nodeModel.OpenInterrupt();
	}

	//设置速度修改器
	public void AddSpeedModifier(object modifier, float value)
	{
		mNodeSpeedModifier.AddSpeedModifier(modifier, value);
	}

	public void RemoveSpeedModifier(object modifier)
	{
		mNodeSpeedModifier.RemoveSpeedModifier(modifier);
	}

	//面朝向
	public Vector3 GetForwardDir()
	{
		return mNodeOrientation.GetForwardDir();
	}

	public void SetForwardDir(Vector3 dir)
	{
		mNodeOrientation.SetForwardDir(dir);
	}

	public Vector3 GetFrontPos()
	{
		return mNodeOrientation.GetFrontPos();
	}

	//随机取坐标
	public Vector3 RandPos(float r)
	{
		return mNodeOrientation.RandPos(r);
	}

	//转向目标坐标
	public void TurnToTargetPos(Vector3 targetPos)
	{
		mNodeOrientation.TurnToTargetPos(targetPos);
	}

	public void TurnToTargetActor(Actor targetActor)
	{
		mNodeOrientation.TurnToTargetActor(targetActor);
	}

	/** 使角色朝向以特定配置参数达到的目标位置 */
	public void TurnToTarget(EActorState state)
	{
		mNodeOrientation.TurnToTarget(state);
	}

	/** 恢复初始朝向 */
	public void ResetToInitialRotation()
	{
		mNodeOrientation.ResetToInitialRotation();
	}

	// 旋转锁定，锁定时自身不能调节方向
	public void LockRotate(float duration)
	{
		mNodeOrientation.LockRotate(duration);
	}

	public bool IsRotateLocked()
	{
		return mNodeOrientation.IsRotateLocked();
	}

	//音效
	public void PlayAudioClip(AudioClip clip)
	{
		mActorNodeAudio.PlayAudioClip(clip);
	}

	public void PlayAudioClip(AudioClip clip, float volume)
	{
		mActorNodeAudio.PlayAudioClip(clip, volume);
	}

	public void PlayAudioClip(string name)
	{
		mActorNodeAudio.PlayAudioClip(name);
	}

	public string GetTargetSoundFeedback(Actor target)
	{
		return mActorNodeAudio.GetTargetSoundFeedback(target);
	}

	public void PlayHitSound(Actor attacker)
	{
		mActorNodeAudio.PlayHitSound(attacker);
	}

	public void PlayAudioOnGround()
	{
		mActorNodeAudio.PlayAudioOnGround();
	}

	public void PlaySentence(string type)
	{
		mActorNodeAudio.PlaySentence(type);
	}

	public void PlaySelfIdleSentence()
	{
		mActorNodeAudio.PlaySelfIdleSentence();
	}

	/** 墙壁内外判断
	 *  判定点是否在障碍物内的算法很简单，就是添加射线两两判定+碰撞检测自检逻辑，射线碰撞逻辑见ActorPhyCollider组建
	 */
	public void SetPhyColliderEnabled(bool f)
	{
		mPhyCollider.SetPhyColliderEnabled(f);
	}

	/// <summary>
	/// Creates motion at most once; the component type depends on whether the model flies.
	/// </summary>
	void LoadMotion()
	{
		if (motion == null)
		{
			if (nodeModel.isFlying)
			{
				motion = gameObject.AddComponent<ActorNodeMotionFly>();
			}
			else
			{
				motion = gameObject.AddComponent<ActorNodeMotion>();
			}
		}
	}

	#region SkillCD

	public void EnterCD(int skillID, float maxTime)
	{
		mSkillCD.EnterCD(skillID, maxTime);
	}

	public bool IsSkillCooling(int skillID)
	{
		return mSkillCD.IsSkillCooling(skillID);
	}

	public void ResetSkillCD(int skillID)
	{
		mSkillCD.ResetSkillCD(skillID);
	}

	public void SelfEnterCD(EActorSkill index)
	{
		mSkillCD.SelfEnterCD(index);
	}

	#endregion
	#region NOT-CLASSIFIED

	/// <summary>
	/// Copies identity, HP, NPC interaction values, enemy camps, converted positions and the skill
	/// list from the network record. For an NPC with no config yet, npcConfigAttr is looked up by
	/// npc_id; any other case assigns null. Writing the interaction values fires their callbacks
	/// once AddAllInteractStateCB has run.
	/// </summary>
	public void SetNetData(NetIOLayer.ActorData net_data)
	{
		mActorType = net_data.actor_type;

		mGlobalID = net_data.actor_id;
		mSelfCamp = net_data.self_camp;
		mNickName = net_data.nick_name;
		avatarID = net_data.avatar_id;

		curHP.value = net_data.cur_hp;
		maxHP.value = net_data.max_hp;

		interactiveLeftCount.value = net_data.interactive_left_count;
		interactiveCDSeconds.value = net_data.interactive_cd_seconds;
		isActivated.value = net_data.npc_activation_flag;
		npcID.value = net_data.npc_id;
		npcStateValue.value = net_data.npc_state_value;

		// camp
		mNodeBattle.LoadEnemyCamps(net_data.enemy_camp);

		// Network positions are converted with Util.NetToLocal before they are stored as
		// orientation start data.
		mNodeOrientation.initPosition = Util.NetToLocal(net_data.position);
		mNodeOrientation.initTowardsPoint = Util.NetToLocal(net_data.towards);
		mNodeOrientation.orignalBornPosInLevel = Util.NetToLocal(net_data.born_pos);

		// NPC特殊处理，要在SetNetData以后不使用延迟法调用，因为隔行扫描会先使用到这个配置但是现在又需要这个配置（目前只有NPC可能会用到，需要隔行扫描）
		npcConfigAttr = (IsNPC() && npcConfigAttr == null) ? (SingletonObject<Config>.Get().level_npc_list.Find(net_data.npc_id)) : null;

		mCarrySkillList = net_data.skill_list;
	}

	public List<SkillInfo> GetCarrySkillList()
	{
		return mCarrySkillList;
	}

	/// <summary>
	/// Gets a pet only when this is the own actor, an enter token exists and its pet_id is nonzero;
	/// otherwise curPet is cleared to null.
	/// </summary>
	public void SetPetData()
	{
		var enter_token = SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken();
		if (isSelf && enter_token != null && enter_token.pet_data.pet_id != 0)
		{
			curPet.SetDirect(new DataPet());
			curPet.value.Init(enter_token.pet_data);
		}
		else
		{
			curPet.SetDirect(null);
		}
	}

	//获取全局id
	public int GetGlobalID()
	{
		return mGlobalID;
	}

	//是否是怪
	public bool IsMonster()
	{
		return mActorType == NetIOLayer.EActorType.Monster;
	}

	//是否是NPC
	public bool IsNPC()
	{
		return mActorType == NetIOLayer.EActorType.NPC;
	}

	//是否是宠物
	public bool IsPet()
	{
		return mActorType == NetIOLayer.EActorType.Pet;
	}

	public bool IsPlayer()
	{
		return (mActorType == NetIOLayer.EActorType.Hero);
	}

	public bool IsRobot()
	{
		return (mActorType == NetIOLayer.EActorType.Robot);
	}

	public bool IsPlayerOrRobot()
	{
		return IsPlayer() || IsRobot();
	}

	/// <summary>
	/// These checks read actorInfo, so they need SetProperty to have run.
	/// </summary>
	public bool IsBoss()
	{
		return actorInfo.IsBoss();
	}

	public bool IsTrap()
	{
		return actorInfo.IsTrap();
	}

	public bool IsTransportDoor()
	{
		return actorInfo.IsTransportDoor();
	}

	// getter
	public int GetCamp()
	{
		return mSelfCamp;
	}

	public string GetUserName()
	{
		return mNickName;
	}

	/// <summary>
	/// Uses float division, so cur 30 and max 120 give 0.25; a maxHP of 0 gives Infinity or NaN
	/// instead of an exception.
	/// </summary>
	public float GetHPPercent()
	{
		return (float)curHP.value / (float)maxHP.value;
	}
	#endregion

	#region Event

	// internal ////////////////////////////////////////////////

	// event
	public void OnNPCActivated()
	{
		mActorOnEvent.OnNPCActivated();
	}

	public void OnNPCDeactivated()
	{
		mActorOnEvent.OnNPCDeActivated();
	}

	public void OnDied()
	{
		mActorOnEvent.OnDied();
	}

	public void OnRelive()
	{
		mActorOnEvent.OnRelive();
	}

	// remove actor from world
	public void OnRemoved()
	{
		mActorOnEvent.OnRemoved();
	}

	/** mouseover ///////////*/
	public void OnMouseOverEnter()
	{
		mActorOnEvent.OnMouseOverEnter();
	}

	public void OnMouseOverLeave()
	{
		mActorOnEvent.OnMouseOverLeave();
	}
	/** mouseover end ////////*/

	/** select ////////////*/
	public void OnSelect()
	{
		mActorOnEvent.OnSelect();
	}

	public void OnDisSelect()
	{
		mActorOnEvent.OnDisSelect();
	}
	/** select end ////////*/

	public void OnSelfUseSkill(SkillRuntimeInfo skillRuntimeInfo)
	{
		mActorOnEvent.OnSelfUseSkill(skillRuntimeInfo);
	}

	/** attack handle ///////////////////////////////////////////// */
	/* applyer: client, server hright away
	 * propagetor: other clients
	 * not-applyer: server
	 */
	public void OnHit(Bullet bullet, Actor attacker, int damage, bool isCritical, bool isMiss, bool isKill,
		Vector3 point)
	{
		mHitted.OnHit(bullet, attacker, damage, isCritical, isMiss, isKill, point);
	}

	// weapon
	public void AddWeapon(string name, int priority)
	{
		nodeWeaponMgr.AddWeapon(name, priority);
	}

	public void RemoveWeapon(string name)
	{
		nodeWeaponMgr.RemoveWeapon(name);
	}

	public void SetWeaponDoubleCenterShooter(bool f)
	{
		nodeWeaponMgr.SetWeaponDoubleCenterShooter(f);
	}

	public void SetWeaponSideShooter(bool f)
	{
		nodeWeaponMgr.SetWeaponSideShooter(f);
	}

	#endregion

	#region Battle
	/** camp（阵营) ********************************************************************/
	//设置敌对阵营
	public void AddEnemyCamps(int camp)
	{
		mNodeBattle.AddEnemyCamps(camp);
	}

	// 小地图显示, 左上角敌方显示
	public bool IsEnemy(Actor other)
	{
		return mNodeBattle.IsEnemy(other);
	}

	public Actor GetAlertTarget()
	{
		return mNodeBattle.GetAlertTarget();
	}

	public void SetAlertTarget(Actor target)
	{
		mNodeBattle.SetAlertTarget(target);
	}

	//目标进入视野
	public bool IsTargetOurRange(Actor target)
	{
		return mNodeBattle.IsTargetOurRange(target);
	}

	/** 自己是否在目标视野范围内（把视野范围放大进行判断)，右上角显示自己） */
	public bool IsTargetInRange(Actor target, float scale)
	{
		return mNodeBattle.IsTargetInRange(target, scale);
	}

	public Actor GetAttackTarget(EActorState state)
	{
		return mNodeBattle.GetAttackTarget(state);
	}
	public void ClearAttackTarget(Actor actor)
	{
		mNodeBattle.ClearAttackTarget(actor);
	}

	public bool IsNeedStop()
	{
		return mNodeBattle.IsNeedStop();
	}


	/** battle related ********************************************************************/
	/** skill -------------------------------------------------------------------------- */
	public void SetCurSkillType(EActorSkill value)
	{
		mNodeBattle.SetCurSkillType(value);
	}

	public bool IsBattleMode()
	{
		return mNodeBattle.IsBattleMode();
	}

	/// <summary>
	/// The one- and two-argument forms fill in Skill0 and Vector3.zero, and then all three forms
	/// reach mNodeBattle.AttackTarget.
	/// </summary>
	public void AttackTarget(Actor target)
	{
		AttackTarget(target, EActorSkill.Skill0); // 默认普通攻击
	}

	public void AttackTarget(Actor target, EActorSkill skill)
	{
		AttackTarget(target, skill, Vector3.zero);
	}

	public void AttackTarget(Actor target, EActorSkill skill, Vector3 targetPos)
	{
		mNodeBattle.AttackTarget(target, skill, targetPos);
	}

	public void SelfUseSkill(EActorSkill index)
	{
		mNodeBattle.SelfUseSkill(index);
	}

	public SkillRuntimeInfo GetSkillRuntimeInfo(EActorState state)
	{
		return mNodeBattle.GetSkillRuntimeInfo(state);
	}

	/** battle  -------------------------------------------------------------------------*/
	//setter & getter
	public bool IsActive()
	{
		return mNodeBattle.IsActive();
	}

	public bool IsAttackable(Actor attacker)
	{
		return mNodeBattle.IsAttackable(attacker);
	}

	public void SetHitSender(int id)
	{
		mNodeBattle.SetHitSender(id);
	}

	public bool IsHitSender()
	{
		return mNodeBattle.IsHitSender();
	}

	/** item -------------------------------------------------------------------------- */
	/* 旧的打击系统使用两段掉落方式，后来每种类型的攻击表现都不一样，需要改为在击中的同时立即掉落
	 * 同时也会立即弹出特效
	 */
	public void DropItems(Actor owner, List<ItemUnit> itemList)
	{
		mNodeBattle.DropItems(owner, itemList);
	}

	public void DropHitEffect(Actor owner, bool around)
	{
		mNodeBattle.DropHitEffect(owner, around);
	}

	public void DropHitEffectList(Actor owner)
	{
		mNodeBattle.DropHitEffectList(owner);
	}

	/** rope */
	public BulletComponentRope GetUsingRope()
	{
		return mNodeBattle.GetUsingRope();
	}

	public void SetUsingRope(BulletComponentRope rope)
	{
		mNodeBattle.SetUsingRope(rope);
	}

	public void SetControlledByRope(BulletComponentRope rope)
	{
		mNodeBattle.SetControlledByRope(rope);
	}

	public bool IsControlledByRope()
	{
		return mNodeBattle.IsControlledByRope();
	}

	#endregion

	#region Transport
	public void SetTransportInterval()
	{
		// The value comes from the world parameter JumpPointTransferInterval.
		ConfigWordParam param = SingletonObject<Config>.Get().world_param.FindParam("JumpPointTransferInterval");
		if (param != null)
		{
			transportInterval.value = param.value.floatValue;
		}
	}

	//////////////////实用方法///////////////////
	//播放特效
	public void PlayDropHitBodyEffect(GameObject prefab, Vector3 pos)
	{
		mNodeBattle.PlayDropHitBodyEffect(prefab, pos);
	}

	// 传送 //ActorTransportDoorTrigger(触发器)
	public async void SetTransportDoorTrigger()
	{
		// Loads a trigger only when none is held and the actor is a transport door. The field is
		// assigned only after the await finishes.
		if (transportDoorTrigger == null)
		{
			if (IsTransportDoor())
			{
				transportDoorTrigger = await ResLoader.LoadFromAllAsync<ActorTransportDoorTrigger>("Prefabs",
					"ActorTransportDoorTrigger", ResLoader.DefaultSlot());

				// Init runs only when the load returned an object; a failed load leaves the field
				// null.
				if (transportDoorTrigger != null)
				{
					transportDoorTrigger.Init(this);
				}
			}
		}
	}

	// NPC传送触发器
	public async void SetNPCTrigger()
	{
		if (npcTrigger == null)
		{
			// Needs npcConfigAttr from SetNetData and a self-controlled NPC config; otherwise no
			// trigger is loaded.
			if (npcConfigAttr != null && npcConfigAttr.IsSelfControlled())
			{
				//加载
				npcTrigger = await ResLoader.LoadFromAllAsync<SceneTriggerNPC>("Prefabs", "NPCTrigger",
					ResLoader.DefaultSlot());

				//设置属性
				if (npcTrigger != null)
				{
					npcTrigger.SetProperty(this);
				}
			}
		}
	}

	/** 销毁渲染层的物体 */
	public void DestroyTransportDoorTrigger()
	{
		if (transportDoorTrigger != null)
		{
			ResLoader.DestroyObject(transportDoorTrigger.gameObject);
			// Setting the field to null lets SetTransportDoorTrigger load a new trigger later.
			transportDoorTrigger = null;
		}
	}

	// internal
	public void DestroyNPCTrigger()
	{
		if (npcTrigger != null)
		{
			ResLoader.DestroyObject(npcTrigger.gameObject);
			npcTrigger = null;
		}
	}

	#endregion

	#region UI
	/// <summary>
	/// All four conditions must hold. For example, activated 1, CD 0 and 2 uses left give true,
	/// while a CD of 0.5 or 0 uses left give false.
	/// </summary>
	public bool IsInteractable()
	{
		return (npcConfigAttr != null && isActivated.value == 1 && interactiveCDSeconds.value <= 0 && interactiveLeftCount.value > 0);
	}

	public void OnInOnInteractStateChanged()
	{
		// Actors without an NPC config ignore interaction changes.
		if (npcConfigAttr == null)
		{
			return;
		}

		// An event is raised on every change, even when the interactable result is the same as
		// before.
		if (IsInteractable())
		{
			OnNPCActivated();
		}
		else
		{
			OnNPCDeactivated();
		}
	}

	/// <summary>
	/// These adapters only match the callback signatures; they ignore the previous and current
	/// values.
	/// </summary>
	public void OnInteractStateChangedFloat(float prev, float cur)
	{
		OnInOnInteractStateChanged();
	}

	public void OnInteractStateChangedInt(int prev, int cur)
	{
		OnInOnInteractStateChanged();
	}

	/// <summary>
	/// npcStateValue also triggers a re-check, even though IsInteractable does not read it.
	/// </summary>
	public void AddAllInteractStateCB()
	{
		interactiveCDSeconds.AddCB(OnInteractStateChangedFloat);
		interactiveLeftCount.AddCB(OnInteractStateChangedInt);
		isActivated.AddCB(OnInteractStateChangedInt);
		npcStateValue.AddCB(OnInteractStateChangedInt);
	}

	/// <summary>
	/// Removal passes the same method groups that were added; C# delegates built from the same
	/// instance method compare equal.
	/// </summary>
	public void RemoveAllInteractStateCB()
	{
		interactiveCDSeconds.RemoveCB(OnInteractStateChangedFloat);
		interactiveLeftCount.RemoveCB(OnInteractStateChangedInt);
		isActivated.RemoveCB(OnInteractStateChangedInt);
		npcStateValue.RemoveCB(OnInteractStateChangedInt);
	}
	#endregion

	#region MoveController
	// NPC移动路径配置
	public void AddMoveController()
	{
		// At most one move controller component is added.
		if (mMoveController == null)
		{                                 //  移动控制器
			mMoveController = gameObject.AddComponent<ActorNodeMoveController>();
		}
	}

	// NPC移动路径配置
	public void RemoveMoveController()
	{
		if (mMoveController != null)
		{
			Destroy(mMoveController);
			// Setting the field to null makes HaveMoveController return false and lets
			// AddMoveController add a new component.
			mMoveController = null;
		}
	}

	public bool HaveMoveController()
	{
		return mMoveController != null;
	}

	public void StopMoveController()
	{
		// Motion is always stopped, even when there is no move controller.
		motion.StopMove();

		if (mMoveController != null)
		{
			mMoveController.Stop();
		}
	}
	#endregion

	#region 放怪
	// 召唤 & 召唤怪物
	public void CallActor(int skinID, Transform slot)
	{
		// The release component is added on the first call and reused after that.
		if (mActorNodeReleaseMonster == null)
		{
			mActorNodeReleaseMonster = gameObject.AddComponent<ActorNodeReleaseMonster>();
		}

		mActorNodeReleaseMonster.CallActor(skinID, slot);
	}
	#endregion

	#region Editor
	void OnDrawGizmos()
	{
		// Draws the server-position debug cube only in the editor, and only when
		// Constant.showServerPos is set.
		if (Application.isEditor)
		{
			if (Constant.showServerPos)
			{
				Gizmos.DrawCube(debugServerPos, Vector3.one);
			}
		}
	}
	#endregion
	public void SetRandGroup(int groupIndex, int index)
	{
		// Replaces the whole randGroup object: subGroup comes from the config rand_sequence for
		// groupIndex, and curIndex starts at index.
		randGroup = new ActorRandGroup();
		randGroup.subGroup = SingletonObject<Config>.Get().rand_sequence.GetGroup(groupIndex);
		randGroup.curIndex = index;
	}
	#region 移动与技能命令
	/// <summary>
	/// Only queues the command; it runs on a later FixedUpdate through the command manager.
	/// </summary>
	public void PushMoveCmd(Vector3 targetPos, float duration)
	{
		mNodeCmdMgr.PushMoveCmd(targetPos, duration);
	}


	public void PushSkillCmd(Vector3 curPos, EActorSkill skillType, Actor targetActor, Vector3 targetPos)
	{
		mNodeCmdMgr.PushSkillCmd(curPos, skillType, targetActor, targetPos);
	}
	#endregion


	#region 可见性
	/// <summary>
	/// All visibility queries and updates are delegated to the visibility helper.
	/// </summary>
	public bool IsActorInVisibilityList(Actor other)
	{
		return mNodeVisibility.IsActorInVisibilityList(other);
	}

	public bool GetActorVisibilityState(Actor other)
	{
		return mNodeVisibility.GetActorVisibilityState(other);
	}

	public void SetActorVisibilityState(Actor other, bool s)
	{
		mNodeVisibility.SetActorVisibilityState(other, s);
	}

	public void UpdateVisibility()
	{
		mNodeVisibility.UpdateVisibility();
	}
	#endregion
}
