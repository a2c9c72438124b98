// Stand-in for the game's fight server, its dungeon side: the scene-reward buff choice at a part's door, the dungeon objects
// of a part (the NPCs of level_npc_list, a pair of jump points, a trap) with the answers to their requests, and the
// monsters that a skill summons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NetIOLayer;

namespace GameServer
{
    public static partial class FightServer
    {
        const int OfferedBuffs = 3;         // the buff choice window's cards
        const int NeutralCamp = 3;          // the dungeon objects' camp: nobody's enemy (a trap's enemies are the heroes)

        // A fight whose players choose their buff at the door -> the users yet to choose.
        static readonly Dictionary<Fight, List<int>> sChoosing = new Dictionary<Fight, List<int>>();
        // A user -> the scene-reward buffs chosen (in its fight) -> when each ends.
        static readonly Dictionary<int, Dictionary<int, DateTime>> sChosenEnds = new Dictionary<int, Dictionary<int, DateTime>>();
        // A jump point -> the other one of its pair.
        static readonly Dictionary<int, int> sJumpPairs = new Dictionary<int, int>();

        // A console notice to every player in a fight; a scene-reward buff list pauses the fight, as it pauses the client,
        // until the choice. Returns how many players got it.
        public static int ToFights(Message msg)
        {
            int count = 0;
            foreach (Fight fight in sFights.Values.Where(f => f.Sessions.Count > 0))
            {
                fight.Paused |= msg is FC_PVP_NoticeSceneRewardBuffList_Msg;
                ToAll(fight, msg);
                count += fight.Sessions.Count;
            }
            return count;
        }

        // A hero touched the open door: each player is offered three buffs of Buff.txt (常见来源 选择buff, the first in the
        // table's order that the player has not chosen yet), the fight pauses until all have chosen or SelectBuffWaitSeconds
        // (world_param) are over, then the part switches.
        static void TouchPort(Fight fight)
        {
            if (!fight.PortOpen)
            {
                return;
            }
            fight.PortOpen = false;
            fight.Paused = true;
            List<int> choosing = fight.Sessions.Select(s => s.UserId).ToList();
            sChoosing[fight] = choosing;
            List<ConfigBuff> offered = new List<ConfigBuff>();
            Program.Tables.Buff.Foreach(buff =>
            {
                if (buff.from == "选择buff")
                {
                    offered.Add(buff);
                }
            });
            foreach (Session s in fight.Sessions)
            {
                List<int> chosen;
                fight.ChosenBuffs.TryGetValue(s.UserId, out chosen);
                FC_PVP_NoticeSceneRewardBuffList_Msg list = new FC_PVP_NoticeSceneRewardBuffList_Msg();
                list.data.data.AddRange(offered.Where(b => chosen == null || !chosen.Contains(b.id)).OrderBy(b => b.id).Take(OfferedBuffs).Select(b => b.id));
                s.Send(list);
            }
            Task.Delay(Program.Tables.world_param.GetParamValue("SelectBuffWaitSeconds", 10) * 1000).ContinueWith(_ =>
            {
                lock (LineServer.StateLock)
                {
                    List<int> still;
                    if (sChoosing.TryGetValue(fight, out still) && still == choosing)
                    {
                        EndChoice(fight);
                    }
                }
            });
        }

        // A scene-reward buff chosen: on the chooser's hero for its time, kept for the final reward, and the pause that the
        // list started ends (at the door once every player has chosen, and the part switches).
        static void ChooseBuff(Session session, Fight fight, int buffId)
        {
            ActorData hero = fight.Actors.FirstOrDefault(a => a.actor_type == EActorType.Hero && a.actor_id == session.UserId);
            if (hero == null || !AddBuff(fight, hero.actor_id, buffId, 0))
            {
                FC_PVP_NoticeResponseCode_Msg refused = new FC_PVP_NoticeResponseCode_Msg();
                refused.data = EResponseCode.RequestParamInvalid;
                session.Send(refused);
                return;
            }
            List<int> chosen;
            if (!fight.ChosenBuffs.TryGetValue(session.UserId, out chosen))
            {
                chosen = fight.ChosenBuffs[session.UserId] = new List<int>();
            }
            chosen.Add(buffId);
            if (!sChosenEnds.ContainsKey(session.UserId))
            {
                sChosenEnds[session.UserId] = new Dictionary<int, DateTime>();
            }
            sChosenEnds[session.UserId][buffId] = DateTime.UtcNow.AddSeconds(Program.Tables.Buff.Find(buffId).duration);
            List<int> choosing;
            if (!sChoosing.TryGetValue(fight, out choosing))
            {
                fight.Paused = false;
                Chase(fight);
                session.Send(new FC_PVP_ResumeFight_Msg());
                return;
            }
            choosing.Remove(session.UserId);
            if (choosing.Count == 0)
            {
                EndChoice(fight);
            }
        }

