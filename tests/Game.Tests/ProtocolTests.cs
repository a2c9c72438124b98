using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NetIOLayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The wire protocol, the transport and the server jobs, against the server stand-in on loopback.
    public class ProtocolTests
    {
        static int sAccounts;

        internal static string NewAccount()
        {
            return "proto" + (++sAccounts);
        }

        static UIWindow LoginWindow()
        {
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow), 600, "login window");
            return SingletonObject<UI>.Get().FindWindow(EWindow.UILoginWindow);
        }

        // Types the account and password into the login window and clicks its button, as the player's input lines do.
        static void TypeAndClickLogin(string account, string password)
        {
            UIWindow window = LoginWindow();
            window.transform.Find("Account").GetComponent<UIInput>().value = account;
            window.transform.Find("Password").GetComponent<UIInput>().value = password;
            UICamera.Notify(window.transform.Find("Login").gameObject, "OnClick", null);
        }

        // The Login scene, a login through its window, then the lobby with the player's data pulled.
        internal static int LogIn(string account)
        {
            World.LoadScene("Login");
            SingletonObject<DataCenterPlayerInfo>.Get().frontDataFinished.value = false;     // the game never lowers it: wait for this login's own
            TypeAndClickLogin(account, "pw");
            World.RunUntil(() => SceneManager.GetActiveScene().name == "Main" && SingletonObject<DataCenterPlayerInfo>.Get().frontDataFinished.value, 3000, "lobby with front data");
            return GateHelper.GetUserId();
        }

        // The text of the message window (UI.ShowMsg) while it shows.
        internal static string MessageWindowText()
        {
            UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIMsgWindow);
            return win != null && win.IsVisible() ? win.GetComponentInChildren<UILabel>().text : null;
        }

        static string CaptureLog(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return log.ToString();
        }

        // Every id of the factory makes its message, which encodes to its line and decodes back to the same line
        // (the fight messages through MsgCompress's compact payloads).
        [Fact]
        public void EveryMessageRoundTripsThroughItsLine()
        {
            int count = 0;
            for (int id = 1; id <= 0x3000; id++)
            {
                Message msg = MessageFactory.AllocateMessageById(id);
                if (msg == null)
                {
                    continue;
                }
                count++;
                Assert.Equal(id, msg.msg_id);
                msg.RandFillSelf();
                string line = msg.EncodeToString();
                Assert.StartsWith("#" + id.ToString("x") + "-", line);
                Message back = MessageFactory.AllocateMessageById(id);
                Assert.True(back.DecodeFromString(line), line);
                Assert.Equal(line, back.EncodeToString());
                MessageFactory.RecycleMessage(back);
            }
            Assert.Equal(218, count);
        }

        // User text travels as Base64, the sign sums header + sn + secret, a bad line is refused with a log line, a too long field is cut.
        [Fact]
        public void TextSignAndBadLines()
        {
            GC_SetNickName_Msg msg = new GC_SetNickName_Msg();
            msg.data.nick_name = "钟馗 \"1\"";
            msg.msg_sn = 7;
            msg.BuildMsgSign("key");
            int sum = (msg.GetMsgHeader() + "7" + "key").Sum(c => (int)c);
            Assert.Equal(sum, msg.msg_sign);
            string line = msg.EncodeToString();
            Assert.DoesNotContain("钟馗", line);
            GC_SetNickName_Msg back = new GC_SetNickName_Msg();
            Assert.True(back.DecodeFromString(line));
            Assert.Equal("钟馗 \"1\"", back.data.nick_name);
            Assert.Equal(7, back.msg_sn);
            Assert.Equal(sum, back.msg_sign);

            CS_HeartBeat_Ping ping = new CS_HeartBeat_Ping();
            ping.BuildMsgSign("key");
            Assert.Equal(0, ping.msg_sign);

            string log = CaptureLog(() =>
            {
                Assert.False(new GC_SetNickName_Msg().DecodeFromString("#1022-1-0={}\n"));
                Assert.False(new GC_SetNickName_Msg().DecodeFromString("#1021-1-0={\"d\":\n"));
            });
            Assert.Contains("Error", log);

            GC_Login_Response login = new GC_Login_Response();
            login.data.auth_token = new string('t', LoginResponse.auth_token_max_len + 4);
            Assert.Contains("auth_token LengthOverFlow", CaptureLog(() => login.EncodeToString()));
            Assert.Equal(LoginResponse.auth_token_max_len, login.data.auth_token.Length);
        }

        // A server message reaches its Net handler; an id with no handler is logged; an unknown id makes no message.
        [Fact]
        public void DispatchReachesTheHandlerAndLogsUnknownIds()
        {
            int serverTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
            Assert.True(Net.Get().DispatchNetMsg(new GC_NoticeServerUTCTime_Msg { data = serverTime }));
            Assert.InRange(GateHelper.GetServerUTCTime(), serverTime - 2, serverTime + 2);
            GateHelper.SyncServerUTCTime(serverTime - 3600);

            string log = CaptureLog(() => Net.Get().DispatchNetMsg(new CS_HeartBeat_Ping()));
            Assert.Contains("Recv invalid msg id from server: 1", log);
            Assert.Null(MessageFactory.AllocateMessageById(0x3001));
        }

        // The login window's button logs in at the gate as the typed account; from the lobby's pull the client
        // selects the hero of the worn skin (1001: hero 1) out of the skin list at the player's level and sums its fight power,
        // keeps the items, and shows a new player (no guide bit) the nickname window and the opening; a nickname is set.
        [Fact]
        public void LoginWindowLogsInAndTheLobbyHasThePlayersData()
        {
            string account = NewAccount();
            int uid = LogIn(account);
            GameServer.PlayerData kept = GameServer.GateServer.Find(uid);
            Assert.Equal(account, kept.Account);
            DataCenterPlayerInfo info = SingletonObject<DataCenterPlayerInfo>.Get();
            Assert.Equal(uid, info.uid.value);

            DataCenterHero heroes = SingletonObject<DataCenterHero>.Get();
            Assert.Same(heroes.FindHero(1), heroes.selectedHero);
            Assert.Equal(kept.Level, heroes.selectedHero.level.value);
            Assert.True(info.power.value > 0);
            // a hero the player doesn't hold (a level's trial hero) is made at level 1 with its stats
            heroes.SelectHero(2);
            Assert.True(heroes.selectedHero.GetHP() > 0);
            heroes.SelectHero(1);
            Assert.Equal(kept.Items[20], SingletonObject<DataCenterItem>.Get().GetItemCount(20));
            Assert.True(SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIMainInitialNicknameWindow));
            Assert.True(SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIGameStartingAnimation));

            Net.Get().SendCG_SetNickName_Cmd("Zhong");
            World.RunUntil(() => info.nickName.value == "Zhong", 300, "nickname set");
        }

        // A second account logged in on the same machine is saved beside the first; no password is written to the prefs.
        [Fact]
        public void TwoAccountsAreBothSaved()
        {
            string first = NewAccount();
            string second = NewAccount();
            LogIn(first);
            LogIn(second);
            Assert.Equal(second, SingletonObject<AccountDBMgr>.Get().curAccountDB.login.accountName);
            string[] saved = PlayerPrefs.GetString("AccountNameList").Split(';');
            Assert.Contains(first, saved);
            Assert.Contains(second, saved);
            Assert.False(PlayerPrefs.HasKey("AccountDB." + first + ".accountPwd"));
        }

        // A wrong password stays on the login window and shows the code's text; anti-addiction codes open their window.
        [Fact]
        public void WrongPasswordShowsItsTextAndAddictionCodesTheirWindow()
        {
            string account = NewAccount();
            int uid = LogIn(account);
            // the lobby's chat connection verified before its auth is cleared, or its failure's text would cover the one looked for
            World.RunUntil(() => GameServer.GateServer.Find(uid).WorldLong != null, 300, "world connection");
            World.LoadScene("Login");
            LoginWindow();

            TypeAndClickLogin(account, "wrong");
            World.RunUntil(() => MessageWindowText() == "密码错误", 1500, "the wrong password's text");
            Assert.Equal(0, GateHelper.GetUserId());
            Assert.Equal("Login", SceneManager.GetActiveScene().name);

            Net.Get().ProcessErrorResponse(EResponseCode.BanMinorLoginAtNight);
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIAddictionPreventionWindow), 300, "anti-addiction window");
            string tip = SingletonObject<Config>.Get().addiction_prevention_tips.FindTip(1).content;
            Assert.Equal(tip, SingletonObject<UI>.Get().FindWindow<UIAddictionPreventionWindow>().textLabel.text);
        }

        // A kick from the gate brings the lobby back to the login scene.
        [Fact]
        public void KickGoesBackToLogin()
        {
            LogIn(NewAccount());
            Net.Get().GateDispatchMsg(new GC_KickPlayerSession_Cmd { data = EResponseCode.LoginAnotherPlace });
            World.RunUntil(() => SceneManager.GetActiveScene().name == "Login" && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow), 600, "back to login");
            Assert.Equal(0, GateHelper.GetUserId());
        }

        // Verify-auth on the gate's long connection, then the stored create command makes a team; joining a missing team fails and clears only the join command.
        [Fact]
        public void CreateTeamAfterVerifyAuthAndAFailedJoin()
        {
            int uid = LogIn(NewAccount());
            DataCenterEnterMapToken commands = SingletonObject<DataCenterEnterMapToken>.Get();
            commands.SetCreateTeamCmd(100);
            SingletonObject<NetObject>.Get().ConnectToGate(EVerifyAuthType.CreateTeam);
            DataCenterTeam team = SingletonObject<DataCenterTeam>.Get();
            World.RunUntil(() => team.isInTeam.value && team.teamMemberDataDic.value.ContainsKey(uid), 300, "team created");
            Assert.Equal(uid, team.teamBaseInfo.value.captain_user_id);
            Assert.Equal(100, team.teamBaseInfo.value.map_level_id);

            commands.SetJoinTeamCmd(999);
            SingletonObject<NetObject>.Get().ConnectToGate(EVerifyAuthType.JoinTeam);
            World.RunUntil(() => commands.GetJoinTeamCmd() == null, 300, "join failed");
            Assert.NotNull(commands.GetCreateTeamCmd());
        }

        // A world chat message comes back on the world connection into the chat data center; a locked player's is refused.
        [Fact]
        public void WorldChatComesBack()
        {
            int uid = LogIn(NewAccount());
            DataCenterChatMsg chat = SingletonObject<DataCenterChatMsg>.Get();
            World.Frames(10);
            Net.Get().SendChatMsg(EChatChannel.World, EChatMsgType.Invalid, "hello 世界", 0);
            World.RunUntil(() => chat.worldChatList.value != null && chat.worldChatList.value.dictChatList.Values.Any(m => m.chat_content == "hello 世界"), 300, "chat back");
            Assert.Equal(uid, chat.worldChatList.value.dictChatList.Values.First(m => m.chat_content == "hello 世界").speaker_user_id);

            // locked by a GM command at the gate: the world server refuses the next message and the client keeps the lock's end
            Net.Get().SendCG_GMCmd_Msg("chatlock 60");
            World.RunUntil(() => GameServer.GateServer.Find(uid).ChatLockEnd > 0, 300, "the gate has the GM command");
            Net.Get().SendChatMsg(EChatChannel.World, EChatMsgType.Invalid, "again", 0);
            World.RunUntil(() => chat.IsChatLocked(), 300, "chat locked");
            Assert.DoesNotContain(chat.worldChatList.value.dictChatList.Values, m => m.chat_content == "again");
        }

        // A match gives the enter-copy-map token; the fight connection enters the copy map, its notices start the battle.
        [Fact]
        public void MatchThenFightNoticesStartTheBattle()
        {
            int uid = LogIn(NewAccount());
            SingletonObject<DataCenterEnterMapToken>.Get().SetPlayerEnterMatchCmd(100, 0);
            SingletonObject<NetObject>.Get().ConnectToGate(EVerifyAuthType.EnterMatch);
            World.RunUntil(() => SingletonObject<DataCenterEnterMapToken>.Get().HasEnterCopyMapToken(), 300, "token");
            Assert.Equal(Program_FightPort(), SingletonObject<DataCenterServer>.Get().curFightServer.mPort);

            World.RunUntil(() => SingletonObject<LevelStartor>.Get() != null && SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle
                && SingletonObject<ActorMgr>.Get().FindActor(uid) != null, 1500, "battle with the own hero");
            Assert.Equal(100, SingletonObject<DataCenterLevel>.Get().mapLevelInfo.id);
            Assert.True(SingletonObject<ActorMgr>.Get().FindActor(uid).isSelf);
            GameplayTests.LeaveServerBattle();
        }

        // A team's token shows the waiting queue with its members, and the client goes on to the fight server (which answers it).
        [Fact]
        public void TeamTokenShowsTheWaitingQueueAndConnectsToTheFight()
        {
            int uid = LogIn(NewAccount());
            GC_NoticeEnterCopyMapToken_Msg notice = new GC_NoticeEnterCopyMapToken_Msg();
            notice.data.team_member_list.Add(new FightTeamMember { user_id = uid, nick_name = "a", avatar_id = 1 });
            notice.data.team_member_list.Add(new FightTeamMember { user_id = uid + 1, nick_name = "b", avatar_id = 1 });
            notice.data.user_id = uid;
            notice.data.map_level_id = 201;
            notice.data.fight_public_ip = "127.0.0.1";
            notice.data.fight_port = Program_FightPort();
            Net.Get().GateDispatchMsg(notice);

            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIMultiPlayerWaitingQueueWindow), 300, "waiting queue");
            UIMultiPlayerWaitingQueueWindow queue = SingletonObject<UI>.Get().FindWindow<UIMultiPlayerWaitingQueueWindow>();
            Assert.Equal(SingletonObject<Config>.Get().level.Find(201).level_name, queue.labelSceneName.text);
            Assert.Equal(2, queue.tableSlot.transform.childCount);
            // after the countdown, the fight server refuses a token it did not issue: its answer clears the token
            World.RunUntil(() => !SingletonObject<DataCenterEnterMapToken>.Get().HasEnterCopyMapToken(), 600, "fight server's answer");
            Assert.Equal("0", queue.labelTime.text);
        }

        static int Program_FightPort()
        {
            return GameServer.Program.FightPort;
        }

        // Goods of the shop table are charged and delivered (a pet contract unlocks its pet) or refused when short;
        // the GM window's AddItem adds what was short.
        [Fact]
        public void BuyChargesAndDeliversOrIsRefusedWhenShort()
        {
            LogIn(NewAccount());
            DataCenterItem items = SingletonObject<DataCenterItem>.Get();
            int crystal = items.GetItemCount(0);
            int diamond = items.GetItemCount(1);
            Net.Get().SendCG_BuyGoods_Cmd(1000, 2);     // 魔晶袋: 1000 crystal for 10 diamonds
            World.RunUntil(() => SingletonObject<DataCenterShop>.Get().GetGoodInfo(1000).already_buy_times == 2, 300, "bought");
            Assert.Equal(crystal + 2000, items.GetItemCount(0));
            Assert.Equal(diamond - 20, items.GetItemCount(1));

            Net.Get().SendCG_BuyGoods_Cmd(1003, 1);     // 灵狐: 200 diamonds
            World.RunUntil(() => MessageWindowText() == "魔钻不足", 300, "refused");
            SingletonObject<UI>.Get().ShowWindow<UIGMCmdWindow>().AddCrystal();
            World.RunUntil(() => items.GetItemCount(1) == diamond - 20 + 1000000, 300, "GM AddItem");
            Net.Get().SendCG_BuyGoods_Cmd(1003, 1);
            World.RunUntil(() => SingletonObject<DataCenterPet>.Get().ContainsPet(2001), 300, "pet delivered");
            Assert.Equal(diamond - 220 + 1000000, items.GetItemCount(1));
        }

        // An equipment level-up needs the player level the GM window's SetLevel gives, is refused without its
        // material (LackOfMaterial), and charges what equipment_levelup asks (300 crystal, one 玄铁).
        [Fact]
        public void EquipLevelUpChargesOrLacksMaterial()
        {
            LogIn(NewAccount());
            DataCenterItem items = SingletonObject<DataCenterItem>.Get();
            UIGMCmdWindow gm = SingletonObject<UI>.Get().ShowWindow<UIGMCmdWindow>();
            gm.levelInput.value = "5";
            gm.OnPlayerLevelOK();
            World.RunUntil(() => SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value == 5, 300, "level 5");
            Net.Get().SendCG_LevelUpEquip_Cmd(1, 1);
            World.RunUntil(() => MessageWindowText() == "缺少材料", 300, "lack of material");

            Net.Get().SendCG_GMCmd_Msg("AddItem 21 1");
            World.RunUntil(() => items.GetItemCount(21) == 1, 300, "material added");
            int crystal = items.GetItemCount(0);
            Net.Get().SendCG_LevelUpEquip_Cmd(1, 1);
            DataEquip equip = SingletonObject<DataCenterHero>.Get().FindHero(1).GetEquip(0);
            World.RunUntil(() => equip.equipInfo.equipment_level == 2, 300, "equipment level 2");
            Assert.Equal(crystal - 300, items.GetItemCount(0));
            Assert.Equal(0, items.GetItemCount(21));
        }

        // The daily sign gives daily_sign's first day (500 crystal) once; another sign the same day is refused.
        [Fact]
        public void DailySignOnceADay()
        {
            LogIn(NewAccount());
            DataCenterPlayerInfo info = SingletonObject<DataCenterPlayerInfo>.Get();
            int crystal = SingletonObject<DataCenterItem>.Get().GetItemCount(0);
            Net.Get().SendCG_DailySign_Cmd();
            World.RunUntil(() => info.hallData.value.global_sign_count == 1, 300, "signed");
            Assert.Equal(crystal + 500, SingletonObject<DataCenterItem>.Get().GetItemCount(0));

            info.hallData.value.daily_sign_time = 0;    // past the client's own once-a-day check
            Net.Get().SendCG_DailySign_Cmd();
            World.RunUntil(() => MessageWindowText() == "今日已经签到", 300, "refused");
            Assert.Equal(crystal + 500, SingletonObject<DataCenterItem>.Get().GetItemCount(0));
        }

        // A mission's reward is refused until it is complete, given once (the login mission: 200 crystal, 10 points);
        // a gift code gives its items once.
        [Fact]
        public void RewardsArePickedOnce()
        {
            LogIn(NewAccount());
            DataCenterItem items = SingletonObject<DataCenterItem>.Get();
            DataCenterAdventureDiary diary = SingletonObject<DataCenterAdventureDiary>.Get();
            Net.Get().SendCG_PullMissionList_Cmd();
            World.RunUntil(() => diary.missionList.value != null, 300, "mission list");
            Assert.True(diary.missionList.value.Single(m => m.GetID() == 1).IsDone());
            Net.Get().SendCG_PickMissionItemReward_Cmd(2);      // 3 passed levels
            World.RunUntil(() => MessageWindowText() == "任务未完成", 300, "not complete");
            int crystal = items.GetItemCount(0);
            Net.Get().SendCG_PickMissionItemReward_Cmd(1);
            World.RunUntil(() => diary.missionPointInfo.value.total_mission_point == 10, 300, "points");
            Assert.Equal(crystal + 200, items.GetItemCount(0));
            Net.Get().SendCG_PickMissionItemReward_Cmd(1);
            World.RunUntil(() => MessageWindowText() == "任务已领奖", 300, "picked already");

            int diamond = items.GetItemCount(1);
            Net.Get().SendCG_UseGiftCode_Cmd("GIFT");
            World.RunUntil(() => items.GetItemCount(1) == diamond + 10, 300, "gift");
            Func<int> answers = () => DataCenter.logList.Count(l => l.condition.EndsWith("-> GC_UseGiftCode_Msg"));
            int before = answers();
            Net.Get().SendCG_UseGiftCode_Cmd("GIFT");
            World.RunUntil(() => answers() > before, 300, "second use answered");
            Assert.Equal(diamond + 10, items.GetItemCount(1));
        }

        // The SMS step writes its code to the server's log (the text message); another code is refused, the logged one binds.
        [Fact]
        public void BindPhoneWithTheLoggedCode()
        {
            LogIn(NewAccount());
            string log = CaptureLog(() =>
            {
                Net.Get().SendCG_SendSMS_Cmd("13800000000", ESMSType.Invalid);
                World.RunUntil(() => MessageWindowText() == "下发短信成功，请查收", 300, "SMS sent");
            });
            string code = System.Text.RegularExpressions.Regex.Match(log, "verify code (\\d{6})").Groups[1].Value;
            Net.Get().SendCG_BindPhoneNumber_Cmd("13800000000", code == "111111" ? "222222" : "111111", "钟馗", "123456200001011234");
            World.RunUntil(() => MessageWindowText() == "短信验证码错误", 300, "wrong code");
            Net.Get().SendCG_BindPhoneNumber_Cmd("13800000000", code, "钟馗", "123456200001011234");
            World.RunUntil(() => SingletonObject<DataCenterPlayerInfo>.Get().bindPhoneNumber.value == "13800000000", 300, "bound");
        }

        // A login of the same account elsewhere kicks this session (LoginAnotherPlace on its world connection) to the login.
        [Fact]
        public void SecondLoginKicksTheFirst()
        {
            string account = NewAccount();
            int uid = LogIn(account);
            World.RunUntil(() => GameServer.GateServer.Find(uid).WorldLong != null, 300, "world connection");
            ServerSocket elsewhere = new ServerSocket("elsewhere", "127.0.0.1", GameServer.Program.GatePort, false);
            CG_Login_Request login = new CG_Login_Request();
            login.data.protocol_version = Message.AQUARIUS_PROTOCOL_VERSION;
            login.data.account_key = account;
            login.data.login_password = "pw";
            elsewhere.Send(login);
            World.RunUntil(() => elsewhere.Poll() != null && SceneManager.GetActiveScene().name == "Login", 600, "kicked to the login");
            Assert.Equal(0, GateHelper.GetUserId());
            elsewhere.DisConnect();
        }

        // A "notice" line on the server's console sends the named server message to the players connected (the
        // anti-addiction kick opens its window); an unknown message name or bad JSON sends nothing.
        [Fact]
        public void ConsoleNoticeReachesTheClientsHandler()
        {
            int uid = LogIn(NewAccount());
            World.RunUntil(() => GameServer.GateServer.Find(uid).WorldLong != null, 300, "world connection");
            Assert.Equal(0, GameServer.Program.Command("notice GC_NoSuchMsg {}"));
            Assert.Equal(0, GameServer.Program.Command("notice GC_AddictionPreventionKickPlayer_Msg {\"d\":"));
            Assert.NotEqual(0, GameServer.Program.Command("notice GC_AddictionPreventionKickPlayer_Msg {\"d\":5}"));      // BanMinorLoginAtNight
            World.RunUntil(() => SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIAddictionPreventionWindow), 300, "anti-addiction window");
            Assert.Equal(0, GateHelper.GetUserId());
        }

        // A mail read from the server, read locally (with attachment: read, not picked), then its attachment picked.
        [Fact]
        public void MailReadThenPicked()
        {
            LogIn(NewAccount());
            DataCenterMail mail = SingletonObject<DataCenterMail>.Get();
            Net.Get().SendCG_PullMailSummaryList_Cmd();
            World.RunUntil(() => mail.mailSummaryCollection.ContainsKey(1), 300, "mail list");
            Assert.Equal(1, mail.mailSummaryCollection[1].have_attach);

            mail.ReadMail(1);
            Assert.Equal(EMailStatus.ReadNotPicked, mail.mailSummaryCollection[1].mail_status);

            Net.Get().SendCG_PickUpMailAttach_Cmd(1);
            World.RunUntil(() => mail.GetMailData(1) != null && mail.GetMailData(1).mail_status == EMailStatus.ReadAndPicked, 300, "attachment picked");
            Assert.Equal(10, SingletonObject<DataCenterItem>.Get().GetItemCount(20));
        }

        // A pay order is created; the payment centre polls it every real second, the gate answers each poll
        // (the client's log line of the answer) and the order stays unpaid.
        [Fact]
        public void PayOrderStaysUnpaid()
        {
            LogIn(NewAccount());
            DataCenterPayment payment = SingletonObject<DataCenterPayment>.Get();
            Net.Get().SendCG_Pay_CreateOrder_Cmd(1001, EPayType.Invalid);
            World.RunUntil(() => payment.GetTopOrder() != null, 300, "order created");
            string order = payment.GetTopOrder().order;
            Func<int> answers = () => DataCenter.logList.Count(l => l.condition.EndsWith("-> GC_Pay_PollOrder_Msg"));
            int before = answers();
            World.RunUntil(() => answers() >= before + 2, 3000, "two polls answered");
            Assert.NotNull(payment.FindOrder(order));
        }
    }
}
