// The Unity player's part: sets up the stand-in engine, creates each scene's root objects and runs the frames.
// Options: --frames N, --scene <first scene> (default Installer), --export-config.
// Input lines on standard input: "key <KeyCode> down|up", "mouse <button> down|up", "pos <x> <y>", "click <Root/Child/...>",
// "press <Root/Child/...> down|up" (the left button pressed or let go on it: NGUI's OnPress),
// "type <Root/Child/...> <text>" (an input field's text; click, press and type say when the path reaches nothing active),
// "lua <chunk>" (a Lua chunk run as the game's Lua windows run theirs: CS.<Type> reaches the game), "windows" (each active
// window under the UI root and the text of its active labels), "actors" (the battle's actors as the game holds them: the
// renderer draws nothing), "quit".
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using XLua;

public static class Player
{
    static readonly ConcurrentQueue<string> sInput = new ConcurrentQueue<string>();
    static LuaEnv sLua;

    public static int Main(string[] args)
    {
        int frames = -1;
        bool exportConfig = false;
        string firstScene = "Installer";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--frames" && i + 1 < args.Length)
            {
                frames = int.Parse(args[++i]);
            }
            else if (args[i] == "--scene" && i + 1 < args.Length)
            {
                firstScene = args[++i];
            }
            else if (args[i] == "--export-config")
            {
                exportConfig = true;
            }
        }

        string root = FindProjectRoot();
        string persistent = Path.Combine(Path.GetTempPath(), "yxlr-player");
        if (exportConfig)
        {
            // The Unity editor's menu: write the binary tables from the text ones.
            EngineHost.Setup(Path.Combine(root, "src", "Assets"), persistent, RuntimePlatform.WindowsEditor);
            Config.BinaryExport();
            return 0;
        }
        EngineHost.Setup(Path.Combine(root, "src", "Assets"), persistent, RuntimePlatform.WindowsPlayer);
        RegisterScenes();

        Thread reader = new Thread(ReadInput);
        reader.IsBackground = true;
        reader.Start();

        EngineHost.LoadFirstScene(firstScene);
        const float frameTime = 1f / 30f;
        Stopwatch clock = Stopwatch.StartNew();
        for (int n = 0; (frames < 0 || n < frames) && !EngineHost.quitRequested; n++)
        {
            ApplyInput();
            EngineHost.Frame(frameTime);
            int wait = (int)((n + 1) * frameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        return 0;
    }

    // The root objects each scene carries in the game's project.
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("Installer", CreateInstaller);
        EngineHost.RegisterScene("Login", () => CreateLevel(LevelStartor.EDomain.Login));
        EngineHost.RegisterScene("Main", () => CreateLevel(LevelStartor.EDomain.Lobby));
        EngineHost.RegisterScene("BattleLoading", () => CreateLevel(LevelStartor.EDomain.Loading));
        EngineHost.RegisterScene("Battle", () => CreateLevel(LevelStartor.EDomain.Battle));
        EngineHost.RegisterScene("Debug", () => CreateLevel(LevelStartor.EDomain.Debug));
    }

    static void CreateInstaller()
    {
        GameObject root = new GameObject("UIInstaller");
        root.SetActive(false);
        UIInstaller installer = root.AddComponent<UIInstaller>();
        installer.loadingNode = new GameObject("Loading");
        installer.loadingNode.transform.SetParent(root.transform, false);
        installer.loadingLabel = AddChild<UILabel>(installer.loadingNode, "Label");
        installer.loadingSlider = AddChild<UIProgressBar>(installer.loadingNode, "Progress");
        root.SetActive(true);
    }

