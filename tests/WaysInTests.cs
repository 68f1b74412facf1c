using System;
using System.IO;
using System.Linq;
using System.Threading;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// The ways into the jobs, against the game-server stand-in: the stand-in's GM commands sent as the
/// chat sends them (ChatCommand SENT_GM → ChatProxy.SentGM, 61002), the function menu built from the
/// function tables and the open list (31001), and a tip shown from the tips table.
/// </summary>
public class WaysInTests
{
    static void SendGm(string text)
    {
        Facade.Instance.RegisterProxy(new ChatProxy());
        Facade.Instance.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
        try
        {
            Facade.Instance.SendNotification(ChatCommand.NAME, text, "SENT_GM");
        }
        finally
        {
            Facade.Instance.RemoveCommand(ChatCommand.NAME);
            Facade.Instance.RemoveProxy(ChatProxy.NAME);
        }
    }

    /// <summary>
    /// "!level 40": the level push (13018) reaches PlayerManager, and the open list pushed again
    /// (31001) adds the functions FunctionOpenCfg opens between levels 2 and 40 (camp war at 40)
    /// to those of level 1, and not god armor (45).
    /// </summary>
    [Fact]
    public void GmLevelOpensTheFunctionsOfTheNewLevel()
    {
        using (var world = new ServerItemsTests.World("Leveler"))
        {
            PlayerManager player = ManagerTemplate<PlayerManager>.instance;
            ServerItemsTests.Pump(() => player.OwnPanelList.Count > 0, world.Log);
            int atLevelOne = player.OwnPanelList.Count;
            Assert.True(player.CheckOwnFunction((int)FunctionHider.FunctionModule.FM_MODULE_BAG));
            Assert.False(player.CheckOwnFunction((int)game_config.game_system.game_system_workcity));

            SendGm("!level 40");
            ServerItemsTests.Pump(() => PlayerManager.me.lv == 40 && player.OwnPanelList.Count > atLevelOne, world.Log);
            Assert.True(player.CheckOwnFunction((int)game_config.game_system.game_system_workcity));
            Assert.True(player.isOpenUI(FunctionManager.FM_GOD_WEAPON));
            Assert.False(player.CheckOwnFunction(FunctionManager.FM_GODARMOR_LEVELUP));
            Assert.Contains("<- 61002 {\"content\":\"!level 40\"}", world.Log());

            // A level out of range changes nothing (the money command after it shows it was answered).
            SendGm("!level 0");
            SendGm("!money coin 1");
            ServerItemsTests.Pump(() => PlayerManager.me.coin == 1001, world.Log);
            Assert.Equal(40, PlayerManager.me.lv);
        }
    }

