using System.Collections.Generic;
using NetIOLayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 21-37: the battle, driven as the game drives it (fight notices through Net's dispatch, input, the public calls).
    public class GameplayTests
    {
        static ActorData Data(int actorId, int skinId, EActorType type, int isSelf, int hp = 100)
        {
            ActorData d = new ActorData();
            d.actor_id = actorId;
            d.skin_id = skinId;
            d.actor_type = type;
            d.is_self = isSelf;
            d.cur_hp = hp;
            d.max_hp = hp;
            d.level = 1;
            d.self_camp = isSelf == 1 ? 1 : 2;
            d.enemy_camp.Add(isSelf == 1 ? 2 : 1);
            return d;
        }

        static void Notice(Message msg)
        {
            Net.Get().DispatchNetMsg(msg);
        }

        static Actor Spawn(int actorId, int skinId, EActorType type, int isSelf, int hp = 100)
        {
            Notice(new FC_PVP_NoticeActorData_Msg { data = Data(actorId, skinId, type, isSelf, hp) });
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(actorId) != null, 300, "actor " + actorId);
            return SingletonObject<ActorMgr>.Get().FindActor(actorId);
        }

        static void Battle()
        {
            TmpSetup();
            World.LoadScene("Battle");
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().FindWindow<UIBattleWindow>() != null, 600, "battle windows");
        }

        static void TmpSetup()
        {
            var f = typeof(World).GetField("sSetup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if ((bool)f.GetValue(null)) return;
            f.SetValue(null, true);
            string persistent = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "yxlr-tests-" + System.Environment.ProcessId);
            EngineHost.Setup(System.IO.Path.Combine(World.ProjectRoot, "src", "Assets"), persistent, RuntimePlatform.WindowsPlayer);
            Player.RegisterScenes();
        }

        // Job 21: an actor-data notice creates the actor (self and monster), a destroy notice removes it.
        [Fact]
        public void ActorCreatedByNoticeAndRemovedByDestroy()
        {
            Battle();
            Actor self = Spawn(1, 1001, EActorType.Hero, 1);
            Actor monster = Spawn(2, 1001001, EActorType.Monster, 0);
            Assert.Same(self, SingletonObject<ActorMgr>.Get().selfActor);
            Assert.True(monster.IsMonster());
            Assert.Equal(100, monster.curHP.value);

            Notice(new FC_PVP_DestroyActor_Msg { data = 2 });
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(2) == null, 200, "monster removed");
        }
    }
}
