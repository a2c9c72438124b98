using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Scene routing, config tables and their export, the Lua host, assets, player storage, version check and
    // downloads, the platform bridge.
    public class StartTests : IDisposable
    {
        static readonly List<string> sTempDirs = new List<string>();

        // The folders a test made are removed after it.
        public void Dispose()
        {
            foreach (string dir in sTempDirs)
            {
                Directory.Delete(dir, true);
            }
            sTempDirs.Clear();
        }

        // The player's start: Installer loads the tables, checks the version and goes to Login, where the login window shows.
        static void Boot()
        {
            World.LoadScene("Installer");
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow), 900, "login window");
        }

        // Runs the body with the engine's asset folder (Application.dataPath) at another place, then puts it back.
        static void WithDataPath(string dataPath, Action body, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
        {
            string before = Application.dataPath;
            RuntimePlatform platformBefore = Application.platform;
            EngineHost.Setup(dataPath, Application.persistentDataPath, platform);
            try
            {
                body();
            }
            finally
            {
                EngineHost.Setup(before, Application.persistentDataPath, platformBefore);
            }
        }

        static string TempDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "yxlr-" + name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            sTempDirs.Add(dir);
            return dir;
        }

        static string ResourcesAsset
        {
            get { return Path.Combine(World.ProjectRoot, "src", "Assets", "FrameWork", "ResourcesAsset"); }
        }

        // A row as the binary tables hold it: two rows are the same when these bytes are.
        static byte[] RowBytes(ConfigRow row)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            row.BinaryWrite(writer);
            writer.Flush();
            return stream.ToArray();
        }

        // ---- scene routing ----

        // Login builds a new GlobalObject each time it is entered; the loading scene keeps it and opens its windows.
        [Fact]
        public void EachDomainSetsUpItsScene()
        {
            Boot();
            GlobalObject first = SingletonObject<GlobalObject>.Get();

            ResLoader.LoadSceneWithLoading("Battle", 1, "test", LevelStartor.EDomain.Battle);
            World.RunUntil(() => SingletonObject<LevelStartor>.Get() != null && SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Loading, 60, "loading scene");
            World.Frames(1);
            Assert.True(SingletonObject<UI>.Get().IsWindowVisible(EWindow.UIBattleLoadingWindow));
            Assert.True(SingletonObject<UI>.Get().IsWindowVisible(EWindow.UITouchEffectWindow));
            Assert.Same(first, SingletonObject<GlobalObject>.Get());

            ResLoader.LoadLogin();
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow), 120, "login window again");
            Assert.NotSame(first, SingletonObject<GlobalObject>.Get());
            Assert.NotNull(SingletonObject<LuaGlobal>.Get());
        }

        // Pauses nest: the game stays paused until every one is lifted.
        [Fact]
        public void PausesNest()
        {
            World.LoadScene("Battle");
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().FindWindow<UIBattleWindow>() != null, 600, "battle windows");
            LevelStartor level = SingletonObject<LevelStartor>.Get();
            Util.SetPause(true);
            Util.SetPause(true);
            Util.SetPause(false);
            Assert.True(level.isPaused.value);
            Util.SetPause(false);
            Assert.False(level.isPaused.value);
        }

        // Every log line reaches DataCenter.logList once, also after the scene was loaded again.
        [Fact]
        public void LogLinesAreCapturedOnce()
        {
            Boot();
            ResLoader.LoadLogin();
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow), 120, "login window again");

            string line = "captured " + Guid.NewGuid();
            Debug.LogError(line);
            List<DataLog> found = DataCenter.logList.FindAll(l => l.condition == line);
            Assert.Single(found);
            Assert.Equal(LogType.Error, found[0].type);
        }

        // ---- config tables ----

        // Every table of Config is loaded at the start, and looked up by id, column and key.
        [Fact]
        public void ConfigTablesLoadAndAreLookedUp()
        {
            Boot();
            Config config = SingletonObject<Config>.Get();
            foreach (var field in typeof(Config).GetFields())
            {
                var count = field.FieldType.GetProperty("count");
                if (count != null)
                {
                    Assert.True((int)count.GetValue(field.GetValue(config)) > 0, field.Name + " is empty");
                }
            }

            ConfigLevel level = config.level.Find(100);
            Assert.Equal("新手试炼", level.level_name);
            Assert.Equal(new[] { "1001", "1002" }, level.enemy_list.variables.ConvertAll(v => v.strValue).ToArray());
            Assert.Equal(1000002, level.level_part.GetValue(2).intValue);
            Assert.Null(level.level_part.GetValue(9));
            Assert.Same(config.level.Find(101), level.GetNextLevel());
            Assert.Null(config.level.Find(-5));

            Assert.Equal(45, config.world_param.GetParamValue("ClientReportOnlineInterval", 0));
            Assert.Equal(7, config.world_param.GetParamValue("NoSuchKey", 7));
            Assert.Equal("dflt", config.world_param.GetParamValue("NoSuchKey", "dflt"));

            // The gate list and client setting are read from text at run time: their lookups work too.
            Assert.Equal("127.0.0.1", config.gate_list.Find(1).host_name);
            Assert.NotNull(config.gate_list.FindDefaultServer());
        }

        // CSV: a missing column reads as empty (not as the first column), cells split into lists.
        [Fact]
        public void CsvMissingColumnAndCellLists()
        {
            var csv = new CSV("t", "id\tname\tlist\n7\tseven\t1|2;3\n", '\t');
            Assert.Equal(1, csv.GetRowNum());
            Assert.Equal(-1, csv.GetNameIndex("nope"));
            Assert.Equal("", csv.GetRowValue(0, "nope"));
            csv.GetRowValue(0, "nope", out int n, 5);
            Assert.Equal(5, n);
            csv.GetRowValue(0, "list", out StringList list);
            Assert.Equal(3, list.variables.Count);
            Assert.True(list.IsExists(3));

            var kv = new KeyValueList();
            kv.Parse("1-10;2=20|bad");
            Assert.Equal(20, kv.GetValue(2).intValue);
            Assert.Equal(2, kv.values.Count);

            // the tables' dotted decimals read the same where the device writes a decimal comma
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                new CSV("f", "id\tf\n1\t0.5\n", '\t').GetRowValue(0, "f", out float f);
                Assert.Equal(0.5f, f);
                Assert.Equal(0.3f, new StringVariable { content = "0.3" }.floatValue);
                Assert.Equal(new Vector3(0, 12, 7.2f), new StringVariable { content = "0,12,7.2" }.vectorValue);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        // ---- config export ----

        // Config.BinaryExport writes every table from the text ones; the binary loader reads the same rows back.
        [Fact]
        public void BinaryExportIsReadBack()
        {
            Boot();
            string data = TempDir("export");
            string root = Path.Combine(data, "FrameWork", "ResourcesAsset");
            Directory.CreateDirectory(Path.Combine(root, "ConfigBinary"));
            Directory.CreateDirectory(Path.Combine(root, "Configs"));
            foreach (string file in Directory.GetFiles(Path.Combine(ResourcesAsset, "Configs")))
            {
                File.Copy(file, Path.Combine(root, "Configs", Path.GetFileName(file)));
            }

            // The editor's menu runs with no Config alive.
            UnityEngine.Object.DestroyImmediate(SingletonObject<Config>.Get().gameObject);
            WithDataPath(data, () =>
            {
                Config.BinaryExport();
                Assert.Null(SingletonObject<Config>.Get());

                foreach (var field in typeof(Config).GetFields())
                {
                    // every table of rows (rand_sequence is read from its text at run time too)
                    if (field.FieldType.GetProperty("count") != null)
                    {
                        Assert.True(File.Exists(Path.Combine(root, "ConfigBinary", field.Name + ".bytes")), field.Name);
                    }
                }
                var skills = new ConfigSkillList();
                skills.LoadBinary("skill");
                var skillsText = new ConfigSkillList();
                skillsText.LoadText("skill");
                Assert.Equal(skillsText.count, skills.count);
                for (int i = 0; i < skills.count; i++)
                {
                    Assert.Equal(RowBytes(skillsText.GetValue(i)), RowBytes(skills.GetValue(i)));
                }
            });
            Boot();
        }

        // ---- Lua host ----

        // A class of the game's Lua: a LuaBehaviour with code "<Name>.mono" gets its instance.
        const string ProbeLua =
            "Probe = {}\n" +
            "function Probe:Greet(who) self.greeted = who; CS.UnityEngine.Debug.Log('hello ' .. who) end\n" +
            "function Probe:Changed(from, to) self.changes = (self.changes or 0) + 1; self.last = to; CS.UnityEngine.Debug.Log('changed ' .. to) end\n" +
            "function Probe:Once() self.once = (self.once or 0) + 1; self.done:RemoveLuaAction(self.this, 'Once') end\n" +
            "function Probe:Fail() error('broken') end\n";

        static LuaBehaviour NewProbe()
        {
            string data = TempDir("lua");
            string lua = Path.Combine(data, "FrameWork", "ResourcesAsset", "lua");
            Directory.CreateDirectory(lua);
            File.Copy(Path.Combine(ResourcesAsset, "lua", "language.lua.txt"), Path.Combine(lua, "language.lua.txt"));
            File.WriteAllText(Path.Combine(lua, "Probe.lua.txt"), ProbeLua);
            WithDataPath(data, () => SingletonObject<LuaGlobal>.Get().CompileAllLua());

            GameObject go = new GameObject("Probe");
            go.SetActive(false);
            LuaBehaviour behaviour = go.AddComponent<LuaBehaviour>();
            behaviour.code = new TextAsset(new byte[0], "Probe.mono");
            go.SetActive(true);
            return behaviour;
        }

        // CallFunc calls the Lua function of the behaviour's table, false when there is none.
        [Fact]
        public void LuaFunctionCalledThroughCallFunc()
        {
            Boot();
            LuaBehaviour probe = NewProbe();

            Assert.True(probe.CallFunc("Greet", "tester"));
            Assert.Equal("tester", probe.table.GetInPath<string>("greeted"));
            Assert.Same(probe.gameObject, probe.table.GetInPath<GameObject>("gameObject"));
            Assert.False(probe.CallFunc("NoSuchFunction"));
            Assert.False(probe.CallFunc(""));
            // a function that fails is still there (no fallback runs instead), and its error is logged
            Assert.True(probe.CallFunc("Fail"));
            Assert.Contains(DataCenter.logList, l => l.type == LogType.Exception && l.condition.Contains("broken"));
        }

        // ValueDelegate: C# callbacks run at once on AddCB and on each change (not on an equal value), then Lua's; a Lua
        // listener whose behaviour is gone is dropped.
        [Fact]
        public void ValueDelegateCallsCSharpAndLuaListeners()
        {
            Boot();
            LuaBehaviour probe = NewProbe();
            var hp = new ValueDelegateInt();
            var seen = new List<string>();
            hp.AddCB((from, to) => seen.Add(from + ">" + to));
            hp.AddLuaCB(probe, "Changed");
            hp.value = 5;
            hp.value = 5;
            hp.value = 8;
            Assert.Equal(new List<string> { "0>0", "0>5", "5>8" }, seen);
            XLua.LuaTable table = probe.table;
            Assert.Equal(3, table.GetInPath<int>("changes"));
            Assert.Equal(8, table.GetInPath<int>("last"));

            UnityEngine.Object.DestroyImmediate(probe.gameObject);
            hp.value = 9;
            Assert.Equal("8>9", seen[3]);
            Assert.Contains(DataCenter.logList, l => l.condition == "changed 8");
            Assert.DoesNotContain(DataCenter.logList, l => l.condition == "changed 9");

            // An event's Lua listener may take itself off while it runs.
            probe = NewProbe();
            var done = new ActionWraper();
            int calls = 0;
            done.value += () => calls++;
            probe.AddValue("done", done);
            done.AddLuaAction(probe, "Once");
            done.Do();
            done.Do();
            Assert.Equal(2, calls);
            Assert.Equal(1, probe.table.GetInPath<int>("once"));
        }

        // ---- assets ----

        // ResLoader makes a prefab's instance (sync and async) under the slot, at the slot's origin; in the player
        // the assets come through StarkMini by "<stream>/<asset>", in the editor through StreamMgr's streams.
        [Fact]
        public void ResLoaderLoadsPrefabsAndTexts()
        {
            Boot();
            Transform slot = new GameObject("Slot").transform;
            slot.position = new Vector3(1, 2, 3);
            GameObject cursor = ResLoader.LoadFromAll("Cursor", "Cursor", slot);
            Assert.Same(slot, cursor.transform.parent);
            Assert.Equal(slot.position, cursor.transform.position);

            System.Threading.Tasks.Task<ColorMgr> loading = ResLoader.LoadFromAllAsync<ColorMgr>("ColorMgr", "ColorMgr", slot);
            World.RunUntil(() => loading.IsCompleted, 30, "async prefab");
            Assert.Same(slot, loading.Result.transform.parent);

            // In the editor, assets come through StreamMgr's streams: no asset bundle here, so the Resources folders.
            string data = TempDir("editor");
            Directory.CreateDirectory(Path.Combine(data, "Resources", "Texts"));
            File.WriteAllText(Path.Combine(data, "Resources", "Texts", "hello.txt"), "hello");
            WithDataPath(data, () => Assert.Equal("hello", ResLoader.LoadText("Texts", "hello").text), RuntimePlatform.WindowsEditor);
        }

        // PrefabCache pools the objects of a "Cache" prefab: destroyed ones are reused, reset and active again.
        [Fact]
        public void CachedPrefabsArePooled()
        {
            Boot();
            GameObject prefab = EngineHost.NewAsset("PooledEffect");
            prefab.tag = "Cache";
            prefab.AddComponent<TimeDestroy>().life = 0.1f;
            Transform slot = new GameObject("Slot").transform;

            GameObject a = ResLoader.LoadInstance(prefab, slot);
            a.transform.localPosition = new Vector3(1, 2, 3);
            World.RunUntil(() => !a.activeSelf, 30, "time destroy");
            GameObject b = ResLoader.LoadInstance(prefab, slot);
            Assert.Same(a, b);
            Assert.True(b.activeSelf);
            Assert.Equal(Vector3.zero, b.transform.localPosition);
            GameObject c = ResLoader.LoadInstance(prefab, slot);
            Assert.NotSame(b, c);
        }

        // ---- player storage ----

        // A new process: the persistent folder's files copied to a fresh folder that the engine now uses.
        static string NewProcessStorage()
        {
            string old = Application.persistentDataPath;
            string dir = TempDir("persistent");
            foreach (string file in Directory.GetFiles(old))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            EngineHost.Setup(Application.dataPath, dir, Application.platform);
            return old;
        }

        // Settings and the account list survive a restart; saved volumes reach the audio controller once it loads.
        [Fact]
        public void SettingsAndAccountsSurviveARestart()
        {
            Boot();
            DataCenterSetting setting = SingletonObject<DataCenterSetting>.Get();
            setting.SetMusicVolume(0.3f);
            setting.SetSoundVolume(0.6f);
            setting.SetShortKey(EShortKey.Skill1, KeyCode.Q);
            setting.SaveShortKeys();
            AccountDBMgr accounts = SingletonObject<AccountDBMgr>.Get();
            accounts.SetCurAccount("first");
            accounts.curAccountDB.login.accountPwd = "pw1";
            accounts.OnLoginSuccess();
            accounts.SetCurAccount("second");
            accounts.curAccountDB.login.accountPwd = "pw2";
            accounts.OnLoginSuccess();

            UnityEngine.Object.DestroyImmediate(SingletonObject<GlobalObject>.Get().gameObject);
            string old = NewProcessStorage();
            try
            {
                Boot();
                setting = SingletonObject<DataCenterSetting>.Get();
                Assert.Equal(0.3f, setting.GetMusicVolume());
                Assert.Equal(0.6f, setting.GetSoundVolume());
                Assert.Equal("Q", setting.GetShortKey(EShortKey.Skill1));
                accounts = SingletonObject<AccountDBMgr>.Get();
                Assert.Equal("second", accounts.curAccountDB.login.accountName);
                Assert.Equal("", accounts.curAccountDB.login.accountPwd);   // the password isn't kept on disk
                Assert.Contains("first", accounts.GetAccountList());
                Assert.Contains("second", accounts.GetAccountList());
                accounts.SetCurAccount("first");
                Assert.Equal("", accounts.curAccountDB.login.accountPwd);

                World.RunUntil(() => AudioController.DoesInstanceExist(), 300, "audio controller");
                foreach (ClockStone.AudioCategory category in AudioController.Instance.AudioCategories)
                {
                    Assert.Equal(category.Name.Contains("BGM") ? 0.3f : 0.6f, category.Volume);
                }
            }
            finally
            {
                EngineHost.Setup(Application.dataPath, old, Application.platform);
            }
        }

        // ---- version check and downloads ----

        static string CdnFile(string relative)
        {
            return Path.Combine(AppContext.BaseDirectory, "cdn", relative);
        }

        static VersionMgr.EUpdateType CheckVersion(string served)
        {
            string file = CdnFile(Path.Combine(Constant.GetChannelName(), "version.yxlr"));
            string before = File.ReadAllText(file);
            File.WriteAllText(file, served);
            try
            {
                if (SingletonObject<VersionMgr>.Get() != null)
                {
                    UnityEngine.Object.DestroyImmediate(SingletonObject<VersionMgr>.Get().gameObject);
                }
                VersionMgr mgr = new GameObject("VersionMgr").AddComponent<VersionMgr>();
                Await(mgr, mgr.CoCheckClientVersion());
                VersionMgr.EUpdateType type = mgr.updateType;
                UnityEngine.Object.DestroyImmediate(mgr.gameObject);
                return type;
            }
            finally
            {
                File.WriteAllText(file, before);
            }
        }

        // Runs frames until what the owner waits for (a routine, a coroutine) is over.
        static void Await(MonoBehaviour owner, object what)
        {
            bool done = false;
            owner.StartCoroutine(Wait(what, () => done = true));
            World.RunUntil(() => done, 300, "routine");
        }

        static System.Collections.IEnumerator Wait(object what, Action done)
        {
            yield return what;
            done();
        }

        // A newer version on the CDN asks for the big update; the same or an older one does not.
        [Fact]
        public void VersionCheckAgainstTheCdn()
        {
            Boot();
            Assert.Equal(VersionMgr.EUpdateType.Big, CheckVersion("1.0.10"));
            Assert.Equal(VersionMgr.EUpdateType.None, CheckVersion(Application.version));
            Assert.Equal(VersionMgr.EUpdateType.None, CheckVersion("0.9.9"));
        }

        // A download is kept only when its MD5 matches; a cached one is read back from disk.
        [Fact]
        public void DownloadsCheckTheirMd5()
        {
            Boot();
            string channel = Constant.GetChannelName();
            byte[] bytes = File.ReadAllBytes(CdnFile(Path.Combine(channel, "version.yxlr")));
            string md5 = BitConverter.ToString(MD5.HashData(bytes)).Replace("-", "");
            string root = Constant.GetCDN() + channel + "/";
            ResDownloadMgr downloads = SingletonObject<ResDownloadMgr>.Get();

            ResDownloadMgr.DownloadFileInfo good = downloads.DownloadToDisk(root, "version.yxlr", md5);
            Await(downloads, good.coLoader);
            Assert.Equal(EResDownloadStatus.Success, good.status);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "version.yxlr")));

            ResDownloadMgr.DownloadFileInfo bad = downloads.Download(root, "version.yxlr", ResDownloadMgr.ESaveType.Memory, "0000", 2, true, "");
            Await(downloads, bad.coLoader);
            Assert.Equal(EResDownloadStatus.Failed, bad.status);
            Assert.Equal("", bad.content);

            ResDownloadMgr.DownloadFileInfo cached = downloads.DownloadToCache(root, "version.yxlr", md5);
            Await(downloads, cached.coLoader);
            ResDownloadMgr.DownloadFileInfo again = downloads.DownloadToCache("http://127.0.0.1:1/", "version.yxlr", md5);
            Await(downloads, again.coLoader);
            Assert.Equal(EResDownloadStatus.Success, again.status);
            Assert.Equal(File.ReadAllText(CdnFile(Path.Combine(channel, "version.yxlr"))), again.content);

            ResDownloadMgr.DownloadFileInfo missing = downloads.DownloadToMemory(root, "missing.yxlr");
            Await(downloads, missing.coLoader);
            Assert.Equal(EResDownloadStatus.Failed, missing.status);
        }

        // ---- platform bridge ----

        // The Android answer sets the APK url (or falls back to the CDN's); a channel other than ByteDance's is the
        // standard one; the game's focus brings time back.
        [Fact]
        public void AndroidAnswersAndTheStandardChannel()
        {
            Boot();
            GlobalObject global = SingletonObject<GlobalObject>.Get();
            global.OnReceivedFromAndroid("getBokeAdsenseApkUrlSuccess@http://127.0.0.1:9180/other.apk");
            Assert.Equal("http://127.0.0.1:9180/other.apk", Constant.OverrideApkPatchUrl);
            global.OnReceivedFromAndroid("getBokeAdsenseApkUrlSuccess");
            Assert.Equal("http://127.0.0.1:9180/other.apk", Constant.OverrideApkPatchUrl);
            global.OnReceivedFromAndroid("getBokeAdsenseApkUrlFailed");
            Assert.Equal(Constant.GetCDN() + Constant.GetChannelName() + "/yxlr.apk", Constant.OverrideApkPatchUrl);

            Assert.IsType<ChannelStandard>(SingletonObject<ChannelBase>.Get());

            Time.timeScale = 0;
            EngineHost.SetFocus(true);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