        // The hero noticed anew in a part's scene (the client's actors are new there) is noticed its chosen buffs still on.
        static void ChosenBuffsAgain(Session session, Fight fight)
        {
            List<int> chosen;
            if (!fight.ChosenBuffs.TryGetValue(session.UserId, out chosen))
            {
                return;
            }
            foreach (KeyValuePair<int, DateTime> buff in sChosenEnds[session.UserId].Where(b => chosen.Contains(b.Key) && b.Value > DateTime.UtcNow))
            {
                FC_PVP_AddBuffInst_Msg add = new FC_PVP_AddBuffInst_Msg();
                add.data.raiser_actor_id = session.UserId;
                add.data.target_actor_id = session.UserId;
                add.data.buff_id = buff.Key;
                add.data.layer = 1;
                add.data.left_ms = (int)(buff.Value - DateTime.UtcNow).TotalMilliseconds;
                session.Send(add);
            }
        }

        static void EndChoice(Fight fight)
        {
            sChoosing.Remove(fight);
            fight.Paused = false;
            Chase(fight);
            ToAll(fight, new FC_PVP_ResumeFight_Msg());
            SwitchPart(fight);
        }

        // The door leads to the next part: its scene, then (once the players are ready) its monsters and objects.
        static void SwitchPart(Fight fight)
        {
            fight.Part++;
            fight.MonstersBorn = false;
            fight.Actors.RemoveAll(a => a.actor_type == EActorType.Monster || a.actor_type == EActorType.NPC);
            FC_PVP_SwitchMapScene_Msg switchScene = new FC_PVP_SwitchMapScene_Msg();
            switchScene.data.scene_id = Scene(fight.MapLevelId, fight.Part);
            ToAll(fight, switchScene);
        }

        // A part's dungeon objects, each part alike, around the heroes' start (0, 0): the NPCs of level_npc_list in a row
        // on the left (4 m out, 3 m apart), not yet active; a pair of jump points (the first actor of monster_stats'
        // monster_type 3) 4 m behind, 8 m apart; a trap (the first of monster_type 2) between them.
        static void DungeonObjects(Fight fight)
        {
            int row = 0;
            Program.Tables.level_npc_list.Foreach(npc => DungeonActor(fight, npc.monster_id, npc.id, Pos(-4000, 3000 * row++)));
            ConfigActor door = null, trap = null;
            Program.Tables.monster_stats.Foreach(config =>
            {
                if (config.IsTransportDoor() && door == null)
                {
                    door = config;
                }
                if (config.IsTrap() && trap == null)
                {
                    trap = config;
                }
            });
            if (door != null)
            {
                ActorData a = DungeonActor(fight, door.id, 0, Pos(-4000, -4000));
                ActorData b = DungeonActor(fight, door.id, 0, Pos(4000, -4000));
                sJumpPairs[a.actor_id] = b.actor_id;
                sJumpPairs[b.actor_id] = a.actor_id;
            }
            if (trap != null)
            {
                DungeonActor(fight, trap.id, 0, Pos(0, -4000)).enemy_camp.Add(1);
            }
        }

        static ActorData DungeonActor(Fight fight, int monsterId, int npcId, Position pos)
        {
            ConfigActor config = Program.Tables.monster_stats.Find(monsterId);
            ActorData actor = new ActorData();
            actor.actor_type = EActorType.NPC;
            actor.actor_id = sNextActorId++;
            actor.skin_id = config.id * 1000 + 1;
            actor.level = config.level;
            actor.self_camp = NeutralCamp;
            actor.npc_id = npcId;
            actor.position = pos;
            actor.born_pos = pos;
            Born(fight, actor);
            return actor;
        }

        // A hero's move: an NPC that it comes within the NPC's 互动距离 (level_npc_list) of for the first time is activated,
        // with its interactive count (a 商人: the LimitedBuyTimes of its goods, the shop row of its param1; others: once).
        static void Approach(Fight fight, ActorData mover)
        {
            if (mover.actor_type != EActorType.Hero)
            {
                return;
            }
            foreach (ActorData npc in fight.Actors.Where(a => a.npc_id != 0 && a.npc_activation_flag == 0).ToList())
            {
                ConfigLevelNPC row = Program.Tables.level_npc_list.Find(npc.npc_id);
                if (Distance(mover.position, npc.position) > Util.LocalToNet(row.interaction_dist))
                {
                    continue;
                }
                ConfigShop goods = row.GetNPCType() == ENPCType.Shop ? Program.Tables.shop.Find(row.param1) : null;
                npc.npc_activation_flag = 1;
                npc.interactive_left_count = goods != null ? goods.LimitedBuyTimes : 1;
                FC_PVP_NPCActivation_Msg active = new FC_PVP_NPCActivation_Msg();
                active.data = npc.actor_id;
                ToAll(fight, active);
                NPCAttribute(fight, npc);
            }
        }

        static void NPCAttribute(Fight fight, ActorData npc)
        {
            FC_PVP_NoticeNPCInteractiveAttribute_Msg attribute = new FC_PVP_NoticeNPCInteractiveAttribute_Msg();
            attribute.data.npc_actor_id = npc.actor_id;
            attribute.data.interactive_left_count = npc.interactive_left_count;
            attribute.data.interactive_cd_seconds = npc.interactive_cd_seconds;
            ToAll(fight, attribute);
        }