    /// <summary>
    /// "!goods id count" puts the goods in the bag (the bag's add push, 15140, reaches ItemManager),
    /// an id the goods table lacks is refused, and "!money gold n" raises the diamonds (13018).
    /// </summary>
    [Fact]
    public void GmGoodsAndMoneyReachTheBagAndPurse()
    {
        using (var world = new ServerItemsTests.World("Hoarder"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            try
            {
                long goodsId = ConfigDataManage.getInstance().GoodscfgTbl.data[0].id;
                SendGm("!goods 999999999 1");
                SendGm("!goods " + goodsId + " 3");
                ServerItemsTests.Pump(() => items.BackpackList.Any(i => i.miteminfo.goods_id == goodsId), world.Log);
                Assert.Equal(3, items.BackpackList.Single().miteminfo.total);

                SendGm("!money gold 500");
                ServerItemsTests.Pump(() => PlayerManager.me.gold == 500, world.Log);
                Assert.Equal(1000, PlayerManager.me.coin);
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// From the start to the town as a user goes (local login, the stand-in's server, a new
    /// character), then btnMainMenu: the main menu holds the buttons of the level-1 functions of
    /// the menu group, and a button opens its panel through UIManager (the settings here); then a
    /// tip of the tips table shows in the tip view.
    /// </summary>
    [Fact]
    public void MainMenuShowsTheLevelOneFunctionsAndATipShows()
    {
        using (var town = new Town("menu1"))
        {
            TownUI ui = town.Ui;
            Do("click " + Program.PathOf(ui.btnMainMenu.transform));
            FunctionContainer menu = ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            Town.Until(() => menu.gameObject.activeInHierarchy ? menu : null, "the main menu");
            var shown = menu.FunctionUnitList.Where(u => u.gameObject.activeInHierarchy).Select(u => u.fcfg.name).ToArray();
            Assert.Equal(new[] { "Role", "Bag", "Skills", "Friends", "Mail", "Settings" }, shown);
            Assert.All(menu.FunctionUnitList.Where(u => !u.gameObject.activeSelf), u => Assert.True(ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(u.fcfg.openIndex) > 1));

            FunctionUnit settings = menu.FunctionUnitList.Single(u => u.fcfg.name == "Settings");
            Do("click " + Program.PathOf(settings.btnFunction.transform));
            Town.Until(() => UIManager.instance.isPanelShow("UI/Prefab/Setting/SettingPanel") ? "" : null, "the settings panel");

            // A tip from the tips table: btnHiddleAround hides the other players and says so.
            Do("click " + Program.PathOf(ui.btnHiddleAround.transform));
            TipsView tip = Town.Until(() => Active<TipsView>(), "the tip");
            Assert.Equal("Other players hidden", tip.txtTips.text);
            Assert.True(ManagerTemplate<PlayerManager>.instance.IsHIddleAround);
        }
    }

    static void Do(string command) => Assert.Equal("ok\n", Program.Execute(command));

    static T Active<T>() where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);

    /// <summary>A run from EngineCreater to the town with a new character, on a stand-in of its own.</summary>
    internal sealed class Town : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        internal readonly GameServer.Server server;
        readonly string dir = Path.Combine(Path.GetTempPath(), "waysin-test-" + Guid.NewGuid().ToString("N"));
        public readonly TownUI Ui;

        public Town(string account)
        {
            server = new GameServer.Server(new GameServer.Settings { port = 0 }, log);
            server.Start();
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "serverinfo.xml"),
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "serverinfo.xml")).Replace("4301", server.Port.ToString()));
            Environment.SetEnvironmentVariable("SERVERINFO_XML", Path.Combine(dir, "serverinfo.xml"));
            Environment.SetEnvironmentVariable("UNITY_DATA_DIR", Path.Combine(dir, "UnityData"));
            PlayerLoop.Reset();
            // The server settings are read afresh for this run's stand-in (an earlier test of this
            // process may have read another port's).
            ManagerTemplate<ConfigManager>.instance.Dispose();
            // Likewise the data load of an earlier test (ServerItemsTests.World loads the tables
            // without the game's start): a fresh DataManager loads them as the start does.
            if (ConfigDataManage.getInstance().GoodscfgTbl != null)
                ManagerTemplate<DataManager>.instance.Dispose();
            // And a character an earlier test left in PlayerManager (its open functions).
            ManagerTemplate<PlayerManager>.instance.Dispose();
            new GameObject("EngineCreater").AddComponent<EngineCreater>();
            PageLocalLogin login = Until(() => Active<PageLocalLogin>(), "the local login page");
            Do("type " + Program.PathOf(login.inputAccountName.transform) + " " + account);
            Do("click " + Program.PathOf(login.btnEnterCenterServer.transform));
            EnterGameView enter = Until(() => Active<EnterGameView>(), "the enter-game page");
            Do("click " + Program.PathOf(enter.btnConnectServer.transform));
            CreateCharView create = Until(() => Active<CreateCharView>() is CreateCharView v && v.NameInput.value.Length > 0 ? v : null, "the create page with a random name");
            // The page settles (its random name and career) before the name is typed, as StartTests lets it.
            for (int i = 0; i < 30; i++)
                PlayerLoop.Frame();
            Do("type " + Program.PathOf(create.NameInput.transform) + " Hero");
            Do("click " + Program.PathOf(create.transform.Find("btnCreateChar")));
            Ui = UntilLogged(() => Scene.Instance is TownScene && !MapSceneManager.instance.isLoadingScene && PlayerManager.instance.OwnPanelList.Count > 0
                ? Active<TownUI>() : null, "the town");
        }

        T UntilLogged<T>(Func<T> found, string what) where T : class
        {
            try { return Until(found, what); }
            catch (Xunit.Sdk.XunitException e) { lock (log) throw new Xunit.Sdk.XunitException(e.Message + "\nserver:\n" + log); }
        }

        public static T Until<T>(Func<T> found, string what) where T : class
        {
            DateTime until = DateTime.UtcNow.AddSeconds(60);
            while (DateTime.UtcNow < until)
            {
                T result = found();
                if (result != null)
                {
                    // A view that has just come up starts (and wires its buttons) on the next frame.
                    for (int i = 0; i < 2; i++)
                        PlayerLoop.Frame();
                    return result;
                }
                PlayerLoop.Frame();
                Thread.Sleep(1);
            }
            throw new Xunit.Sdk.XunitException("timed out waiting for " + what + "\n" + string.Join("\n",
                Program.Screen().Split('\n').Where(l => l.StartsWith("view") || l.StartsWith("label"))));
        }

        public void Dispose()
        {
            SocketManager.instance.Close(false);
            Manager.SystemClear();
            Facade.Instance.RemoveProxy(TownProxy.NAME);
            Facade.Instance.RemoveMediator(TownMediator.NAME);
            Facade.Instance.RemoveCommand(TownCommand.NAME);
            server.Stop();
            PlayerLoop.Reset();
            Directory.Delete(dir, true);
        }
    }
}
