// Stand-in for the game's fight server: enters the copy map with the gate's token, then sends the notices that
// start a battle (copy ready, the heroes and the level's monsters) and relays the players' moves, skills and chat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NetIOLayer;

namespace GameServer
{
    public static class FightServer
    {
        // As in the config tables: level -> its parts (level.txt level_part), enemy_list (level.txt), monster -> hp (monster_stats.txt).
        static readonly Dictionary<int, int> sLevelParts = new Dictionary<int, int> { { 100, 3 }, { 101, 2 }, { 102, 2 }, { 201, 1 } };
        static readonly Dictionary<int, int[]> sLevelMonsters = new Dictionary<int, int[]>
        {
            { 100, new[] { 1001, 1002 } }, { 101, new[] { 1001 } }, { 102, new[] { 1001, 1002 } }, { 201, new[] { 1001, 1002 } },
        };
        static readonly Dictionary<int, int> sMonsterHP = new Dictionary<int, int> { { 1001, 300 }, { 1002, 3000 } };
        const int HeroHP = 1000;        // character_stats level 1
        const int Damage = 100;
        // A buff skill's buff: hero skin -> skill index -> (buff id, seconds) (monster_stats: 钟馗's skill3 is 104 金钟罩,
        // "immune to damage a short time"; Buff.txt: 3 无敌 ImmunityHurt, 3 s).
        static readonly Dictionary<int, Dictionary<int, int[]>> sSkillBuffs = new Dictionary<int, Dictionary<int, int[]>>
        {
            { 1001, new Dictionary<int, int[]> { { 3, new[] { 3, 3 } } } },
        };

        class Fight
        {
            public int Id;
            public int MapLevelId;
            public int Part = 1;
            public bool PortOpen;
            public List<Session> Sessions = new List<Session>();
            public List<ActorData> Actors = new List<ActorData>();
            public bool MonstersBorn;
        }

        static readonly Dictionary<int, EnterCopyMapToken> sTokens = new Dictionary<int, EnterCopyMapToken>();
        static readonly Dictionary<int, Fight> sFights = new Dictionary<int, Fight>();
        static int sNextFightId = 1;
        static int sNextActorId = 1000001;

        public static void Start(int port)
        {
            new LineServer("fight", port, Handle, Closed).Start();
        }

