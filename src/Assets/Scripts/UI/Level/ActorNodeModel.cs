/*
 * Central model node of an actor. It owns the animator binding, attachment slots, model events,
 * drop settings and the navigation obstacle. Awake finds the bound collider, world slots and
 * obstacle. CreateActor builds the Actor object that points back to this model. OnEnable binds the
 * animator and its state behaviours to that actor. Each LateUpdate writes AnimatorParams values
 * from the actor's motion into the Animator.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorNodeModel : ActorSubNode
{
	public Color ghostEffectColor = Color.white;

	public bool rotateToTarget = true;
	public bool useSkillRotate = true;

	[HideInInspector]
	public AnimatorParams animatorParams = new AnimatorParams();
	[HideInInspector]
	public List<WorldSlot> worldSlots = new List<WorldSlot>();


	public bool  outline = true;
	public AnimatorOverrideController controller;
	public Transform slotBody;
	public Transform slotHandRight;
	public Transform slotHandLeft;
	public Transform slotFootLeft;
	public Transform slotFootRight;
	public Transform slotName;
	public Transform slotWeapon;
	public GameObject footprintL;
	public GameObject footprintR;
	public AudioClip  dieClip;
	public GameObject dieEffect;
	public Animation  dieAnimation;
	public bool       dieCloseShadow;
	public float      rotateSpeed;
	public Camera     appearCamera;
	public bool       isFlying;

	/// <summary>
	/// Filled by BindAnimator and scanned by both TriggerEvent overloads.
	/// </summary>
	ModelEvent[]    mEvents;
	[HideInInspector]
	public ActorNodeHitFunc	hitFunc;
	[HideInInspector]
	public ActorNodeNPCStateEffects	npcStateEffects;
	[HideInInspector]
	public ActorNodeItemDropFunc dropFunc;
	[HideInInspector]
	public BoxCollider actorBound;
	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public AnimatorState curState;


	private UnityEngine.AI.NavMeshObstacle mObstacle;


	void Awake()                                    //初始化
	{
		actorBound = GetComponentInChildren<BoxCollider>();
		if (actorBound != null)
		{
			// The added ActorNodeBound moves the collider onto the ActorBound layer when it
			// starts.
			actorBound.gameObject.AddComponent<ActorNodeBound>();
		}
		worldSlots = new List<WorldSlot>(GetComponentsInChildren<WorldSlot>());
		mObstacle = GetComponent<UnityEngine.AI.NavMeshObstacle>();
	}


	/// <summary>
	/// The new Actor lives on a separate object named after this model. npcStateEffects and
	/// dropFunc are cached before SetProperty runs; hitFunc is cached after it.
	/// </summary>
	public Actor CreateActor(ConfigActor actorInfo, bool isActorDisplay)
	{
		GameObject go = new GameObject(name);
		go.layer = LayerMask.NameToLayer("Actor");
		npcStateEffects = GetComponent<ActorNodeNPCStateEffects>();
		dropFunc = GetComponent<ActorNodeItemDropFunc>();
		Actor a = go.AddComponent<Actor>();
		a.SetProperty(this, actorInfo, isActorDisplay);
		hitFunc = GetComponent<ActorNodeHitFunc>();
		return a;
	}


	/// <summary>
	/// Does nothing until an actor exists, so an OnEnable before CreateActor binds nothing. If no
	/// Animator is found in children, one is added to this object.
	/// </summary>
	public void BindAnimator()
	{
		if (actor == null)
		{
			return;
		}

		animator = GetComponentInChildren<Animator>();
		if (animator == null)
		{
			animator = gameObject.AddComponent<Animator>();
		}


		if (controller != null)                              //把动作控制器加充到animator
		{
			animator.runtimeAnimatorController = controller;
		}
		// Animation events fire on the Animator's object, so the receiver must sit there to
		// forward them to TriggerEvent.
		if (animator.gameObject.GetComponent<ActorNodeEventReceiver>() == null)
		{
			animator.gameObject.AddComponent<ActorNodeEventReceiver>();
		}

		mEvents = gameObject.GetComponentsInChildren<ModelEvent>(); // include child,child

		ModelEventTimeLine[] events = gameObject.GetComponentsInChildren<ModelEventTimeLine>();

		foreach (AnimatorBase sb in animator.GetBehaviours<AnimatorBase>())
		{
			sb.actor = actor;                               //把animators和actor都关联到一起
			AnimatorState state = sb as AnimatorState;
			if (state != null)
			{
				state.RegisterTimeLine(events);
			}
		}

		SetAnimatorSkillSpeed0(actor.actorInfo.GetSkillSpeed0());
	}


	void OnEnable()
	{
		BindAnimator();
	}


	public void TriggerEvent(string name)
	{
		// Named events are ignored while layer 0 is blending between states.
		if (animator.IsInTransition(0))
		{
			return;
		}

		for (int i=0; i<mEvents.Length; ++i)
		{
			ModelEvent m = mEvents[i];
			// Only events without a timeline, whose object name matches, fire here. Timeline
			// events are driven through the animator states instead.
			if (!m.HaveTimeLine() && m.name == name)
			{
				m.OnTrigger(EActorState.Null);
			}
		}
	}


	/// <summary>
	/// Fires every model event registered for the given state, regardless of name or timeline.
	/// </summary>
	public void TriggerEvent(EActorState state)
	{

		for (int i=0; i<mEvents.Length; ++i)
		{
			ModelEvent m = mEvents[i];
			if (m.HaveState(state))
			{
				m.OnTrigger(state);
			}
		}

    }


	public Transform GetSlot(EActorSlot slot)
	{
		if (slot == EActorSlot.Body)
		{
			return slotBody;
		}
		if (slot == EActorSlot.HandLeft)
		{
			return slotHandLeft;
		}
		if (slot == EActorSlot.HandRight)
		{
			return slotHandRight;
		}
		if (slot == EActorSlot.FootLeft)
		{
			return slotFootLeft;
		}
		if (slot == EActorSlot.FootRight)
		{
			return slotFootRight;
		}
		if (slot == EActorSlot.Name)
		{
			return slotName;
		}
		if (slot == EActorSlot.Weapon)
		{
			return slotWeapon;
		}
		// Enum values not listed above fall back to the model root. A listed slot whose field is
		// unset returns null.
		return this.transform;
	}


	/// <summary>
	/// "HandLeft" parses to the enum and maps to slotHandLeft. Numeric strings also parse as enum
	/// values. Any other name is looked up by name under this transform.
	/// </summary>
	public Transform GetSlot(string name)
	{
		EActorSlot slot = EActorSlot.Body;
		if (System.Enum.TryParse(name, out slot))
		{
			return GetSlot(slot);
		}
		return transform.FindObjectByName(name);
	}

	#region Animator Params
	void LateUpdate()
	{
		if (animator != null)
		{
			// Values pushed here are read before SetAnimatorRun and SetAnimatorBattleMode run
			// below, so those changes reach the Animator on the next frame.
			animatorParams.Update();
			animator.SetFloat("IdleRun",    animatorParams.idleRun.GetValue());
			if (actor.IsPlayerOrRobot())
			{
				animator.SetFloat("IdleIndex",  animatorParams.idleIndex.GetValue());
				animator.SetFloat("BattleMode", animatorParams.battleMode.GetValue());                
			}
            if(actor.motion!=null)
            {
                // RunSpeed uses the tuned runSpeed only while the motion is running, and 1
                // otherwise.
                animator.SetFloat("RunSpeed",  actor.motion.IsRunning() ? animatorParams.runSpeed : 1);
				animator.SetBool("IsRunning", actor.nodeModel.IsRunning());
			}
            
		}
		if (actor != null && actor.motion != null)
		{
			// Running counts only while more than 0.2 units remain, so the run state ends just
			// before the destination.
			SetAnimatorRun(actor.motion.IsRunning() && actor.motion.GetRemainingDistance() > 0.2f);
			if (actor.IsPlayerOrRobot())
			{
				SetAnimatorBattleMode(actor.IsBattleMode());
			}
		}
	}


	void SetAnimatorRun(bool f)
	{
		if (animator != null && animator.isActiveAndEnabled)
		{
			animatorParams.idleRun.SetValue(f ? 1 : 0);
		}
	}


	public void SetAnimatorIdleIndex(int i)
	{
		if (animator != null && animator.isActiveAndEnabled)
		{
			animatorParams.idleIndex.SetValue(i);
		}
	}


	void SetAnimatorBattleMode(bool f)
	{
		if (animator != null && animator.isActiveAndEnabled)
		{
			animatorParams.battleMode.SetValue(f ? 1 : 0);
		}
	}

    /// <summary>
    /// idleRun is set to 0 or 1, so 0.5 is the dividing value.
    /// </summary>
    public  bool IsRunning()
    {
       return animatorParams.idleRun.GetValue()>0.5f;
	}

    public void SetAnimatorHurt(bool f)
	{
		if (animator != null)
		{
			animator.SetBool("Hurt", f);
		}
	}


	/// <summary>
	/// When set true, it also cross-fades straight into Death over 0.2 seconds.
	/// </summary>
	public void SetAnimatorDeath(bool f)
	{
		if (animator != null)
		{
			animator.SetBool("Death", f);
			if (f)
			{
				animator.CrossFade("Death", 0.2f);
			}
		}
	}


	public void SetAnimatorSkillSpeed0(float f)
	{
		if (animator != null)
		{
			animator.SetFloat("SkillSpeed0", f);
		}
	}


	public void SetAnimatorFinalShow()
	{
		if (animator != null)
		{
			animator.CrossFade("FinalShow", 0.2f);
		}
	}

	#endregion Animator Params

	#region Render

	/// <summary>
	/// Bakes the current skinned pose of the first SkinnedMeshRenderer into a new mesh. It then
	/// loads a BakedMesh object asynchronously, which shows that mesh at worldPos with duration t
	/// and ghostEffectColor.
	/// </summary>
	public void CloneCurFrame(Vector3 worldPos, float t)
	{
		SkinnedMeshRenderer smr = GetComponentInChildren<SkinnedMeshRenderer>(); 
		if (smr != null)
		{
			Mesh mesh = new Mesh();
			smr.BakeMesh(mesh);
			ResLoader.LoadFromAllAsync<SceneBakedMesh>("Prefabs", "BakedMesh", (bakedObj) => 
			{
				bakedObj.SetProperty(mesh, t, this.ghostEffectColor);
				bakedObj.transform.position = worldPos;
				bakedObj.transform.rotation = smr.gameObject.transform.rotation;
			});
		}
	}

	/// <summary>
	/// Moves every child renderer's object to the layer, not the model root itself.
	/// </summary>
	public void SetLayer(string layer)
	{
		Renderer[] rr = GetComponentsInChildren<Renderer>();
		if (rr != null)
		{
			foreach (Renderer r in rr)
			{
				r.gameObject.layer = LayerMask.NameToLayer(layer);
			}
		}
	}

	#endregion Render


	/// <summary>
	/// Any current state other than Death, or no state at all, may be interrupted.
	/// </summary>
	public bool IsInterruptable()
	{
		return (curState == null || (curState.state != EActorState.Death));
	}

	public void SetDropEffects()
	{
		if (dropFunc)
			dropFunc.SetDropEffects();
	}

	/// <summary>
	/// dropFunc is cached in CreateActor; before that, and without the component, these getters use
	/// their defaults.
	/// </summary>
	public float GetDropDelay()
	{
		if (dropFunc)
			return dropFunc.dropDelay;
		
		return 0;
	}

	/// <summary>
	/// A manual setting on the drop component overrides the actor's boss status.
	/// </summary>
	public bool GetIsBossDrop()
	{
		if (dropFunc && dropFunc.ManualSetBossDrop)
			return dropFunc.useBossDrop;
			
		return actor.IsBoss ();
	}

	/// <summary>
	/// Without a manual range: 2 for a normal drop and 4 for a boss drop.
	/// </summary>
	public float GetDropRange() 
	{
		if (dropFunc && dropFunc.ManualSetDropRange)
			return dropFunc.dropRange;

		if(!GetIsBossDrop())
			return 2f;

		return 4f;
	}

	/// <summary>
	/// Without a manual value: 0 for a normal drop and 1 for a boss drop.
	/// </summary>
	public int GetDropDuplicate() 
	{
		if (dropFunc && dropFunc.ManualSetDropDuplicate)
			return dropFunc.dropDuplicate;

		if(!GetIsBossDrop())
			return 0;
			
		return 1;
	}

	/// <summary>
	/// The obstacle and the NPC state effects are switched together; either may be absent.
	/// </summary>
	public void SetObstacleEnabled(bool f)
	{
		if (mObstacle != null)
		{
			mObstacle.enabled = f;
		}

		if(npcStateEffects!=null)
		{
			npcStateEffects.SetNPCEffectActive (f);
		}
	}


	public bool IsObstacleEnabled()
	{
		return (mObstacle != null && mObstacle.enabled);
	}

	/// <summary>
	/// 激活世界点位
	/// </summary>
	public void SetWorldSlots(Vector3 actorBornPos)
	{
		// Each slot collected in Awake receives the actor's birth position.
		foreach(WorldSlot worldSlot in worldSlots)
		{
            worldSlot.SetWorldSlot(actorBornPos);
		}
	}

	public void OpenInterrupt()
	{
		// Only skill states can be opened for interruption; other states are left alone.
		AnimatorStateSkill stateSkill = curState as AnimatorStateSkill;
        if(stateSkill != null)
		{
			stateSkill.OpenInterrupt ();
		}
	}
}
