using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The start of the game as a new user goes through it, against the game-server stand-in: the
/// boot object with EngineCreater, the local login page, the server list, character creation
/// (a Taoist; an empty name is refused by the create page), the data load and the town with the HUD; then
/// leaving the character, which is listed, a second one made from an empty slot, and entering the town again.
/// </summary>
public class StartTests
{
    readonly StringWriter serverLog = new StringWriter();
    readonly string dir = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void NewAccountCreatesACharacterAndEndsInTheTown()
    {
        var server = StartServer();
        try
        {
            PlayerLoop.Reset();
            new GameObject("EngineCreater").AddComponent<EngineCreater>();

            // Local login page (Engine.iosType = test): type an account name and log in.
            PageLocalLogin login = Until(() => Active<PageLocalLogin>(), "the local login page");
            Do("type " + Program.PathOf(login.inputAccountName.transform) + " newuser");
            Do("click " + Program.PathOf(login.btnEnterCenterServer.transform));

            // The enter page shows the stand-in's server; the server list offers it; choose it.
            EnterGameView enter = Until(() => Active<EnterGameView>(), "the enter-game page");
            Do("click " + Program.PathOf(enter.btnSelectServer.transform));
            ServerUnit unit = Until(() => Active<ServerUnit>(u => u.txtServerName.text.Contains("Local")), "the stand-in's server in the list");
            Do("click " + Program.PathOf(unit.btnServerUnit.transform));
            Until(() => Active<EnterGameView>(), "the enter-game page again");
            Assert.Contains("Local", enter.txtSelectServer.text);
            Do("click " + Program.PathOf(enter.btnConnectServer.transform));

            // No character yet: the create page with the three careers and a random name.
            CreateCharView create = Until(() => Active<CreateCharView>(v => v.NameInput.value.Length > 0), "the create page with a random name");
            Assert.Equal(new[] { CreateCharItem.Career.Warrior, CreateCharItem.Career.Magician, CreateCharItem.Career.Taoist },
                create.createCharItems.Select(i => i.career).ToArray());
            string createButton = "click " + Program.PathOf(create.transform.Find("btnCreateChar"));
            Do("click " + Program.PathOf(create.createCharItems[2].transform));
            Frames(30);

            // An empty name is refused by the page's own length check: the page stays.
            Do("type " + Program.PathOf(create.NameInput.transform));
            Do(createButton);
            Assert.False(string.IsNullOrEmpty(create.txtOperHint.text));
            Frames(30);
            Assert.Same(create, Active<CreateCharView>());

            // A name of 2-6 characters creates the Taoist and enters the game; the last character
            // kept for the enter page has the career as the role list holds it (300, not cut to a byte).
            Do("type " + Program.PathOf(create.NameInput.transform) + " Hero");
            Do(createButton);
            PlayerInfoMenuGroup hud = Until(() => Scene.Instance is TownScene && !MapSceneManager.instance.isLoadingScene
                ? Active<PlayerInfoMenuGroup>() : null, "the town with the HUD");
            Assert.Equal("Hero", hud.txtPlayerName.text);
            Assert.Equal("1", hud.txtSelfLV.text);
            Assert.Equal(1001, PlayerManager.me.scene_id);
            Assert.Equal(300, SettingManager.instance.localDataManger.localdata.quicklogindata.role.career);

            // Leave the character (settings, change character): the character is listed; enter again.
            Do("click " + Program.PathOf(Active<TownUI>().btnSetting.transform));
            SysSettingView settings = Until(() => Active<SysSettingView>(), "the settings");
            Do("click " + Program.PathOf(settings.BtnNewAvatar.transform));
            CharUnit listed = Until(() => Active<CharUnit>(u => u.txtName.text == "Hero"), "the character in the list");
            Assert.Equal("1", listed.txtLevel.text);

            // An empty slot leads to the create page; the second character made there enters, and the list shows both.
            Do("click " + Program.PathOf(Active<PageSelectChar>().CharUnitList[1].transform));
            Do("type " + Program.PathOf(Until(() => Active<CreateCharView>(), "the create page").NameInput.transform) + " Second");
            Do(createButton);
            Until(() => Scene.Instance is TownScene && !MapSceneManager.instance.isLoadingScene && Active<PlayerInfoMenuGroup>()?.txtPlayerName.text == "Second" ? "" : null, "the second character in the town");
            Do("click " + Program.PathOf(Active<TownUI>().btnSetting.transform));
            Do("click " + Program.PathOf(Until(() => Active<SysSettingView>(), "the settings").BtnNewAvatar.transform));
            Until(() => Active<CharUnit>(u => u.txtName.text == "Second"), "the second character in the list");
            Frames(5);
            Do("click " + Program.PathOf(Active<CharUnit>(u => u.txtName.text == "Hero").transform));
            Do("click " + Program.PathOf(Active<PageSelectChar>().btnEnterGame.transform));
            hud = Until(() => Scene.Instance is TownScene && !MapSceneManager.instance.isLoadingScene
                ? Active<PlayerInfoMenuGroup>() : null, "the town again");
            Assert.Equal("Hero", hud.txtPlayerName.text);

            // A relogin with the main menu open (btnRelogin, the quick login) sets up the managers anew; the menu opens
            // at the first click; the stand-in stopped and started again, the disconnect dialog's reconnect brings the hero back.
            TownUI town = Active<TownUI>();
            Do("click " + Program.PathOf(town.btnMainMenu.transform));
            Do("click " + Program.PathOf(town.btnRelogin.transform));
            Do("click " + Program.PathOf(Until(() => Active<PageLocalLogin>(), "the login page").btnEnterCenterServer.transform));
            Do("click " + Program.PathOf(Until(() => Active<EnterGameView>(), "the enter page").btnQuickLogin.transform));
            town = Until(() => Scene.Instance is TownScene && !MapSceneManager.instance.isLoadingScene ? Active<TownUI>() : null, "the town after the quick login");
            Do("click " + Program.PathOf(town.btnMainMenu.transform));
            Until(() => town.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight).gameObject.activeInHierarchy ? "" : null, "the main menu");
            int port = server.Port;
            server.Stop();
            ClosePanel closed = Until(() => Active<ClosePanel>(), "the disconnect dialog");
            server = StartServer(port);
            Do("click " + Program.PathOf(closed.BtnReconnect.transform));
            hud = Until(() => Scene.Instance is TownScene && !MapSceneManager.instance.isLoadingScene && PrireLin.Managers.SocketManager.instance.IsConnectedReal
                ? Active<PlayerInfoMenuGroup>() : null, "the town after the reconnect");
            Assert.Equal("Hero", hud.txtPlayerName.text);
        }
        finally
        {
            // Leave no game state for later tests: the connection closed quietly, the managers and
            // feature modules cleared as the game does on leaving the town, the town's parts removed.
            PrireLin.Managers.SocketManager.instance.Close(false);
            Manager.SystemClear();
            PureMVC.Patterns.Facade.Instance.RemoveProxy(TownProxy.NAME);
            PureMVC.Patterns.Facade.Instance.RemoveMediator(TownMediator.NAME);
            PureMVC.Patterns.Facade.Instance.RemoveCommand(TownCommand.NAME);
            server.Stop();
            PlayerLoop.Reset();
            Directory.Delete(dir, true);
        }
    }

    GameServer.Server StartServer(int port = 0)
    {
        var server = new GameServer.Server(new GameServer.Settings { port = port, mealHours = new int[0][], stateFile = Path.Combine(dir, "state.json") }, serverLog);
        server.Start();
        // The device's settings (host/serverinfo.xml) with the stand-in's port of this run.
        string xml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "serverinfo.xml")).Replace("4301", server.Port.ToString());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "serverinfo.xml"), xml);
        Environment.SetEnvironmentVariable("SERVERINFO_XML", Path.Combine(dir, "serverinfo.xml"));
        Environment.SetEnvironmentVariable("UNITY_DATA_DIR", Path.Combine(dir, "UnityData"));
        return server;
    }

    string Log()
    {
        lock (serverLog) return serverLog.ToString();
    }

    static void Do(string command) => Assert.Equal("ok\n", Program.Execute(command));

    static T Active<T>(Func<T, bool> also = null) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy && (also == null || also(c)));

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Frame();
            Thread.Sleep(1);
        }
    }

    // Runs frames (1/30 s of game time each) until the condition holds, giving the network time.
    T Until<T>(Func<T> found, string what) where T : class
    {
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed < TimeSpan.FromSeconds(60))
        {
            T result = found();
            if (result != null)
            {
                // A view that has just come up starts (and wires its buttons) on the next frame.
                Frames(2);
                return result;
            }
            PlayerLoop.Frame();
            Thread.Sleep(1);
        }
        throw new Xunit.Sdk.XunitException("Timed out waiting for " + what + "\nserver:\n" + Log());
    }
}
