using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using NetIOLayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Sound through the audio toolkit, post effects through the renderer, the utilities.
    public class ServicesTests
    {
        // Login builds GlobalObject; SoundMgr loads the AudioController prefab 3 s after it starts.
        static SoundMgr LoginWithAudio()
        {
            World.LoadScene("Login");
            // One frame lets the scene's objects start before the wait begins.
            World.Frames(1);
            World.RunUntil(() => AudioController.DoesInstanceExist(), 300, "audio controller");
            return SingletonObject<SoundMgr>.Get();
        }

        static Actor Spawn(int actorId, int skinId, EActorType type, int isSelf)
        {
            ActorData d = new ActorData();
            d.actor_id = actorId;
            d.skin_id = skinId;
            d.actor_type = type;
            d.is_self = isSelf;
            d.cur_hp = 100;
            d.max_hp = 100;
            d.level = 1;
            // Self gets camp 1 against 2, and anything else camp 2 against 1, so a hero and a
            // monster spawned here are enemies.
            d.self_camp = isSelf == 1 ? 1 : 2;
            d.enemy_camp.Add(isSelf == 1 ? 2 : 1);
            Net.Get().DispatchNetMsg(new FC_PVP_NoticeActorData_Msg { data = d });
            World.RunUntil(() => SingletonObject<ActorMgr>.Get().FindActor(actorId) != null, 300, "actor " + actorId);
            return SingletonObject<ActorMgr>.Get().FindActor(actorId);
        }

        static void Battle()
        {
            World.LoadScene("Battle");
            // The UI singleton can exist before the battle window, so both must be present.
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().FindWindow<UIBattleWindow>() != null, 600, "battle windows");
        }

        // A material value of any kind (vectors and matrices have no getter on Material).
        static object Value(Material m, string name)
        {
            // This reads Material's private mValues by reflection. If the field is renamed,
            // GetField returns null and this line throws. An unset name gives null.
            var values = (Dictionary<string, object>)typeof(Material).GetField("mValues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
            return values.TryGetValue(name, out object v) ? v : null;
        }

        static bool Keyword(Material m, string name)
        {
            // A keyword counts as enabled exactly when it is in the private mKeywords set.
            return ((HashSet<string>)typeof(Material).GetField("mKeywords", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)).Contains(name);
        }

        // A camera of its own (drawn after the scene's) carrying one post effect; one frame runs it. Gives the material the effect blits with.
        static Material RenderWith<T>(Action<T> setup, Vector3 position) where T : MonoBehaviour
        {
            GameObject go = new GameObject("PostCamera_" + typeof(T).Name);
            // The object stays inactive until setup has filled the effect's fields, so the
            // effect's enable and start see the test's values.
            go.SetActive(false);
            go.transform.position = position;
            // Depth 100 draws this camera after the scene's own cameras.
            go.AddComponent<Camera>().depth = 100;
            T effect = go.AddComponent<T>();
            setup(effect);
            go.SetActive(true);
            World.Frames(1);
            // Deactivated after the one frame so the effect does not keep rendering into later
            // checks.
            go.SetActive(false);
            return EffectMaterial(effect);
        }

        // The material an effect keeps in its own field.
        static Material EffectMaterial(MonoBehaviour effect)
        {
            // This returns the first Material field that GetFields lists. GetFields promises no
            // order, so an effect with two material fields may give either one.
            foreach (FieldInfo f in effect.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(Material))
                {
                    return (Material)f.GetValue(effect);
                }
            }
            // Null when the effect keeps no material field. The name asserts then throw.
            return null;
        }

        // What the audio device played last, as its log line (captured by the game into DataCenter.logList) says: "<id> (<category>, volume <v>)".
        static string LastSound()
        {
            // FindLast takes the newest play, so earlier plays in the same test don't matter. Null
            // when nothing has played.
            DataLog line = DataCenter.logList.FindLast(l => l.condition.StartsWith("AudioController: play "));
            // Removing the prefix leaves text such as "ui_window (UI, volume 0.4)".
            return line == null ? null : line.condition.Substring("AudioController: play ".Length);
        }

        // Sounds and music by name, in their categories, at the volumes the settings set; music switches and comes back.
        [Fact]
        public void SoundAndMusicPlayByNameAtTheSetVolumes()
        {
            SoundMgr sound = LoginWithAudio();
            SingletonObject<DataCenterSetting>.Get().SetSoundVolume(0.4f);
            SingletonObject<DataCenterSetting>.Get().SetMusicVolume(0.6f);

            sound.PlaySound("ui_window");
            Assert.Equal("ui_window (UI, volume 0.4)", LastSound());

            sound.PlayBGM("Game_LoadingB");
            sound.PlayBGM("defeat");
            Assert.Equal("defeat", AudioController.GetCurrentMusic().audioID);
            // Compared to 3 decimals, so 0.6 matches despite float rounding.
            Assert.Equal(0.6f, AudioController.GetCurrentMusic().volume, 3);
            // This goes back to the music before the current one: Game_LoadingB.
            sound.RePlayPrevBGM();
            Assert.Equal("Game_LoadingB", AudioController.GetCurrentMusic().audioID);

            sound.SetMusicSnapShot("UI Music Cut off");
            Assert.Equal("UI Music Cut off", sound.GetCurrentMusicSnapShot());
        }

        // A scene's AudioSource is paused and its clip played through SoundMgr (as BGM, music or a sound there);
        // the battle's single listener follows the followed actor, 2 m up.
        [Fact]
        public void SceneAudioHandedOverAndListenerFollows()
        {
            Battle();
            World.RunUntil(() => AudioController.DoesInstanceExist(), 300, "audio controller");
            Actor self = Spawn(1, 1001, EActorType.Hero, 1);

            GameObject go = new GameObject("SceneMusic");
            go.SetActive(false);
            AudioSource source = go.AddComponent<AudioSource>();
            // The clip's name becomes the audio id that plays through the controller.
            source.clip = new AudioClip { name = "defeat" };
            go.AddComponent<AudioSourceVolumeCtrl>().isBGM = true;
            go.SetActive(true);
            World.Frames(1);
            // The scene's source is switched off, so the sound is heard only through the
            // controller.
            Assert.False(source.enabled);
            Assert.Equal("defeat", AudioController.GetCurrentMusic().audioID);

            self.transform.position = new Vector3(3, 0, 4);
            World.Frames(2);
            AudioListener[] listeners = UnityEngine.Object.FindObjectsOfType<AudioListener>();
            Assert.Single(listeners);
            // The listener is matched by its exact object name.
            Assert.Equal("Lisener", listeners[0].name);
            Assert.Equal(self.GetPos() + Vector3.up * 2f, listeners[0].transform.position);
        }

        // Repeats: the same clip at most once in 0.1 s; the monster alert ("warning") not again within 5 s.
        [Fact]
        public void RepeatedSoundsAreLimited()
        {
            Battle();
            World.RunUntil(() => AudioController.DoesInstanceExist(), 300, "audio controller");
            SoundMgr sound = SingletonObject<SoundMgr>.Get();
            Spawn(1, 1001, EActorType.Hero, 1);
            Spawn(2, 1001001, EActorType.Monster, 0);
            var alert = new FC_PVP_AIStartAlertTarget_Cmd { data = new AIStartAlertTarget { self_actor_id = 2, target_actor_id = 1 } };

            AudioClip roll = new AudioClip { name = "buff选择滚动" };
            sound.PlayAudioClip(roll);
            sound.PlaySound("coins");
            // The same clip again in the same frame is dropped, so the coins line stays the last
            // one.
            sound.PlayAudioClip(roll);
            Assert.StartsWith("coins ", LastSound());
            // For the 0.1 s and 5 s limits to hold, a World frame must last between 0.025 s and
            // about 0.083 s: 4 frames must pass 0.1 s, 60 frames must stay under 5 s, and 220
            // frames must pass it.
            World.Frames(4);
            sound.PlayAudioClip(roll);
            Assert.StartsWith("buff选择滚动 ", LastSound());

            // This first alert starts the 5 s window. Its own sound is not asserted.
            Net.Get().DispatchNetMsg(alert);
            World.Frames(60);
            sound.PlaySound("coins");
            // This second alert is still inside the 5 s window, so it logs nothing and the coins
            // line stays last.
            Net.Get().DispatchNetMsg(alert);
            Assert.StartsWith("coins ", LastSound());
            World.Frames(160);
            Net.Get().DispatchNetMsg(alert);
            Assert.StartsWith("warning ", LastSound());
        }

        // Each post effect, on a camera, sets its material from its fields and the scene and blits with it in the frame.
        [Fact]
        public void PostEffectsSetTheirMaterialsAndBlit()
        {
            Battle();
            Actor self = Spawn(1, 1001, EActorType.Hero, 1);
            Vector3 camPos = new Vector3(1, 20, -5);

            Material m = RenderWith<HeightFogPost>(e => { e.fogColor = Color.red; }, camPos);
            Assert.Equal("Custom/HeightFogPost", m.name);
            Assert.Equal(Color.red, m.GetColor("_FogColor"));

            m = RenderWith<PostCloud>(e => { e.fogStart = 10; }, camPos);
            Assert.Equal("Hidden/PostCloud", m.name);
            Assert.Equal(10f, m.GetFloat("_FogStart"));
            // The Vector3 to Vector4 cast sets w to 0, so the expected value is (1, 20, -5, 0).
            Assert.Equal((Vector4)camPos, Value(m, "_CameraPos"));

            m = RenderWith<PostFluidFog>(e => { e.fogRadius = 7; }, camPos);
            Assert.Equal("Hidden/PostFluidFog", m.name);
            Assert.Equal(7f, m.GetFloat("_FogRadius"));
            // _SelfPos follows the actor spawned as self, not the camera.
            Assert.Equal((Vector4)self.GetPos(), Value(m, "_SelfPos"));

            GameObject noise = new GameObject("HeatNoise");
            noise.AddComponent<Camera>();
            // The heat effect's noise comes from this second camera: its target texture must be
            // the very object bound as _NoiseTex.
            RT rt = noise.AddComponent<RT>();
            m = RenderWith<PostHeatEffect>(e => { e.rt = rt; }, camPos);
            Assert.Equal("Custom/HeatEffect", m.name);
            // The setup does not touch this value, so 0.03 is the effect's own default.
            Assert.Equal(0.03f, m.GetFloat("_LuminosityAmount"));
            Assert.Same(noise.GetComponent<Camera>().targetTexture, m.GetTexture("_NoiseTex"));

            // RainRippleFX starts with fog and LUT off; fog on sets the view frustum's corner directions.
            Material ripple = new Material(Shader.Find("Custom/RainRipple"));
            // Fog is never set on this helper camera, so USE_FOG must stay off.
            RenderWith<RainRippleFX>(e => { e.Mat = ripple; }, camPos);
            Assert.False(Keyword(ripple, "USE_FOG"));
            Camera main = Camera.main;
            // This instance goes on the main camera, whose fieldOfView, aspect and axes the
            // expected corner is computed from.
            RainRippleFX rain = main.gameObject.AddComponent<RainRippleFX>();
            rain.Mat = ripple;
            World.Frames(1);
            rain.Fog = true;
            World.Frames(1);
            Assert.True(Keyword(ripple, "USE_FOG"));
            var frustum = (Matrix4x4)Value(ripple, "_FrustumDir");
            // halfH is tan(fov/2). With a 60° field of view, halfH ≈ 0.577, so the corner is
            // forward − up·0.577 − right·0.577·aspect, at distance 1 along forward.
            float halfH = Mathf.Tan(0.5f * main.fieldOfView * Mathf.Deg2Rad);
            Vector3 bottomLeft = main.transform.forward - main.transform.up * halfH - main.transform.right * halfH * main.aspect;
            // The first row of _FrustumDir holds the bottom-left corner, compared to 3 decimals.
            Assert.Equal(bottomLeft.x, frustum.m00, 3);
            Assert.Equal(bottomLeft.y, frustum.m01, 3);
            Assert.Equal(bottomLeft.z, frustum.m02, 3);
            // Removed so the main camera carries no extra effect into the red-blue check.
            UnityEngine.Object.Destroy(rain);
            World.Frames(1);

            // A red-blue region in the scene: the camera's PostRedBlue splits the screen and fades in.
            new GameObject("RedBlue").AddComponent<SceneRedBlue>();
            World.Frames(5);
            m = EffectMaterial(SingletonObject<CameraCtrl>.Get().nodePostEffect.GetPostRedBlue());
            Assert.Equal("Custom/RedBlueRegion", m.name);
            // Multiplying a Color by a float scales alpha too, so the expected colour is (0.5, 0,
            // 0, 0.5).
            Assert.Equal(Color.red * 0.5f, m.GetColor("_ColorLeft"));
            Assert.Equal(0.5f, m.GetFloat("_Width"));
            // After 5 frames the fade has started but not finished, so only a range is checked.
            Assert.InRange(m.GetFloat("_BlendWeight"), 0.1f, 0.2f);
        }

        // Net <-> local coordinates, a countdown text, an MD5, the error texts.
        [Fact]
        public void UtilitiesConvertFormatHashAndName()
        {
            Position net = Util.LocalToNet(new Vector3(1.5f, 7f, -2.25f));
            // x and z are scaled by 1000 into ints: 1.5 → 1500 and -2.25 → -2250. The net y holds
            // local z.
            Assert.Equal(1500, net.x);
            Assert.Equal(-2250, net.y);
            // The height is dropped on the way out, so it comes back as 0.
            Assert.Equal(new Vector3(1.5f, 0f, -2.25f), Util.NetToLocal(net));

            // 3725 s is 1 h 2 min 5 s.
            Assert.Matches("^01:02:0[45]$", Util.GetTimeLeft(GateHelper.GetServerUTCTime() + 3725)); // the clock may tick between the two reads
            // The result is uppercase hex with no separators.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Util.CalcFileMd5(new MD5CryptoServiceProvider(), Encoding.ASCII.GetBytes("abc")));
            Assert.Equal(32, Util.DeviceUID().Length);

            Assert.Equal("系统错误", ResponseCodeToStr.Invoke(EResponseCode.SystemError));
            // KeepSilence maps to an empty text.
            Assert.Equal("", ResponseCodeToStr.Invoke(EResponseCode.KeepSilence));
            Assert.Equal("钻石不足", EReturnCodeFunc.EnumToStr(EReturnCode.DiamondShortage));
        }

        // Countdown edges: past -> "0", over a day -> days and hours, none left -> 00:00:00.
        [Fact]
        public void TimeTextsAtTheirEdges()
        {
            int now = GateHelper.GetServerUTCTime();
            // A time in the past gives "0", never a negative countdown.
            Assert.Equal("0", Util.GetTimeLeft(now - 10));
            // 86400 + 7200 + 30 is 1 day, 2 h and 30 s. Past a day, minutes and seconds are left
            // out.
            Assert.Equal("1天2小时", Util.GetTimeLeft(now + 86400 + 7200 + 30));
            // Zero hours are left out as well.
            Assert.Equal("2天", Util.GetTimeLeft(now + 2 * 86400 + 60));
            StringBuilder sb = new StringBuilder();
            // Negative seconds are shown as zero.
            Util.TimeFormat(in sb, -5);
            Assert.Equal("00:00:00", sb.ToString());
            sb.Clear();
            // 36000 + 600 + 9 is 10 h 10 min 9 s, two digits each.
            Util.TimeFormat(in sb, 36000 + 600 + 9);
            Assert.Equal("10:10:09", sb.ToString());
        }

        // Short keys are saved by name: every key the settings offer comes back from its name; skills map to their states and back.
        [Fact]
        public void KeyNamesAndSkillStatesRoundTrip()
        {
            var keys = new List<KeyCode> { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
            // These loops rely on A..Z, Alpha0..Alpha9 and F1..F15 being consecutive KeyCode
            // values.
            for (KeyCode k = KeyCode.A; k <= KeyCode.Z; k++) keys.Add(k);
            for (KeyCode k = KeyCode.Alpha0; k <= KeyCode.Alpha9; k++) keys.Add(k);
            for (KeyCode k = KeyCode.F1; k <= KeyCode.F15; k++) keys.Add(k);
            foreach (KeyCode k in keys)
            {
                Assert.Equal(k, Util.StringToKeyCode(Util.KeyCodeToString(k)));
            }
            // Lowercase names parse too.
            Assert.Equal(KeyCode.Q, Util.StringToKeyCode("q"));

            for (EActorSkill s = EActorSkill.Skill0; s <= EActorSkill.Skill6; s++)
            {
                // Skills and states share the member names Skill0..Skill6.
                Assert.Equal(s.ToString(), Util.ActorSkillToState(s).ToString());
                Assert.Equal(s, Util.ActorStateToSkill(Util.ActorSkillToState(s)));
            }
            Assert.Equal(EActorSkill.Null, Util.ActorStateToSkill(EActorState.Null));
        }

        // Colours: hex with and without alpha, and back; the palette prefab's equipment colour by quality.
        // The player's guide bits; a text file written and read back, a missing one read as "".
        [Fact]
        public void PaletteBitsAndFiles()
        {
            // The alpha byte 0x80 is 128, which gives 128/255 ≈ 0.502.
            Assert.Equal(new Color(1f, 0f, 0f, 128 / 255f), Util.HexToColor("#FF000080"));
            // Without '#' or an alpha byte, alpha is 1.
            Assert.Equal(new Color(0f, 1f, 0f, 1f), Util.HexToColor("00FF00"));
            // The output has six digits, no '#' and no alpha.
            Assert.Equal("3366CC", Util.ColorToHex(Util.HexToColor("#3366CC")));
            Assert.Equal("1.5", Util.FloatToString(1.5f));
            // Whole numbers are written without ".0".
            Assert.Equal("2", Util.FloatToString(2f));

            // Login is entered so that ColorMgr exists.
            LoginWithAudio();
            var equip = new ConfigEquipmentStat { quality = 2 };
            Assert.Equal(SingletonObject<ColorMgr>.Get().equipColors[2], equip.GetQualityColor());

            // Only the InitialNickName bit is set, so every other guide bit reads as closed.
            SingletonObject<DataCenterPlayerInfo>.Get().bitset.value = ProtocolHelper.Int32SetBit(0, (int)EGuidePointBit.InitialNickName);
            Assert.True(Util.IsBitSetOpened(EGuidePointBit.InitialNickName));
            Assert.False(Util.IsBitSetOpened(EGuidePointBit.PassGuideLevel));

            string msg = "";
            Util.WriteFile(Application.persistentDataPath, "util.txt", "第一行\nsecond");
            Util.ReadFile(Application.persistentDataPath, "util.txt", ref msg);
            // Only the first line is read back.
            Assert.Equal("第一行", msg);
            // A missing file overwrites the previous msg with "".
            Util.ReadFile(Application.persistentDataPath, "missing.txt", ref msg);
            Assert.Equal("", msg);
        }

        // Along a bent line, a share of its length lands on the right segment with that segment's direction.
        [Fact]
        public void LineLerpWalksItsLength()
        {
            var line = new LineLerp();
            line.AddPoint(new Vector3(0, 0, 0));
            line.AddPoint(new Vector3(2, 0, 0));
            line.AddPoint(new Vector3(2, 0, 2));
            // The two segments are 2 long each, so the line is 4 long.
            Assert.Equal(4f, line.maxLength, 3);
            Vector3 dir = Vector3.zero;
            // 0.75 of 4 is 3, which is 1 into the second segment: (2,0,1), heading +z, which is
            // Vector3.forward.
            Vector3 p = line.GetPoint(0.75f, ref dir);
            Assert.Equal(2f, p.x, 3);
            Assert.Equal(1f, p.z, 3);
            Assert.Equal(Vector3.forward, dir);
            Assert.Equal(2f, line.GetPoint(1f, ref dir).z, 3);
        }

        // Child search by exact and partial name at any depth; a component by type name; Reset puts a transform back at its parent's origin.
        [Fact]
        public void TransformExtensionsFindAndReset()
        {
            World.Setup();
            GameObject root = new GameObject("Root");
            GameObject mid = new GameObject("Mid");
            GameObject leaf = new GameObject("HeadSlot_01");
            mid.transform.SetParent(root.transform, false);
            leaf.transform.SetParent(mid.transform, false);
            // An exact name is found two levels down, while a partial name is found only by
            // FuzzyFindChild.
            Assert.Same(leaf.transform, root.transform.FindObjectByName("HeadSlot_01"));
            Assert.Same(leaf.transform, root.transform.FuzzyFindChild("Slot"));
            Assert.Null(root.transform.FindObjectByName("Slot"));
            Camera cam = leaf.AddComponent<Camera>();
            Assert.Same(cam, leaf.GetAnyComponent("Camera"));
            // An unknown or absent type name gives null.
            Assert.Null(leaf.GetAnyComponent("UILabel"));
            leaf.transform.localPosition = new Vector3(1, 2, 3);
            leaf.transform.localScale = Vector3.one * 2;
            // Reset zeroes the local position and sets scale to one, so the leaf sits at its
            // parent's world position.
            leaf.transform.Reset();
            Assert.Equal(mid.transform.position, leaf.transform.position);
            Assert.Equal(Vector3.one, leaf.transform.localScale);
            UnityEngine.Object.Destroy(root);
        }

        // The shortcut script names the target with its quotes doubled (VBScript), written as UTF-16; running it is Windows' part.
        [Fact]
        public void ShortcutScriptEscapesTheTarget()
        {
            World.Setup();
            string vbs = Path.Combine(Application.persistentDataPath, "temp.vbs");
            // Deleted first so the read below can only see a script this call wrote. File.Delete
            // does nothing when the file is missing.
            File.Delete(vbs);
            Exception run = Record.Exception(() => new ShortCut().Create("C:/Game/a\"b.exe"));
            // Off Windows, running the script throws Win32Exception, but the script is already
            // written.
            Assert.True(OperatingSystem.IsWindows() || run is System.ComponentModel.Win32Exception);
            string text = File.ReadAllText(vbs, Encoding.Unicode);
            // The quote in a"b is doubled inside the quoted path: a""b.
            Assert.Contains("oShellLink.TargetPath = \"C:/Game/a\"\"b.exe\"", text);
        }
    }
}
