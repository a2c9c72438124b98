using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Starts the stand-in engine as the player does (same scenes) and runs frames for a test.
    public static class World
    {
        static bool sSetup;

        public static string ProjectRoot
        {
            get
            {
                foreach (AssemblyMetadataAttribute a in typeof(World).Assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false))
                {
                    if (a.Key == "ProjectRoot")
                    {
                        return Path.GetFullPath(a.Value);
                    }
                }
                return null;
            }
        }

        public static void Setup()
        {
            if (sSetup)
            {
                return;
            }
            // The flag is set before the work, so setup runs at most once per process, and a setup
            // that throws is not retried by later tests.
            sSetup = true;
            // The process id keeps each test run's persistent data in its own folder.
            string persistent = Path.Combine(Path.GetTempPath(), "yxlr-tests-" + Environment.ProcessId);
            EngineHost.Setup(Path.Combine(ProjectRoot, "src", "Assets"), persistent, RuntimePlatform.WindowsPlayer);
            Player.RegisterScenes();
            try
            {
                GameServer.Program.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine("[tests] server stand-in not started (" + e.Message + "): using the one already running");
            }
        }

        // Loads a scene as the player's first scene and runs frames until the condition holds (or fails the test).
        public static void LoadScene(string name)
        {
            Setup();
            EngineHost.LoadFirstScene(name);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineHost.Frame(1f / 30f);
            }
        }

        public static void RunUntil(Func<bool> done, int maxFrames = 600, string what = "condition")
        {
            for (int i = 0; i < maxFrames; i++)
            {
                // The condition is checked before any frame, so one already true costs no frames,
                // and a maxFrames of zero or less fails at once.
                if (done())
                {
                    return;
                }
                EngineHost.Frame(1f / 30f);
                // Each frame also waits at least a millisecond of real time, so work outside the
                // frame loop can progress.
                System.Threading.Thread.Sleep(1);
            }
            Assert.Fail("not reached within " + maxFrames + " frames: " + what);
        }
    }
}
