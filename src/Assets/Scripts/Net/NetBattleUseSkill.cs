/*
 * Syncs skill use between this client and the server. Visibility reports, monster summons and the
 * skill begin, end and hit requests go out, and the matching broadcasts are applied to actors
 * looked up in ActorMgr. Outgoing positions go through Util.LocalToNet and incoming ones through
 * Util.NetToLocal. A skill-begin broadcast is replayed only for actors other than the local
 * player, and only while Constant.isMonsterAttack is set. Every handler returns false on each
 * path.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

using NetIOLayer;
using Google.Protobuf;

public class NetBattleUseSkill
{
    // 请求同步目标可见性
    public static void SendCF_PVP_ReportVisibilityActor_Msg(int selfID, int targetID, bool f)
    {
        CF_PVP_ReportVisibilityActor_Msg msg = new CF_PVP_ReportVisibilityActor_Msg();
        msg.data.self_actor_id = selfID;
        msg.data.target_actor_id = targetID;
        // The flag goes on the wire as 1 for visible and 0 for hidden.
        msg.data.visibility = f ? 1 : 0;
        Net.Get().Send(msg);
    }

    // 召唤魔物
    public static void SendCF_PVP_SummonMonster_Cmd(int actorId, List<PVPSummonMonsterUnit> units)
    {
        CF_PVP_SummonMonster_Cmd msg = new CF_PVP_SummonMonster_Cmd();
        // The caller's list is assigned to the message as it is.
        msg.data.data_array = units;
        msg.data.actor_id = actorId;
        Net.Get().Send(msg);
    }

    // 请求开始应用技能
    public static void SendCF_PVP_SyncSkillBegin_Cmd(int attackerID,
        Vector3 attackerPos, EActorSkill skillIndex, int targetID, Vector3 targetPos)
    {
        CF_PVP_SyncSkillBegin_Cmd msg = new CF_PVP_SyncSkillBegin_Cmd();
        msg.data.attacker_actor_id = attackerID;
        msg.data.attacker_src_position = Util.LocalToNet(attackerPos);
        // The target position is sent as attacker_dst_position. Only one target id is added, so
        // the list holds a single entry.
        msg.data.attacker_dst_position = Util.LocalToNet(targetPos);
        msg.data.skill_index = (int)skillIndex;
        msg.data.target_actor_list.Add(targetID);
        Net.Get().Send(msg);
    }

    // 请求结束应用技能
    public static void SendCF_PVP_SyncSkillEnd_Cmd(int globalID, EActorSkill skillIndex)
    {
        CF_PVP_SyncSkillEnd_Cmd msg = new CF_PVP_SyncSkillEnd_Cmd();
        msg.data.actor_id = globalID;
        msg.data.skill_index = (int)skillIndex;
        Net.Get().Send(msg);
    }

    // 请求击中目标
    public static void SendCF_PVP_SyncSkillHitTarget_Cmd(int attackerID, EActorSkill skillIndex,
        int targetID, int randIndex, int targetIndex)
    {
        CF_PVP_SyncSkillHitTarget_Cmd msg = new CF_PVP_SyncSkillHitTarget_Cmd();
        msg.data.attacker_actor_id = attackerID;
        msg.data.skill_index = (int)skillIndex;
        msg.data.target_actor_id = targetID;
        msg.data.rand_index = randIndex;
        // The targetIndex parameter is written to hurt_index.
        msg.data.hurt_index = targetIndex;
        Net.Get().Send(msg);
    }

    // 通知开始应用技能
    public static bool OnFC_PVP_SyncSkillBegin_Msg(FC_PVP_SyncSkillBegin_Msg msg)
    {
        // The int index is cast back to EActorSkill with no range check.
        EActorSkill skillType = (EActorSkill)msg.data.skill_index;

        Actor targetActor = null;
        // Only the first target is used; an empty list leaves the target null, and the skill is
        // still pushed.
        if (msg.data.target_actor_list.Count > 0)
            targetActor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.target_actor_list[0]);

        Actor attacker = SingletonObject<ActorMgr>.Get().FindActor(msg.data.attacker_actor_id);
        // The local player's own skills are not replayed from the broadcast; only other actors'
        // skills are.
        if (null != attacker && !attacker.isSelf)
        {
            if(!Constant.isMonsterAttack)
            {
                // When isMonsterAttack is off, no hit sender or skill command is set for remote
                // attackers.
                return false;
            }

            // The hit sender is set before the skill command is queued.
            attacker.SetHitSender(msg.data.hit_sender);
            attacker.PushSkillCmd(
                Util.NetToLocal(msg.data.attacker_src_position),
                skillType,
                targetActor,
                Util.NetToLocal(msg.data.attacker_dst_position));
        }

        return false;
    }
    
    // 通知结束应用技能
    public static bool OnFC_PVP_SyncSkillEnd_Msg(FC_PVP_SyncSkillEnd_Msg msg)
    {
        Actor attacker = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
        if (null != attacker)
        {
            // Clearing to Null ends the current skill for any actor found, including the local
            // player.
            attacker.SetCurSkillType(EActorSkill.Null);
        }

        return false;
    }

    // 服务器通知客户端增加技能或者重置CD
    public static bool OnFC_PVP_ClearSkillCD_Msg(FC_PVP_ClearSkillCD_Msg msg)
    {
        // Only the local player's cooldowns are reset. The skill bar window, if open, is reset
        // with the same data.
        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
        if (null != actor)
        {
            actor.ResetSkillCD(msg.data);
        
            UIBattleSkillBarWindow win = SingletonObject<UI>.Get().FindWindow<UIBattleSkillBarWindow>();
            if (win != null)
                win.ResetCD(msg.data);
        }

        return false;
    }

    // 怪物羽毛技能受击退
    public static bool OnFC_PVP_BeakBack_Msg(FC_PVP_BeakBack_Msg msg)
    {
        Actor targetActor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.target_actor_id);
        if (null != targetActor)
        {
            // The destination comes from the server and is converted to local coordinates before
            // the hitback starts.
            targetActor.motion.MotionHitback(0.1f, Util.NetToLocal(msg.data.dst_position));
        }

        return false;
    }

    // 怪物头上技能-钩子拉近目标
    public static bool OnFC_PVP_PullClose_Msg(FC_PVP_PullClose_Msg msg)
    {
        Actor attacker = SingletonObject<ActorMgr>.Get().FindActor(msg.data.attacker_actor_id);
        Actor target = SingletonObject<ActorMgr>.Get().FindActor(msg.data.target_actor_id);
        if (null != attacker && null != target)
        {
            // The rope is retargeted only when the attacker has a rope in use; otherwise the
            // message has no effect.
            BulletComponentRope rope = attacker.GetUsingRope();
            if (null != rope)
            {
                rope.SetTarget(target);
            }
        }

        return false;
    }
}
