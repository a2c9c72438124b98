/*
 * Creates or replaces a battle actor from a server actor-data notice. A monster notice is first
 * matched to a stats entry. If that entry has a birth effect, the notice is handed to a
 * MonsterLoader once the effect loads; otherwise it goes straight to the shared creation routine,
 * as does every non-monster notice. Creation awaits, so sWaitingMonsterCreateList keeps the latest
 * notice for each actor id while an actor is being built, and the finished actor is set up from
 * that latest notice. Destroy notices remove actors by id.
 */
using System.Collections.Generic;
using NetIOLayer;
using UnityEngine;

public class NetBattleActor
{
    /// <summary>
    /// Keyed by actor id. An entry lives from the start of a creation until after its awaits, where
    /// it is read back and removed; a notice that arrives in between only replaces the entry.
    /// </summary>
    public static Dictionary<int, NetIOLayer.FC_PVP_NoticeActorData_Msg> sWaitingMonsterCreateList = new Dictionary<int, NetIOLayer.FC_PVP_NoticeActorData_Msg>();

    public static bool OnFC_PVP_NoticeActorData_Msg(NetIOLayer.FC_PVP_NoticeActorData_Msg msg)
    {
        if (msg.data.actor_type == NetIOLayer.EActorType.Monster)
        {
            // The stats id is the skin id divided by 1000 with integer division, so skin 12034
            // looks up entry 12. If no entry is found, the monster notice ends here and no actor
            // is created.
            ConfigActor configActor = SingletonObject<Config>.Get().monster_stats.Find(msg.data.skin_id / 1000);
            if (configActor != null)
            {
                if (configActor.birthEffect.Length > 0)
                {
                    // The notice and config go to the loaded MonsterLoader's SetProperty; this
                    // method does not create the actor itself on this path.
                    ResLoader.LoadFromAllAsync("EffectPublic", configActor.birthEffect, (MonsterLoader monsterLoader) =>
                    {
                        monsterLoader.SetProperty(msg, configActor);
                    });
                }
                else
                {
                    NetBattleActor._OnFC_PVP_NoticeActorData_Msg(msg);
                }
            }
        }
        else
        {
            NetBattleActor._OnFC_PVP_NoticeActorData_Msg(msg);
        }
        return true;
    }

