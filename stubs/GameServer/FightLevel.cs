// Stand-in for the game's fight server, its level side: a part's monster wave hatched at a hero's first move in it (with the
// level's progress), a boss's entrance, the kills' drops and exp (a level-up at a part's start), the chase after a pause, and the
// victory's contents (credited at the gate).
using System;
using System.Collections.Generic;
using System.Linq;
using NetIOLayer;

namespace GameServer
{
    public static partial class FightServer
    {
        // A part's scene is ready for a player: its ground is clear, the level's progress and the hero's exp (its record,
        // noticed again, starts at none) are shown.
        static void LevelReady(Session session, Fight fight)
        {
            if (fight.Hatched < fight.Part)
            {
                session.Send(new FC_PVP_ClearGroundItemList_Msg());
            }
            session.Send(Progress(fight));
            FC_PVP_NoticeRewardPlayerExp_Msg exp = new FC_PVP_NoticeRewardPlayerExp_Msg();
            exp.data = LevelExp(fight, session, fight.Units[session.UserId]);
            session.Send(exp);
        }

        // A part's wave (the level's enemy_list, a boss (monster_type 5) only in the last part) hatches at a hero's first
        // move in the part; a boss is born with its entrance. Then every player gets the wave and the level's progress.
        static void Hatch(Fight fight, ActorData mover)
        {
            if (mover.actor_type != EActorType.Hero || fight.Hatched >= fight.Part)
            {
                return;
            }
            fight.Hatched = fight.Part;
            ConfigLevel level = Program.Tables.level.Find(fight.MapLevelId);
            int count = 0;
            for (int i = 0; i < level.enemy_list.variables.Count; i++)
            {
                ConfigActor config = Program.Tables.monster_stats.Find(level.enemy_list.variables[i].intValue);
                if (config.IsBoss() && fight.Part < level.level_part.values.Count)
                {
                    continue;
                }
                count++;
                ActorData monster = new ActorData();
                monster.actor_type = EActorType.Monster;
                monster.actor_id = sNextActorId++;
                monster.skin_id = config.id * 1000 + 1;
                monster.level = config.level;
                monster.self_camp = 2;
                monster.enemy_camp.Add(1);
                monster.attach_ai = 1;
                monster.appearance_animation = config.IsBoss() ? 1 : 0;
                monster.position = Pos(5000 + 3000 * i, 5000);
                monster.born_pos = monster.position;
                Born(fight, monster).Awake = DateTime.UtcNow.AddSeconds(config.birthWaitingTime + SkillPause);
                SendActor(fight, monster);
            }
            Console.WriteLine("[fight] wave " + fight.Hatched + " of fight " + fight.Id + ": " + count + " monsters");
            ToAll(fight, Progress(fight));
        }

        // The level's progress: a wave a part (level_part), those hatched so far; the wave with a boss (the last) has a big
        // star, the others a small one.
        static FC_PVP_HatchMonsterProgress_Msg Progress(Fight fight)
        {
            ConfigLevel level = Program.Tables.level.Find(fight.MapLevelId);
            bool boss = level.enemy_list.variables.Any(v => Program.Tables.monster_stats.Find(v.intValue).IsBoss());
            FC_PVP_HatchMonsterProgress_Msg progress = new FC_PVP_HatchMonsterProgress_Msg();
            progress.data.total = level.level_part.values.Count;
            progress.data.progress = fight.Hatched;
            for (int wave = 1; wave <= progress.data.total; wave++)
            {
                (boss && wave == progress.data.total ? progress.data.big_star_list : progress.data.small_star_list).Add(wave);
            }
            return progress;
        }

        // A kill drops the level's reward_list for each hero, of each item as many as the monster's level (monster_stats):
        // on the ground, then flying to the hero, whose player has them (the battle's item list shows them).
        static void Drop(Fight fight, ActorData monster)
        {
            ConfigLevel level = Program.Tables.level.Find(fight.MapLevelId);
            int count = fight.Units[monster.actor_id].Stats.property.actorInfo.level;
            foreach (Session s in fight.Sessions)
            {
                Unit hero;
                if (!fight.Units.TryGetValue(s.UserId, out hero))
                {
                    continue;
                }
                PlayerData p = GateServer.Find(s.UserId);
                FC_PVP_NoticeGroundItemSummary_Msg drop = new FC_PVP_NoticeGroundItemSummary_Msg();
                drop.data.drop_actor_id = monster.actor_id;
                drop.data.owner_actor_id = s.UserId;
                foreach (StringVariable item in level.reward_list.variables)
                {
                    int picked;
                    hero.Drops.TryGetValue(item.intValue, out picked);
                    hero.Drops[item.intValue] = picked + count;
                    GateServer.AddItem(p, item.intValue, count);
                    drop.data.drop_summary.Add(new ItemUnit { item_id = item.intValue, item_num = count });
                    FC_PVP_NoticeItemUnit_Msg unit = new FC_PVP_NoticeItemUnit_Msg();
                    unit.data.item_id = item.intValue;
                    unit.data.item_num = p.Items[item.intValue];
                    s.Send(unit);
                }
                ToAll(fight, drop);
            }
            ToAll(fight, new FC_PVP_GroundItemFlyToActor_Cmd());
        }

