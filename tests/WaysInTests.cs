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
/// The ways into the jobs, against the game-server stand-in: the function menu built from the
/// function tables and the open list (31001), a tip shown from the tips table, and the settings'
/// HP picker.
/// </summary>
public class WaysInTests
{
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
            // (Other tips, such as a reward's, may be up at the same time.)
            Town.Until(() => UnityEngine.Object.FindObjectsOfType<TipsView>().FirstOrDefault(t => t.gameObject.activeInHierarchy && t.txtTips.text == "Other players hidden"), "the tip");
            Assert.True(ManagerTemplate<PlayerManager>.instance.IsHIddleAround);
        }
    }

    /// <summary>
    /// Settings, auto-attack page: BtnUseHP shows the first held potion of DataConstant's
    /// auto-use list and lists the held HP potions (the new character's small potion, not its other
    /// goods); a potion picked is the page's HP item; the settings close while the picker is open,
    /// and the picker opens again next time.
    /// </summary>
    [Fact]
    public void SettingsHpPickerListsTheHeldPotion()
    {
        using (var town = new Town("potion1"))
        {
            Town.Until(() => ItemManager.instance.SpecifyItemCount(400001) > 0 ? "" : null, "the potion in the bag");
            Do("click " + Program.PathOf(town.Ui.btnSetting.transform));
            SettingPanelView panel = Town.Until(() => Active<SettingPanelView>(), "the settings");
            Do("click " + Program.PathOf(panel.BtnAutoATK.transform));
            PlayerLoop.Run(2);
            Assert.Equal(400001, panel.AutoATKView.ItemHP.ItemID);
            Do("click " + Program.PathOf(panel.AutoATKView.BtnUseHP.transform));
            UIItemStorage list = panel.SettingItemPanel.ItemList;
            UIStorageSlot held = Town.Until(() => list.slotlist.FirstOrDefault(sl => sl.slotItem != null), "the held potion");
            Assert.Equal(new long[] { 400001 }, list.slotlist.Where(sl => sl.slotItem != null).Select(sl => (long)sl.slotItem.itemcfg.id).ToArray());
            Do("click " + Program.PathOf(held.btnSlot.transform));
            Assert.Equal(400001, panel.AutoATKView.ItemHP.ItemID);
            Assert.False(panel.SettingItemPanel.gameObject.activeSelf);

            Do("click " + Program.PathOf(panel.AutoATKView.BtnUseHP.transform));
            Assert.True(panel.SettingItemPanel.gameObject.activeSelf);
            Do("click " + Program.PathOf(panel.BtnClose.transform));
            Town.Until(() => UIManager.instance.isPanelShow("UI/Prefab/Setting/SettingPanel") ? null : "", "the settings closed");
            Do("click " + Program.PathOf(town.Ui.btnSetting.transform));
            panel = Town.Until(() => Active<SettingPanelView>(), "the settings again");
            Do("click " + Program.PathOf(panel.BtnAutoATK.transform));
            PlayerLoop.Run(2);
            Do("click " + Program.PathOf(panel.AutoATKView.BtnUseHP.transform));
            Assert.True(panel.SettingItemPanel.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Full panels close by the close their class has (a wired btnClose) or by the common frame (BGTemplate's
    /// PanelBG close button), and open again from their way in: the VIP panel (the recharge panel's vipBack; opened and
    /// closed by the one note vip_show_panels), the recharge panel (the HUD's VIP icon), the mount panel and the ranking
    /// board (main menu), the power panel (the HUD's power), the dungeons, manor war and gems panels (function menu) and
    /// the quest panel (the quest tracker's icon).
    /// </summary>
    [Fact]
    public void PanelsCloseByTheirButtonOrFrameAndOpenAgain()
    {
        using (var town = new Town("closer"))
        {
            TownUI ui = town.Ui;
            CrossBattleTests.Gm("!level 60");
            Town.Until(() => PlayerManager.instance.CheckOwnFunction(17) && PlayerManager.instance.CheckOwnFunction(26) ? "" : null, "the mount and ranking open");
            FunctionContainer menu = ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            Action<string> fromMenu = name =>
            {
                if (!menu.gameObject.activeInHierarchy)
                    Do("click " + Program.PathOf(ui.btnMainMenu.transform));
                Do("click " + Program.PathOf(Town.Until(() => menu.FunctionUnitList.SingleOrDefault(u => u.fcfg.name == name && u.gameObject.activeInHierarchy), name).btnFunction.transform));
            };
            Func<Component, Transform> frame = p => p.GetComponentInChildren<PanelBG>().closeButton.transform;
            CloseAndOpenAgain<VipView>(() =>
            {
                Do("click " + Program.PathOf(ui.playerInfoMenuGroup.btnVIP.transform));
                Do("click " + Program.PathOf(Town.Until(() => Active<RechargeView>(), "the recharge panel").vipBack.transform));
            }, p => p.transform.Find("btnClose"));
            CloseAndOpenAgain<RechargeView>(() => Do("click " + Program.PathOf(ui.playerInfoMenuGroup.btnVIP.transform)), p => p.transform.Find("btnClose"));
            CloseAndOpenAgain<MountViewPanel>(() => fromMenu("Mount"), frame);
            CloseAndOpenAgain<BillboardPanel>(() => fromMenu("Ranking"), p => p.transform.Find("btnClose"));
            CloseAndOpenAgain<PowerPanel>(() => Do("click " + Program.PathOf(ui.playerInfoMenuGroup.nPower.transform)), frame);
            Action<string> fromHud = name => Do("click " + Program.PathOf(Town.Until(() => ui.funcOpenCon.funcContainerList.SelectMany(c => c.FunctionUnitList)
                .FirstOrDefault(u => u.fcfg.name == name && u.gameObject.activeInHierarchy), name).btnFunction.transform));
            CloseAndOpenAgain<FloorPanel>(() => fromHud("Dungeons"), frame);
            CloseAndOpenAgain<CampWarHostPanel>(() => fromHud("Manor war"), frame);
            CloseAndOpenAgain<TreasurePanel>(() => fromMenu("Gems"), frame);
            CloseAndOpenAgain<NewTask>(() => Do("click " + Program.PathOf(ui.playerInfoMenuGroup.taskShortcutInfo.btnTaskIcon.transform)), frame);
        }
    }

    /// <summary>
    /// PK King (the events hub's "Daily events" from the HUD, its PK King tab): outside its rounds (stage 0) the tab's enter
    /// button (查看奖励) shows the round's reward list, a row per DataPkKingRewardTbl band with its goods, and its close hides it.
    /// </summary>
    [Fact]
    public void PkKingRewardListShowsItsBandsAndCloses()
    {
        using (var town = new Town("rewarded"))
        {
            CrossBattleTests.Gm("!level 40");
            Town.Until(() => PlayerManager.instance.CheckOwnFunction(84) ? "" : null, "PK King open");
            if (ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp.stage != 0)
                return;   // in a round the button enters it (QuestJobsTests)
            Do("click " + Program.PathOf(Town.Until(() => town.Ui.funcOpenCon.funcContainerList.SelectMany(c => c.FunctionUnitList)
                .FirstOrDefault(u => u.fcfg.name == "Daily events" && u.gameObject.activeInHierarchy), "Daily events").btnFunction.transform));
            Do("click " + Program.PathOf(Town.Until(() => Active<ExctingPanel>(), "the events hub").nKingOfPkTog.transform));
            KingOfPkView pk = Town.Until(() => Active<KingOfPkView>(), "the PK King tab");
            Do("click " + Program.PathOf(pk.btnEnter.transform));
            PkKingRewardPanel list = Town.Until(() => pk.RewardPanel.gameObject.activeInHierarchy ? pk.RewardPanel : null, "the reward list");
            Assert.Equal(new[] { "Rank 1: Silver medalx2 Coinx5000", "Ranks 2-10: Bronze medalx2 Coinx2000" },
                list.nGrid.GetComponentsInChildren<UILabel>().Where(l => l.gameObject.activeSelf).Select(l => l.text));
            Do("click " + Program.PathOf(list.nCloseBt.transform));
            Town.Until(() => list.gameObject.activeSelf ? null : "", "the list closed");
        }
    }

    /// <summary>
    /// The role window's tabs, from the main menu's Role: each tab, clicked after each other one (and again), is the only
    /// tab on and its page the only page shown.
    /// </summary>
    [Fact]
    public void RoleWindowTabsShowOnePageAtATime()
    {
        using (var town = new Town("tabs1"))
        {
            CrossBattleTests.Gm("!level 45");
            Town.Until(() => PlayerManager.instance.isOpenUI(96) && PlayerManager.instance.isOpenUI(106) ? "" : null, "the nobility and strengthen tabs open");
            Do("click " + Program.PathOf(town.Ui.btnMainMenu.transform));
            FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            Do("click " + Program.PathOf(Town.Until(() => menu.FunctionUnitList.SingleOrDefault(u => u.fcfg.name == "Role" && u.gameObject.activeInHierarchy), "the role button").btnFunction.transform));
            RoleComPanel panel = Town.Until(() => Active<RoleComPanel>(), "the role window");
            UIToggle[] tabs = panel.btnGrid.GetComponentsInChildren<UIToggle>();
            Assert.Equal(new[] { "0", "10", "20", "30", "05", "50" }, tabs.Select(t => t.name));
            foreach (UIToggle from in tabs)
                foreach (UIToggle to in tabs)
                    foreach (UIToggle tab in new[] { from, to })
                    {
                        Do("click " + Program.PathOf(tab.transform));
                        PlayerLoop.Run(2);
                        Assert.Equal(tabs.Select(t => t == tab), tabs.Select(t => t.value));
                        Assert.Equal(tabs.Select(t => t == tab), tabs.Select(t => t.GetComponent<UIToggledObjects>().activate[0].activeSelf));
                    }
        }
    }

    static void CloseAndOpenAgain<T>(Action open, Func<T, Transform> close) where T : Component
    {
        open();
        Do("click " + Program.PathOf(close(Town.Until(() => Active<T>(), typeof(T).Name))));
        Town.Until(() => Active<T>() == null ? "" : null, typeof(T).Name + " closed");
        open();
        Town.Until(() => Active<T>(), typeof(T).Name + " again");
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

        // No meal time unless a test asks for one (the meal prompt closes the panels open when it comes, at any frame).
        public Town(string account, int career = -1, int[][] mealHours = null)
        {
            server = new GameServer.Server(new GameServer.Settings { port = 0, mealHours = mealHours ?? new int[0][] }, log);
            server.Start();
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "serverinfo.xml"),
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "serverinfo.xml")).Replace("4301", server.Port.ToString()));
            Environment.SetEnvironmentVariable("SERVERINFO_XML", Path.Combine(dir, "serverinfo.xml"));
            Environment.SetEnvironmentVariable("UNITY_DATA_DIR", Path.Combine(dir, "UnityData"));
            PlayerLoop.Reset();
            // The server settings, the data load and the character of an earlier test go: a disposed manager is kept,
            // so drop them all and this run's start reads its stand-in's settings and tables afresh.
            ServerItemsTests.World.DropManagers();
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
            if (career >= 0)   // the page's career item (0..2), else the page's own random pick
                Do("click " + Program.PathOf(create.createCharItems[career].transform));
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