    /// <summary>
    /// Declared async void, so callers cannot await it. The message handler returns before the
    /// actor exists, and a failure during creation is not reported back to it.
    /// </summary>
    public static async void _OnFC_PVP_NoticeActorData_Msg(NetIOLayer.FC_PVP_NoticeActorData_Msg msg)
    {
        // A creation for this id is already awaiting, so only the stored notice is replaced; the
        // running creation reads it later.
        if (NetBattleActor.sWaitingMonsterCreateList.ContainsKey(msg.data.actor_id))
        {
            NetBattleActor.sWaitingMonsterCreateList[msg.data.actor_id] = msg;
        }
        else
        {
            NetBattleActor.sWaitingMonsterCreateList[msg.data.actor_id] = msg;
            bool isRelive = false;
            Actor actorNeedReplaced = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
            if (actorNeedReplaced != null)
            {
                // A dead local player is revived in place and keeps its object. Any other existing
                // actor with this id, including a living local player, is removed at once before
                // the new one is created.
                if (actorNeedReplaced.isSelf && actorNeedReplaced.isDied)
                {
                    isRelive = true;
                    actorNeedReplaced.OnRelive();
                    actorNeedReplaced.StopAllCoroutines();
                }
                else
                {
                    SingletonObject<ActorMgr>.Get().RemoveActorImmediate(actorNeedReplaced);
                }
            }

            Actor newActor;
            if (msg.data.is_self == 1)
            {
                SingletonObject<DataCenterItem>.Get().itemList.Clear();
                if (isRelive)
                {
                    newActor = actorNeedReplaced;
                }
                else
                {
                    var task = SingletonObject<ActorMgr>.Get().CreateSelf(ConfigSkin.SkinIDToHeroID(msg.data.skin_id));
                    await task;
                    newActor = task.Result;
                }
                SingletonObject<DataCenterHero>.Get().SelectHero(ConfigSkin.SkinIDToHeroID(msg.data.skin_id));
                // A local player spawned with positive HP hides the final-failed window if it is
                // still visible.
                if (msg.data.cur_hp > 0)
                {
                    UIWindow wnd = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleFinalFailedWindow);
                    if (null != wnd && wnd.IsVisible())
                    {
                        wnd.Hide();
                    }
                }
            }
            else
            {
                var task = SingletonObject<ActorMgr>.Get().CreateActor(ConfigSkin.SkinIDToHeroID(msg.data.skin_id));
                await task;
                newActor = task.Result;
            }

            // Read again because the awaits above let newer notices for the same id overwrite the
            // entry, so the newest one is applied.
            msg = sWaitingMonsterCreateList[msg.data.actor_id];
            NetBattleActor.sWaitingMonsterCreateList.Remove(msg.data.actor_id);

            if (newActor != null)
            {
                newActor.SetRandGroup(msg.data.rand_sequence_id, (int)msg.data.next_rand_index);
                newActor.SetNetData(msg.data);
                newActor.showBossAppearAnimation = msg.data.appearance_animation == 1;
                newActor.Init();
                newActor.motion.SetPos(Util.NetToLocal(msg.data.position));
                newActor.SetTriggers();
                if (newActor.IsPlayerOrRobot())
                {
                    newActor.AddWeapon("Weapon0", 0);
                }
                newActor.property.actor_type = msg.data.actor_type;
                newActor.property.level.value = msg.data.level;
                newActor.property.SetActorLevel(msg.data.level);
                newActor.exp.value = 0;
                newActor.exp.CallOnChanged(0, 0);
                for (int ii = 0; ii < msg.data.equip_list.Count; ++ii)
                {
                    newActor.property.SetEquipLevel(ii, msg.data.equip_list[ii]);
                }
                // Skill slot 0 starts at level 1; the list that follows still overwrites it if it
                // names index 0.
                newActor.property.SetSkillLevel(0, 1);
                for (int ii = 0; ii < msg.data.skill_list.Count; ++ii)
                {
                    int index = msg.data.skill_list[ii].skill_index;
                    int level = msg.data.skill_list[ii].skill_level;
                    newActor.property.SetSkillLevel(index, level);
                }
                newActor.property.SyncEquipProperty();

                if (newActor.isSelf)
                {
                    SingletonObject<DataCenterSelectedSkills>.Get().LoadSkillsFromNet(msg.data.skill_list);
                    newActor.nodeUI.SetHeadBuffListUI();
                    newActor.PlayAudioClip("tp_role_in");
                    // The buff id saved in DataCenterBattle is handed to the new actor once and
                    // then reset to 0.
                    newActor.nodeBuffList.prevSelectedBuffID = SingletonObject<DataCenterBattle>.Get().prevSelectedBuffID;
                    SingletonObject<DataCenterBattle>.Get().prevSelectedBuffID = 0;
                    if (isRelive)
                    {
                        newActor.PlaySentence("复活");
                    }
                    else if (SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex == 1)
                    {
                        newActor.PlaySentence("出场");
                        ResLoader.LoadFromAllAsync("EffectPublic", "tp_role_in", newActor.transform);
                        newActor.PlayAudioClip("tp_role_in");
                    }
                    newActor.PlaySelfIdleSentence();
                }
                else if (newActor.IsMonster())
                {
                    if (newActor.nodeModel.rotateToTarget)
                    {
                        newActor.TurnToTargetActor(SingletonObject<ActorMgr>.Get().selfActor);
                    }
                    newActor.ResetToInitialRotation();
                }
                else if (newActor.IsNPC())
                {
                    newActor.ResetToInitialRotation();
                    if (newActor.npcConfigAttr != null)
                    {
                        ENPCType type = newActor.npcConfigAttr.GetNPCType();
                        // param1 links a switch to its obstacle. A switch pushes its current state
                        // value, while an obstacle copies any nonzero switch state already
                        // recorded, so an obstacle created after its switch starts in the matching
                        // state.
                        if (type == ENPCType.Switch)
                        {
                            SingletonObject<ActorMgr>.Get().SetObstacleState(newActor.npcConfigAttr.param1, newActor.npcStateValue.value);
                        }
                        else if (type == ENPCType.Obstacle)
                        {
                            int state = SingletonObject<ActorMgr>.Get().GetSwitchState(newActor.npcConfigAttr.param1);
                            if (state != 0)
                            {
                                SingletonObject<ActorMgr>.Get().SetObstacleState(newActor.npcConfigAttr.param1, state);
                            }
                        }
                    }
                }
                else if (newActor.IsPlayerOrRobot())
                {
                    await UIInterface.UIMultiPlayerInfoWindow_AddPlayer(newActor, msg.data.avatar_id);
                    await UIInterface.ShowWindow(EWindow.UIMultiPlayerInfoWindow);
                }

                if (SingletonObject<ActorNetMsgReceiverMgr>.Get() != null)
                {
                    SingletonObject<ActorNetMsgReceiverMgr>.Get().OnActorCreated(newActor);
                }
                // An actor that arrives with zero or negative HP is put straight into the died
                // state after setup.
                if (newActor.curHP.value <= 0)
                {
                    newActor.OnDied();
                }
            }

            // This sits outside the null check, so AI is attached by id even when no actor was
            // created.
            if (1 == msg.data.attach_ai)
            {
                NetBattleMonsterAI.OnFC_PVP_AIAttach_Cmd(new NetIOLayer.FC_PVP_AIAttach_Cmd { data = msg.data.actor_id });
            }
        }
    }

    public static bool OnFC_PVP_DestroyActor_Msg(NetIOLayer.FC_PVP_DestroyActor_Msg msg)
    {
        // msg.data is the actor id; unknown ids are ignored.
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data);
        if (actor != null)
        {
            SingletonObject<ActorMgr>.Get().RemoveActor(actor);
        }
        return false;
    }
}
