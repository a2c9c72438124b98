using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ScreensTests
    {
        [Fact]
        public void Explore()
        {
            var log = new System.Text.StringBuilder();
            Application.logMessageReceived += (c, s, t) => log.AppendLine(t + ": " + c + (t == LogType.Exception ? "\n" + s : ""));
            EngineHost.Setup(System.IO.Path.Combine(World.ProjectRoot, "src", "Assets"), "/tmp/scr/persist", RuntimePlatform.WindowsPlayer);
            Player.RegisterScenes();
            EngineHost.LoadFirstScene("Battle");
            World.Frames(60);
            var ui = SingletonObject<UI>.Get();
            foreach (UIWindow w in ui.GetComponentsInChildren<UIWindow>(true))
                log.AppendLine("WIN " + w.name + " " + w.GetType().Name + " vis=" + w.IsVisible());
            log.AppendLine("self=" + SingletonObject<ActorMgr>.Get()?.selfActor);
            System.IO.File.WriteAllText("/tmp/scr/explore.txt", log.ToString());
        }
    }
}
