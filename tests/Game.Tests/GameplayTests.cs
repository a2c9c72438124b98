using System.Collections.Generic;
using NetIOLayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The battle, driven as the game drives it (fight notices through Net's dispatch, input, the public calls).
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
            for (int i = 1; i <= 3; i++)
            {
                d.skill_list.Add(new SkillInfo { skill_index = i, skill_level = 1 });
            }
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
            World.LoadScene("Battle");
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().FindWindow<UIBattleWindow>() != null, 600, "battle windows");
        }

        // An actor-data notice creates the actor (self and monster) with its server data, motion and collider;
        // a buff notice that comes before its actor waits for it; a destroy notice removes the actor.
        [Fact]
        public void ActorCreatedByNoticeAndRemovedByDestroy()
        {
            Battle();
            Actor self = Spawn(1, 1001, EActorType.Hero, 1);
            AddBuff(2, 6, 2000);   // for the monster, not there yet
            Actor monster = Spawn(2, 1001001, EActorType.Monster, 0);
            Assert.Same(self, SingletonObject<ActorMgr>.Get().selfActor);
            Assert.True(monster.IsMonster());
            Assert.Equal(100, monster.curHP.value);
            Assert.NotNull(monster.motion);
            Assert.NotNull(monster.GetComponent<CharacterController>());
            Assert.NotNull(FindBuff(monster, 6));

            Notice(new FC_PVP_DestroyActor_Msg { data = 2 });
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(2) == null, 200, "monster removed");
        }

        // What the client sent toward the fight server (no fight connection in these tests: each send is logged by name).
        static List<string> WatchSent()
        {
            List<string> sent = new List<string>();
            Application.logMessageReceived += (text, stack, type) =>
            {
                if (text.StartsWith("FightServerNotConnected,Msg,"))
                {
                    sent.Add(text.Substring(text.LastIndexOf('.') + 1));
                }
            };
            return sent;
        }

        static void BattleWithSelfAndMonster(out Actor self, out Actor monster)
        {
            Battle();
            self = Spawn(1, 1001, EActorType.Hero, 1);
            monster = Spawn(2, 1001001, EActorType.Monster, 0, 300);
        }

        // The player's skill enters its animator state, whose behaviour puts the skill in CD and sends its begin.
        [Fact]
        public void SelfSkillEntersCDAndSendsBegin()
        {
            List<string> sent = WatchSent();
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            monster.SetPos(self.GetPos() + new Vector3(0, 0, 6));

            self.SelfUseSkill(EActorSkill.Skill1);
            World.RunUntil(() => self.IsSkillCooling((int)EActorSkill.Skill1), 60, "skill 1 in CD");
            Assert.Contains("CF_PVP_SyncSkillBegin_Cmd", sent);
            Assert.Equal(EActorState.Skill1, self.nodeModel.curState.state);
            World.RunUntil(() => self.nodeModel.curState.state == EActorState.Idle, 90, "back to idle");
            Assert.Equal(EActorSkill.Null, self.curSkillType);
        }

        // The monster's Skill0 model event loads its claw at 0.5 of the state; the claw hits the player
        // (damage shown, hit sent).
        [Fact]
        public void MonsterClawLoadsAtItsTimeAndHitsThePlayer()
        {
            List<string> sent = WatchSent();
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            monster.SetPos(self.GetPos() + new Vector3(0, 0, 1.5f));
            monster.SetHitSender(self.GetGlobalID());
            World.Frames(2);

            monster.AttackTarget(self, EActorSkill.Skill0, self.GetPos());
            World.Frames(10);
            Assert.Empty(Object.FindObjectsOfType<Bullet>());   // not before its time (0.5 of the state)
            World.RunUntil(() => sent.Contains("CF_PVP_SyncSkillHitTarget_Cmd"), 60, "hit sent");
        }

        static void AddBuff(int actorId, int buffId, int leftMs, int layer = 1)
        {
            Notice(new FC_PVP_AddBuffInst_Msg { data = new AddBuffInstMsg { raiser_actor_id = actorId, target_actor_id = actorId, buff_id = buffId, layer = layer, left_ms = leftMs, source_skill_index = 1 } });
        }

        // A buff notice changes the stat by its table value, a removal undoes it; the shield absorbs hurt while it lasts.
        [Fact]
        public void BuffChangesStatAndUndoesItOnLeave()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            float def = self.property.GetDefence();

            AddBuff(1, 5, 10000000);   // 坚韧: defence +20 %
            Assert.Equal(0.2f, self.property.GetModifierScale(EActorProperty.Defence), 3);
            Notice(new FC_PVP_RemoveBuffInst_Msg { data = new RemoveBuffInstCmd { actor_id = 1, buff_id = 5 } });
            Assert.Equal(0f, self.property.GetModifierScale(EActorProperty.Defence), 3);
            Assert.Equal(def, self.property.GetDefence());

            AddBuff(1, 7, 4000);       // 护盾
            Assert.True(self.property.absortHurt);
            World.RunUntil(() => !self.property.absortHurt, 200, "shield timed out");
        }

        // A buff that times out is removed while the buff list updates; the buff after it still counts down that frame.
        [Fact]
        public void BuffTimingOutDoesNotSkipTheNextBuff()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            AddBuff(1, 1, 1);          // 疾行, 1 ms left: gone at the next update
            AddBuff(1, 6, 2000);       // 定身, 2 s
            Buff stun = FindBuff(self, 6);
            float before = stun.leftTime;
            World.Frames(1);
            Assert.Null(FindBuff(self, 1));
            Assert.True(stun.leftTime < before, "the buff after the removed one was not updated");
        }

        static Buff FindBuff(Actor actor, int id)
        {
            var find = typeof(ActorCodeBuffList).GetMethod("FindBuff", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return (Buff)find.Invoke(actor.nodeBuffList, new object[] { id });
        }

        // A monster alerted to the player turns toward it (ActorCodeBattle ticked by the actor).
        [Fact]
        public void AlertedMonsterTurnsToItsTarget()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            monster.SetPos(self.GetPos() + new Vector3(5, 0, 0));
            World.Frames(2);
            Notice(new FC_PVP_AIStartAlertTarget_Cmd { data = new AIStartAlertTarget { self_actor_id = 2, target_actor_id = 1 } });
            World.Frames(30);
            Vector3 toSelf = (self.GetPos() - monster.GetPos()).normalized;
            Assert.True(Vector3.Dot(monster.GetForwardDir().normalized, toSelf) > 0.9f, "monster faces " + monster.GetForwardDir());
        }

        // The drop notice drops the items and the hit effects; the fly notice collects them to the owner.
        [Fact]
        public void DropsLandAndFlyToTheOwner()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            PVPGroundItemSummary summary = new PVPGroundItemSummary { drop_actor_id = 2, owner_actor_id = 1 };
            summary.drop_summary.Add(new ItemUnit { item_id = 0, item_num = 2 });
            Notice(new FC_PVP_NoticeGroundItemSummary_Msg { data = summary });
            World.Frames(2);
            int dropped = Object.FindObjectsOfType<SceneObjectDropItem>().Length;
            Assert.True(dropped >= 2 + 4, "dropped " + dropped + ": two coins and 4-7 hit effects");

            Notice(new FC_PVP_GroundItemFlyToActor_Cmd());
            World.RunUntil(() => Object.FindObjectsOfType<SceneObjectDropItem>().Length == 0, 400, "drops collected");
        }

        // With auto-fight on, the player's tree picks the nearest enemy and uses its carried skills, each once while in CD.
        [Fact]
        public void BehaviourTreeChoosesTargetAndSkillsHonouringCD()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            monster.SetPos(self.GetPos() + new Vector3(0, 0, 3));
            World.RunUntil(() => self.autoFight != null, 30, "tree loaded");
            SingletonObject<DataCenterBattle>.Get().autoFight.value = true;

            int skill1Uses = 0;
            EActorState prev = EActorState.Null;
            for (int i = 0; i < 150; i++)
            {
                World.Frames(1);
                EActorState cur = self.nodeModel.curState != null ? self.nodeModel.curState.state : EActorState.Null;
                if (cur == EActorState.Skill1 && prev != EActorState.Skill1)
                {
                    skill1Uses++;
                }
                prev = cur;
            }
            Assert.Same(monster, SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor());
            Assert.True(self.IsSkillCooling((int)EActorSkill.Skill1));
            Assert.Equal(1, skill1Uses);
            SingletonObject<DataCenterBattle>.Get().autoFight.value = false;
        }

        static void MoveNotice(int actorId, Vector3 from, Vector3 to, float seconds)
        {
            Notice(new FC_PVP_SyncActorMove_Msg { data = new ActorMoveMsg { actor_id = actorId, begin_pos = Util.LocalToNet(from), end_pos = Util.LocalToNet(to), time_cost = Util.LocalToNet(seconds) } });
        }

        // A server move notice queues a run command; the walking monster and the flying pet each reach the point.
        [Fact]
        public void QueuedMovesReachTheirPoint()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            Actor pet = Spawn(3, 2001001, EActorType.Pet, 0);
            Assert.IsType<ActorNodeMotionFly>(pet.motion);
            pet.motion.SetRotationEnable(false);     // as a skill that may not turn sets it
            Assert.False(pet.motion.IsRotationEnabled());
            pet.motion.SetRotationEnable(true);
            Vector3 to = new Vector3(4, 0, 4);
            MoveNotice(2, monster.GetPos(), to, 1f);
            MoveNotice(3, pet.GetPos(), to, 1f);
            World.RunUntil(() => Vector3.Distance(monster.GetPos(), to) < 0.3f && Vector3.Distance(pet.GetPos(), to) < 0.3f, 120,
                "both at the point: " + monster.GetPos() + " " + pet.GetPos());

            // a speed buff speeds up the walker and the flyer alike
            AddBuff(2, 1, 5000);
            AddBuff(3, 1, 5000);
            World.Frames(1);
            Assert.Equal(monster.property.GetSpeed() * monster.property.speedScale, monster.motion.GetSpeed(), 3);
            Assert.Equal(pet.property.GetSpeed() * pet.property.speedScale, pet.motion.GetSpeed(), 3);
        }

        // The enter-copy-map notice loads the level's battle scene through the loading scene, with its building
        // parts combined.
        [Fact]
        public void CopyMapEntersLevelWithItsBuildingsCombined()
        {
            EnterLevel();
            Assert.Equal(2, SingletonObject<DataCenterBattle>.Get().sceneProgressTotal);
            Assert.Equal(1, SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex);
            SceneBuilding[] walls = Object.FindObjectsOfType<SceneBuilding>();
            Assert.Equal(2, walls.Length);
            foreach (SceneBuilding wall in walls)
            {
                Assert.False(wall.transform.Find("Mesh").gameObject.activeSelf, "the wall's own mesh is replaced by the combined one");
            }
            Assert.NotNull(SingletonObject<SceneBuildingMgr>.Get().transform.Find("stone"));
        }

        // The hit rolls come from the shared sequence (three numbers a hit: miss, crit, offset), and the damage from
        // attack and the target's defence; a crit multiplies it by the crit effect.
        [Fact]
        public void DamageRollsComeFromTheSharedSequence()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            ConfigRandNumberSubGroup seq = SingletonObject<Config>.Get().rand_sequence.GetGroup(0);
            int missBelow = (int)(1000 * self.property.GetDodgePercent());
            int critBelow = (int)(1000 * monster.property.GetCriticalPercent());
            Assert.True(missBelow > 0 && critBelow > 0, "monster 1001 has crit, the hero has dodge: " + missBelow + " " + critBelow);

            int missAt = 0;
            while (seq.GetNumber(missAt) % 1000 > missBelow) missAt++;
            monster.SetRandGroup(0, missAt);
            monster.randGroup.Calc(monster, self);
            Assert.True(monster.randGroup.isMissing);
            Assert.Equal(missAt, monster.randGroup.startIndex);
            Assert.Equal(missAt + 3, monster.randGroup.curIndex);
            Assert.Equal(seq.GetNumber(missAt + 2) % 10 - 5, monster.randGroup.damageOffset);

            int critAt = 0;
            while (seq.GetNumber(critAt) % 1000 <= missBelow || seq.GetNumber(critAt + 1) % 1000 > critBelow) critAt++;
            monster.SetRandGroup(0, critAt);
            monster.randGroup.Calc(monster, self);
            Assert.False(monster.randGroup.isMissing);
            Assert.True(monster.randGroup.isCritical);

            float def = self.property.GetDefence();
            float hit = monster.property.GetAtk() * (1 - def / (def + 1600 + self.property.level.value * 10));
            Assert.Equal(hit, monster.property.GetHitDamage(self), 3);
            Assert.Equal(hit * monster.property.GetCriticalEffect(), monster.property.GetCriticalDamage(self), 3);
        }

        // The server's HP notice at 0 kills the monster: death state, collider off, then after its fade it is removed.
        [Fact]
        public void DeathFadesOutAndRemovesTheMonster()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            Notice(new FC_PVP_ActorCurHP_Msg { data = new ActorCurHP { actor_id = 2, cur_hp = 0, pop_up = 1 } });
            Assert.True(monster.isDied);
            World.RunUntil(() => monster.nodeModel.curState != null && monster.nodeModel.curState.state == EActorState.Death, 30, "death state");
            Assert.False(monster.nodeModel.actorBound.enabled);
            World.Frames(60);
            Assert.NotNull(SingletonObject<ActorMgr>.Get().FindActor(2));   // still fading
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(2) == null, 120, "removed after the fade");
            Assert.True(monster == null);
        }

        // The "load weapon" buff puts on a weapon of higher priority, whose center shooter fires a burst of three
        // bullets, one at a time; the side-arrow buff opens its side shooters (two more); the buff's end gives the first back.
        [Fact]
        public void WeaponBuffsLoadABurstWeaponAndSideArrows()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            monster.SetPos(self.GetPos() + new Vector3(0, 0, 30));
            World.RunUntil(() => self.nodeWeaponMgr.curWeapon != null, 10, "weapon 0");
            AddBuff(1, 10, 10000000);   // 连斩: load Weapon1
            AddBuff(1, 9, 10000000);    // 侧向箭矢
            Assert.Equal("Weapon1", self.nodeWeaponMgr.curWeapon.name);
            Assert.Same(self.nodeModel.GetSlot(EActorSlot.Weapon), self.nodeWeaponMgr.curWeapon.transform.parent);

            HashSet<Bullet> fired = new HashSet<Bullet>();
            self.AttackTarget(monster, EActorSkill.Skill0, monster.GetPos());   // its model event fires the weapon at 0.4
            World.RunUntil(() => Object.FindObjectsOfType<Bullet>().Length > 0, 30, "first shots");
            fired.UnionWith(Object.FindObjectsOfType<Bullet>());
            Assert.Equal(1 + 2, fired.Count);
            for (int i = 0; i < 12; i++)
            {
                World.Frames(1);
                fired.UnionWith(Object.FindObjectsOfType<Bullet>());
            }
            Assert.Equal(3 + 2, fired.Count);

            Notice(new FC_PVP_RemoveBuffInst_Msg { data = new RemoveBuffInstCmd { actor_id = 1, buff_id = 10 } });
            Assert.Equal("Weapon0", self.nodeWeaponMgr.curWeapon.name);
        }

        // The fight server's enter notice for level 101, part 1 (not the novice level, whose guide pauses the fight): the loading
        // scene, then the battle scene.
        static void EnterLevel()
        {
            Battle();
            Notice(new FC_PVP_EnterCopyMap_Msg { data = new EnterCopyMapToken { map_level_id = 101, map_scene_id = 1010001 } });
            World.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "BattleLoading", 60, "loading scene");
            World.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Battle"
                && SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().FindWindow<UIBattleWindow>() != null, 600, "battle scene");
        }

        // The camera follows the player at the configured offset, its look-at point kept inside the scene's camera region.
        [Fact]
        public void CameraFollowsThePlayerWithinItsRegion()
        {
            EnterLevel();
            Actor self = Spawn(1, 1001, EActorType.Hero, 1);
            CameraCtrl cam = SingletonObject<CameraCtrl>.Get();
            Assert.Same(self, cam.followActor);
            Vector3 offset = SingletonObject<Config>.Get().local_param.GetParamValue("CameraOffset", new Vector3(0, 12, 7.2f));

            self.SetPos(new Vector3(3, 0, -2));
            World.Frames(2);
            Assert.True(Vector3.Distance(new Vector3(3, 0, -2) + offset, cam.transform.position) < 0.01f, "camera at " + cam.transform.position);

            self.SetPos(new Vector3(60, 0, 0));   // far outside the 40 x 40 region: the look-at stops within its border band
            World.Frames(2);
            Assert.InRange(cam.nodeFollowPlayer.realLookAt.x, 20f, 21f);
        }

        // The transfer-port notice places a door; the player's own actor walking into it sends the touch message.
        [Fact]
        public void TransferDoorSendsTouchWhenThePlayerEnters()
        {
            List<string> sent = WatchSent();
            EnterLevel();
            Actor self = Spawn(1, 1001, EActorType.Hero, 1);
            PVPTransferPortInfo info = new PVPTransferPortInfo { left_seconds = 30 };
            info.transfer_port_list.Add(new PVPTransferPort { port_id = 5, target_part_id = 2, pos = Util.LocalToNet(new Vector3(0, 0, 8)) });
            Notice(new FC_PVP_NoticeTransferPortInfo_Msg { data = info });
            World.RunUntil(() => Object.FindObjectOfType<SceneTriggerTransportDoor>() != null, 30, "door placed");
            World.Frames(5);
            Assert.DoesNotContain("CF_PVP_ActorTouchTransferPort_Msg", sent);

            self.motion.StartMove(new Vector3(0, 0, 8));
            World.RunUntil(() => sent.Contains("CF_PVP_ActorTouchTransferPort_Msg"), 120, "touch sent");
            Assert.True(self.isInTransportDoor);
        }

        // On the engine's main loop: a late transfer-port notice, after the player went back to login (no level entered),
        // fails inside the door's async void SetProperty; the exception is logged and the frames go on.
        [Fact]
        public void AsyncVoidExceptionIsLoggedAndFramesGoOn()
        {
            World.LoadScene("Login");
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow), 600, "login window");
            string logged = null;
            Application.LogCallback log = (text, stack, type) => logged = type == LogType.Exception ? text : logged;
            Application.logMessageReceived += log;
            PVPTransferPortInfo info = new PVPTransferPortInfo { left_seconds = 30 };
            info.transfer_port_list.Add(new PVPTransferPort { port_id = 5, target_part_id = 2 });
            Notice(new FC_PVP_NoticeTransferPortInfo_Msg { data = info });
            World.Frames(2);
            Application.logMessageReceived -= log;
            Assert.Contains("NullReferenceException", logged);
            Assert.Contains("SceneTriggerTransportDoor.SetProperty", logged);
            World.Frames(2);
            Assert.True(SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow));
        }

        static void PressKey(KeyCode key)
        {
            EngineHost.SetKey(key, true);
            World.Frames(1);
            EngineHost.SetKey(key, false);
            World.Frames(1);
        }

        // The Debug scene loads the battle with the player's actor and the debug control window; a click on a
        // monster of the list creates it at the debug slot; keypad 0 makes it attack the player, F6 makes the player use skill 1.
        [Fact]
        public void DebugSceneCreatesActorsAndKeysDriveThem()
        {
            if (SingletonObject<DebugActor>.Get() == null)
            {
                new GameObject("DebugActor").AddComponent<DebugActor>();   // an object of the Debug scene
            }
            World.LoadScene("Debug");
            World.RunUntil(() => SingletonObject<ActorMgr>.Get() != null && SingletonObject<ActorMgr>.Get().selfActor != null, 600, "player's actor");
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIDebugControlWindow), 60, "debug window");
            Actor self = SingletonObject<ActorMgr>.Get().selfActor;

            UIDebugControlActorItem row = System.Array.Find(Object.FindObjectsOfType<UIDebugControlActorItem>(), r => r.labelID.text == "1001");
            UICamera.Notify(row.gameObject, "OnClick", null);
            World.RunUntil(() => SingletonObject<DebugActor>.Get().actor != null, 30, "debug monster");
            Actor monster = SingletonObject<DebugActor>.Get().actor;
            Assert.Equal(GameObject.Find("DebugSlot").transform.position, monster.GetPos());

            PressKey(KeyCode.Keypad0);
            World.RunUntil(() => self.nodeMtrlList.IsHitted(), 60, "the monster's claw hits the player");

            PressKey(KeyCode.F6);
            World.RunUntil(() => self.IsSkillCooling((int)EActorSkill.Skill1), 30, "player's skill 1 used");
            Constant.isDebugLevel = false;   // the Debug domain's marks, for the tests that load the battle after this one
            Constant.debugMode = false;
        }

        // In key-move mode, holding W walks the player's actor away from the camera toward the arena's wall, then D
        // turns it; each new move target goes to the fight server (at most every 0.2 s), and so does the stop on release.
        [Fact]
        public void KeyMoveWalksThePlayerAndSendsItsMoves()
        {
            List<string> sent = WatchSent();
            EnterLevel();
            Actor self = Spawn(1, 1001, EActorType.Hero, 1);
            SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(false);
            World.Frames(2);
            sent.Clear();
            Vector3 start = self.GetPos();

            EngineHost.SetKey(KeyCode.W, true);
            World.Frames(15);
            Vector3 away = SingletonObject<CameraCtrl>.Get().transform.forward;
            away.y = 0;
            Assert.True(Vector3.Dot(self.GetPos() - start, away.normalized) > 1f, "walked from " + start + " to " + self.GetPos());
            Assert.Single(sent.FindAll(m => m == "CF_PVP_SyncActorMove_Cmd"));

            EngineHost.SetKey(KeyCode.D, true);
            World.Frames(15);
            EngineHost.SetKey(KeyCode.W, false);
            EngineHost.SetKey(KeyCode.D, false);
            World.Frames(2);
            Assert.Equal(3, sent.FindAll(m => m == "CF_PVP_SyncActorMove_Cmd").Count);
            Assert.False(self.motion.IsRunning());
            SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(true);
        }

        // A boss notice with its entrance: the birth effect hands the notice on, the boss joins the boss list with its
        // HP bar, the fight pauses for the entrance (info window shown), resumes after it, and a later pause still pauses;
        // its death takes it off the list.
        [Fact]
        public void BossEntersPausingTheFightAndLeavesTheBossListOnDeath()
        {
            EnterLevel();
            Spawn(1, 1001, EActorType.Hero, 1);
            ActorData boss = Data(9, 1002001, EActorType.Monster, 0, 3000);
            boss.appearance_animation = 1;
            boss.position = Util.LocalToNet(new Vector3(0, 0, 8));
            Notice(new FC_PVP_NoticeActorData_Msg { data = boss });
            World.Frames(10);
            Assert.Null(SingletonObject<ActorMgr>.Get().FindActor(9));   // the birth effect plays first
            World.RunUntil(() => SingletonObject<BossMgr>.Get().HaveBoss(), 90, "boss listed");
            Assert.True(SingletonObject<UI>.Get().FindWindow<UIBattleWindow>().bossHPBar.gameObject.activeSelf);
            World.RunUntil(() => SingletonObject<LevelStartor>.Get().isPaused.value, 30, "entrance pauses the fight");
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleBossInfoWindow), 120, "boss info");
            World.RunUntil(() => !SingletonObject<LevelStartor>.Get().isPaused.value, 200, "fight resumed");
            World.Frames(60);
            Assert.Equal(0, SingletonObject<LevelStartor>.Get().pauseCount);   // each pause of the entrance undone once
            Util.SetPause(true);
            Assert.True(SingletonObject<LevelStartor>.Get().isPaused.value);    // so a later pause (settings window) still pauses
            Util.SetPause(false);

            Notice(new FC_PVP_ActorCurHP_Msg { data = new ActorCurHP { actor_id = 9, cur_hp = 0 } });
            World.RunUntil(() => !SingletonObject<BossMgr>.Get().HaveBoss(), 200, "boss off the list");
        }

        // Skill 2's model event lays the talisman on the target; it hits the target every 0.3 s of its life
        // (each hit reported to the fight server), then bursts into a child bullet that hits once more.
        [Fact]
        public void TalismanHitsRepeatedlyThenBurstsIntoAChildBullet()
        {
            List<string> sent = WatchSent();
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            monster.SetPos(self.GetPos() + new Vector3(0, 0, 2));   // in reach: the player's actor selects it
            World.RunUntil(() => SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor() == monster, 10, "selected");

            self.SelfUseSkill(EActorSkill.Skill2);
            World.RunUntil(() => System.Array.Exists(Object.FindObjectsOfType<Bullet>(), b => b.name.StartsWith("talisman")), 30, "talisman laid");
            Bullet talisman = System.Array.Find(Object.FindObjectsOfType<Bullet>(), b => b.name.StartsWith("talisman"));
            Assert.True(Vector3.Distance(monster.GetPos(), talisman.transform.position) < 0.1f);
            sent.Clear();
            World.Frames(32);   // its second, and the burst (the player's next basic attack comes later)
            Assert.Equal(3 + 1, sent.FindAll(m => m == "CF_PVP_SyncSkillHitTarget_Cmd").Count);
        }

        // The player's target after a move follows the target-choice setting: nearest, lowest HP, lowest HP share.
        [Fact]
        public void TargetChoiceFollowsTheSetting()
        {
            Actor self, near;
            BattleWithSelfAndMonster(out self, out near);
            Actor weakest = Spawn(3, 1001001, EActorType.Monster, 0, 300);
            Actor lowest = Spawn(4, 1001001, EActorType.Monster, 0, 100);
            near.SetPos(new Vector3(1, 0, 0));
            weakest.SetPos(new Vector3(0, 0, 2));
            lowest.SetPos(new Vector3(-2.2f, 0, 0));
            Notice(new FC_PVP_ActorCurHP_Msg { data = new ActorCurHP { actor_id = 3, cur_hp = 60 } });    // 20 %
            Notice(new FC_PVP_ActorCurHP_Msg { data = new ActorCurHP { actor_id = 4, cur_hp = 50 } });    // 50 %, fewest points
            World.Frames(2);
            ActorMgr actors = SingletonObject<ActorMgr>.Get();
            ValueDelegate<ETargetSelect> choice = SingletonObject<DataCenterSetting>.Get().attackTargetSelect;

            choice.value = ETargetSelect.Nearest;
            Assert.Same(near, actors.SelfAfterMoveSelectTarget());
            choice.value = ETargetSelect.HPValueLowest;
            Assert.Same(lowest, actors.SelfAfterMoveSelectTarget());
            choice.value = ETargetSelect.HPPercentLowest;
            Assert.Same(weakest, actors.SelfAfterMoveSelectTarget());
            choice.value = ETargetSelect.Nearest;
        }

        // Skill 1 (破魔斩) dashes its move distance (4) toward the selected enemy through its model event.
        [Fact]
        public void DashSkillRunsTowardTheSelectedEnemy()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            self.SetPos(new Vector3(5, 0, 0));
            monster.SetPos(new Vector3(5, 0, 2));
            World.RunUntil(() => SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor() == monster, 10, "selected");

            self.SelfUseSkill(EActorSkill.Skill1);
            World.Frames(20);
            Assert.True(Vector3.Distance(new Vector3(5, 0, 4), self.GetPos()) < 0.2f, "dashed to " + self.GetPos());
        }

        // The fight server pauses the fight (moves stop), resumes it with the time left, slows it for a while,
        // and its exit notice leaves the battle (for the lobby, or the login when no account is logged in).
        [Fact]
        public void FightPausesResumesSlowsAndExits()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            MoveNotice(2, monster.GetPos(), new Vector3(8, 0, 0), 2f);
            World.Frames(5);
            Assert.True(monster.motion.IsRunning());

            Notice(new FC_PVP_PauseFight_Msg { data = 30 });
            Assert.True(SingletonObject<LevelStartor>.Get().isPaused.value);
            Assert.False(monster.motion.IsRunning());
            Notice(new FC_PVP_ResumeFight_Msg { data = 120 });
            Assert.False(SingletonObject<LevelStartor>.Get().isPaused.value);
            Assert.Equal(120, SingletonObject<DataCenterBattle>.Get().battleLeftTime);

            Notice(new FC_PVP_SlowDownPlay_Msg { data = 1 });
            World.Frames(2);
            Assert.Equal(0.3f, Time.timeScale);
            World.RunUntil(() => Time.timeScale == 1f, 60, "normal speed again");

            string back = GateHelper.GetUserId() == 0 ? "Login" : "Main";   // the lobby when an account is logged in
            Notice(new FC_PVP_ExitCopyMap_Msg { data = EResponseCode.Success });
            World.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == back, 300, "back to " + back);
        }

        // The player's actor dies at 0 HP; the fight server's new actor notice for it (the relive) brings the same
        // actor back to life, out of the death state.
        [Fact]
        public void DeadPlayerRelivesOnItsNewNotice()
        {
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            Notice(new FC_PVP_ActorCurHP_Msg { data = new ActorCurHP { actor_id = 1, cur_hp = 0 } });
            World.RunUntil(() => self.nodeModel.curState.state == EActorState.Death, 30, "death state");

            Notice(new FC_PVP_NoticeActorData_Msg { data = Data(1, 1001, EActorType.Hero, 1) });
            World.RunUntil(() => !self.isDied, 30, "relived");
            Assert.Same(self, SingletonObject<ActorMgr>.Get().FindActor(1));
            Assert.Equal(100, self.curHP.value);
            World.RunUntil(() => self.nodeModel.curState.state == EActorState.Idle, 30, "out of the death state");
        }

        // A jump point (an actor of the door kind) carries a trigger; the player's actor stepping on it sends the touch,
        // and stepping on it again within the jump interval (world_param JumpPointTransferInterval, 0.5 s) does not.
        [Fact]
        public void JumpPointSendsTouchOncePerInterval()
        {
            List<string> sent = WatchSent();
            Actor self, monster;
            BattleWithSelfAndMonster(out self, out monster);
            ActorData door = Data(5, 3001001, EActorType.NPC, 0);
            door.position = Util.LocalToNet(new Vector3(-6, 0, 0));
            Notice(new FC_PVP_NoticeActorData_Msg { data = door });
            World.RunUntil(() => Object.FindObjectOfType<ActorTransportDoorTrigger>() != null, 30, "jump point trigger");
            World.Frames(2);

            self.SetPos(new Vector3(-6, 0, 0));
            World.Frames(2);
            Assert.Single(sent.FindAll(m => m == "CF_PVP_ActorTouchJumpPoint_Cmd"));
            self.SetPos(Vector3.zero);
            World.Frames(2);
            self.SetPos(new Vector3(-6, 0, 0));   // back within the interval
            World.Frames(2);
            Assert.Single(sent.FindAll(m => m == "CF_PVP_ActorTouchJumpPoint_Cmd"));
            self.SetPos(Vector3.zero);
            World.Frames(20);
            self.SetPos(new Vector3(-6, 0, 0));   // after it
            World.Frames(2);
            Assert.Equal(2, sent.FindAll(m => m == "CF_PVP_ActorTouchJumpPoint_Cmd").Count);
        }

        // A battle through the server stand-in as the player starts it: a new account, the guide level, keyboard mode.
        static Actor ServerBattle()
        {
            int uid = ProtocolTests.LogIn(ProtocolTests.NewAccount());
            SingletonObject<NetObject>.Get().EnterGuideLevel();
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIGuideSelectCtrlModeWindow), 1500, "guide level");
            UICamera.Notify(SingletonObject<UI>.Get().FindWindow(EWindow.UIGuideSelectCtrlModeWindow).transform.Find("BtnSelectKeyboard").gameObject, "OnClick", null);
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(uid) != null, 300, "own hero");
            return SingletonObject<ActorMgr>.Get().FindActor(uid);
        }

        // Out of the fight as the client leaves it (the exit's answer), so that its monsters stop and the next test has no fight
        // connection, nor the guide level (whose guide a debug battle would run), nor the keyboard mode chosen in it.
        internal static void LeaveServerBattle()
        {
            Net.Get().SendCF_PVP_ExitCopyMap_Cmd();
            World.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main", 600, "back in the lobby");
            Net.Get().CloseFightLongConnector();
            SingletonObject<DataCenterLevel>.Get().mapLevelInfo = null;
            SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(true);
        }

        // A monster of the part's wave, which hatches at the hero's first move.
        static Actor ServerMonster(int monsterId)
        {
            Actor self = SingletonObject<ActorMgr>.Get().selfActor;
            Net.Get().SendCF_PVP_SyncActorMove_Cmd(self.GetGlobalID(), self.GetPos(), self.GetPos(), 0);
            Actor found = null;
            World.RunUntil(() => (found = SingletonObject<ActorMgr>.Get().GetActorList().Find(a => a.IsMonster() && a.actorInfo.id == monsterId)) != null, 300, "monster " + monsterId);
            return found;
        }

        // Server stand-in: the hero's hits take from the monster what the client showed (a crit its factor) and a
        // kill gives its exp; the monsters' hits kill the hero; the defeat window offers a relive, refused without its item.
        // The boss of the level's last part (201 has one) makes its entrance.
        [Fact]
        public void ServerCountsHitsAsShownAndMonstersKillTheHero()
        {
            Actor self = ServerLevel(201);
            Actor xiaogui = ServerMonster(1001);
            Assert.True(ServerMonster(1002).showBossAppearAnimation);
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleBossInfoWindow), 300, "boss info");
            ValueDelegateInt shown = SingletonObject<DataCenterBattleTmp>.Get().monsterAccumulateDamage;
            List<string> hits = new List<string>();
            xiaogui.curHP.AddCB((from, to) => hits.Add(to == 0 ? "kill" : (shown.value == xiaogui.maxHP.value - to) + (self.randGroup.isCritical ? " crit" : "")));

            World.RunUntil(() => xiaogui.isDied, 9000, "the first monster killed");
            Assert.Equal("kill", hits[hits.Count - 1]);
            Assert.All(hits.GetRange(0, hits.Count - 1), hit => Assert.StartsWith("True", hit));
            Assert.Contains("True crit", hits);
            World.RunUntil(() => self.exp.value == xiaogui.actorInfo.exp, 300, "its exp");
            // the monsters act in the server's real time: frames at the game's pace, or the hero wins first
            World.RunUntil(() => { System.Threading.Thread.Sleep(33); return self.isDied; }, 3000, "the hero killed");
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleFinalFailedWindow), 600, "defeat window");
            ConfigLevelRelive relive = SingletonObject<Config>.Get().level_relive.Find(1);
            Assert.Equal(relive.itemCost.ToString(), SingletonObject<UI>.Get().FindWindow<UIBattleFinalFailedWindow>().front.labelReliveDiamond.text);
            Net.Get().SendCF_PVP_RunBuyRelive_Cmd(relive.reliveItemID);
            World.RunUntil(() => ProtocolTests.MessageWindowText() == ResponseCodeToStr.Invoke(EResponseCode.ReliveLackOfMoney), 300, "relive refused");
            Assert.True(self.isDied);
            LeaveServerBattle();
        }

        // Server stand-in, GM at the fight: AddBuff puts the buff on the hero and the server counts it in the hero's hits
        // (战意: attack +20 %); an unknown buff is refused; CreateRobot brings a robot of the player's side.
        [Fact]
        public void ServerGMAddBuffCountsInHitsAndCreateRobot()
        {
            Actor self = ServerBattle();
            Actor xiaogui = ServerMonster(1001);
            Net.Get().SendCF_GMCmd_Msg("AddBuff 2");
            World.RunUntil(() => self.property.GetModifierScale(EActorProperty.Atk) > 0, 300, "buff on the hero");
            World.RunUntil(() => xiaogui.curHP.value < xiaogui.maxHP.value, 9000, "a hit");
            Assert.Equal(xiaogui.maxHP.value - xiaogui.curHP.value, SingletonObject<DataCenterBattleTmp>.Get().monsterAccumulateDamage.value);

            Net.Get().SendCF_GMCmd_Msg("AddBuff 99");
            World.RunUntil(() => ProtocolTests.MessageWindowText() == ResponseCodeToStr.Invoke(EResponseCode.RequestParamInvalid), 300, "unknown buff refused");
            Net.Get().SendCF_GMCmd_Msg("CreateRobot 1");
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().GetActorList().Exists(a => a.IsPlayerOrRobot() && !a.isSelf), 300, "a robot");
            LeaveServerBattle();
        }

        // A battle through the server stand-in in a level the player picks (keyboard mode), with the part's dungeon objects.
        static Actor ServerLevel(int mapLevelId)
        {
            int uid = ProtocolTests.LogIn(ProtocolTests.NewAccount());
            SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(false);
            SingletonObject<DataCenterEnterMapToken>.Get().SetPlayerEnterMatchCmd(mapLevelId, 0);
            SingletonObject<NetObject>.Get().ConnectToGate(EVerifyAuthType.EnterMatch);
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(uid) != null && DungeonActor(a => a.IsTrap()) != null, 1500, "own hero and the objects");
            return SingletonObject<ActorMgr>.Get().FindActor(uid);
        }

        static Actor DungeonActor(System.Predicate<Actor> match)
        {
            return SingletonObject<ActorMgr>.Get().GetActorList().Find(a => a.IsNPC() && match(a));
        }

        // Chooses the first buff of the choice window as the player does (a second click on the same card).
        static int ChooseFirstBuff()
        {
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleSelectBuffWindow), 300, "buff choice window");
            UIBattleSelectBuffItem[] cards = SingletonObject<UI>.Get().FindWindow<UIBattleSelectBuffWindow>().GetComponentsInChildren<UIBattleSelectBuffItem>();
            World.RunUntil(() => System.Array.TrueForAll(cards, c => c.boxCollider.enabled), 300, "cards shown");
            UICamera.Notify(cards[0].boxCollider.gameObject, "OnClick", null);
            UICamera.Notify(cards[0].boxCollider.gameObject, "OnClick", null);
            return cards[0].GetBuffInfo().id;
        }

        // Server stand-in: a console notice of the scene-reward buffs opens the choice window and pauses the battle;
        // the chosen buff goes on the hero (战意: attack +20 %) and the battle resumes.
        [Fact]
        public void ServerConsoleBuffListChoiceGoesOnTheHeroAndResumes()
        {
            Actor self = ServerLevel(101);
            Assert.Equal(1, GameServer.Program.Command("notice FC_PVP_NoticeSceneRewardBuffList_Msg {\"d\":{\"d\":[2,4,5]}}"));
            World.RunUntil(() => SingletonObject<LevelStartor>.Get().isPaused.value, 30, "paused");
            Assert.Equal(2, ChooseFirstBuff());
            World.RunUntil(() => self.property.GetModifierScale(EActorProperty.Atk) > 0 && !SingletonObject<LevelStartor>.Get().isPaused.value, 300, "buff on the hero, resumed");
            LeaveServerBattle();
        }

        // Server stand-in: the cleared part's open door, touched, offers the first three 选择buff buffs of Buff.txt;
        // the choice resumes the battle and the next part loads, where the hero has the buff. Five kills (100 exp,
        // level 1's need) leave the part's hero as it is, its exp shown past the need, and level it up at the next part.
        [Fact]
        public void ServerDoorOffersBuffsThenTheNextPartLoads()
        {
            Actor self = ServerLevel(101);
            Actor xiaogui = ServerMonster(1001);
            for (int i = 0; i < 4; i++)
            {
                xiaogui.CallActor(1001001, null);
            }
            World.RunUntil(() => { System.Threading.Thread.Sleep(10); return Object.FindObjectOfType<SceneTriggerTransportDoor>() != null; }, 9000, "the door");
            Assert.Same(self, SingletonObject<ActorMgr>.Get().selfActor);
            World.RunUntil(() => SingletonObject<UI>.Get().FindWindow<UIBattleWindow>().expLabel.text == "100/100", 300, "exp past the need");
            self.SetPos(Object.FindObjectOfType<SceneTriggerTransportDoor>().transform.position);
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleSelectBuffWindow), 300, "buff choice window");
            Assert.Equal(new[] { 2, 4, 5 }, System.Array.ConvertAll(SingletonObject<UI>.Get().FindWindow<UIBattleSelectBuffWindow>().GetComponentsInChildren<UIBattleSelectBuffItem>(), c => c.GetBuffInfo().id));
            ChooseFirstBuff();
            World.RunUntil(() => SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex == 2 && SingletonObject<ActorMgr>.Get().selfActor != null
                && SingletonObject<ActorMgr>.Get().selfActor != self, 1500, "the next part");
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().selfActor.property.GetModifierScale(EActorProperty.Atk) > 0, 300, "the buff on the hero there");
            Assert.Equal("2", SingletonObject<UI>.Get().FindWindow<UIBattleWindow>().labelLevel.text);
            LeaveServerBattle();
        }

        // Server stand-in: a level's NPC is activated when the hero comes within its 互动距离, with its count (the
        // chest: once); an interaction uses it, and one more is refused by the server with the game's code. The active 商人's
        // goods, asked for, open its shop window.
        [Fact]
        public void ServerNPCActivatesNearAndRefusesAUsedUpCount()
        {
            Actor self = ServerLevel(101);
            Actor chest = DungeonActor(a => a.npcConfigAttr != null && a.npcConfigAttr.GetNPCType() == ENPCType.Treasure);
            Assert.Equal(0, chest.isActivated.value);
            Net.Get().SendCF_PVP_SyncActorMove_Cmd(self.GetGlobalID(), chest.GetPos() + Vector3.right, chest.GetPos() + Vector3.right, 0);
            World.RunUntil(() => chest.isActivated.value == 1 && chest.interactiveLeftCount.value == 1, 300, "chest activated");
            Net.Get().SendCF_PVP_NPCInteractive_Cmd(chest.GetGlobalID(), 0);
            World.RunUntil(() => chest.interactiveLeftCount.value == 0, 300, "chest opened");
            Net.Get().Send(new CF_PVP_NPCInteractive_Cmd { data = new PVPNPCInteractiveCmd { npc_actor_id = chest.GetGlobalID() } });
            World.RunUntil(() => ProtocolTests.MessageWindowText() == ResponseCodeToStr.Invoke(EResponseCode.NPCInteractiveCountLimited), 300, "used up, refused");
            Actor shop = DungeonActor(a => a.npcConfigAttr != null && a.npcConfigAttr.GetNPCType() == ENPCType.Shop);
            Net.Get().SendCF_PVP_SyncActorMove_Cmd(self.GetGlobalID(), shop.GetPos() + Vector3.right, shop.GetPos() + Vector3.right, 0);
            World.RunUntil(() => shop.isActivated.value == 1, 300, "shop activated");
            bool listed = false;
            Application.logMessageReceived += (text, stack, type) => listed |= text.EndsWith("-> FC_PVP_NoticeNPCSellItemList_Msg");
            Net.Get().SendCF_PVP_PullNPCSellItemList_Msg(shop.GetGlobalID());
            World.RunUntil(() => listed && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleNPCShopWindow), 300, "shop window and goods");
            LeaveServerBattle();
        }

        // Server stand-in: stepping on a jump point puts the hero at the other one of its pair; a monster that the
        // hero's skill calls (ModelEventCallActor) is born at its unit's position, on the hero's side.
        [Fact]
        public void ServerJumpPointMovesTheHeroAndASummonIsBorn()
        {
            Actor self = ServerLevel(101);
            List<Actor> points = SingletonObject<ActorMgr>.Get().GetActorList().FindAll(a => a.IsTransportDoor());
            Assert.Equal(2, points.Count);
            World.RunUntil(() => Object.FindObjectOfType<ActorTransportDoorTrigger>() != null, 30, "jump point trigger");
            self.SetPos(points[0].GetPos());
            World.RunUntil(() => Vector3.Distance(self.GetPos(), points[1].GetPos()) < 0.01f, 300, "at the other point");

            self.CallActor(1001001, null);
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().GetActorList().Exists(a => a.IsMonster() && a.GetCamp() == self.GetCamp()
                && Vector3.Distance(a.GetPos(), self.GetPos()) < 0.01f), 300, "the summoned monster");
            LeaveServerBattle();
        }

        // Server stand-in: the guide level's progress shows no wave until the hero's first move, which hatches the
        // part's wave (its boss in the last of its three: a big star there) and so ends the guide's first step.
        [Fact]
        public void ServerWaveHatchesAtTheFirstMove()
        {
            ServerBattle();
            DataCenterBattle battle = SingletonObject<DataCenterBattle>.Get();
            World.RunUntil(() => battle.monsterProgressTotal == 3 && battle.monsterProgressCurIndex == 0, 300, "no wave yet");
            UILabel guide = SingletonObject<UI>.Get().FindWindow<UIBattleGuideWindow>().msgLabel;
            ConfigGuideTextList texts = SingletonObject<Config>.Get().guide_text;
            World.RunUntil(() => guide.text == texts.FindGuideText("BattleMoveToPoint").content.variables[1].strValue, 300, "the guide's first step");
            EngineHost.SetKey(KeyCode.W, true);
            World.Frames(10);
            EngineHost.SetKey(KeyCode.W, false);
            World.RunUntil(() => battle.monsterProgressCurIndex == 1, 300, "the first wave");
            Assert.Equal(new List<int> { 3 }, battle.big_star_list);
            World.RunUntil(() => guide.text == texts.FindGuideText("BattleStopMoveAndAttack").content.variables[0].strValue, 300, "the guide's next step");
            LeaveServerBattle();
        }

        static List<string> Counts(UITableSlot table)
        {
            return new List<string>(System.Array.ConvertAll(table.GetComponentsInChildren<UIBattleFinalWindowItem>(), i => i.labelCount.text));
        }

        // Server stand-in: a monster stopped by a pause walks on after it; a kill drops the level's reward_list (as
        // many as the monster's level) that fly to the hero and are the player's; the victory lists the first pass's reward,
        // the drops and the chosen buff, and the lobby's items then hold them.
        [Fact]
        public void ServerKillsDropAndTheVictoryListsRewardDropsAndBuff()
        {
            Actor self = ServerLevel(101);
            DataCenterItem items = SingletonObject<DataCenterItem>.Get();
            int coins = items.GetItemCount(0);
            Actor monster = ServerMonster(1001);
            World.RunUntil(() => { System.Threading.Thread.Sleep(10); return monster.motion.IsRunning(); }, 300, "the monster walks");
            Util.SetPause(true);
            World.RunUntil(() => !monster.motion.IsRunning(), 30, "stopped by the pause");
            Util.SetPause(false);
            World.RunUntil(() => { System.Threading.Thread.Sleep(10); return monster.motion.IsRunning(); }, 300, "walks on");

            World.RunUntil(() => { System.Threading.Thread.Sleep(10); return monster.isDied; }, 9000, "the monster killed");
            World.RunUntil(() => Object.FindObjectsOfType<SceneObjectDropItem>().Length == 2 && items.GetItemCount(0) == coins + 1, 300, "the drops (魔晶, 玄铁)");
            World.RunUntil(() => Object.FindObjectOfType<SceneObjectDropItem>() == null, 400, "the drops flown to the hero");
            World.RunUntil(() => Object.FindObjectOfType<SceneTriggerTransportDoor>() != null, 300, "the door");
            self.SetPos(Object.FindObjectOfType<SceneTriggerTransportDoor>().transform.position);
            int buff = ChooseFirstBuff();
            World.RunUntil(() => SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex == 2 && SingletonObject<ActorMgr>.Get().selfActor != null
                && SingletonObject<ActorMgr>.Get().selfActor != self, 1500, "the next part");
            ServerMonster(1001);
            World.RunUntil(() => { System.Threading.Thread.Sleep(10); return SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleFinalSuccessWindow); }, 9000, "victory");
            UIBattleFinalContentSuccess content = SingletonObject<UI>.Get().FindWindow<UIBattleFinalSuccessWindow>().contentSuccess;
            World.RunUntil(() => Counts(content.tableItem).Count == 2 && content.tableBuff.GetComponentsInChildren<UIBattleFinalWindowBuf>().Length == 1, 300, "drops and buff listed");
            Assert.Equal(new List<string> { "300", "2" }, Counts(content.tableLevelItem));     // level.txt 101: 首次通关奖励道具 0-300;21-2
            Assert.Equal(new List<string> { "2", "2" }, Counts(content.tableItem));           // 报酬 0|21, two 小鬼 of level 1
            Assert.NotEqual(0, buff);
            LeaveServerBattle();
            World.RunUntil(() => items.GetItemCount(0) == coins + 2 + 300, 300, "the lobby's items");
        }
    }
}
