// Stand-in for the game's fight server: enters the copy map with the gate's token, then sends the notices that
// start a battle (copy ready, the heroes and the level's monsters), relays the players' moves, skills and chat,
// counts the hits as the client's own hit does, drives the monsters plainly and ends the fight.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NetIOLayer;

namespace GameServer
{
    public static partial class FightServer
    {
        // A buff skill's buff: hero skin -> skill index -> buff id (monster_stats: 钟馗's skill3 is 104 金钟罩,
        // "immune to damage a short time"; Buff.txt: 3 无敌 ImmunityHurt).
        static readonly Dictionary<int, Dictionary<int, int>> sSkillBuffs = new Dictionary<int, Dictionary<int, int>>
        {
            { 1001, new Dictionary<int, int> { { 3, 3 } } },
        };
        // The buff effects that change what a hit does (the others act on the actor's model only).
        static readonly string[] sHitEffects = { "攻击变更比", "防御变更比", "暴击率变更值", "闪避率变更值", "减伤率变更值", "暴击效果变更值", "ImmunityHurt", "护盾" };
        const int ThinkMs = 500;        // the monsters' AI acts twice a second
        const float SkillPause = 1f;    // and uses its skill at most once a second

        class Fight
        {
            public int Id;
            public int MapLevelId;
            public int Part = 1;
            public bool PortOpen;
            public bool Paused;
            public bool Over;
            public DateTime ReliveEnd;
            public List<Session> Sessions = new List<Session>();
            public List<ActorData> Actors = new List<ActorData>();
            public Dictionary<int, Unit> Units = new Dictionary<int, Unit>();
            public bool MonstersBorn;
            public int Hatched;     // the parts whose wave has hatched (FightLevel.cs)
            public Dictionary<int, List<int>> ChosenBuffs = new Dictionary<int, List<int>>();   // user -> the scene-reward buffs chosen
        }

        // What the fight keeps of an actor beside its record: the game's own stats (DataHero) and random group on an
        // Actor that is never put in a scene, and its AI's state.
        class Unit
        {
            public Actor Stats = new Actor();
            public DateTime Awake;
            public int Target;
            public Position MovedTo;
            public int Exp;
            public int Relives;
            public int Damage;
            public Dictionary<int, int> Drops = new Dictionary<int, int>();     // item -> count picked up
            public Dictionary<int, Buff> Buffs = new Dictionary<int, Buff>();   // buff id -> its latest adding
        }

        static readonly Dictionary<int, EnterCopyMapToken> sTokens = new Dictionary<int, EnterCopyMapToken>();
        static readonly Dictionary<int, Fight> sFights = new Dictionary<int, Fight>();
        static int sNextFightId = 1;
        static int sNextActorId = 1000001;