        // The hero's exp in its level of the battle: the battle's exp counted from the player's level (past the level's need,
        // character_stats exp, until the hero levels up at the next part's start).
        static int LevelExp(Fight fight, Session s, Unit unit)
        {
            ActorData hero = fight.Actors.First(a => a.actor_type == EActorType.Hero && a.actor_id == s.UserId);
            int exp = unit.Exp;
            for (int level = GateServer.Find(s.UserId).Level; level < hero.level; level++)
            {
                exp -= Program.Tables.character_stats.Find(level).exp;
            }
            return exp;
        }

        // At a part's start, before its hero is noticed (the client makes it anew there): past a level's need a living hero
        // levels up in the battle (its stats and HP grow).
        static void LevelUp(Fight fight, Session s, ActorData hero)
        {
            Unit unit = fight.Units[s.UserId];
            int exp = unit.Exp;
            int level = GateServer.LevelUp(GateServer.Find(s.UserId).Level, ref exp);
            if (level != hero.level && hero.cur_hp > 0)
            {
                hero.level = level;
                unit.Stats.property.SetActorLevel(level);
                unit.Stats.property.SyncEquipProperty();
                int maxHp = (int)unit.Stats.property.GetHP();
                hero.cur_hp += maxHp - hero.max_hp;
                hero.max_hp = maxHp;
                Console.WriteLine("[fight] hero " + hero.actor_id + " up to level " + level);
            }
        }

        // A pause stopped the monsters' moves: after it each walks on to its target.
        static void Chase(Fight fight)
        {
            foreach (Unit unit in fight.Units.Values)
            {
                unit.MovedTo = null;
            }
        }

        // The victory's contents for a player: the level's first_pass_reward_list on its first pass (levle_reward), the
        // items picked up (monster_drop), the scene-reward buffs chosen (buff_list: id and layers less one), in a team
        // battle each player's damage (contribute_list); the gate credits the level's reward and the battle's exp.
        static void FinalReward(Fight fight, Session session, PVPFinalRewardUI reward)
        {
            PlayerData p = GateServer.Find(session.UserId);
            Unit unit = fight.Units[session.UserId];
            int id = fight.MapLevelId;
            if (!p.PassedMaps.data.Any(x => x.key == id / 32 && ProtocolHelper.Int32TestBit(x.value, id % 32)))
            {
                foreach (ConfigMaterial item in Program.Tables.level.Find(id).first_pass_reward_list.values)
                {
                    reward.levle_reward.Add(new IntKeyValuePair { key = item.itemID, value = item.itemCount });
                    GateServer.AddItem(p, item.itemID, item.itemCount);
                }
            }
            foreach (KeyValuePair<int, int> item in unit.Drops)
            {
                reward.monster_drop.Add(new IntKeyValuePair { key = item.Key, value = item.Value });
            }
            List<int> buffs;
            if (fight.ChosenBuffs.TryGetValue(session.UserId, out buffs))
            {
                foreach (IGrouping<int, int> buff in buffs.GroupBy(b => b))
                {
                    reward.buff_list.Add(new IntKeyValuePair { key = buff.Key, value = buff.Count() - 1 });
                }
            }
            if (fight.Sessions.Count > 1)
            {
                foreach (Session s in fight.Sessions)
                {
                    ActorContributeValue contribute = new ActorContributeValue();
                    contribute.user_id = s.UserId;
                    contribute.nick_name = GateServer.Find(s.UserId).Nick;
                    contribute.contribute_value = fight.Units[s.UserId].Damage;
                    reward.contribute_list.Add(contribute);
                }
            }
            GateServer.GiveExp(p, unit.Exp);
        }
    }
}