    static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child.AddComponent<T>();
    }

    static void CreateLevel(LevelStartor.EDomain domain)
    {
        if (domain == LevelStartor.EDomain.Debug)
        {
            new GameObject("DebugActor").AddComponent<DebugActor>();
        }
        GameObject level = new GameObject("LevelStartor");
        level.SetActive(false);
        level.AddComponent<LevelStartor>().domain = domain;
        level.SetActive(true);

        if (domain == LevelStartor.EDomain.Battle || domain == LevelStartor.EDomain.Debug)
        {
            GameObject main = new GameObject("Main Camera");
            main.tag = "MainCamera";
            main.AddComponent<Camera>();
        }

        GameObject ui = new GameObject("UI");
        ui.SetActive(false);
        Camera uiCamera = AddChild<Camera>(ui, "Camera");
        uiCamera.gameObject.AddComponent<UICamera>();
        ui.AddComponent<UI>().uiCamera = uiCamera;
        ui.SetActive(true);
    }

    static void ReadInput()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            sInput.Enqueue(line.Trim());
        }
    }

    static void ApplyInput()
    {
        string line;
        while (sInput.TryDequeue(out line))
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            if (parts[0] == "key" && parts.Length == 3 && Enum.TryParse(parts[1], out KeyCode key))
            {
                EngineHost.SetKey(key, parts[2] == "down");
            }
            else if (parts[0] == "mouse" && parts.Length == 3)
            {
                EngineHost.SetMouseButton(int.Parse(parts[1]), parts[2] == "down");
            }
            else if (parts[0] == "pos" && parts.Length == 3)
            {
                EngineHost.SetMousePosition(new Vector3(float.Parse(parts[1]), float.Parse(parts[2]), 0));
            }
            else if (parts[0] == "click" && parts.Length == 2)
            {
                GameObject target = EngineHost.FindByPath(parts[1]);
                if (target != null && target.activeInHierarchy)
                {
                    UICamera.Notify(target, "OnSelect", true);    // a press selects what it presses: a clicked input takes the keys then
                    UICamera.Notify(target, "OnClick", null);
                }
                else
                {
                    Console.WriteLine("[player] click reached nothing: no active object at " + parts[1]);
                }
            }
            else if (parts[0] == "press" && parts.Length == 3)
            {
                GameObject target = EngineHost.FindByPath(parts[1]);
                if (target != null && target.activeInHierarchy)
                {
                    EngineHost.SetMouseButton(0, parts[2] == "down");     // NGUI's press is the left button's, at the mouse position
                    UICamera.Notify(target, "OnPress", parts[2] == "down");
                }
                else
                {
                    Console.WriteLine("[player] press reached nothing: no active object at " + parts[1]);
                }
            }
            else if (parts[0] == "type" && parts.Length >= 2)
            {
                GameObject target = EngineHost.FindByPath(parts[1]);
                UIInput input = target != null && target.activeInHierarchy ? target.GetComponent<UIInput>() : null;
                if (input != null)
                {
                    input.value = parts.Length > 2 ? line.Substring(line.IndexOf(parts[1]) + parts[1].Length + 1) : "";
                }
                else
                {
                    Console.WriteLine("[player] type reached nothing: no active input at " + parts[1]);
                }
            }
            else if (parts[0] == "lua" && parts.Length > 1)
            {
                RunLua(line.Substring(4));
            }
            else if (parts[0] == "windows" && SingletonObject<UI>.Get() != null)
            {
                Transform root = SingletonObject<UI>.Get().transform;
                for (int i = 0; i < root.childCount; i++)
                {
                    UIWindow win = root.GetChild(i).GetComponent<UIWindow>();
                    if (win != null && win.gameObject.activeInHierarchy)
                    {
                        Console.WriteLine("[window] " + win.name + (win.name.StartsWith(win.windowName) ? "" : " (" + win.windowName + ")"));
                        foreach (UILabel label in win.GetComponentsInChildren<UILabel>())
                        {
                            Console.WriteLine("[window]   " + label.name + ": " + label.text.Replace("\n", "\\n"));
                        }
                    }
                }
            }
            else if (parts[0] == "actors" && SingletonObject<ActorMgr>.Get() != null)
            {
                foreach (Actor a in SingletonObject<ActorMgr>.Get().GetActorList())
                {
                    Console.WriteLine("[actor] " + a.GetGlobalID() + " " + (a.actorInfo != null ? a.actorInfo.name : a.name) + (a.isSelf ? " (self)" : "")
                        + " hp " + a.curHP.value + "/" + a.maxHP.value + " at " + a.GetPos() + (a.isDied ? " dead" : ""));
                }
            }
            else if (parts[0] == "quit")
            {
                Application.Quit();
            }
        }
    }

    // The player's own Lua VM: the game's C# is the same one the game's Lua reaches. An error in the chunk is printed; the player goes on.
    static void RunLua(string chunk)
    {
        if (sLua == null)
        {
            sLua = new LuaEnv();
        }
        try
        {
            sLua.DoString(chunk);
        }
        catch (Exception e)
        {
            Console.WriteLine("[player] lua error: " + e.Message);
        }
    }

    static string FindProjectRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Assembly-CSharp.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir ?? Directory.GetCurrentDirectory();
    }
}