        public static void Start(int port)
        {
            new LineServer("fight", port, Handle, Closed).Start();
            Thread ai = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(ThinkMs);
                    lock (LineServer.StateLock)
                    {
                        foreach (Fight fight in sFights.Values)
                        {
                            Think(fight);
                        }
                    }
                }
            });
            ai.IsBackground = true;
            ai.Start();
        }

        // The level table's level_part: part -> scene id.
        public static int Scene(int mapLevelId, int part)
        {
            return Program.Tables.level.Find(mapLevelId).level_part.GetValue(part).intValue;
        }

        public static int NewFight(int mapLevelId)
        {
            Fight fight = new Fight();
            fight.Id = sNextFightId++;
            fight.MapLevelId = mapLevelId;
            sFights[fight.Id] = fight;
            return fight.Id;
        }

        public static void IssueToken(EnterCopyMapToken token)
        {
            sTokens[token.user_id] = token;
        }

        public static void ClearToken(int userId)
        {
            sTokens.Remove(userId);
        }

        static void Closed(Session session)
        {
            Fight fight = session.Tag as Fight;
            if (fight != null)
            {
                fight.Sessions.Remove(session);
            }
        }

        static void Handle(Session session, Message msg)
        {
            CF_PVP_EnterCopyMap_Cmd enter = msg as CF_PVP_EnterCopyMap_Cmd;
            if (enter != null)
            {
                EnterCopyMap(session, enter.data);
                return;
            }
            Fight fight = session.Tag as Fight;
            if (fight == null)
            {
                Console.WriteLine("[fight] message before entering a copy map: " + msg.GetType().Name);
                return;
            }
            PlayerData p = GateServer.Find(session.UserId);
            switch (msg)
            {
                case CF_PVP_PlayerIsReady_Msg m:
                    PlayerReady(session, fight, p);
                    break;
                case CF_PVP_SyncActorMove_Cmd m:
                    ActorData mover = fight.Actors.FirstOrDefault(a => a.actor_id == m.data.actor_id);
                    if (mover != null)
                    {
                        mover.position = m.data.begin_pos;
                        Approach(fight, mover);
                        Hatch(fight, mover);
                    }
                    FC_PVP_SyncActorMove_Msg move = new FC_PVP_SyncActorMove_Msg();
                    move.data = m.data;
                    ToOthers(fight, session, move);
                    break;
                case CF_PVP_SyncSkillBegin_Cmd m:
                    FC_PVP_SyncSkillBegin_Msg begin = new FC_PVP_SyncSkillBegin_Msg();
                    begin.data = m.data;
                    ToOthers(fight, session, begin);
                    SkillBuff(fight, m.data);
                    break;
                case CF_PVP_SyncSkillEnd_Cmd m:
                    FC_PVP_SyncSkillEnd_Msg end = new FC_PVP_SyncSkillEnd_Msg();
                    end.data = m.data;
                    ToOthers(fight, session, end);
                    break;
                case CF_PVP_SyncSkillHitTarget_Cmd m:
                    Hit(fight, m.data);
                    break;
                case CF_PVP_ActorTouchTransferPort_Msg m:
                    TouchPort(fight);
                    break;
                case CF_PVP_ChoseSceneRewardBuffId_Msg m:
                    ChooseBuff(session, fight, m.data);
                    break;
                case CF_PVP_NPCInteractive_Cmd m:
                    NPCInteractive(session, fight, p, m.data);
                    break;
                case CF_PVP_PullNPCSellItemList_Msg m:
                    NPCSellList(session, fight, m.data);
                    break;
                case CF_PVP_ActorTouchJumpPoint_Cmd m:
                    TouchJumpPoint(session, fight, m.data);
                    break;
                case CF_PVP_SummonMonster_Cmd m:
                    Summon(fight, m.data);
                    break;
                case CF_PVP_PauseFight_Cmd m:
                    fight.Paused = true;
                    FC_PVP_PauseFight_Msg pause = new FC_PVP_PauseFight_Msg();
                    ToAll(fight, pause);
                    break;
                case CF_PVP_ResumeFight_Cmd m:
                    fight.Paused = false;
                    Chase(fight);
                    FC_PVP_ResumeFight_Msg resume = new FC_PVP_ResumeFight_Msg();
                    ToAll(fight, resume);
                    break;
                case CF_SendChat_Cmd m:
                    FC_NoticeChat_Msg chat = new FC_NoticeChat_Msg();
                    chat.data = WorldServer.Chat(p, m.data);
                    ToAll(fight, chat);
                    break;
                case CF_PVP_PullCopyMapDebugInfo_Cmd m:
                    FC_PVP_NoticeCopyMapDebugInfo_Msg info = new FC_PVP_NoticeCopyMapDebugInfo_Msg();
                    info.data = "fight " + fight.Id + ", level " + fight.MapLevelId + ", players " + fight.Sessions.Count + ", actors " + fight.Actors.Count(a => a.cur_hp > 0);
                    session.Send(info);
                    break;
                case CF_PVP_RunBuyRelive_Cmd m:
                    Relive(session, fight, p);
                    break;
                case CF_GMCmd_Msg m:
                    GMCmd(session, fight, m.data ?? "");
                    break;
                case CF_PVP_ExitCopyMap_Cmd _:
                case CF_PVP_SaveAndExit_Msg _:
                    Exit(session, fight);
                    break;
                default:
                    Console.WriteLine("[fight] no answer for " + msg.GetType().Name);
                    break;
            }
        }

        static void Exit(Session session, Fight fight)
        {
            FC_PVP_ExitCopyMap_Msg exit = new FC_PVP_ExitCopyMap_Msg();
            exit.data = EResponseCode.Success;
            session.Send(exit);
            fight.Sessions.Remove(session);
            session.Tag = null;
            ClearToken(session.UserId);
        }

        static void EnterCopyMap(Session session, EnterCopyMapToken token)
        {
            EnterCopyMapToken issued;
            Fight fight;
            if (!sTokens.TryGetValue(token.user_id, out issued) || issued.fight_id != token.fight_id || issued.sign != token.sign
                || !sFights.TryGetValue(token.fight_id, out fight))
            {
                Console.WriteLine("[fight] no valid token for user " + token.user_id);
                FC_PVP_ExitCopyMap_Msg refused = new FC_PVP_ExitCopyMap_Msg();
                refused.data = EResponseCode.RequestParamInvalid;
                session.Send(refused);
                return;
            }
            session.UserId = token.user_id;
            session.Tag = fight;
            fight.Sessions.RemoveAll(s => s.UserId == token.user_id);
            fight.Sessions.Add(session);
            FC_PVP_EnterCopyMap_Msg reply = new FC_PVP_EnterCopyMap_Msg();
            reply.data = issued;
            session.Send(reply);
        }

        // The battle scene is loaded: the copy is ready, then every actor of the fight is noticed.
        static void PlayerReady(Session session, Fight fight, PlayerData p)
        {
            FC_PVP_CopyIsReady_Msg ready = new FC_PVP_CopyIsReady_Msg();
            ready.data = fight.MapLevelId;
            session.Send(ready);

            ConfigLevel level = Program.Tables.level.Find(fight.MapLevelId);
            ActorData hero = fight.Actors.FirstOrDefault(a => a.actor_type == EActorType.Hero && a.actor_id == p.UserId);
            if (hero == null)
            {
                hero = new ActorData();
                hero.actor_type = EActorType.Hero;
                hero.actor_id = p.UserId;
                hero.skin_id = p.SkinId;
                hero.avatar_id = p.AvatarId;
                hero.nick_name = p.Nick;
                hero.level = p.Level;
                hero.self_camp = 1;
                hero.enemy_camp.Add(2);
                hero.position = Pos(0, 0);
                hero.born_pos = Pos(0, 0);
                foreach (int equipLevel in p.Roles[1].equip_slot_list)
                {
                    hero.equip_list.Add(equipLevel);
                }
                // the skills the player carries (chosen in the lobby, sent with the match or team command)
                foreach (int index in p.CarrySkills)
                {
                    SkillInfo skill = new SkillInfo();
                    skill.skill_index = index;
                    skill.skill_level = p.Roles[1].skill_slot_list[index - 1];
                    hero.skill_list.Add(skill);
                }
                Born(fight, hero);
            }
            if (!fight.MonstersBorn)
            {
                fight.MonstersBorn = true;
                DungeonObjects(fight);
            }
            LevelUp(fight, session, hero);      // a level passed in the last part (FightLevel.cs)
            // the newcomer gets every actor; the others get the newcomer's hero
            foreach (ActorData actor in fight.Actors)
            {
                if (actor.cur_hp > 0)
                {
                    session.Send(ActorNotice(actor, session));
                }
            }
            foreach (Session other in fight.Sessions)
            {
                if (other != session)
                {
                    other.Send(ActorNotice(hero, other));
                }
            }
            Items(session, p);
            LevelReady(session, fight);     // the monsters hatch at the hero's first move (FightLevel.cs)
            ChosenBuffsAgain(session, fight);      // the hero of a new part has its chosen buffs (FightDungeon.cs)
            FC_PVP_NoticeFightMaxLeftSeconds_Msg left = new FC_PVP_NoticeFightMaxLeftSeconds_Msg();
            left.data = level.max_battle_time;
            session.Send(left);
        }

        // A new actor of the fight: its stats as the client sets them from the same record (NetBattleActor), its HP from them.
        static Unit Born(Fight fight, ActorData actor)
        {
            Unit unit = new Unit();
            DataHero property = unit.Stats.property;
            actor.rand_sequence_id = fight.Actors.Count;
            unit.Stats.SetRandGroup(actor.rand_sequence_id, actor.next_rand_index);
            property.Init(Program.Tables.monster_stats.Find(ConfigSkin.SkinIDToHeroID(actor.skin_id)));
            property.actor_type = actor.actor_type;
            property.SetActorLevel(actor.level);
            for (int i = 0; i < actor.equip_list.Count; i++)
            {
                property.SetEquipLevel(i, actor.equip_list[i]);
            }
            property.SetSkillLevel(0, 1);
            foreach (SkillInfo skill in actor.skill_list)
            {
                property.SetSkillLevel(skill.skill_index, skill.skill_level);
            }
            property.SyncEquipProperty();
            actor.max_hp = (int)property.GetHP();
            actor.cur_hp = actor.max_hp;
            fight.Actors.Add(actor);
            fight.Units[actor.actor_id] = unit;
            return unit;
        }

        // The player's items as the fight holds them (the relive window counts its item there).
        static void Items(Session session, PlayerData p)
        {
            FC_PVP_NoticeFullItemList_Msg items = new FC_PVP_NoticeFullItemList_Msg();
            foreach (KeyValuePair<int, int> item in p.Items)
            {
                items.data.data.Add(new IntKeyValuePair { key = item.Key, value = item.Value });
            }
            session.Send(items);
        }

        // The client's own hit (Bullet.Attack): miss and crit from the attacker's random group at the hit's index, then the
        // attacker's damage on the target by the skill's factor and the offset; a miss, an immune or a shielded target takes nothing.
        static int Damage(Actor user, Actor target, SkillHitTargetCmd hit)
        {
            ActorRandGroup randGroup = user.randGroup;
            randGroup.curIndex = hit.rand_index;
            randGroup.Calc(user, target);
            if (randGroup.isMissing || target.property.immunityHurt || target.property.absortHurt)
            {
                return 0;
            }
            float damage = randGroup.isCritical ? user.property.GetCriticalDamage(target) : user.property.GetHitDamage(target);
            damage *= user.property.GetSkillDamageParam(hit.skill_index);
            damage += randGroup.damageOffset;
            return (int)damage;
        }

        static void Hit(Fight fight, SkillHitTargetCmd hit)
        {
            ActorData target = fight.Actors.FirstOrDefault(a => a.actor_id == hit.target_actor_id);
            Unit user;
            if (target == null || target.cur_hp <= 0 || fight.Over || !fight.Units.TryGetValue(hit.attacker_actor_id, out user))
            {
                return;
            }
            int damage = Damage(user.Stats, fight.Units[target.actor_id].Stats, hit);
            Console.WriteLine("[fight] hit " + hit.attacker_actor_id + " -> " + target.actor_id + ": " + damage);
            if (damage <= 0)
            {
                return;
            }
            user.Damage += damage;
            // the client showed the number when it hit: the HP comes without a second one
            target.cur_hp = Math.Max(0, target.cur_hp - damage);
            FC_PVP_ActorCurHP_Msg hp = new FC_PVP_ActorCurHP_Msg();
            hp.data.actor_id = target.actor_id;
            hp.data.cur_hp = target.cur_hp;
            ToAll(fight, hp);
            if (target.cur_hp > 0)
            {
                return;
            }
            if (target.actor_type == EActorType.Hero)
            {
                HeroDied(fight);
                return;
            }
            if (target.actor_type != EActorType.Monster)
            {
                return;
            }
            // a kill drops the level's items and gives every hero the monster's exp
            Drop(fight, target);
            foreach (Session s in fight.Sessions)
            {
                Unit hero;
                if (fight.Units.TryGetValue(s.UserId, out hero))
                {
                    hero.Exp += fight.Units[target.actor_id].Stats.property.actorInfo.exp;
                    FC_PVP_NoticeRewardPlayerExp_Msg exp = new FC_PVP_NoticeRewardPlayerExp_Msg();
                    exp.data = LevelExp(fight, s, hero);
                    s.Send(exp);
                }
            }
            if (fight.Actors.Any(a => a.actor_type == EActorType.Monster && a.cur_hp > 0))
            {
                return;
            }
            ConfigLevel level = Program.Tables.level.Find(fight.MapLevelId);
            if (fight.Part < level.level_part.values.Count)
            {
                // the part is cleared: a door to the next one opens
                fight.PortOpen = true;
                FC_PVP_NoticeTransferPortInfo_Msg door = new FC_PVP_NoticeTransferPortInfo_Msg();
                PVPTransferPort port = new PVPTransferPort();
                port.port_id = fight.Part;
                port.pos = Pos(0, 3000);
                port.target_part_id = fight.Part + 1;
                door.data.transfer_port_list.Add(port);
                door.data.left_seconds = 30;
                ToAll(fight, door);
            }
            else
            {
                fight.Over = true;
                foreach (Session s in fight.Sessions)
                {
                    FC_PVP_FinalRewardUI_Msg reward = new FC_PVP_FinalRewardUI_Msg();
                    reward.data.map_level_id = fight.MapLevelId;
                    reward.data.victory_flag = 1;
                    reward.data.player_exp = fight.Units[s.UserId].Exp;
                    FinalReward(fight, s, reward.data);
                    s.Send(reward);
                    GateServer.PassMap(GateServer.Find(s.UserId), fight.MapLevelId);
                }
                // the settlement window's wait, then the copy map ends for those still in it
                Task.Delay(Program.Tables.world_param.GetParamValue("FinalRewardUIWaitingSeconds", 30) * 1000).ContinueWith(_ =>
                {
                    lock (LineServer.StateLock)
                    {
                        fight.Sessions.ToList().ForEach(s => Exit(s, fight));
                    }
                });
            }
        }

        // All heroes dead: the fight ends in defeat; each player may buy a relive while the level's wait lasts.
        static void HeroDied(Fight fight)
        {
            if (fight.Actors.Any(a => a.actor_type == EActorType.Hero && a.cur_hp > 0))
            {
                return;
            }
            fight.Over = true;
            fight.ReliveEnd = DateTime.UtcNow.AddSeconds(Program.Tables.level.Find(fight.MapLevelId).max_battle_wait);
            foreach (Session s in fight.Sessions)
            {
                Defeat(fight, s);
            }
        }

        static void Defeat(Fight fight, Session session)
        {
            int next = fight.Units[session.UserId].Relives + 1;
            FC_PVP_FinalRewardUI_Msg reward = new FC_PVP_FinalRewardUI_Msg();
            reward.data.map_level_id = fight.MapLevelId;
            reward.data.victory_flag = 0;
            reward.data.player_exp = fight.Units[session.UserId].Exp;
            reward.data.buy_relive_index = Program.Tables.level_relive.Find(next) != null ? next : 0;
            reward.data.buy_relive_left_seconds = Math.Max(0, (int)(fight.ReliveEnd - DateTime.UtcNow).TotalSeconds);
            session.Send(reward);
        }

        // A paid relive: the next row of level_relive gives its item's cost, the HP restored and a buff.
        static void Relive(Session session, Fight fight, PlayerData p)
        {
            ActorData hero = fight.Actors.FirstOrDefault(a => a.actor_type == EActorType.Hero && a.actor_id == session.UserId);
            if (hero == null || hero.cur_hp > 0)
            {
                return;
            }
            Unit unit = fight.Units[hero.actor_id];
            ConfigLevelRelive relive = Program.Tables.level_relive.Find(unit.Relives + 1);
            int have = 0;
            if (relive != null)
            {
                p.Items.TryGetValue(relive.reliveItemID, out have);
            }
            if (relive == null || have < relive.itemCost)
            {
                FC_PVP_NoticeResponseCode_Msg refused = new FC_PVP_NoticeResponseCode_Msg();
                refused.data = relive == null ? EResponseCode.ReliveReachMaxTimes : EResponseCode.ReliveLackOfMoney;
                session.Send(refused);
                Defeat(fight, session);
                return;
            }
            p.Items[relive.reliveItemID] = have - relive.itemCost;
            unit.Relives++;
            fight.Over = false;
            hero.cur_hp = (int)(hero.max_hp * relive.restoreHPPercent);
            SendActor(fight, hero);
            Items(session, p);
            if (relive.additionalBuff != 0)
            {
                AddBuff(fight, hero.actor_id, relive.additionalBuff, 0);
            }
        }

        // The monsters (and robots) act plainly: each is alert on its nearest living enemy, walks to it, and in its first
        // skill's reach uses that skill; the target's player is the hit sender (its client counts the hit and sends it).
        static void Think(Fight fight)
        {
            if (fight.Over || fight.Paused || fight.Sessions.Count == 0)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            foreach (ActorData actor in fight.Actors.Where(a => a.attach_ai == 1 && a.cur_hp > 0 && fight.Units[a.actor_id].Awake <= now).ToList())
            {
                Unit unit = fight.Units[actor.actor_id];
                ActorData target = fight.Actors.Where(a => a.cur_hp > 0 && actor.enemy_camp.Contains(a.self_camp))
                    .OrderBy(a => Distance(actor.position, a.position)).FirstOrDefault();
                if (target == null)
                {
                    if (unit.Target != 0)
                    {
                        unit.Target = 0;
                        FC_PVP_AIStopAlertTarget_Cmd stop = new FC_PVP_AIStopAlertTarget_Cmd();
                        stop.data = actor.actor_id;
                        ToAll(fight, stop);
                    }
                    continue;
                }
                if (unit.Target != target.actor_id)
                {
                    unit.Target = target.actor_id;
                    unit.MovedTo = null;
                    FC_PVP_AIStartAlertTarget_Cmd alert = new FC_PVP_AIStartAlertTarget_Cmd();
                    alert.data.self_actor_id = actor.actor_id;
                    alert.data.target_actor_id = target.actor_id;
                    ToAll(fight, alert);
                }
                int reach = Util.LocalToNet(unit.Stats.property.GetSkill(0).configSkill.range);
                if (Distance(actor.position, target.position) > reach)
                {
                    // to half the reach short of the target, again when the target has gone on by half the reach
                    if (unit.MovedTo == null || Distance(unit.MovedTo, target.position) > reach / 2)
                    {
                        unit.MovedTo = target.position;
                        float back = reach / 2f / Math.Max(1, Distance(actor.position, target.position));
                        FC_PVP_AIMoveToPos_Cmd move = new FC_PVP_AIMoveToPos_Cmd();
                        move.data.actor_id = actor.actor_id;
                        move.data.pos = Pos(target.position.x + (int)((actor.position.x - target.position.x) * back),
                            target.position.y + (int)((actor.position.y - target.position.y) * back));
                        move.data.speed = Util.LocalToNet(unit.Stats.property.GetSpeed());
                        ToAll(fight, move);
                    }
                }
                else
                {
                    unit.MovedTo = null;
                    unit.Awake = now.AddSeconds(SkillPause + unit.Stats.property.GetSkillCD(EActorSkill.Skill0));
                    FC_PVP_SyncSkillBegin_Msg skill = new FC_PVP_SyncSkillBegin_Msg();
                    skill.data.attacker_actor_id = actor.actor_id;
                    skill.data.target_actor_list.Add(target.actor_id);
                    skill.data.skill_index = (int)EActorSkill.Skill0;
                    skill.data.attacker_src_position = actor.position;
                    skill.data.attacker_dst_position = target.position;
                    skill.data.hit_sender = target.actor_type == EActorType.Hero ? target.actor_id : fight.Sessions[0].UserId;
                    ToAll(fight, skill);
                }
            }
        }

        static int Distance(Position a, Position b)
        {
            return (int)Math.Sqrt((double)(a.x - b.x) * (a.x - b.x) + (double)(a.y - b.y) * (a.y - b.y));
        }

        // GM commands of the fight, in the GM window's spelling: "AddBuff <id>" (on the player's hero),
        // "CreateRobot <n>" (n robots of the player's side).
        static void GMCmd(Session session, Fight fight, string cmd)
        {
            string[] words = cmd.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            ActorData hero = fight.Actors.FirstOrDefault(a => a.actor_type == EActorType.Hero && a.actor_id == session.UserId);
            int n;
            if (words.Length == 2 && words[0] == "AddBuff" && int.TryParse(words[1], out n) && hero != null && AddBuff(fight, hero.actor_id, n, 0))
            {
            }
            else if (words.Length == 2 && words[0] == "CreateRobot" && int.TryParse(words[1], out n) && hero != null)
            {
                for (int i = 1; i <= n; i++)
                {
                    ActorData robot = new ActorData();
                    robot.actor_type = EActorType.Robot;
                    robot.actor_id = sNextActorId++;
                    robot.skin_id = hero.skin_id;
                    robot.nick_name = "Robot" + i;
                    robot.level = hero.level;
                    robot.self_camp = hero.self_camp;
                    robot.enemy_camp.AddRange(hero.enemy_camp);
                    robot.attach_ai = 1;
                    robot.position = Pos(hero.position.x + 1500 * i, hero.position.y - 1500);
                    robot.born_pos = robot.position;
                    Born(fight, robot);
                    SendActor(fight, robot);
                }
            }
            else
            {
                FC_PVP_NoticeResponseCode_Msg refused = new FC_PVP_NoticeResponseCode_Msg();
                refused.data = EResponseCode.RequestParamInvalid;
                session.Send(refused);
            }
        }

        // A buff skill puts its buff on its user.
        static void SkillBuff(Fight fight, SkillBeginMsg skill)
        {
            ActorData user = fight.Actors.FirstOrDefault(a => a.actor_id == skill.attacker_actor_id);
            Dictionary<int, int> buffs;
            int buff;
            if (user != null && sSkillBuffs.TryGetValue(user.skin_id, out buffs) && buffs.TryGetValue(skill.skill_index, out buff))
            {
                AddBuff(fight, user.actor_id, buff, skill.skill_index);
            }
        }

        // A buff (Buff.txt) on an actor for its time: noticed, its effects on a hit put on the fight's stats of the actor
        // (the game's own BuffEffect classes), and taken off when its time is over.
        static bool AddBuff(Fight fight, int actorId, int buffId, int skillIndex)
        {
            ConfigBuff info = Program.Tables.Buff.Find(buffId);
            if (info == null)
            {
                return false;
            }
            FC_PVP_AddBuffInst_Msg add = new FC_PVP_AddBuffInst_Msg();
            add.data.raiser_actor_id = actorId;
            add.data.target_actor_id = actorId;
            add.data.buff_id = buffId;
            add.data.layer = 1;
            add.data.left_ms = (int)(info.duration * 1000);
            add.data.source_skill_index = skillIndex;
            ToAll(fight, add);
            Buff buff = new Buff();
            buff.actor = fight.Units[actorId].Stats;
            buff.layer = 1;
            fight.Units[actorId].Buffs[buffId] = buff;
            List<BuffEffect> effects = new List<BuffEffect>();
            foreach (ConfigBuffEffectInfo effectInfo in new[] { info.effect1, info.effect2, info.effect3 })
            {
                if (sHitEffects.Contains(effectInfo.effect))
                {
                    BuffEffect effect = BuffEffect.New("BuffEffect_" + effectInfo.effect);
                    effect.actor = buff.actor;
                    effect.buff = buff;
                    effect.info = effectInfo;
                    effect.Enter();
                    effects.Add(effect);
                }
            }
            Task.Delay(add.data.left_ms).ContinueWith(_ =>
            {
                lock (LineServer.StateLock)
                {
                    effects.ForEach(effect => effect.Leave());
                    if (fight.Units[actorId].Buffs[buffId] != buff)
                    {
                        return;     // added again before its time was over: the newer adding takes it off
                    }
                    FC_PVP_RemoveBuffInst_Msg remove = new FC_PVP_RemoveBuffInst_Msg();
                    remove.data.actor_id = actorId;
                    remove.data.buff_id = buffId;
                    ToAll(fight, remove);
                }
            });
            return true;
        }

        static void SendActor(Fight fight, ActorData actor)
        {
            foreach (Session s in fight.Sessions)
            {
                s.Send(ActorNotice(actor, s));
            }
        }

        static FC_PVP_NoticeActorData_Msg ActorNotice(ActorData actor, Session to)
        {
            // is_self differs by receiver: the caller sends (encodes) it before the shared record is set for the next one
            actor.is_self = actor.actor_type == EActorType.Hero && actor.actor_id == to.UserId ? 1 : 0;
            FC_PVP_NoticeActorData_Msg msg = new FC_PVP_NoticeActorData_Msg();
            msg.data = actor;
            return msg;
        }

        static void ToAll(Fight fight, Message msg)
        {
            foreach (Session s in fight.Sessions)
            {
                s.Send(msg);
            }
        }

        static void ToOthers(Fight fight, Session from, Message msg)
        {
            foreach (Session s in fight.Sessions)
            {
                if (s != from)
                {
                    s.Send(msg);
                }
            }
        }

        static Position Pos(int x, int y)
        {
            Position pos = new Position();
            pos.x = x;
            pos.y = y;
            return pos;
        }
    }
}
