/*
 * Debug panel for driving a test actor. On show it adds one item for each monster config entry.
 * Its buttons make the DebugActor's actor cast skills at the local player, die, be recreated or
 * wander, or make the local player attack, stop, die or revive.
 */
using UnityEngine;

public class UIDebugControlWindow : UIWindow
{
    public UITableSlot tableSlot;

    protected override void OnShowFinished()
    {
        base.OnShowFinished();

        SingletonObject<Config>.Get().monster_stats.Foreach((ConfigActor info) =>
        {
            var item = tableSlot.LoadPrefab<UIDebugControlActorItem>();
            if (item != null)
            {
                item.SetProperty(info);
            }
        });

    }

    /// <summary>
    /// Read on every access rather than cached, so a recreated debug actor is picked up at once.
    /// </summary>
    private Actor actor
    {
        get
        {
            var debugActor = SingletonObject<DebugActor>.Get();
            return debugActor.actor;
        }
    }

    /// <summary>
    /// Skill0 and Skill1 pass the player's position as the target point; Skill2 to Skill6 use the
    /// overload without one.
    /// </summary>
    public void OnSkill0()
    {
        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        this.actor.AttackTarget(selfActor, EActorSkill.Skill0, selfActor.GetPos());
    }

    public void OnSkill1()
    {
        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        this.actor.AttackTarget(selfActor, EActorSkill.Skill1, selfActor.GetPos());
    }

    public void OnSkill2()
    {
        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        this.actor.AttackTarget(selfActor, EActorSkill.Skill2);
    }

    public void OnSkill3()
    {
        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        this.actor.AttackTarget(selfActor, EActorSkill.Skill3);
    }

	public void OnSkill4()
	{
		var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
		this.actor.AttackTarget(selfActor, EActorSkill.Skill4);
	}

	public void OnSkill5()
	{
		var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
		this.actor.AttackTarget(selfActor, EActorSkill.Skill5);
	}

	public void OnSkill6()
	{
		var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
		this.actor.AttackTarget(selfActor, EActorSkill.Skill6);
	}

	public void OnDied()
    {
        this.actor.OnDied();
    }

    /// <summary>
    /// Removes the current debug actor before DebugActor creates a new one, so the old actor is
    /// gone first.
    /// </summary>
    public void OnCreate()
    {
        var actorMgr = SingletonObject<ActorMgr>.Get();
        actorMgr.RemoveActorImmediate(actor);

        var debugActor = SingletonObject<DebugActor>.Get();
        debugActor.CreateDebugActor();
    }

    /// <summary>
    /// Adds the random-move component at most once; OnStopRandMove destroys it.
    /// </summary>
    public void OnRandMove()
    {
        if (actor.GetComponent<ActorNodeMoveAround>() == null)
        {
            actor.gameObject.AddComponent<ActorNodeMoveAround>();
        }
    }

    public void OnStopRandMove()
    {
        var nodeMoveAround = actor.gameObject.GetComponent<ActorNodeMoveAround>();
        if (nodeMoveAround != null)
        {
            GameObject.Destroy(nodeMoveAround);
        }
    }

    /// <summary>
    /// Selects the debug actor and then orders the local player to attack it; OnSelfStopAttack
    /// clears the selection and the current skill.
    /// </summary>
    public void OnSelfStartAttack()
    {
        var selfSelectionMgr = SingletonObject<ActorSelectionMgr>.Get();
        selfSelectionMgr.SetSelectecActor(this.actor);

        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        selfActor.AttackTarget(this.actor);
    }

    public void OnSelfStopAttack()
    {
        var selfSelectionMgr = SingletonObject<ActorSelectionMgr>.Get();
        selfSelectionMgr.SetSelectecActor(null);

        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        selfActor.SetCurSkillType(EActorSkill.Null);
    }

    public void OnSelfDied()
    {
        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        selfActor.OnDied();
    }

    public void OnSelfRelive()
    {
        var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        selfActor.OnRelive();
    }
}
