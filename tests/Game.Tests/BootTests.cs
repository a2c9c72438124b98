using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        // Installer loads the tables and goes to Login, where GlobalObject builds its managers and the login window shows.
        [Fact]
        public void BootFromInstallerShowsTheLoginWindow()
        {
            World.LoadScene("Installer");
            // SingletonObject<UI>.Get() can give null until the UI exists, so it is checked before
            // IsWindowVisible.
            World.RunUntil(() => SingletonObject<UI>.Get() != null && SingletonObject<UI>.Get().IsWindowVisible(EWindow.UILoginWindow), 900, "login window");

            // The active scene has to be Login, not Installer: the boot goes on from Installer by
            // itself.
            Assert.Equal("Login", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.NotNull(SingletonObject<GlobalObject>.Get());
            Assert.NotNull(SingletonObject<ActorMgr>.Get());
            Assert.NotNull(SingletonObject<LuaGlobal>.Get());
            Assert.True(SingletonObject<Config>.Get().IsLoadFinished());
            Assert.NotNull(SingletonObject<DataCenterHero>.Get());
        }
    }
}
