// Stand-in for the game's servers: starts the CDN, gate, world and fight servers on loopback and runs until stopped; each line
// on its standard input is an operator's command (Command).
using System;
using System.Collections;
using System.IO;
using System.Threading;
using UnityEngine;

namespace GameServer
{
    public static class Program
    {
        public const int CdnPort = 9180;
        public const int GatePort = 9100;       // the gate list's address (ConfigGateList/debug.txt)
        public const int WorldPort = 9101;      // handed out in the login reply
        public const int FightPort = 9102;      // handed out in the enter-copy-map token

        static bool sStarted;

        public static void Main(string[] args)
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Command(line);
            }
            Thread.Sleep(Timeout.Infinite);
        }

        // A line of the server's console: "notice <MessageName> <json>" (Notice); returns how many players got it.
        public static int Command(string line)
        {
            if (line.Trim().Length == 0)
            {
                return 0;
            }
            lock (LineServer.StateLock)
            {
                return Notice.Send(line.Trim());
            }
        }

        // Starts every server of the stand-in (tests call this in-process).
        public static void Start()
        {
            if (sStarted)
            {
                return;
            }
            sStarted = true;
            string cdnRoot = Path.Combine(AppContext.BaseDirectory, "cdn");
            CdnServer cdn = new CdnServer(cdnRoot, CdnPort);
            cdn.Start();
            Console.WriteLine("[server] cdn on http://127.0.0.1:" + CdnPort + "/ from " + cdnRoot);
            GateServer.Start(GatePort);
            WorldServer.Start(WorldPort);
            FightServer.Start(FightPort);
            Console.WriteLine("[server] gate on 127.0.0.1:" + GatePort + ", world on " + WorldPort + ", fight on " + FightPort);
        }

        // The game's tables (src/Assets/FrameWork/ResourcesAsset/Configs): the client's own Config when it runs in this
        // process (tests), else the game's Config loads them here from the text tables, as in the editor.
        public static Config Tables
        {
            get
            {
                if (SingletonObject<Config>.Get() == null)
                {
                    string root = AppContext.BaseDirectory;
                    while (root != null && !File.Exists(Path.Combine(root, "Assembly-CSharp.csproj")))
                    {
                        root = Path.GetDirectoryName(root);
                    }
                    EngineHost.Setup(Path.Combine(root ?? Directory.GetCurrentDirectory(), "src", "Assets"),
                        Path.Combine(Path.GetTempPath(), "yxlr-server"), RuntimePlatform.WindowsEditor);
                    Config.Create();
                    IEnumerator load = SingletonObject<Config>.Get().LoadAll(null);
                    while (load.MoveNext())
                    {
                    }
                }
                return SingletonObject<Config>.Get();
            }
        }
    }
}
