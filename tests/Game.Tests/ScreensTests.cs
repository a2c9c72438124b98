using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NetIOLayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The window manager and the C# windows, driven as the player drives them (scenes, server messages, clicks).
    public class ScreensTests
    {
        /// <summary>
        /// This is null until a scene has made the UI, so waits check it first.
        /// </summary>
        static UI Ui { get { return SingletonObject<UI>.Get(); } }

        static void LoadScene(string name)
        {
            World.LoadScene(name);
            // The scene counts as loaded only when the UI, the level startor and the config have
            // all loaded.
            World.RunUntil(() => Ui != null && SingletonObject<LevelStartor>.Get() != null && SingletonObject<Config>.Get().IsLoadFinished(), 300, name + " scene");
            World.Frames(2);
            // Messages sent while the scene loads are dropped, so that Sent<T> only sees what the
            // test itself causes.
            Queued().Clear();
        }

        // The fight server's enter-copy-map notice for a level: the loading screen, then the Battle scene with its windows.
        static void EnterBattle()
        {
            LoadScene("Login");
            SendEnterCopyMap();
            // The limit is large because the loading screen and the Battle scene come before the
            // battle window.
            World.RunUntil(() => SingletonObject<LevelStartor>.Get() != null && SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle
                && Ui != null && Ui.IsWindowVisible(EWindow.UIBattleWindow), 1500, "battle scene");
            Queued().Clear();
        }

        static void SendEnterCopyMap()
        {
            var msg = new FC_PVP_EnterCopyMap_Msg();
            msg.data = new EnterCopyMapToken();
            msg.data.map_level_id = 101;
            msg.data.map_scene_id = 1010001;
            Net.Get().DispatchNetMsg(msg);
        }

        // A login through the login window (as the player's input lines do), then the lobby with the player's data.
        static void LogIn()
        {
            LoadScene("Login");
            World.RunUntil(() => Ui.IsWindowVisible(EWindow.UILoginWindow), 300, "login window");
            UIWindow login = Ui.FindWindow(EWindow.UILoginWindow);
            login.transform.Find("Account").GetComponent<UIInput>().value = "screens";
            login.transform.Find("Password").GetComponent<UIInput>().value = "pw";
            UICamera.Notify(login.transform.Find("Login").gameObject, "OnClick", null);
            // Lobby checks need the Main scene and the player's front data both in place.
            World.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main"
                && SingletonObject<DataCenterPlayerInfo>.Get().frontDataFinished.value, 900, "lobby with front data");
            World.Frames(2);
            Queued().Clear();
        }

        // What Net has queued to send (the game's own send queue, drained in Net.LateUpdate).
        static Queue<Message> Queued()
        {
            // The queue is read through its private field name, so renaming mLocalMessageBuffer
            // breaks every helper that uses it. The cast gives Net's own queue object, so Clear()
            // on it empties what Net would send.
            return (Queue<Message>)typeof(Net).GetField("mLocalMessageBuffer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Net.Get());
        }

        static T Sent<T>() where T : Message
        {
            return Queued().OfType<T>().LastOrDefault();
        }

        static void Click(Component c, string path)
        {
            Transform t = path == "." ? c.transform : c.transform.Find(path);
            Assert.True(t != null, "no " + path + " under " + c.name);
            UICamera.Notify(t.gameObject, "OnClick", null);
        }

        static T Shown<T>() where T : UIWindow
        {
            World.RunUntil(() => Ui.FindWindow<T>() != null && Ui.FindWindow<T>().IsVisible(), 300, typeof(T).Name + " shown");
            return Ui.FindWindow<T>();
        }

        // The fight server's notice of the own hero, as NetBattleActor handles it.
        static Actor SpawnSelf(int hp, int maxHp)
        {
            // Actor id 7 is the own hero; AddBuff(7, ...) depends on it.
            return Spawn(7, true, hp, maxHp);
        }

        static Actor Spawn(int actorId, bool self, int hp, int maxHp)
        {
            var msg = new FC_PVP_NoticeActorData_Msg();
            msg.data = new ActorData();
            msg.data.actor_id = actorId;
            msg.data.skin_id = 1000;
            msg.data.actor_type = EActorType.Hero;
            msg.data.is_self = self ? 1 : 0;
            msg.data.self_camp = 1;
            msg.data.cur_hp = hp;
            msg.data.max_hp = maxHp;
            msg.data.level = 3;
            msg.data.nick_name = self ? "hunter" : "friend";
            // The skill indexes are 1 to 3. The bar then shows three icons, and index 1 is Skill1.
            for (int i = 1; i <= 3; i++)
            {
                msg.data.skill_list.Add(new SkillInfo { skill_index = i, skill_level = 1 });
            }
            Net.Get().DispatchNetMsg(msg);
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(actorId) != null, 100, "actor " + actorId);
            return SingletonObject<ActorMgr>.Get().FindActor(actorId);
        }

        // A window is loaded and shown on top, found by type and name, hidden, and popped by Esc.
        [Fact]
        public void WindowIsShownFoundHiddenAndPoppedByEsc()
        {
            LoadScene("Login");
            UIConfirmWindow confirm = Ui.ShowWindow<UIConfirmWindow>();
            Assert.Same(confirm, Ui.FindWindow(EWindow.UIConfirmWindow));
            Assert.Same(confirm.transform.parent, Ui.transform);
            Assert.True(Ui.IsWindowVisible(EWindow.UIConfirmWindow));
            Assert.Same(confirm, Ui.GetStackTopWindow());
            Assert.Same(confirm, Ui.GetFocusWindow());

            Ui.HideWindow<UIConfirmWindow>();
            Assert.False(confirm.IsVisible());
            Assert.Null(Ui.GetStackTopWindow());
            // Showing by enum returns the instance already loaded, not a new one.
            Assert.Same(confirm, Ui.ShowWindow(EWindow.UIConfirmWindow));

            // Esc is held for one frame and then released. The window is hidden but stays loaded,
            // so FindWindow still finds it.
            EngineHost.SetKey(KeyCode.Escape, true);
            World.Frames(1);
            EngineHost.SetKey(KeyCode.Escape, false);
            World.Frames(1);
            Assert.False(confirm.IsVisible());
            Assert.Same(confirm, Ui.FindWindow<UIConfirmWindow>());
        }

        // Layers order the panels (a Top window stays above a Normal one shown later); a window of another domain is dropped.
        [Fact]
        public void LayersOrderDepthsAndOtherDomainWindowsAreDropped()
        {
            LoadScene("Login");
            UIConfirmWindow confirm = Ui.ShowWindow<UIConfirmWindow>();
            confirm.windowLayer = UIWindow.EWindowLayer.Top;
            UIGMCmdWindow gm = Ui.ShowWindow<UIGMCmdWindow>();
            Assert.True(confirm.GetDepth() > gm.GetDepth());
            // A window's depth is its first panel's sorting order.
            Assert.Equal(confirm.GetDepth(), confirm.panels[0].sortingOrder);

            // UIBattleLevelWindow belongs to another domain, so in the Login scene it is not made
            // at all.
            UIBattleLevelWindow level = Ui.GetWindow<UIBattleLevelWindow>();
            Assert.Null(level);
            Assert.Null(Ui.FindWindow(EWindow.UIBattleLevelWindow));
        }

        // A window with a background, click-close and the popup effect: the background fades in, the window scales up, a click outside hides it.
        [Fact]
        public void BackgroundPopupAndClickOutsideClose()
        {
            LoadScene("Login");
            UIGMCmdWindow gm = Ui.ShowWindow<UIGMCmdWindow>();
            UITexture bg = gm.transform.GetChild(0).GetComponent<UITexture>();
            UIWindowClickHide outside = gm.transform.GetChild(1).GetComponent<UIWindowClickHide>();
            Assert.NotNull(bg);
            Assert.NotNull(outside);
            World.Frames(2);
            // Two frames into the popup the scale is between 0.9 and 1.
            Assert.True(gm.transform.localScale.x < 1f && gm.transform.localScale.x >= 0.9f, "popup starts small: " + gm.transform.localScale);
            World.Frames(15);
            Assert.Equal(1f, gm.transform.localScale.x, 3);
            // The background ends at alpha 160 / 255, about 0.63.
            Assert.Equal(160f / 255f, bg.alpha, 2);

            Click(outside, ".");
            Assert.False(gm.IsVisible());
        }

        // The confirm window shows its text; OK runs the OK callback only, Cancel the cancel one; both hide it.
        [Fact]
        public void ConfirmWindowRunsTheCallbackOfTheButton()
        {
            LoadScene("Login");
            int ok = 0, cancel = 0;
            Ui.ShowConfirmWindow("Quit?", () => ok++, () => cancel++);
            UIConfirmWindow win = Shown<UIConfirmWindow>();
            Assert.Equal("Quit?", win.msgLabel.text);

            Click(win, "BtnOK");
            Assert.Equal(1, ok);
            Assert.Equal(0, cancel);
            Assert.False(win.IsVisible());

            // Only an OK callback is given here. Cancel must hide the window without running it.
            Ui.ShowConfirmWindow("Again?", () => ok++);
            Shown<UIConfirmWindow>();
            // The same window instance is shown again, so the earlier reference still works.
            Click(win, "BtnCancel");
            Assert.Equal(1, ok);
            Assert.False(win.IsVisible());
        }

        // UI.ShowMsg's text shows in the message window's label in its colour; the window hides after the duration.
        [Fact]
        public void MessageWindowShowsItsTextThenHides()
        {
            LoadScene("Login");
            Ui.ShowMsg("关卡尚未解锁", 1f, Color.red);
            World.RunUntil(() => Ui.IsWindowVisible(EWindow.UIMsgWindow), 30, "message window");
            UILabel label = Ui.FindWindow(EWindow.UIMsgWindow).GetComponentInChildren<UILabel>();
            Assert.Equal("关卡尚未解锁", label.text);
            Assert.Equal(Color.red, label.color);
            // The message must still show after 25 frames and be gone within 10 more.
            World.Frames(25);
            Assert.True(Ui.IsWindowVisible(EWindow.UIMsgWindow));
            World.RunUntil(() => !Ui.IsWindowVisible(EWindow.UIMsgWindow), 10, "message hidden after 1 s");
        }

        // The message dialog shows its text; its OK button closes it.
        [Fact]
        public void MessageDialogClosesOnItsButton()
        {
            LoadScene("Login");
            Ui.ShowMsgDialogWindow("网络断开");
            World.RunUntil(() => Ui.IsWindowVisible(EWindow.UIMsgDialogWindow), 30, "message dialog");
            UIWindow dialog = Ui.FindWindow(EWindow.UIMsgDialogWindow);
            Assert.Equal("网络断开", dialog.GetComponentInChildren<UILabel>().text);
            Click(dialog, "BtnOK");
            Assert.False(dialog.IsVisible());
        }

        // The battle window follows the own actor's HP and level.
        [Fact]
        public void BattleWindowShowsTheOwnActorsHP()
        {
            EnterBattle();
            Actor self = SpawnSelf(150, 200);
            UIBattleWindow win = Shown<UIBattleWindow>();
            Assert.Equal("150/200", win.hpLabel.text);
            // 150 / 200 = 0.75, and after the change 50 / 200 = 0.25.
            Assert.Equal(0.75f, win.hpSlider.value, 3);
            Assert.Equal("3", win.labelLevel.text);

            // No frame passes here, so the label and slider must follow the value change at once.
            self.curHP.value = 50;
            Assert.Equal("50/200", win.hpLabel.text);
            Assert.Equal(0.25f, win.hpSlider.value, 3);
        }

        // After the white screen the skill bar holds the carried skills; a click on an icon uses its skill.
        [Fact]
        public void SkillIconClickUsesTheSkill()
        {
            EnterBattle();
            Actor self = SpawnSelf(100, 100);
            UIBattleSkillBarWindow bar = Shown<UIBattleSkillBarWindow>();
            World.RunUntil(() => bar.GetComponentsInChildren<UIBattleSkillBarIcon>().Length == 3, 60, "three skill icons");
            UIBattleSkillBarIcon icon = bar.GetComponentsInChildren<UIBattleSkillBarIcon>()[0];
            Assert.Equal(EActorSkill.Skill1, icon.GetSkillType());
            Assert.Equal(self.actorInfo.GetSkillInfo(1).skillID, icon.GetSkillID());

            int before = SingletonObject<DataCenterBattleTmp>.Get().selfUseSkillCount.value;
            Click(icon, ".");
            Assert.Equal(before + 1, SingletonObject<DataCenterBattleTmp>.Get().selfUseSkillCount.value);
            Assert.Equal(EActorSkill.Skill1, self.curSkillType);

            // a cooling skill is not used
            self.SetCurSkillType(EActorSkill.Null);
            bar.EnterCD(EActorSkill.Skill1, 5f, 5f);
            Click(icon, ".");
            Assert.True(icon.IsCooling());
            Assert.Equal(EActorSkill.Null, self.curSkillType);
        }

        // The head bar follows its actor on screen and shows the HP; a damage number is shown over it.
        [Fact]
        public void HeadBarFollowsItsActorAndShowsDamage()
        {
            EnterBattle();
            SpawnSelf(100, 100);
            Actor friend = Spawn(8, false, 80, 100);
            UIHeadBarWindow win = Shown<UIHeadBarWindow>();
            // The bar is picked by the friend's name, since the own hero has a bar as well.
            UIActorHeadBar bar = win.GetComponentsInChildren<UIActorHeadBar>().First(b => b.labelName.text == friend.GetUserName());
            friend.curHP.value = 40;
            Assert.Equal("40", bar.labelHPValue.text);
            // 40 / 100 = 0.4.
            Assert.Equal(0.4f, bar.sliderHP.value, 3);

            // The bar's position is read after a frame so its placement has settled. Then the
            // actor moves 3 units and the bar must follow within one frame.
            World.Frames(1);
            Vector3 before = bar.transform.localPosition;
            friend.transform.position += new Vector3(3f, 0f, 0f);
            World.Frames(1);
            Assert.True(Mathf.Abs(bar.transform.localPosition.x - before.x) > 1f, "bar moved with its actor: " + before + " -> " + bar.transform.localPosition);

            friend.nodeUI.ShowDamage(35);
            World.RunUntil(() => bar.GetComponentInChildren<UIHeadLabelNormal>() != null, 30, "damage number");
            Assert.Equal("35", bar.GetComponentInChildren<UIHeadLabelNormal>().label.text);
        }

        // The server offers buffs; the first click on one selects it, the second sends the choice.
        [Fact]
        public void BuffChoiceSendsItsMessageOnTheSecondClick()
        {
            EnterBattle();
            var msg = new FC_PVP_NoticeSceneRewardBuffList_Msg();
            msg.data = new IntVector();
            msg.data.data.AddRange(new[] { 1, 2, 3 });
            Net.Get().DispatchNetMsg(msg);
            UIBattleSelectBuffWindow win = Shown<UIBattleSelectBuffWindow>();
            UIBattleSelectBuffItem[] items = win.GetComponentsInChildren<UIBattleSelectBuffItem>();
            Assert.Equal(3, items.Length);
            // The items take clicks only once their colliders are enabled after the roll.
            World.RunUntil(() => items.All(i => i.boxCollider.isEnabled), 120, "buffs rolled");

            // Anything sent while the window opened is dropped, so the null check below means no
            // choice was sent.
            Queued().Clear();
            // The first click only selects; nothing is sent until the second click on the same
            // item.
            Click(items[1], "boxCollider");
            Assert.True(items[1].textureSelected.gameObject.activeSelf);
            Assert.Null(Sent<CF_PVP_ChoseSceneRewardBuffId_Msg>());
            Click(items[1], "boxCollider");
            // items[1] holds buff 2 from the list {1, 2, 3}.
            Assert.Equal(2, Sent<CF_PVP_ChoseSceneRewardBuffId_Msg>().data);
        }

        // The final reward notice shows the success window with its rewards; a second battle's rewards replace the first's.
        [Fact]
        public void SuccessWindowListsItsRewards()
        {
            EnterBattle();
            SpawnSelf(100, 100);
            SendFinalReward(new[] { 1, 2 }, new[] { 0, 2 });
            UIBattleFinalSuccessWindow win = Shown<UIBattleFinalSuccessWindow>();
            UIBattleFinalContentSuccess content = win.contentSuccess;
            // The item rewards only appear after a realtime second, hence the larger limit.
            World.RunUntil(() => content.GetComponentsInChildren<UIBattleFinalWindowItem>().Length == 2, 2000, "item rewards (after a realtime second)");
            World.RunUntil(() => content.GetComponentsInChildren<UIBattleFinalWindowBuf>().Length == 2, 100, "buff rewards");
            // Every item reward carries a count of 5, set in SendFinalReward.
            Assert.Equal("5", content.GetComponentsInChildren<UIBattleFinalWindowItem>()[0].labelCount.text);

            // a second result while the window lives (e.g. saved, then won): its rewards replace the first's
            SendFinalReward(new[] { 3 }, new[] { 12 });
            World.RunUntil(() => content.GetComponentsInChildren<UIBattleFinalWindowItem>().Length == 0, 300, "tables cleared");
            // The tabs are switched to rebuild the reward and damage tables from the newer result.
            Click(win, "BtnButtonReward");
            Click(win, "BtnButtonDamage");
            World.Frames(10);
            Assert.Single(content.GetComponentsInChildren<UIBattleFinalWindowItem>());
            Assert.Single(content.GetComponentsInChildren<UIBattleFinalWindowBuf>());
        }

        static void SendFinalReward(int[] buffs, int[] items)
        {
            var msg = new FC_PVP_FinalRewardUI_Msg();
            msg.data = new PVPFinalRewardUI();
            msg.data.map_level_id = 101;
            msg.data.victory_flag = 1;
            foreach (int b in buffs)
            {
                msg.data.buff_list.Add(new IntKeyValuePair { key = b, value = 0 });
            }
            foreach (int i in items)
            {
                // Item rewards always count 5 and buffs 0.
                msg.data.monster_drop.Add(new IntKeyValuePair { key = i, value = 5 });
            }
            Net.Get().DispatchNetMsg(msg);
        }

        // A level chosen opens the level window; starting the hunt stores the match command for that level.
        [Fact]
        public void LevelChosenOpensTheLevelWindowAndStoresTheMatchCommand()
        {
            LogIn();
            ConfigLevel level = SingletonObject<Config>.Get().level.Find(101);
            Ui.GoToLevel(level);
            World.Frames(2);
            // Level 101's unlock level is not passed yet, so GoToLevel opens nothing.
            Assert.Null(Ui.FindWindow<UIBattleLevelWindow>());

            SingletonObject<DataCenterLevel>.Get().passLevelList.Add(level.unlock_level);
            Ui.GoToLevel(level);
            UIBattleLevelWindow win = Shown<UIBattleLevelWindow>();
            Assert.Equal(101, SingletonObject<DataCenterLevel>.Get().selectedLevelID.value);
            // The selected level is also kept in PlayerPrefs under "LevelID".
            Assert.Equal(101, PlayerPrefs.GetInt("LevelID"));

            Click(win, "BtnStartHunt");
            World.RunUntil(() => SingletonObject<DataCenterEnterMapToken>.Get().GetPlayerEnterMatchCmd() != null, 30, "match command");
            Assert.Equal(101, SingletonObject<DataCenterEnterMapToken>.Get().GetPlayerEnterMatchCmd().map_level_id);
        }

        // Entering a copy map shows the loading screen with the level's name, a tip and the progress, then the battle.
        [Fact]
        public void LoadingScreenShowsTheLevelThenLoadsTheBattle()
        {
            LoadScene("Login");
            SendEnterCopyMap();
            UIBattleLoadingWindow win = Shown<UIBattleLoadingWindow>();
            Assert.Equal(SingletonObject<Config>.Get().level.Find(101).level_name, win.labelMsg.text);
            Assert.NotEqual("", win.tipLabel.text);
            World.Frames(1);
            Assert.StartsWith("加载中:", win.progressLabel.text);
            World.RunUntil(() => SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle && Ui.IsWindowVisible(EWindow.UIBattleWindow), 1500, "battle");
        }

        // Moving the music slider of the settings window stores the volume in the settings and PlayerPrefs.
        [Fact]
        public void SettingsWindowSavesAVolume()
        {
            EnterBattle();
            UIBattleSettingWindow win = Ui.ShowWindow<UIBattleSettingWindow>();
            win.musicVolumeSlider.value = 0.3f;
            Assert.Equal(0.3f, SingletonObject<DataCenterSetting>.Get().GetMusicVolume(), 3);
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("SettingMusicVolume"), 3);
        }

        // A ready guide startor opens the guide mask on its anchor; a click in the hole reaches the anchor and ends the guide.
        [Fact]
        public void GuideStartorOpensTheMaskOnItsAnchor()
        {
            LogIn();
            SingletonObject<DataCenterLevel>.Get().passLevelList.Add(100);
            SingletonObject<DataCenterLevel>.Get().passLevelList.Add(101);
            Ui.GoToLevel(SingletonObject<Config>.Get().level.Find(101));
            UIBattleLevelWindow level = Shown<UIBattleLevelWindow>();
            UIGuideMaskWindow mask = Shown<UIGuideMaskWindow>();
            UIGuideAnchor anchor = level.GetComponentInChildren<UIGuideAnchor>();
            Assert.Equal(anchor.transform.position, mask.guideMask.transform.position);

            Queued().Clear();
            // The mouse goes to the anchor's screen point so the click lands in the mask's hole.
            // The frame lets the input be read before the click.
            Vector3 hole = Ui.uiCamera.WorldToScreenPoint(anchor.transform.position);
            EngineHost.SetMousePosition(hole);
            World.Frames(1);
            Click(mask, ".");
            Assert.True(anchor.IsFinished());
            Assert.False(mask.IsVisible());
            Assert.NotNull(Sent<CG_PassGuidePoint_Msg>());
        }

        // A chat message is sent on its channel; the channel's CD and a chat lock refuse the next ones.
        [Fact]
        public void ChatMessageIsSentWithCDAndLockHonoured()
        {
            EnterBattle();
            UIChatInput chat = ResLoader.LoadFromAll<UIChatInput>("UI/Controls", "UIChatInput", Ui.transform);
            chat.SetChannel(EChatChannel.Fight);
            chat.input.value = "hello";
            Assert.True(chat.SendMsg(0));
            Assert.Equal("", chat.input.value);
            Assert.Equal("hello", Sent<CF_SendChat_Cmd>().data.chat_content);

            Queued().Clear();
            chat.input.value = "again";
            Assert.False(chat.SendMsg(0));
            Assert.Empty(Queued());
            World.Frames(1);
            Assert.False(chat.sendButton.isEnabled);

            // The lock ends 60 s after the server time. Switching to Team means the Fight
            // channel's CD is not what refuses this send.
            SingletonObject<DataCenterChatMsg>.Get().SetChatLockEndTime(GateHelper.GetServerUTCTime() + 60);
            chat.SetChannel(EChatChannel.Team);
            Assert.False(chat.SendMsg(0));
            Assert.Empty(Queued());
            Assert.Equal("again", chat.input.value);
        }

        // A page of the post XML is rendered into a UIWebView: a title, then a label, stacked down the table.
        [Fact]
        public void PostPageIsRenderedIntoTheWebView()
        {
            LogIn();
            DataCenterPost post = SingletonObject<DataCenterPost>.Get();
            // The pages are emptied so pages[0] is the page loaded below.
            post.pages.Clear();
            post.Load("<Root><Page ID=\"p1\" Title=\"News\"><Title>Update</Title><Label FontSize=\"20\">New levels</Label></Page></Root>");
            UIWebView view = ResLoader.LoadFromAll<UIWebView>("UI/Controls", "UIWebView", Ui.transform);
            view.ShowPage(post.pages[0]);
            World.Frames(2);

            UIWebViewTitle title = view.GetComponentInChildren<UIWebViewTitle>();
            UIWebViewLabel label = view.GetComponentInChildren<UIWebViewLabel>();
            Assert.Equal("Update", title.label.text);
            Assert.Contains("New levels", label.GetComponentInChildren<UILabel>().text);
            // A lower y means the label is stacked below the title.
            Assert.True(label.transform.localPosition.y < title.transform.localPosition.y);
        }

        // The web browser window shows its title and loads its page.
        [Fact]
        public void WebBrowserWindowShowsItsTitleAndPage()
        {
            LoadScene("Login");
            // The property is set before Show, and the labels are checked right after Show with no
            // frame in between.
            UICommonWebBrowserWindow win = Ui.GetWindow<UICommonWebBrowserWindow>();
            win.SetProperty("Privacy", "https://example.com/privacy");
            win.Show();
            Assert.Equal("Privacy", win.labelTitle.text);
            UICommonWebBrowserItem page = win.GetComponentInChildren<UICommonWebBrowserItem>();
            Assert.Equal("Privacy", page.labelTitle.text);
            Assert.True(page.toggle.value);
        }

        // A rise of the fight power opens the power window, whose rolling number reaches the new value.
        [Fact]
        public void RollingNumberReachesItsValue()
        {
            LogIn();
            DataCenterPlayerInfo info = SingletonObject<DataCenterPlayerInfo>.Get();
            // The wait is for the lobby's pulled power, then 30 frames so its own rises have
            // passed before the test's rise of 34.
            World.RunUntil(() => info.power.value > 0, 120, "the lobby's data pulled (hero power)");
            World.Frames(30);
            int from = info.power.value;
            int to = from + 34;
            info.power.value = to;
            UIPowerIncWindow win = Shown<UIPowerIncWindow>();
            Assert.Equal("34", win.incLabel.text);
            World.RunUntil(() => win.powerLabel.curNumber == to, 300, "number rolled");
            World.Frames(30);
            // For each active digit, the label lowest on the y axis is taken as the one showing.
            // The digits joined must read the final value.
            string shown = string.Concat(win.powerLabel.numbers.Where(n => n.gameObject.activeSelf)
                .Select(n => n.labels.OrderBy(l => l.transform.localPosition.y).First().text));
            Assert.Equal(to.ToString(), shown);

            // hidden while it rolls, it rolls again when the next rise shows it
            info.power.value = to + 34;
            World.Frames(3);
            win.Hide();
            World.Frames(2);
            info.power.value = to + 68;
            win = Shown<UIPowerIncWindow>();
            World.RunUntil(() => win.powerLabel.curNumber == to + 68, 300, "number rolled after a hide");
        }

        // A QR code image is made from a text (UTF-8): the texture the image shows reads back as that text.
        [Fact]
        public void QRCodeImageIsMadeFromAText()
        {
            LoadScene("Login");
            UIBarCodeImage image = ResLoader.LoadFromAll<UIBarCodeImage>("UI/Controls", "UIBarCodeImage", Ui.transform);
            string url = "https://example.com/invite?id=42&name=钟馗";
            image.SetUrl(url);
            Texture2D tex = (Texture2D)image.barCode.mainTexture;
            // The pixels are read through the private field "mPixels" of Texture2D, so renaming
            // that field breaks this test.
            Color32[] pixels = (Color32[])typeof(Texture2D).GetField("mPixels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tex);
            // a texture's rows go bottom-up, an image's top-down
            byte[] gray = new byte[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                // A texture's rows run bottom-up and the reader expects top-down rows, so pixel i,
                // which sits in row i / width from the bottom, is moved to row height - 1 - i /
                // width from the top. For example, with width 4 and height 3, pixel 0 goes to
                // index 8 and pixel 5 goes to index 5. Only the red channel is kept, as one grey
                // byte per pixel.
                gray[(tex.height - 1 - i / tex.width) * tex.width + i % tex.width] = pixels[i].r;
            }
            var bitmap = new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(new ZXing.RGBLuminanceSource(gray, tex.width, tex.height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8)));
            Assert.Equal(url, new ZXing.QrCode.QRCodeReader().decode(bitmap).Text);
        }

        // The GM window sends the typed command to the gate.
        [Fact]
        public void GMWindowSendsItsCommand()
        {
            LogIn();
            UIGMCmdWindow win = Ui.ShowWindow<UIGMCmdWindow>();
            win.mGMCmdInput.value = "AddItem 1 5";
            Click(win, "BtnSendGMCmd");
            Assert.Equal("AddItem 1 5", Sent<CG_GMCmd_Msg>().data);
        }

        // The short-key window, opened from the settings window, takes the key pressed on a selected input (a key
        // taken twice goes back to the other input) and OK stores it where the battle's key move reads it.
        [Fact]
        public void ShortKeyWindowChangesTheKeyTheBattleReads()
        {
            LoadScene("Login");
            DataCenterSetting setting = SingletonObject<DataCenterSetting>.Get();
            // All seven short keys and the mouse mode are kept here and put back in finally. They
            // live in the settings singleton and PlayerPrefs, which the other tests read.
            KeyCode[] saved = Enumerable.Range(0, 7).Select(i => setting.GetShortKeyCode((EShortKey)i)).ToArray();
            bool mouse = setting.GetMoveMouseCtrl();
            try
            {
                Click(Ui.ShowWindow<UIBattleSettingWindow>(), "BtnShortKey");
                UIBattleSettingShortKeyWindow win = Shown<UIBattleSettingShortKeyWindow>();
                Click(win, "BtnToggleKeyChanged");
                PressOn(win.inputKeys[(int)EShortKey.MoveU], KeyCode.I);
                // The key already held by MoveD is pressed on MoveL. The two keys swap, so MoveL
                // gets MoveD's old key and MoveD gets MoveL's, as the asserts check against saved.
                PressOn(win.inputKeys[(int)EShortKey.MoveL], setting.GetShortKeyCode(EShortKey.MoveD));
                Click(win, "BtnOK");
                Assert.Equal(KeyCode.I, setting.GetShortKeyCode(EShortKey.MoveU));
                Assert.Equal(saved[(int)EShortKey.MoveD], setting.GetShortKeyCode(EShortKey.MoveL));
                Assert.Equal(saved[(int)EShortKey.MoveL], setting.GetShortKeyCode(EShortKey.MoveD));
                Assert.Equal("I", PlayerPrefs.GetString("SettingMoveU"));
            }
            finally
            {
                for (int i = 0; i < saved.Length; i++)
                {
                    setting.SetShortKey((EShortKey)i, saved[i]);
                }
                setting.SaveShortKeys();
                setting.SetMoveMouseCtrl(mouse);
            }
        }

        static void PressOn(UIInput input, KeyCode key)
        {
            // The input is selected only while the key is pressed and released, so later presses
            // do not reach it.
            input.isSelected = true;
            EngineHost.SetKey(key, true);
            World.Frames(1);
            EngineHost.SetKey(key, false);
            World.Frames(1);
            input.isSelected = false;
        }

        // After a pass-level the pass-map notice opens the level select window with the opened chapter and its levels.
        [Fact]
        public void LevelSelectWindowOpensAfterAPassLevel()
        {
            LogIn();
            // The flag lets the pass-map notice open the window, and it is reset at the end.
            SingletonObject<DataCenterBattle>.Get().showSelectLevelWindow = true;
            var msg = new GC_NoticePassMapList_Msg();
            msg.data = new IntMap();
            // Passed levels are sent as bit sets of 32 levels per key. Level 100 is key 100 / 32 =
            // 3 with value 1 << (100 % 32) = 1 << 4 = 16.
            msg.data.data.Add(new IntKeyValuePair { key = 100 / 32, value = 1 << (100 % 32) });
            Net.Get().DispatchNetMsg(msg);
            UIBattleLevelSelectWindow win = Shown<UIBattleLevelSelectWindow>();
            ConfigChapter chapter = SingletonObject<Config>.Get().chapter.Find(1);
            Assert.Equal("第1章 " + chapter.name, win.labelChapterName.text);
            World.RunUntil(() => win.GetComponentsInChildren<UIBattleLevelSelectItem>().Length == 2, 60, "the chapter's levels");
            Assert.Equal(new[] { SingletonObject<Config>.Get().level.Find(101).level_name, SingletonObject<Config>.Get().level.Find(102).level_name },
                win.GetComponentsInChildren<UIBattleLevelSelectItem>().Select(i => i.nameLabel.text));
            SingletonObject<DataCenterBattle>.Get().showSelectLevelWindow = false;
        }

        // The battle window's high wave shows its banner and starts its music.
        [Fact]
        public void BattleWindowShowsTheHighWave()
        {
            EnterBattle();
            SpawnSelf(100, 100);
            UIBattleWindow win = Shown<UIBattleWindow>();
            Assert.False(win.highWave.gameObject.activeSelf);
            win.ShowHighWave(true);
            Assert.True(win.highWave.gameObject.activeSelf);
            Assert.True(win.highWaveBGM.gameObject.activeSelf);
        }

        // Each addiction prevention code shows its own tip (the night ban, the 1.5 hours, the pay limits, pay closed).
        [Fact]
        public void AddictionWindowShowsTheTipOfEachCode()
        {
            LoadScene("Login");
            EResponseCode[] codes = { EResponseCode.BanMinorLoginAtNight, EResponseCode.MinorOnlineSecondsLimit, EResponseCode.BanAge8PayMoney,
                EResponseCode.Age16SinglePayLimit, EResponseCode.Age16MonthPayLimit, EResponseCode.Age18SinglePayLimit,
                EResponseCode.Age18MonthPayLimit, EResponseCode.PaySystemClosed };
            var texts = new List<string>();
            foreach (EResponseCode code in codes)
            {
                Net.Get().ProcessErrorResponse(code);
                UIAddictionPreventionWindow win = Shown<UIAddictionPreventionWindow>();
                // The wait is for a tip not seen before, so the previous code's text left in the
                // label cannot pass. The texts are stored in the order of codes, which the asserts
                // below index.
                World.RunUntil(() => win.textLabel.text != "" && !texts.Contains(win.textLabel.text), 30, code + "'s own tip");
                texts.Add(win.textLabel.text);
                Click(win, "BtnConfirm");
            }
            Assert.Contains("22点", texts[0]);
            Assert.Contains("1.5小时", texts[1]);
            Assert.Contains("未满8周岁", texts[2]);
            Assert.Matches("未满16周岁.*单次", texts[3]);
            Assert.Matches("未满16周岁.*本月", texts[4]);
            Assert.Matches("未满18周岁.*单次", texts[5]);
            Assert.Matches("未满18周岁.*本月", texts[6]);
            Assert.Contains("关闭", texts[7]);
        }

        // The victory's result window loads the final camera, which shows the own hero away from the level (y -1000)
        // and moves its camera to that hero's distance.
        [Fact]
        public void VictoryLoadsTheFinalCameraWithTheOwnHero()
        {
            EnterBattle();
            SpawnSelf(100, 100);
            SendFinalReward(new int[0], new int[0]);
            Shown<UIBattleFinalSuccessWindow>();
            UIBattleFinalCamera cam = null;
            // The loop keeps the camera it finds. Its actor camera must reach z 1.6 before the
            // checks.
            World.RunUntil(() => (cam = UnityEngine.Object.FindObjectOfType<UIBattleFinalCamera>()) != null && cam.actorCamera.transform.localPosition.z == 1.6f,
                300, "final camera at the hero");
            Assert.Equal(-1000f, cam.transform.position.y);
            Assert.Equal(1, cam.GetComponentInChildren<Actor>().actorInfo.id);
        }

        // A level NPC (the merchant, active) gets its trigger at its place; the own hero stepping in shows the NPC's guide.
        [Fact]
        public void NPCTriggerShowsItsGuideWhenTheHeroStepsIn()
        {
            EnterBattle();
            Actor self = SpawnSelf(100, 100);
            var msg = new FC_PVP_NoticeActorData_Msg();
            msg.data = new ActorData { actor_id = 30, skin_id = 4001001, actor_type = EActorType.NPC, npc_id = 1, cur_hp = 1, max_hp = 1,
                npc_activation_flag = 1, interactive_left_count = 1 };
            // The merchant stands at x -4. The hero moved to x -2, two units away, is what must
            // show the guide.
            msg.data.position = Util.LocalToNet(new Vector3(-4, 0, 0));
            Net.Get().DispatchNetMsg(msg);
            Actor npc = null;
            World.RunUntil(() => (npc = SingletonObject<ActorMgr>.Get().FindActor(30)) != null && npc.npcTrigger != null, 100, "the merchant's trigger");
            Assert.Equal(npc.GetPos(), npc.npcTrigger.transform.position);
            Assert.False(Ui.IsWindowVisible(EWindow.UIBattleNPCGuideWindow));
            self.SetPos(new Vector3(-2, 0, 0));
            World.RunUntil(() => Ui.IsWindowVisible(EWindow.UIBattleNPCGuideWindow), 100, "the NPC's guide");
        }

        // In mouse mode a press on the battle window walks the own hero to the ground under the mouse.
        [Fact]
        public void PressOnTheBattleWindowWalksTheHeroThere()
        {
            EnterBattle();
            Actor self = SpawnSelf(100, 100);
            GameObject ground = Shown<UIBattleWindow>().transform.Find("clickTerrain").gameObject;
            SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(true);
            EngineHost.SetMousePosition(new Vector3(900, 200, 0));
            // The ground point is taken before the press and must be more than 2 units from the
            // hero, so the walk is a real move.
            Vector3 point = SingletonObject<ActorController>.Get().GetTerrainHitPoint();
            Assert.True(Vector3.Distance(point, self.GetPos()) > 2f, "ground point " + point);
            // The mouse button is held down while the press is notified, and released after.
            EngineHost.SetMouseButton(0, true);
            UICamera.Notify(ground, "OnPress", true);
            UICamera.Notify(ground, "OnPress", false);
            EngineHost.SetMouseButton(0, false);
            World.RunUntil(() => Vector3.Distance(self.GetPos(), point) < 0.1f, 300, "the hero at " + point + " (at " + self.GetPos() + ")");
        }

        // In the novice level the move guide shows the chosen mode's text (with keys: the direction keys').
        [Fact]
        public void MoveGuideShowsTheTextOfTheKeys()
        {
            LoadScene("Login");
            Net.Get().DispatchNetMsg(new FC_PVP_EnterCopyMap_Msg { data = new EnterCopyMapToken { map_level_id = 100, map_scene_id = 1000001 } });
            World.RunUntil(() => Ui != null && Ui.IsWindowVisible(EWindow.UIGuideSelectCtrlModeWindow), 1500, "control mode choice");
            Click(Ui.FindWindow(EWindow.UIGuideSelectCtrlModeWindow), "BtnSelectKeyboard");
            UIBattleGuideWindow guide = Ui.FindWindow<UIBattleGuideWindow>();
            World.RunUntil(() => guide.msgLabel.gameObject.activeSelf && guide.msgLabel.text != "", 100, "the move guide");
            Assert.Equal("按住方向键移动到光圈处", guide.msgLabel.text);
            // The level info and mouse mode are reset for the tests that follow.
            SingletonObject<DataCenterLevel>.Get().mapLevelInfo = null;
            SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(true);
        }

        // A buff of the 头像 slot (战意) on the own hero shows in the battle window's buff list.
        [Fact]
        public void HeadBuffShowsInTheBattleWindow()
        {
            EnterBattle();
            SpawnSelf(100, 100);
            UIBattleWindow win = Shown<UIBattleWindow>();
            AddBuff(7, 2);
            World.RunUntil(() => win.buffListPanel.GetComponentInChildren<UIBuffListItem>() != null, 30, "a buff in the list");
            Assert.Equal("战意", win.buffListPanel.GetComponentInChildren<UIBuffListItem>().GetBuff().info.name);
        }

        static void AddBuff(int actorId, int buffId)
        {
            Net.Get().DispatchNetMsg(new FC_PVP_AddBuffInst_Msg { data = new AddBuffInstMsg { raiser_actor_id = actorId, target_actor_id = actorId,
                buff_id = buffId, layer = 1, left_ms = 10000000, source_skill_index = 1 } });
        }

        // 正向箭矢 (Buff 11) makes the hero's weapon fire two sword waves side by side in place of its one.
        [Fact]
        public void ForwardArrowBuffFiresTwoSwordWavesSideBySide()
        {
            EnterBattle();
            Actor self = SpawnSelf(100, 100);
            // The weapon may come only after the spawn, so the wait is needed before Attack.
            World.RunUntil(() => self.nodeWeaponMgr.curWeapon != null, 30, "weapon 0");
            AddBuff(7, 11);
            self.nodeWeaponMgr.curWeapon.Attack(EActorState.Skill0);
            World.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Bullet>().Length > 0, 30, "shots");
            Bullet[] shots = UnityEngine.Object.FindObjectsOfType<Bullet>();
            Assert.Equal(2, shots.Length);
            Assert.Equal(0.6f, Vector3.Distance(shots[0].transform.position, shots[1].transform.position), 2);
        }
    }
}