        // An interaction with an NPC uses one of its count; a 商人's sells its goods (the shop row of its param1) for
        // their price out of the player's items. Refused: an NPC not yet active, its count used up, too little money.
        static void NPCInteractive(Session session, Fight fight, PlayerData p, PVPNPCInteractiveCmd cmd)
        {
            ActorData npc = fight.Actors.FirstOrDefault(a => a.actor_id == cmd.npc_actor_id && a.npc_id != 0);
            ConfigLevelNPC row = npc == null ? null : Program.Tables.level_npc_list.Find(npc.npc_id);
            ConfigShop goods = row != null && row.GetNPCType() == ENPCType.Shop ? Program.Tables.shop.Find(row.param1) : null;
            int money = 0;
            if (goods != null)
            {
                p.Items.TryGetValue(goods.Money, out money);
            }
            FC_PVP_NPCInteractive_Msg answer = new FC_PVP_NPCInteractive_Msg();
            answer.data.npc_actor_id = cmd.npc_actor_id;
            answer.data.response_code = row == null ? EResponseCode.RequestParamInvalid
                : npc.npc_activation_flag == 0 ? EResponseCode.NPCNotActivation
                : npc.interactive_left_count <= 0 ? EResponseCode.NPCInteractiveCountLimited
                : goods != null && money < goods.Price ? EResponseCode.NPCInteractiveLackOfMoney
                : EResponseCode.Success;
            if (answer.data.response_code == EResponseCode.Success)
            {
                npc.interactive_left_count--;
                if (goods != null)
                {
                    GateServer.AddItem(p, goods.Money, -goods.Price);
                    foreach (ConfigMaterial item in goods.Goods.values)
                    {
                        GateServer.AddItem(p, item.itemID, item.itemCount);
                    }
                    Items(session, p);
                }
                NPCAttribute(fight, npc);
            }
            session.Send(answer);
        }

        // An NPC's goods: a 商人's, the shop row of its param1 (the goods for their price), for the shop window (type 1).
        static void NPCSellList(Session session, Fight fight, int npcActorId)
        {
            ActorData npc = fight.Actors.FirstOrDefault(a => a.actor_id == npcActorId && a.npc_id != 0);
            ConfigLevelNPC row = npc == null ? null : Program.Tables.level_npc_list.Find(npc.npc_id);
            ConfigShop goods = row != null && row.GetNPCType() == ENPCType.Shop ? Program.Tables.shop.Find(row.param1) : null;
            FC_PVP_NoticeNPCSellItemList_Msg list = new FC_PVP_NoticeNPCSellItemList_Msg();
            list.data.npc_actor_id = npcActorId;
            if (goods != null)
            {
                list.data.npc_type = 1;
                foreach (ConfigMaterial item in goods.Goods.values)
                {
                    NPCSellItemGrid grid = new NPCSellItemGrid();
                    grid.item_goods.item_id = item.itemID;
                    grid.item_goods.item_num = item.itemCount;
                    grid.item_price.item_id = goods.Money;
                    grid.item_price.item_num = goods.Price;
                    list.data.item_list.Add(grid);
                }
            }
            session.Send(list);
        }

        // A jump point touched: the toucher's hero is put at the other point of its pair.
        static void TouchJumpPoint(Session session, Fight fight, int pointId)
        {
            ActorData hero = fight.Actors.FirstOrDefault(a => a.actor_type == EActorType.Hero && a.actor_id == session.UserId);
            int other;
            ActorData to = sJumpPairs.TryGetValue(pointId, out other) ? fight.Actors.FirstOrDefault(a => a.actor_id == other) : null;
            if (hero == null || to == null)
            {
                return;
            }
            hero.position = to.position;
            FC_PVP_EnforceSetActorPosition_Msg set = new FC_PVP_EnforceSetActorPosition_Msg();
            set.data.actor_id = hero.actor_id;
            set.data.position = to.position;
            ToAll(fight, set);
        }

        // A skill's summoned monsters: born at the units' positions on the summoner's side, with the AI of the others.
        static void Summon(Fight fight, PVPSummonMonsterCmd cmd)
        {
            ActorData summoner = fight.Actors.FirstOrDefault(a => a.actor_id == cmd.actor_id && a.cur_hp > 0);
            if (summoner == null)
            {
                return;
            }
            foreach (PVPSummonMonsterUnit unit in cmd.data_array)
            {
                ConfigActor config = Program.Tables.monster_stats.Find(ConfigSkin.SkinIDToHeroID(unit.skin_id));
                if (config == null)
                {
                    continue;
                }
                ActorData monster = new ActorData();
                monster.actor_type = EActorType.Monster;
                monster.actor_id = sNextActorId++;
                monster.skin_id = unit.skin_id;
                monster.level = config.level;
                monster.self_camp = summoner.self_camp;
                monster.enemy_camp.AddRange(summoner.enemy_camp);
                monster.attach_ai = 1;
                monster.position = unit.position;
                monster.born_pos = unit.position;
                Born(fight, monster).Awake = DateTime.UtcNow.AddSeconds(config.birthWaitingTime + SkillPause);
                SendActor(fight, monster);
            }
        }
    }
}