        // The level table's scene ids are <level id> * 10000 + <part>.
        public static int Scene(int mapLevelId, int part)
        {
            return mapLevelId * 10000 + part;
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
                    Hit(fight, m.data.target_actor_id);
                    break;
                case CF_PVP_ActorTouchTransferPort_Msg m:
                    // the open door leads to the next part: its scene, then (once the players are ready) its monsters
                    if (fight.PortOpen)
                    {
                        fight.PortOpen = false;
                        fight.Part++;
                        fight.MonstersBorn = false;
                        fight.Actors.RemoveAll(a => a.actor_type == EActorType.Monster);
                        FC_PVP_SwitchMapScene_Msg switchScene = new FC_PVP_SwitchMapScene_Msg();
                        switchScene.data.scene_id = Scene(fight.MapLevelId, fight.Part);
                        ToAll(fight, switchScene);
                    }
                    break;
                case CF_PVP_PauseFight_Cmd m:
                    FC_PVP_PauseFight_Msg pause = new FC_PVP_PauseFight_Msg();
                    ToAll(fight, pause);
                    break;
                case CF_PVP_ResumeFight_Cmd m:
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
                    ActorData hero = fight.Actors.FirstOrDefault(a => a.actor_type == EActorType.Hero && a.actor_id == session.UserId);
                    if (hero != null)
                    {
                        hero.cur_hp = hero.max_hp;
                        SendActor(fight, hero);
                    }
                    break;
                case CF_PVP_ExitCopyMap_Cmd _:
                case CF_PVP_SaveAndExit_Msg _:
                    FC_PVP_ExitCopyMap_Msg exit = new FC_PVP_ExitCopyMap_Msg();
                    exit.data = EResponseCode.Success;
                    session.Send(exit);
                    fight.Sessions.Remove(session);
                    session.Tag = null;
                    ClearToken(session.UserId);
                    break;
                default:
                    Console.WriteLine("[fight] no answer for " + msg.GetType().Name);
                    break;
            }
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
                hero.cur_hp = HeroHP;
                hero.max_hp = HeroHP;
                hero.position = Pos(0, 0);
                hero.born_pos = Pos(0, 0);
                foreach (int level in p.Roles[1].equip_slot_list)
                {
                    hero.equip_list.Add(level);
                }
                // the skills the player carries (chosen in the lobby, sent with the match or team command)
                foreach (int index in p.CarrySkills)
                {
                    SkillInfo skill = new SkillInfo();
                    skill.skill_index = index;
                    skill.skill_level = p.Roles[1].skill_slot_list[index - 1];
                    hero.skill_list.Add(skill);
                }
                fight.Actors.Add(hero);
            }
            if (!fight.MonstersBorn)
            {
                fight.MonstersBorn = true;
                int[] monsters;
                if (!sLevelMonsters.TryGetValue(fight.MapLevelId, out monsters))
                {
                    monsters = new[] { 1001 };
                }
                for (int i = 0; i < monsters.Length; i++)
                {
                    ActorData monster = new ActorData();
                    monster.actor_type = EActorType.Monster;
                    monster.actor_id = sNextActorId++;
                    monster.skin_id = monsters[i] * 1000 + 1;
                    monster.level = 1;
                    monster.self_camp = 2;
                    monster.enemy_camp.Add(1);
                    monster.cur_hp = sMonsterHP[monsters[i]];
                    monster.max_hp = monster.cur_hp;
                    monster.attach_ai = 1;
                    monster.position = Pos(5000 + 3000 * i, 5000);
                    monster.born_pos = monster.position;
                    fight.Actors.Add(monster);
                }
            }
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
            FC_PVP_NoticeFightMaxLeftSeconds_Msg left = new FC_PVP_NoticeFightMaxLeftSeconds_Msg();
            left.data = 600;
            session.Send(left);
        }

        static void Hit(Fight fight, int targetId)
        {
            ActorData target = fight.Actors.FirstOrDefault(a => a.actor_id == targetId);
            if (target == null || target.cur_hp <= 0)
            {
                return;
            }
            target.cur_hp = Math.Max(0, target.cur_hp - Damage);
            FC_PVP_ActorCurHP_Msg hp = new FC_PVP_ActorCurHP_Msg();
            hp.data.actor_id = target.actor_id;
            hp.data.cur_hp = target.cur_hp;
            hp.data.pop_up = 1;
            ToAll(fight, hp);
            if (target.actor_type != EActorType.Monster || fight.Actors.Any(a => a.actor_type == EActorType.Monster && a.cur_hp > 0))
            {
                return;
            }
            int parts;
            if (sLevelParts.TryGetValue(fight.MapLevelId, out parts) && fight.Part < parts)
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
                FC_PVP_FinalRewardUI_Msg reward = new FC_PVP_FinalRewardUI_Msg();
                reward.data.map_level_id = fight.MapLevelId;
                reward.data.victory_flag = 1;
                ToAll(fight, reward);
                foreach (Session s in fight.Sessions)
                {
                    IntMap passed = GateServer.Find(s.UserId).PassedMaps;
                    if (!passed.data.Any(kv => kv.key == fight.MapLevelId))
                    {
                        passed.data.Add(new IntKeyValuePair { key = fight.MapLevelId, value = 1 });
                    }
                }
            }
        }

        // A buff skill puts its buff on its user, and takes it off when its time is over.
        static void SkillBuff(Fight fight, SkillBeginMsg skill)
        {
            ActorData user = fight.Actors.FirstOrDefault(a => a.actor_id == skill.attacker_actor_id);
            Dictionary<int, int[]> buffs;
            int[] buff;
            if (user == null || !sSkillBuffs.TryGetValue(user.skin_id, out buffs) || !buffs.TryGetValue(skill.skill_index, out buff))
            {
                return;
            }
            FC_PVP_AddBuffInst_Msg add = new FC_PVP_AddBuffInst_Msg();
            add.data.raiser_actor_id = user.actor_id;
            add.data.target_actor_id = user.actor_id;
            add.data.buff_id = buff[0];
            add.data.layer = 1;
            add.data.left_ms = buff[1] * 1000;
            add.data.source_skill_index = skill.skill_index;
            ToAll(fight, add);
            Task.Delay(buff[1] * 1000).ContinueWith(_ =>
            {
                lock (LineServer.StateLock)
                {
                    FC_PVP_RemoveBuffInst_Msg remove = new FC_PVP_RemoveBuffInst_Msg();
                    remove.data.actor_id = user.actor_id;
                    remove.data.buff_id = buff[0];
                    ToAll(fight, remove);
                }
            });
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
