/*
 * Root selector of an actor's behaviour tree. Settings toggles set the active flags of the
 * keep-distance, shun and use-skill nodes, Start hands the owning actor to every node below, and
 * turning auto-fight on resets cooldowns. Each Update, with auto-fight off only the default enemy
 * selection runs; with it on, the whole tree runs when nothing disables it and the actor is idle
 * or in Skill0, not moving and not frozen, and otherwise only the auto enemy selection runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BTRoot : BTNodeContainerSelect
{
    public BTNode nodeTraceFirst;
    public BTNode nodeKeepDistance;
    public BTNode nodeShun;
    public BTNode nodeUseSkill;
    public BTNode nodeAutoSelectEnemy;
    public BTNode nodeDefaultSelectEnemy;

    /// <summary>
    /// Any object in this set suspends tree evaluation; the tree runs only while the set is empty.
    /// </summary>
    public HashSet<UnityEngine.Object> disableObjects = new HashSet<UnityEngine.Object>();

    private BTNode[] mNodes;

    protected override void Awake()
    {
        base.Awake();
        
        // Callbacks are registered only when a DataCenter instance exists, and OnDestroy removes
        // them under the same check.
        if (SingletonObject<DataCenter>.Get() != null)
        {
            SingletonObject<DataCenterSetting>.Get().traceOrKeepDistance.AddCB(OnTraceOrKeepDistanceChanged);
            SingletonObject<DataCenterSetting>.Get().fightOrShun.AddCB(OnFightOrShun);
            SingletonObject<DataCenterSetting>.Get().skillAutoOrManual.AddCB(OnSkillAutoOrManual);
        }
    }
    
    private void OnDestroy()
    {
        if (SingletonObject<DataCenter>.Get() != null)
        {
            SingletonObject<DataCenterSetting>.Get().traceOrKeepDistance.RemoveCB(OnTraceOrKeepDistanceChanged);
            SingletonObject<DataCenterSetting>.Get().fightOrShun.RemoveCB(OnFightOrShun);
            SingletonObject<DataCenterSetting>.Get().skillAutoOrManual.RemoveCB(OnSkillAutoOrManual);
        }
    }

    private void OnTraceOrKeepDistanceChanged(bool prev, bool cur)
    {
        // A true value turns the keep-distance node off, false turns it on.
        nodeKeepDistance.isActive = !cur;
    }

    private void OnFightOrShun(bool prev, bool cur)
    {
        nodeShun.isActive = !cur;
    }
    
    private void OnSkillAutoOrManual(bool prev, bool cur)
    {
        nodeUseSkill.isActive = cur;
    }

    void Start()
    {
        var actor = GetComponentInParent<Actor>();

        // The true argument includes inactive objects, so nodes under deactivated containers also
        // get the actor; the root's own component is included.
        mNodes = GetComponentsInChildren<BTNode>(true);
        foreach (var node in mNodes)
        {
            node.actor = actor;
        }

        // Registered in Start and removed in OnDisable.
        SingletonObject<DataCenterBattle>.Get().autoFight.AddCB(OnAutoFightChanged);
    }

    void OnDisable()
    {
        if(SingletonObject<DataCenterBattle>.Get() != null)
        {
            SingletonObject<DataCenterBattle>.Get().autoFight.RemoveCB(OnAutoFightChanged);
        }
    }

    private void OnAutoFightChanged(bool prev, bool cur)
    {
        if (cur)
        {
            ResetCD();
        }
    }

    protected override void Update()
    {
        if (!SingletonObject<DataCenterBattle>.Get().autoFight.value)
        {
            nodeDefaultSelectEnemy.Do();
        }
        else
        {
            if (SingletonObject<DataCenterBattle>.Get().autoFight.value && disableObjects.Count == 0 &&
                actor.nodeModel.curState != null)
            {
                if (actor.nodeModel.curState.state == EActorState.Idle ||
                    actor.nodeModel.curState.state == EActorState.Skill0)
                {
                    if (!actor.motion.IsMotionRunning() && !actor.property.freeze)
                    {
                        Do();
                        // Returning here skips the auto enemy selection on frames where the tree
                        // ran.
                        return;
                    }
                }
            }

            if (nodeAutoSelectEnemy != null)
            {
                nodeAutoSelectEnemy.Do();
            }
        }
    }

    /// <summary>
    /// Left empty so the root's own game object is never deactivated through CloseNode.
    /// </summary>
    public override void CloseNode()
    {
    }
}
