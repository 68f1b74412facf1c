using System;
using System.IO;
using System.Linq;
using System.Threading;
using NetProtocol;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using PrireLin;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The item and economy jobs against the game-server stand-in: the client's own socket and
/// protocol manager log a new character in (10011, 10000, 10001), then the job is triggered the
/// way the game does and its reply lands in the client's manager or proxy state.
/// </summary>
public class ServerItemsTests
{
    /// <summary>
    /// A running stand-in with a freshly created character logged in through the client's own
    /// network (10011, 10000, 10001 create, 10004 enter) and the config tables loaded the way the
    /// game loads them (the TBL bundle from the stand-in's resource address), so the item managers
    /// can be set up as DataManager.InitGameManagers does.
    /// </summary>
    public sealed class World : IDisposable
    {
        public readonly StringWriter log = new StringWriter();
        public readonly GameServer.Server server;

        public World(string name)
        {
            server = new GameServer.Server(new GameServer.Settings { port = 0 }, log);
            server.Start();
            DropManagers();
            PlayerLoop.Reset();
            string xml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "serverinfo.xml")).Replace("4301", server.Port.ToString());
            string dir = Path.Combine(Path.GetTempPath(), "items-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "serverinfo.xml"), xml);
            Environment.SetEnvironmentVariable("SERVERINFO_XML", Path.Combine(dir, "serverinfo.xml"));
            Environment.SetEnvironmentVariable("UNITY_DATA_DIR", Path.Combine(dir, "UnityData"));
            LoadConfig();

            ProtocolManager.instance.Init(typeof(Command).Assembly);
            SocketManager.instance.Connect("127.0.0.1", server.Port);
            Pump(() => SocketManager.instance.IsConnected);
            var center = (CenterAccountLoginResp)Ask(10011, new CenterAccountLoginReq { platform = "local", account_name = name }, 10011)[1];
            Assert.Equal(0, center.result);
            var login = (AccountLoginResp)Ask(10000, new AccountLoginReq { account_name = center.account, ticket = center.ticket, platform = "local" }, 10000)[1];
            Assert.Empty(login.role_list);
            var created = (AccountEnterResp)Ask(10001, new AccountCreateRoleReq { sex = 0, career = 100, user_name = name }, 10004)[1];
            Assert.Equal(103, created.code);
            // The character's info (13001) as PlayerManager asks for it after the data load; the red points'
            // tree (DataManager's manager list sets it up) that the managers hang their badges on.
            ManagerTemplate<RedPointManager>.instance.Init();
            ManagerTemplate<PlayerManager>.instance.Init();
            ManagerTemplate<PlayerManager>.instance.getPlayerInfo();
            Pump(() => PlayerManager.me != null && PlayerManager.me.nick_name == name, Log);
        }

        /// <summary>Sends a request through the client's ProtocolManager and waits for the reply's (errCode, resp).</summary>
        public static object[] Ask(int code, object req, int replyCode)
        {
            object[] seen = null;
            EventListener onReply = args => seen = args;
            ProtocolManager.AddListener(replyCode, onReply);
            try
            {
                ProtocolManager.instance.SendMessage(code, req);
                Pump(() => seen != null);
            }
            finally
            {
                ProtocolManager.RemoveListener(replyCode, onReply);
            }
            return seen;
        }

        public string Log()
        {
            lock (log) return log.ToString();
        }

        public void Dispose()
        {
            SocketManager.instance.Close(false);
            Manager.SystemClear();
            DropManagers();
            server.Stop();
            PlayerLoop.Reset();
        }

        /// <summary>Fresh managers (SystemClear keeps the SDK and config managers and those never set up) and registry (one left unregistered keeps its listeners).</summary>
        internal static void DropManagers()
        {
            Manager.Dispose(new System.Collections.Generic.List<ManagerDispose>());
            foreach (Type t in typeof(Command).Assembly.GetTypes())
                if (t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(ManagerTemplate<>))
                {
                    var instance = b.GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                    (instance.GetValue(null) as ManagerDispose)?.Dispose();
                    instance.SetValue(null, null);
                }
        }
    }

    /// <summary>The game's engine object without the boot its Start runs (the login flow); the test logs in itself.</summary>
    public class DataOnlyEngine : Engine
    {
        void Start() { }
    }

    /// <summary>The resource settings Engine.Init takes from ConfigManager, then DataManager's load of the TBL bundle.</summary>
    static void LoadConfig()
    {
        new GameObject("Engine").AddComponent<DataOnlyEngine>();
        ManagerTemplate<ConfigManager>.instance.Init();
        EventManager.instance.Init();
        ZALMERIOBaseEngine.HOST = ManagerTemplate<ConfigManager>.instance.GetResURL();
        ZALMERIOBaseEngine.DATA_PATH = GameConfig.DATA_PATH;
        ZALMERIOBaseEngine.CACHE_ASSETS_PATH = GameConfig.CACHE_ASSETS_PATH;
        ZALMERIOBaseEngine.RES_PATH = "res/" + ManagerTemplate<ConfigManager>.instance.GetResVersion() + "/" + GameConfig.ASSET_PATH_PREFIX + "/";
        if (ConfigDataManage.getInstance().GoodscfgTbl != null)
            return;  // the tables stay loaded for the process, as in the game after its first load
        bool loaded = false;
        DataManager.instance.LoadDataComplete = () => loaded = true;
        DataManager.instance.StartDataLoad("");
        Pump(() => loaded);
        DataManager.instance.LoadDataComplete = null;
        ConfigDataManage.getInstance().init();
    }

    static void Do(string command) => Assert.Equal("ok\n", Program.Execute(command));

    static T Active<T>(Func<T, bool> also = null) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy && (also == null || also(c)));

    /// <summary>Runs frames (in real time, as the socket delivers) until found gives a value.</summary>
    public static T Until<T>(Func<T> found, Func<string> why = null) where T : class
    {
        DateTime until = DateTime.UtcNow.AddSeconds(60);
        while (DateTime.UtcNow < until)
        {
            T result = found();
            if (result != null)
                return result;
            PlayerLoop.Frame();
            Thread.Sleep(1);
        }
        throw new Xunit.Sdk.XunitException("timed out waiting for " + typeof(T).Name + "\n" + (why == null ? "" : why()));
    }

    public static void Pump(Func<bool> done, Func<string> why = null) => Until(() => done() ? "" : null, why);

    /// <summary>Entering the world: GET_HERO_INFO makes ItemManager (and the auction, mount and wing managers) ask for their state; a new character's stores are empty.</summary>
    [Fact]
    public void EnterWorldStoreListsReachItemManagerEmpty()
    {
        using (var world = new World("Bagger"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            items.Init();
            ManagerTemplate<AuctionManager>.instance.Init();
            EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
            Pump(() => ItemManager.backpackInfo != null && ManagerTemplate<AuctionManager>.instance.logResp != null, world.Log);
            Assert.Empty(items.BackpackList);
            Assert.Empty(items.WarehouseList);
            Assert.Equal(40, items.backpackStorageSize);
            // The character's money is the server's: it reaches PlayerManager with the first bag list.
            Pump(() => PlayerManager.me.coin == 1000, world.Log);
            Assert.Equal(0, PlayerManager.me.gold);
        }
    }

    /// <summary>Enters the world with ItemManager set up and waits for its stores.</summary>
    internal static ItemManager EnterWithBag(World world)
    {
        ItemManager items = ManagerTemplate<ItemManager>.instance;
        items.Init();
        EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
        Pump(() => ItemManager.backpackInfo != null, world.Log);
        Facade.Instance.RegisterProxy(new BackPackProxy());
        Facade.Instance.RegisterCommand(BackPackCommand.NAME, typeof(BackPackCommand));
        return items;
    }

    internal static void LeaveBag()
    {
        Facade.Instance.RemoveCommand(BackPackCommand.NAME);
        Facade.Instance.RemoveProxy(BackPackProxy.NAME);
    }

    internal static void Bag(string type, object body) => Facade.Instance.SendNotification(BackPackCommand.NAME, body, type);

    /// <summary>The tips the client asks its tips view to show (TipsManager's SHOP_TIPS notes).</summary>
    sealed class TipsSeen : Mediator
    {
        public readonly System.Collections.Generic.List<TipsManager.TipShowData> seen = new System.Collections.Generic.List<TipsManager.TipShowData>();
        public TipsSeen() : base("TipsSeen") { }
        public override System.Collections.Generic.IList<string> ListNotificationInterests() => new[] { TipsNotes.SHOW_TIPS };
        public override void HandleNotification(PureMVC.Interfaces.INotification n) => seen.Add((TipsManager.TipShowData)n.Body);
    }

    /// <summary>Bag: goods added, sorted, used (with the use tip) and destroyed through BackPackCommand change ItemManager's bag as the server's replies say.</summary>
    [Fact]
    public void BagAddSortUseAndDestroyChangeTheBag()
    {
        using (var world = new World("Packer"))
        {
            ItemManager items = EnterWithBag(world);
            var tips = new TipsSeen();
            Facade.Instance.RegisterMediator(tips);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 900011 });
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 400001 });
                Pump(() => items.BackpackList.Count == 2, world.Log);
                Bag(BackPackNotes.ARRANGE_BACKPACK, new GoodsSortReq { location = 4 });
                Pump(() => items.BackpackList.Count == 2 && items.BackpackList[0].miteminfo.goods_id == 400001, world.Log);
                long first = items.BackpackList[0].miteminfo.id, second = items.BackpackList[1].miteminfo.id;

                // A used gift pack is named in the use tip (325) from the reply's goods id (a potion at full HP is refused).
                Bag(BackPackNotes.BACKPACK_USE_ITEM, new GoodsUseGoodsReq { id = second, num = 1 });
                Pump(() => items.BackpackList.Count == 1 && tips.seen.Any(t => t.Data.tips_id == 325 && t.Data.text_list[0] == "Gift pack"), world.Log);
                Assert.Equal(first, items.BackpackList[0].miteminfo.id);
                Bag(BackPackNotes.BACKPACK_DESTORY_ITEM, new GoodsDestoryGoodsReq { id = first });
                Pump(() => items.BackpackList.Count == 0, world.Log);
            }
            finally
            {
                Facade.Instance.RemoveMediator(tips.MediatorName);
                LeaveBag();
            }
        }
    }

    /// <summary>NPC shop: two buys through ShopCommand take NpcShopTbl's prices and put the goods in the bag; recycling one gives its sell price back.</summary>
    [Fact]
    public void NpcShopBuysTakeTheTablePriceAndRecycleGivesItBack()
    {
        using (var world = new World("Shopper"))
        {
            ItemManager items = EnterWithBag(world);
            Facade.Instance.RegisterProxy(new ShopProxy());
            Facade.Instance.RegisterCommand(ShopCommand.NAME, typeof(ShopCommand));
            try
            {
                Pump(() => PlayerManager.me.coin > 0, world.Log);
                long coin = PlayerManager.me.coin;
                Facade.Instance.SendNotification(ShopCommand.NAME, new BuyGoodsReq { shop_id = 1010, shop_item_id = 1 }, "SHOP_BUY_ITEM");
                Facade.Instance.SendNotification(ShopCommand.NAME, new BuyGoodsReq { shop_id = 1010, shop_item_id = 4 }, "SHOP_BUY_ITEM");
                Pump(() => items.SpecifyItemCount(420001) == 1 && PlayerManager.me.coin == coin - 20 - 50, world.Log);
                Assert.True(items.SpecifyItemCount(400001) >= 1);

                // Recycling the stone (BACKPACK_SELL_ITEMS) gives back GoodscfgTbl's sell price.
                long stone = items.BackpackList.First(i => i.miteminfo.goods_id == 420001).miteminfo.id;
                Bag(BackPackNotes.BACKPACK_SELL_ITEMS, new GoodsSellGoodsReq { sell_goods_list = new[] { new SellGoodsType { id = stone, num = 1 } } });
                Pump(() => items.SpecifyItemCount(420001) == 0 && PlayerManager.me.coin == coin - 70 + 1, world.Log);
            }
            finally
            {
                Facade.Instance.RemoveCommand(ShopCommand.NAME);
                Facade.Instance.RemoveProxy(ShopProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Equipment: a weapon of the character's career equipped through BackPackCommand moves to ItemManager's equipment and raises the power (PowercfgTbl); unequipping brings both back.</summary>
    [Fact]
    public void EquipAndUnequipMoveTheWeaponAndChangeThePower()
    {
        using (var world = new World("Wielder"))
        {
            ItemManager items = EnterWithBag(world);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 100011 });
                Pump(() => items.SpecifyItemCount(100011) == 1, world.Log);
                long sword = items.BackpackList.First(i => i.miteminfo.goods_id == 100011).miteminfo.id;

                Bag(BackPackNotes.EQUIP_ITEM, new GoodsLoadEquipReq { id = sword });
                Pump(() => items.EquipList.Any(e => e.miteminfo.id == sword) && PlayerManager.me.power == 20, world.Log);
                Assert.Equal(0, items.SpecifyItemCount(100011));
                Assert.Equal(InvGameItem.Slot.Weapon, items.EquipList.First(e => e.miteminfo.id == sword).slot);

                Bag(BackPackNotes.UNLOAD_EQUIPMENT, new GoodsUnloadEquipReq { id = sword });
                Pump(() => items.EquipList.Count == 0 && items.SpecifyItemCount(100011) == 1 && PlayerManager.me.power == 0, world.Log);
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>`!goods` of goods that don't stack (the sword, GoodscfgTbl maxOverlap 1) gives a bag cell a piece.</summary>
    [Fact]
    public void GoodsThatDontStackTakeACellEach()
    {
        using (var town = new WaysInTests.Town("swords"))
        {
            Gm("!goods 100011 2");
            CrossBattleTests.Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItem(100011L).Count(i => i.miteminfo.total == 1) == 2, "two swords in two cells");
        }
    }

    /// <summary>Rename: the rename panel's confirm with the rename card (RenameDataTbl's goods) changes the name and uses the card up.</summary>
    [Fact]
    public void RenameTakesTheRenameCard()
    {
        using (var world = new World("Oldname"))
        {
            ItemManager items = EnterWithBag(world);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 291001 });
                Pump(() => items.SpecifyItemCount(291001) == 1, world.Log);
                var panel = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/Role/ChangeNamePanel") as GameObject).GetComponent<ChangeNamePanel>();
                PlayerLoop.Run(2);
                panel.mNameInput.value = "Newname";
                Do("click " + Program.PathOf(panel.transform.Find("btnEnsure")));
                Pump(() => items.SpecifyItemCount(291001) == 0 && PlayerManager.heroVO.nickName == "Newname", world.Log);
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>Strengthening on the main menu's equipment page: the bag's sword chosen, each strengthen takes StrengthenTbl's
    /// cost (100 coin and one stone, then 200 and two) and the page shows the new level and the next level's stones at once (the
    /// bag's change comes before the 15554 the page refreshes on); with the stones gone the button brings the stone's where-from
    /// alert instead of a request; worn, the sword is listed on the worn tab, not the bag tab, and strengthened there up to its maximum (+5).</summary>
    [Fact]
    public void StrengthenTakesTheTableCostAndThePageShowsTheNewLevel()
    {
        using (var town = new WaysInTests.Town("smith"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int sword = PlayerManager.me.career * 1000 + 11;
            Gm("!level 10");
            Gm("!goods " + sword + " 1");
            Gm("!goods 420001 3");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(sword) == 1 && items.SpecifyItemCount(420001) == 3, "the sword and stones");
            long coin = PlayerManager.me.coin;
            CrossBattleTests.Click(town.Ui.btnMainMenu);
            FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.FunctionUnitList.FirstOrDefault(u => u.fcfg.name == "Equipment" && u.gameObject.activeInHierarchy), "the equipment button").btnFunction);
            CraftPageStrengthen page = CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageStrengthen>(), "the strengthen page");
            CrossBattleTests.Click(page.btnBackpack);
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.invStorage.slotlist.FirstOrDefault(s => s.slotItem?.itemcfg.id == sword), "the sword listed").btnCusSlot);
            CrossBattleTests.Until(() => page.PreviewItemSlot.txtItemName.text.EndsWith(" +0") && page.costMeterialCount.text.EndsWith("3/1"), "the sword chosen");

            CrossBattleTests.Click(page.btnStrengthen);
            CrossBattleTests.Until(() => page.PreviewItemSlot.txtItemName.text.EndsWith(" +1") && page.costMeterialCount.text.EndsWith("2/2") && PlayerManager.me.coin == coin - 100, "+1");
            CrossBattleTests.Click(page.btnStrengthen);
            CrossBattleTests.Until(() => page.PreviewItemSlot.txtItemName.text.EndsWith(" +2") && page.costMeterialCount.text.EndsWith("0[a3bed1]/3") && PlayerManager.me.coin == coin - 300, "+2");
            CrossBattleTests.Click(page.btnStrengthen);
            CrossBattleTests.Until(() => CrossBattleTests.Active<AlertPanel>()?.name == "AlertPanelMaterialWhereFrom", "the stone's where-from");
            Assert.Equal(2, items.BackpackList.Single(i => i.itemcfg.id == sword).miteminfo.strengthen);

            // Worn, the sword is listed on the worn tab and strengthened where it is.
            Bag(BackPackNotes.EQUIP_ITEM, new GoodsLoadEquipReq { id = items.BackpackList.Single(i => i.itemcfg.id == sword).miteminfo.id });
            Gm("!goods 420001 12");
            Gm("!money coin 500");
            CrossBattleTests.Until(() => items.EquipList.Any(e => e.itemcfg.id == sword) && items.SpecifyItemCount(420001) == 12, "the sword worn");
            CrossBattleTests.Click(page.btnBackpack);
            PlayerLoop.Run(30);
            Assert.DoesNotContain(page.invStorage.slotlist, s => s.slotItem != null && items.EquipList.Contains(s.slotItem));
            CrossBattleTests.Click(page.btnRole);
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.invStorage.slotlist.FirstOrDefault(s => s.slotItem != null && items.EquipList.Contains(s.slotItem)), "the worn sword listed").btnCusSlot);
            CrossBattleTests.Click(page.btnStrengthen);
            CrossBattleTests.Until(() => page.PreviewItemSlot.txtItemName.text.EndsWith(" +3") && items.EquipList.Single(e => e.itemcfg.id == sword).miteminfo.strengthen == 3, "+3 on the worn sword");

            // Past +3 to the limit StrenLvLimitDataTbl gives its item level (+5), where the page hides the cost and tells it.
            CrossBattleTests.Click(page.btnStrengthen);
            CrossBattleTests.Until(() => page.PreviewItemSlot.txtItemName.text.EndsWith(" +4") && page.costMeterialCount.text.EndsWith("5/5"), "+4");
            CrossBattleTests.Click(page.btnStrengthen);
            CrossBattleTests.Until(() => page.PreviewItemSlot.txtItemName.text.EndsWith(" +5") && !page.StrengthenDetail.activeSelf && page.txtStrengthenHint.text.EndsWith("allows"), "+5, the maximum");
        }
    }

    /// <summary>Buying a strengthen chance: the chosen sword's next level's stones are bought for StrengthenTbl's buyBase (10 gold,
    /// which the page shows), so the strengthen goes on; the next chance (20 gold) with 5 left is refused by the page itself.</summary>
    [Fact]
    public void BuyingAStrengthenChanceBuysTheNextLevelsStones()
    {
        using (var town = new WaysInTests.Town("chancer"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int sword = PlayerManager.me.career * 1000 + 11;
            Gm("!level 10");
            Gm("!goods " + sword + " 1");
            Gm("!money gold 15");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(sword) == 1 && PlayerManager.me.gold == 15, "the sword and gold");
            CrossBattleTests.Click(town.Ui.btnMainMenu);
            FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.FunctionUnitList.FirstOrDefault(u => u.fcfg.name == "Equipment" && u.gameObject.activeInHierarchy), "the equipment button").btnFunction);
            CraftPageStrengthen page = CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageStrengthen>(), "the strengthen page");
            CrossBattleTests.Click(page.btnBackpack);
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.invStorage.slotlist.FirstOrDefault(s => s.slotItem?.itemcfg.id == sword), "the sword listed").btnCusSlot);
            CrossBattleTests.Until(() => page.costMeterialCount.text.EndsWith("0[a3bed1]/1") && page.txtBuyChanceCost.text.EndsWith("10"), "the sword chosen");

            CrossBattleTests.Click(page.btnBuyChance);
            CrossBattleTests.Until(() => page.costMeterialCount.text.EndsWith("1/1") && PlayerManager.me.gold == 5 && items.SpecifyItemCount(420001) == 1, "the stone bought");
            CrossBattleTests.Click(page.btnStrengthen);
            CrossBattleTests.Until(() => page.PreviewItemSlot.txtItemName.text.EndsWith(" +1") && page.txtBuyChanceCost.text.EndsWith("20"), "+1");
            CrossBattleTests.Click(page.btnBuyChance);
            CrossBattleTests.Until(() => CrossBattleTests.Active<JumpChargePanel>() != null, "the page's refusal");
            PlayerLoop.Run(30);
            Assert.Equal(5, PlayerManager.me.gold);
            Assert.Equal(0, items.SpecifyItemCount(420001));
        }
    }

    /// <summary>The forging pages: the panel opened with the first commit's page indexes shows that page (ReviveView's "2"
    /// the refresh page, UIEquipmentSlot's "4" the spirit page), each tab its own page alone; on the compose page the Gems menu's
    /// recipe, listed once after two level-ups in one frame, takes 3 Ruby Lv1 and 100 coin for a Ruby Lv2, and with one ruby left the page refuses.</summary>
    [Fact]
    public void ForgingPagesOpenByIndexAndTabAndComposeTakesTheRecipe()
    {
        using (var town = new WaysInTests.Town("forger"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            Gm("!level 9");   // two level-ups handled in one frame: the recipes are classified once
            Gm("!level 10");
            Gm("!goods 410001 4");
            Thread.Sleep(300);
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(410001) == 4, "the rubies");
            long coin = PlayerManager.me.coin;
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "2");
            CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageRefresh>(), "the refresh page");
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "4", 13, null, 100, false);
            CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageZhuLing>(), "the spirit page");
            CraftPanel panel = CrossBattleTests.Active<CraftPanel>();
            for (int i = 0; i < panel.togpagelist.Count; i++)
            {
                CrossBattleTests.Click(panel.togpagelist[i]);
                int tab = i;
                CrossBattleTests.Until(() => Enumerable.Range(0, panel.pagelist.Count).All(p => panel.pagelist[p].activeSelf == (p == tab)), "tab " + i + "'s page alone");
            }

            CrossBattleTests.Click(panel.togpagelist[1]);
            CraftComposeMenu menu = panel.pageCompose.composeMenu;
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.firstMenuList.FirstOrDefault(t => t.GetComponent<UILabel>().text == "Gems"), "the Gems menu"));
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.secondMenuList.FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponent<UILabel>().text == "Rubies"), "the Rubies menu"));
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.recipeToggleList.FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponent<UILabel>().text == "Ruby Lv2"), "the recipe"));
            Assert.Single(menu.recipeToggleList, t => t.gameObject.activeSelf);
            CrossBattleTests.Until(() => panel.pageCompose.materialLabels[0].text.EndsWith("4[-]/3"), "the rubies owned and needed");
            CrossBattleTests.Click(panel.pageCompose.btnCompose);
            CrossBattleTests.Until(() => items.SpecifyItemCount(410002) == 1 && items.SpecifyItemCount(410001) == 1 && PlayerManager.me.coin == coin - 100
                && panel.pageCompose.materialLabels[0].text.EndsWith("1[-]/3"), "the Ruby Lv2 composed");
            CrossBattleTests.Click(panel.pageCompose.btnCompose);
            PlayerLoop.Run(30);
            Assert.Equal(1, items.SpecifyItemCount(410001));
            Assert.Equal(1, items.SpecifyItemCount(410002));
        }
    }

    /// <summary>The refresh page's confirm: its hint, with its check and cancel, is hidden until a refresh needs it
    /// (DataConstantTbl's isReplaceCost 1: the donor is used up); cancel sends nothing, check moves the donor's property onto
    /// the first helmet for DataReplaceTbl's cost (100 coin, a stone) and takes the donor.</summary>
    [Fact]
    public void RefreshConfirmsTheDonorsLossBeforeItIsSent()
    {
        using (var town = new WaysInTests.Town("refresher"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int helmet = PlayerManager.me.career * 1000 + 21;
            Gm("!level 10");
            Gm("!goods " + helmet + " 1");
            Gm("!goods " + helmet + " 1");
            Gm("!goods 420002 1");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(helmet) == 2 && items.SpecifyItemCount(420002) == 1, "two helmets and a stone");
            Bag(BackPackNotes.EQUIP_ITEM, new GoodsLoadEquipReq { id = items.BackpackList.First(i => i.itemcfg.id == helmet).miteminfo.id });
            CrossBattleTests.Until(() => items.EquipList.Any(e => e.itemcfg.id == helmet), "a helmet worn");
            long coin = PlayerManager.me.coin;
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "2");
            CraftPageRefresh page = CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageRefresh>(), "the refresh page");
            Assert.False(page.EquipDisappearHintCheckButton.gameObject.activeInHierarchy || page.EquipDisappearHintCancelButton.gameObject.activeInHierarchy);
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.storage.slotlist.FirstOrDefault(x => x.slotItem?.itemcfg.id == helmet), "the worn helmet listed").btnCusSlot);
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.storage.slotlist.FirstOrDefault(x => x.slotItem?.itemcfg.id == helmet && x.slotItem != page.nFirstItem), "the other helmet").btnCusSlot);
            CrossBattleTests.Until(() => page.nCostItem != null, "the donor chosen");
            InvGameItem first = page.nFirstItem, donor = page.nCostItem;
            CrossBattleTests.Click(page.nFirstPropertyView.nGrid.GetComponentsInChildren<CraftPageRefreshPropertyItem>()[0].nTogglebt);
            CrossBattleTests.Click(page.nCostPropertyView.nGrid.GetComponentsInChildren<CraftPageRefreshPropertyItem>()[0].nTogglebt);
            CrossBattleTests.Click(page.btnRefreshTransfer);
            CrossBattleTests.Until(() => page.EquipDisappearHint.activeInHierarchy, "the hint");
            CrossBattleTests.Click(page.EquipDisappearHintCancelButton);
            PlayerLoop.Run(30);
            Assert.False(page.EquipDisappearHint.activeSelf);
            Assert.Equal(1, items.SpecifyItemCount(helmet));

            var taken = donor.miteminfo.rand_property_list[0];
            CrossBattleTests.Click(page.btnRefreshTransfer);
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.EquipDisappearHint.activeInHierarchy ? page.EquipDisappearHintCheckButton : null, "the hint again"));
            CrossBattleTests.Until(() => items.SpecifyItemCount(helmet) == 0 && items.SpecifyItemCount(420002) == 0 && PlayerManager.me.coin == coin - 100, "the donor taken");
            Assert.False(page.EquipDisappearHint.activeSelf);
            var got = items.locateItem(first.miteminfo.id).miteminfo.rand_property_list[0];
            Assert.Equal((taken.key, taken.value), (got.key, got.value));
        }
    }

    /// <summary>The evolution page: of two swords in its list, the one chosen is marked as chosen there and the other is
    /// not (CraftEvoStorageSlot.ChooseMark).</summary>
    [Fact]
    public void EvolutionMarksTheChosenPieceInItsList()
    {
        using (var town = new WaysInTests.Town("evolver"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int sword = PlayerManager.me.career * 1000 + 11;
            Gm("!level 10");
            Gm("!goods " + sword + " 2");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(sword) == 2, "two swords");
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "3");
            CraftPageEvolution page = CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageEvolution>(), "the evolution page");
            var swords = CrossBattleTests.Until(() => page.storage.slotlist.Where(x => x.slotItem?.itemcfg.id == sword).Cast<CraftEvoStorageSlot>().ToArray() is var s && s.Length == 2 ? s : null, "the swords listed");
            CrossBattleTests.Click(swords[1].btnCusSlot);
            CrossBattleTests.Until(() => swords[1].ChooseMark.activeSelf && !swords[0].ChooseMark.activeSelf, "the chosen sword marked alone");
        }
    }

    /// <summary>The transfer page (15570): a +1 sword's level passes to a second sword for DataStrengthenExtendTbl's stone,
    /// and the completion popup names the second sword with its new level (CraftPageTransferCompleteView).</summary>
    [Fact]
    public void TransferCompletionNamesTheTargetWithItsNewLevel()
    {
        using (var town = new WaysInTests.Town("heir"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int sword = PlayerManager.me.career * 1000 + 11;
            Gm("!level 10");
            Gm("!goods " + sword + " 2");
            Gm("!goods 420001 2");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(sword) == 2 && items.SpecifyItemCount(420001) == 2, "two swords and stones");
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "0");
            CraftPageStrengthen strengthen = CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageStrengthen>(), "the strengthen page");
            CrossBattleTests.Click(strengthen.btnBackpack);
            CrossBattleTests.Click(CrossBattleTests.Until(() => strengthen.invStorage.slotlist.FirstOrDefault(s => s.slotItem?.itemcfg.id == sword), "a sword listed").btnCusSlot);
            CrossBattleTests.Until(() => strengthen.PreviewItemSlot.txtItemName.text.EndsWith(" +0"), "the sword chosen");
            CrossBattleTests.Click(strengthen.btnStrengthen);
            CrossBattleTests.Until(() => items.BackpackList.Any(i => i.itemcfg.id == sword && i.miteminfo.strengthen == 1), "+1");

            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "6");
            CraftPageTransfer page = CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageTransfer>(), "the transfer page");
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.storage.slotlist.FirstOrDefault(s => s.slotItem?.miteminfo.strengthen == 1), "the +1 sword listed").btnCusSlot);
            CrossBattleTests.Click(CrossBattleTests.Until(() => page.storage.slotlist.FirstOrDefault(s => s.slotItem?.itemcfg.id == sword && s.slotItem.miteminfo.strengthen == 0), "the other sword listed").btnCusSlot);
            CrossBattleTests.Until(() => page.nextItem != null, "the target chosen");
            long target = page.nextItem.miteminfo.id;
            CrossBattleTests.Click(page.btnTransfer);
            CrossBattleTests.Until(() => items.locateItem(target).miteminfo.strengthen == 1 && page.nTransferCompleteView.gameObject.activeInHierarchy, "the completion popup");
            Assert.Equal(items.locateItem(target).itemcfg.goodsName + "+1", page.nTransferCompleteView.nNameLabel.text);
        }
    }

    /// <summary>Bag: tapping a piece whose slot is worn shows the worn piece's tip beside its own (NewNormalTips.nComputTips).</summary>
    [Fact]
    public void BagTipShowsTheWornPieceBeside()
    {
        using (var town = new WaysInTests.Town("comparer"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int sword = PlayerManager.me.career * 1000 + 11;
            Gm("!goods " + sword + " 1");
            Gm("!goods " + (sword + 1) + " 1");
            CrossBattleTests.Until(() => items.SpecifyItemCount(sword) == 1 && items.SpecifyItemCount(sword + 1) == 1, "two swords");
            Bag(BackPackNotes.EQUIP_ITEM, new GoodsLoadEquipReq { id = items.BackpackList.Single(i => i.itemcfg.id == sword).miteminfo.id });
            CrossBattleTests.Until(() => items.EquipList.Any(e => e.itemcfg.id == sword), "the sword worn");
            CrossBattleTests.Click(town.Ui.subMenuGroup.btnBackpack);
            BackPackPanel bag = CrossBattleTests.Until(() => CrossBattleTests.Active<BackPackPanel>(), "the bag");
            CrossBattleTests.Click(CrossBattleTests.Until(() => bag.bStorage.slotlist.FirstOrDefault(s => s.slotItem?.itemcfg.id == sword + 1), "the other sword").btnCusSlot);
            NewNormalTips tip = CrossBattleTests.Until(() => UnityEngine.Object.FindObjectsOfType<NewNormalTips>().FirstOrDefault(t => t.gameObject.activeInHierarchy && t.nComputTips.viewBase is NewNormalTips c && c.gameObject.activeInHierarchy), "the worn piece's tip beside");
            Assert.Equal(items.BackpackList.Single(i => i.itemcfg.id == sword + 1).itemcfg.name, tip.nTitle.text);
            Assert.Equal(items.EquipList.Single(e => e.itemcfg.id == sword).itemcfg.name, ((NewNormalTips)tip.nComputTips.viewBase).nTitle.text);
        }
    }

    /// <summary>Gems: on the gem page a bag gem's click inlays it in the first socket (CfgGemstoneCellMosaicTbl's cost); the socket's level-up takes its levelUpMaterials and makes it the next gem; the socket's click takes it out for the removal cost.</summary>
    [Fact]
    public void GemInlayCombineAndRemovalMoveTheGem()
    {
        using (var world = new World("Jeweller"))
        {
            ItemManager items = EnterWithBag(world);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 410001 });
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 410001 });
                Pump(() => items.SpecifyItemCount(410001) == 2 && PlayerManager.me.coin > 0, world.Log);
                long coin = PlayerManager.me.coin;
                var view = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/BackPack/StoneView") as GameObject).GetComponent<StoneView>();
                PlayerLoop.Run(2);
                Func<long> socket = () => ManagerTemplate<PlayerManager>.instance.nGemstoneInfoResp.gemstone_column_info[0].cells.First(c => c.cell == 1).goods_id;
                EquipedStoneItem bagGem = Until(() => view.GetComponentsInChildren<EquipedStoneItem>().FirstOrDefault(g => g.name.StartsWith("canEquipStoneItem(") && g.gameObject.activeInHierarchy));
                Assert.False(bagGem.btnLevelUp.gameObject.activeSelf);
                Do("click " + Program.PathOf(bagGem.button.transform));
                Pump(() => socket() == 410001 && items.SpecifyItemCount(410001) == 1 && PlayerManager.me.coin == coin - 50, world.Log);
                view.RefreshAll();   // as PlayerManager does on 15811 for the gem page of the open TreasurePanel

                EquipedStoneItem inlaid = Until(() => view.GetComponentsInChildren<EquipedStoneItem>().FirstOrDefault(g => g.name.StartsWith("equippedStoneItem(") && g.nameLabel.text == "Ruby Lv1" && g.btnLevelUp.gameObject.activeInHierarchy), world.Log);
                Do("click " + Program.PathOf(inlaid.btnLevelUp.transform));
                Pump(() => socket() == 410002 && items.SpecifyItemCount(410001) == 0, world.Log);
                view.RefreshAll();

                Do("click " + Program.PathOf(inlaid.button.transform));
                Pump(() => items.SpecifyItemCount(410002) == 1 && socket() == 0 && PlayerManager.me.coin == coin - 70, world.Log);
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>Gems: the second socket takes green gems (subtype 3102) and says so; the Emerald, the green gem, goes into it and is named there.</summary>
    [Fact]
    public void SecondSocketTakesTheGreenGem()
    {
        using (var world = new World("Emeralds"))
        {
            ItemManager items = EnterWithBag(world);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 410011 });
                Pump(() => items.SpecifyItemCount(410011) == 1, world.Log);
                var view = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/BackPack/StoneView") as GameObject).GetComponent<StoneView>();
                PlayerLoop.Run(2);
                Func<EquipedStoneItem> second = () => view.GetComponentsInChildren<EquipedStoneItem>().FirstOrDefault(g => g.name.StartsWith("equippedStoneItem(") && g.sb.mGCI?.cell == 2);
                Assert.Equal("[44fd6c]绿宝石", Until(second).sb.nItemName.text);
                Assert.Equal("Green gems", second().tips_canEquip.text);
                Do("click " + Program.PathOf(Until(() => view.GetComponentsInChildren<EquipedStoneItem>().FirstOrDefault(g => g.name.StartsWith("canEquipStoneItem(") && g.gameObject.activeInHierarchy)).button.transform));
                Pump(() => ManagerTemplate<PlayerManager>.instance.nGemstoneInfoResp.gemstone_column_info[0].cells.First(c => c.cell == 2).goods_id == 410011, world.Log);
                view.RefreshAll();
                Until(() => second()?.nameLabel.text == "Emerald Lv1" ? "" : null, world.Log);
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>Mall: MallProxy's page request (46000) brings the mall's goods into MallManager; with gold from the GM a buy takes the price and fills the bag.</summary>
    [Fact]
    public void MallListsItsGoodsAndBuysWithGold()
    {
        using (var world = new World("Mallrat"))
        {
            ItemManager items = EnterWithBag(world);
            MallManager mall = ManagerTemplate<MallManager>.instance;
            mall.Init();
            Facade.Instance.RegisterProxy(new MallProxy());
            try
            {
                ((MallProxy)Facade.Instance.RetrieveProxy(MallProxy.NAME)).MallPageInfoReq(5);
                Pump(() => mall.GetData(5) != null, world.Log);
                Assert.Equal(7, mall.GetData(5).list.Length);
                MallShopInfo potion = mall.GetData(5).list.First(m => m.goods_id == 400002);

                Gm("!money gold 100");
                Pump(() => PlayerManager.me.gold == 100, world.Log);
                ((MallProxy)Facade.Instance.RetrieveProxy(MallProxy.NAME)).MallBuyReq(new MallBuyshopReq { shopid = potion.id, currency_no = 1, number = 2 });
                Pump(() => items.SpecifyItemCount(400002) == 2 && PlayerManager.me.gold == 80, world.Log);
            }
            finally
            {
                Facade.Instance.RemoveProxy(MallProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Auction house: goods put on the shelf through AuctionProxy leave the bag for AuctionManager's own listings and the first page with goods id, seller and price (the list's columns); another player's buy pays the seller (its gold and the sale's log pushed at once), and the other listing taken off the shelf comes back into the bag.</summary>
    [Fact]
    public void AuctionSellsToAnotherPlayerAndTakeOffReturnsTheGoods()
    {
        using (var world = new World("Vendor"))
        {
            ItemManager items = EnterWithBag(world);
            AuctionManager auction = ManagerTemplate<AuctionManager>.instance;
            auction.Init();
            var proxy = new AuctionProxy();
            Facade.Instance.RegisterProxy(proxy);
            Facade.Instance.RegisterCommand(AuctionCommand.NAME, typeof(AuctionCommand));
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 420001 });
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 100011 });
                Pump(() => items.SpecifyItemCount(420001) == 1 && items.SpecifyItemCount(100011) == 1, world.Log);
                proxy.reqPutOnShelve(new AuctionPutOnShelvesReq { item_id = items.BackpackList.First(i => i.miteminfo.goods_id == 420001).miteminfo.id, item_num = 1, unit_price = 30 });
                proxy.reqPutOnShelve(new AuctionPutOnShelvesReq { item_id = items.BackpackList.First(i => i.miteminfo.goods_id == 100011).miteminfo.id, item_num = 1, unit_price = 70 });
                Pump(() => auction.sellinfolist.Count == 2 && items.SpecifyItemCount(420001) + items.SpecifyItemCount(100011) == 0, world.Log);
                long stone = auction.sellinfolist.First(l => l.info.goods_id == 420001).auction_item_id;
                long sword = auction.sellinfolist.First(l => l.info.goods_id == 100011).auction_item_id;
                auction.GotoAuction(1, 0, 0);
                Pump(() => auction.auctioninfolist.Count == 2, world.Log);
                Assert.Contains(auction.auctioninfolist, l => new[] { l.show_column1, l.show_column2, l.show_column4 }.SequenceEqual(new[] { "420001", "Vendor", "30" }));

                using (var buyer = new ServerSocialTests.OtherPlayer(world.server.Port, "buyeracc", "Buyer"))
                {
                    buyer.Send(61002, new JObject { ["content"] = "!money gold 50" });
                    buyer.Wait(13018);
                    buyer.Send(41022, new JObject { ["auction_item_id"] = stone });
                    Pump(() => PlayerManager.me.gold == 30 && auction.sellinfolist.Count == 1 && auction.loglist.Count == 1, world.Log);
                }
                Assert.Equal(new object[] { 420001L, 30L, (byte)2, "Buyer" }, new object[] { auction.loglist[0].item_type, auction.loglist[0].price, auction.loglist[0].op_type, auction.loglist[0].player_name });

                proxy.reqPutOffShelve(new AuctionPutOffShelvesReq { auction_item_id = sword });
                Pump(() => auction.sellinfolist.Count == 0 && items.SpecifyItemCount(100011) == 1, world.Log);
            }
            finally
            {
                Facade.Instance.RemoveCommand(AuctionCommand.NAME);
                Facade.Instance.RemoveProxy(AuctionProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Trade: at level 40 the interaction panel's trade button sends the request to the other player (41006); on accept both are linked (TransactionManager.LinkResp); both offer goods, lock and confirm, and the goods change bags.</summary>
    [Fact]
    public void TradeSwapsTheOfferedGoodsAfterBothConfirm()
    {
        using (var world = new World("Trader"))
        {
            ItemManager items = EnterWithBag(world);
            TransactionManager trade = ManagerTemplate<TransactionManager>.instance;
            trade.Init();
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 420001 });
                Pump(() => items.SpecifyItemCount(420001) == 1, world.Log);
                using (var other = new ServerSocialTests.OtherPlayer(world.server.Port, "partneracc", "Partner"))
                {
                    Gm("!level 40");
                    other.Send(61002, new JObject { ["content"] = "!level 40" });
                    other.Send(61002, new JObject { ["content"] = "!goods 410001 1" });
                    other.Wait(15140);
                    Pump(() => PlayerManager.me.lv == 40, world.Log);

                    // The trade button of the other player's interaction panel (opened by tapping the avatar).
                    var menu = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/PlayerInteraction/PlayerInteractionPanel") as GameObject).GetComponent<PlayerInteractionView>();
                    PlayerLoop.Run(2);
                    menu.UpdateInteractionTempData(new PlayerAllInfo { id = other.id, nick_name = "Partner" });
                    Do("click " + Program.PathOf(menu.btnTrade.transform));
                    Assert.Equal("Trader", (string)other.Wait(41006)["invoter_name"]);
                    other.Send(41001, new JObject { ["player_id"] = PlayerManager.me.id, ["response"] = 1 });
                    Pump(() => trade.LinkResp != null, world.Log);
                    Assert.Equal("Partner", trade.LinkResp.name2);

                    // The trade panel: a bag item's click, the count page's confirm, then lock and confirm.
                    var panel = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/Transaction/TransactionPanel") as GameObject).GetComponent<TransactionPanel>();
                    TransactionItem offered = Until(() => panel.GetComponentsInChildren<TransactionItem>().FirstOrDefault(t => t.Item.slotitem != null && t.Item.slotitem.miteminfo.goods_id == 420001));
                    PlayerLoop.Run(2);
                    Do("click " + Program.PathOf(offered.Item.btnSlot.transform));
                    PlayerLoop.Run(2);
                    Do("click " + Program.PathOf(panel.SelectItemPage.CheckButton.transform));
                    Assert.Equal(420001, (long)other.Wait(41002)["goods"][0]["gid"]);
                    long gem = (long)other.Wait(15140)["goods_list"][0]["id"];
                    other.Send(41002, new JObject { ["goods"] = new JObject { ["id"] = gem, ["gid"] = 410001, ["num"] = 1, ["position"] = 0 } });
                    Pump(() => trade.RefreshGoodsResp != null && trade.RefreshGoodsResp.goods.Length == 1, world.Log);

                    Do("click " + Program.PathOf(panel.LockButton.transform));
                    other.Send(41003, new JObject { ["state"] = 1 });
                    // A confirm counts only once both sides have locked: each sees the other's lock first.
                    Assert.Equal(1, (int)other.Wait(41003)["state"]);
                    Pump(() => panel.CheckButton.isEnabled, world.Log);
                    Do("click " + Program.PathOf(panel.CheckButton.transform));
                    // The trade panel's "trade finished" tip (41011) must come after the bag's own "obtained" tip.
                    int gotWhenFinished = -1;
                    EventListener onFinish = args => gotWhenFinished = items.SpecifyItemCount(410001);
                    EventManager.instance.AddEventListener(trade, "TRANSACTION_FINISH", onFinish);
                    other.Send(41003, new JObject { ["state"] = 2 });
                    Pump(() => items.SpecifyItemCount(410001) == 1 && items.SpecifyItemCount(420001) == 0 && gotWhenFinished >= 0, world.Log);
                    EventManager.instance.RemoveEventListener(trade, "TRANSACTION_FINISH", onFinish);
                    Assert.Equal(1, gotWhenFinished);
                }
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>Trade: the trade panel's bag list shows every unbound bag item, six to a row (thirteen and more make three rows).</summary>
    [Fact]
    public void TradePanelListsEveryUnboundBagItem()
    {
        using (var world = new World("Lister"))
        {
            ItemManager items = EnterWithBag(world);
            ManagerTemplate<TransactionManager>.instance.Init();
            try
            {
                long[] goods = { 100011, 100012, 100021, 100031, 100041, 100051, 100061, 100071, 100081, 100091, 100101, 400002, 420002 };
                foreach (long id in goods)
                    Gm("!goods " + id + " 1");
                Pump(() => goods.All(id => items.SpecifyItemCount((int)id) == 1), world.Log);
                long[] unbound = items.BackpackList.Concat(items.GemStorageList).Where(e => e.miteminfo.bind == 0).Select(e => e.miteminfo.id).OrderBy(id => id).ToArray();
                Assert.True(unbound.Length >= 13);

                var panel = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/Transaction/TransactionPanel") as GameObject).GetComponent<TransactionPanel>();
                Until(() => panel.GetComponentsInChildren<TransactionItem>().FirstOrDefault(t => t.Item.slotitem != null));
                PlayerLoop.Run(2);
                Assert.Equal(unbound, panel.GetComponentsInChildren<TransactionItem>().Where(t => t.Item.slotitem != null).Select(t => t.Item.slotitem.miteminfo.id).OrderBy(id => id));
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>Grow fund: the fund page's buy (FundCommand BUY_FUND) pays DataGrowFundTbl's 500 gold and FundManager's template turns bought.</summary>
    [Fact]
    public void GrowFundIsBoughtWithItsGold()
    {
        using (var world = new World("Saver"))
        {
            EnterWithBag(world);
            FundManager fund = ManagerTemplate<FundManager>.instance;
            fund.Init();
            Facade.Instance.RegisterProxy(new FundProxy());
            Facade.Instance.RegisterCommand(FundCommand.NAME, typeof(FundCommand));
            try
            {
                Gm("!money gold 600");
                Pump(() => PlayerManager.me.gold == 600, world.Log);
                Assert.Equal(0, fund.getFundTemplate((int)FundType.ONCE_FUND, 1).status);
                Facade.Instance.SendNotification(FundCommand.NAME, fund.getFundTemplate((int)FundType.ONCE_FUND, 1), FundNotes.BUY_FUND);
                Pump(() => PlayerManager.me.gold == 100 && fund.getFundTemplate((int)FundType.ONCE_FUND, 1).status != 0, world.Log);
            }
            finally
            {
                Facade.Instance.RemoveCommand(FundCommand.NAME);
                Facade.Instance.RemoveProxy(FundProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Warehouse: a bag item moved to the warehouse shows in ItemManager's warehouse; the warehouse slot's move (WarehouseCommand) brings it back.</summary>
    [Fact]
    public void MoveToWarehouseAndBack()
    {
        using (var world = new World("Keeper"))
        {
            ItemManager items = EnterWithBag(world);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 5 });
                Pump(() => items.BackpackList.Count == 1, world.Log);
                long kept = items.BackpackList[0].miteminfo.id;

                Bag("BACKPACK_MOVE_TO_WAREHOUSE", new GoodsMoveBagToStoreReq { ids = new[] { kept } });
                Pump(() => items.WarehouseList.Count == 1 && items.BackpackList.Count == 0, world.Log);
                Assert.Equal(kept, items.WarehouseList[0].miteminfo.id);

                Facade.Instance.RegisterProxy(new WarehouseProxy());
                Facade.Instance.RegisterCommand(WarehouseCommand.NAME, typeof(WarehouseCommand));
                Facade.Instance.SendNotification(WarehouseCommand.NAME, new GoodsMoveStoreToBagReq { ids = new[] { kept } }, WarehouseNotes.WAREHOUSE_MOVE_TO_BACKPACK);
                Pump(() => items.WarehouseList.Count == 0 && items.BackpackList.Count == 1, world.Log);
                Assert.Equal(kept, items.BackpackList[0].miteminfo.id);
            }
            finally
            {
                Facade.Instance.RemoveCommand(WarehouseCommand.NAME);
                Facade.Instance.RemoveProxy(WarehouseProxy.NAME);
                LeaveBag();
            }
        }
    }
    internal static void Gm(string text) => ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = text });

    /// <summary>Bag cells (15200): at VIP 1 the tier's bound-gold cost (CellbuycfgTbl) is taken and ItemManager's bag grows to the row's total.</summary>
    [Fact]
    public void BagCellsAreBoughtAtTheVipLevelAndTheBagGrows()
    {
        using (var world = new World("Roomy"))
        {
            ItemManager items = EnterWithBag(world);
            try
            {
                Assert.Equal(40, items.backpackStorageSize);
                Gm("!money bind_gold 60");
                world.server.SetVipForTest(PlayerManager.me.nick_name, 1);   // a paid recharge: never from the game
                Pump(() => PlayerManager.me.vip == 1 && PlayerManager.me.bind_gold == 60, world.Log);

                Bag(BackPackNotes.BACKPACK_BUY_CELL, new GoodsBuyCellReq { vip_cell = 1 });
                Pump(() => items.backpackStorageSize == 50 && PlayerManager.me.bind_gold == 10, world.Log);
                Assert.Equal(1, ItemManager.backpackInfo.vip_cell);
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>NPC shop (ShopComPanel): the shops (DataNewShopTbl/DataNewShopGoodsTbl) reach MallManager with the bag list; a buy takes the price times the count (and a discount) and counts the buys.</summary>
    [Fact]
    public void NpcShopListsItsGoodsAndBuysAtTheirPrice()
    {
        using (var world = new World("Provider"))
        {
            MallManager mall = ManagerTemplate<MallManager>.instance;
            mall.Init();
            ItemManager items = EnterWithBag(world);
            try
            {
                Pump(() => mall.allShopData.ContainsKey(1) && PlayerManager.me.coin > 0, world.Log);
                Assert.Equal(ConfigDataManage.getInstance().DataNewShopGoodsTbl.data.Count(g => g.shopId == 1), mall.allShopData[1].shop_goods_info.Length);
                long coin = PlayerManager.me.coin;
                int potions = items.SpecifyItemCount(400003);
                mall.BuyAllMallItem(new BuyShopGoodsReq { shop_goods_id = 1002, num = 2, cost_type = "coin" });
                Pump(() => mall.allShopData[1].shop_goods_info.First(g => g.shop_goods_id == 1002).buy_times == 2, world.Log);
                Assert.Equal(coin - 40, PlayerManager.me.coin);
                Assert.Equal(potions + 2, items.SpecifyItemCount(400003));

                // The discounted draught costs 80 of its 100.
                mall.BuyAllMallItem(new BuyShopGoodsReq { shop_goods_id = 1003, num = 1, cost_type = "coin" });
                Pump(() => PlayerManager.me.coin == coin - 40 - 80, world.Log);
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>Level sales (the mall's first tab): the list reaches MallManager; a sale of the character's level is bought with gold at its discount.</summary>
    [Fact]
    public void LevelSaleIsBoughtAtItsDiscount()
    {
        using (var world = new World("Bargainer"))
        {
            MallManager mall = ManagerTemplate<MallManager>.instance;
            mall.Init();
            ItemManager items = EnterWithBag(world);
            Facade.Instance.RegisterProxy(new MallProxy());
            Facade.Instance.RegisterCommand(MallCommand.NAME, typeof(MallCommand));
            try
            {
                EventManager.instance.DispatchEvent(EventManager.instance, "FIRST_ENTER_MAP");
                Pump(() => mall.GetLevelSaleList() != null && mall.GetLevelSaleList().Count > 0, world.Log);
                LevelSaleGoods first = mall.GetLevelSaleList().First(l => l.level <= 1);
                Gm("!money gold 30");
                Pump(() => PlayerManager.me.gold == 30, world.Log);

                Facade.Instance.SendNotification(MallCommand.NAME, new LevelSaleBuyReq { shopid = first.shopid, no = first.currency[0].no }, MallNotes.LEVEL_GOODS_BUY_REQ);
                Pump(() => first.is_buy == 1 && items.SpecifyItemCount(first.goods.g) >= first.goods.n, world.Log);
                Assert.Equal(30 - first.currency[0].value * first.discount / 100, PlayerManager.me.gold);
            }
            finally
            {
                Facade.Instance.RemoveCommand(MallCommand.NAME);
                Facade.Instance.RemoveProxy(MallProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>VIP gifts (13071/13070): once the VIP level is reached its gift is taken into the bag.</summary>
    [Fact]
    public void VipGiftIsTakenAtItsLevel()
    {
        using (var world = new World("Patron"))
        {
            ItemManager items = EnterWithBag(world);
            Facade.Instance.RegisterProxy(new VipProxy());
            Facade.Instance.RegisterCommand(VipCommand.NAME, typeof(VipCommand));
            try
            {
                int drafts = items.SpecifyItemCount(400002);
                world.server.SetVipForTest(PlayerManager.me.nick_name, 1);   // a paid recharge: never from the game
                Pump(() => PlayerManager.me.vip == 1, world.Log);
                Facade.Instance.SendNotification(VipCommand.NAME, 1, VipNotes.GET_REWARD);
                Pump(() => items.SpecifyItemCount(400002) == drafts + 5, world.Log);
            }
            finally
            {
                Facade.Instance.RemoveCommand(VipCommand.NAME);
                Facade.Instance.RemoveProxy(VipProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Part strengthening on the sheet's strengthen tab: the weapon part with the sword worn takes
    /// NewStrengthenTbl's cost (500 coin and a stone, then 1000 and two) and rises to +1, then to its highest level (+2),
    /// which the page tells; the part's level shows on the part and in the worn sword's tip.</summary>
    [Fact]
    public void PartStrengthenOnTheSheetShowsOnThePartAndInTheTip()
    {
        using (var town = new WaysInTests.Town("parter"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int sword = PlayerManager.me.career * 1000 + 11;
            Gm("!level 10");
            Gm("!money coin 1500");
            Gm("!goods " + sword + " 1");
            Gm("!goods 420001 3");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(420001) == 3, "the sword and stones");
            long coin = PlayerManager.me.coin;
            Bag(BackPackNotes.EQUIP_ITEM, new GoodsLoadEquipReq { id = items.BackpackList.Single(i => i.itemcfg.id == sword).miteminfo.id });
            CrossBattleTests.Until(() => items.EquipList.Any(e => e.itemcfg.id == sword), "the sword worn");

            CrossBattleTests.Click(town.Ui.btnPlayerICON);
            RoleComPanel sheet = CrossBattleTests.Until(() => CrossBattleTests.Active<RoleComPanel>(), "the sheet");
            CrossBattleTests.Click(sheet.btnGrid.transform.Find("05"));
            NewStrengthItem weapon = CrossBattleTests.Until(() => sheet.GetComponentsInChildren<NewStrengthItem>().FirstOrDefault(i => i.cachedColumn == 1 && i.gameObject.activeInHierarchy), "the weapon part");
            CrossBattleTests.Click(weapon);
            NewStrengthRightItem right = sheet.GetComponentInChildren<NewStrengthRightItem>();
            CrossBattleTests.Until(() => right.costMeterialCount.text.EndsWith("3/1"), "the part chosen");
            CrossBattleTests.Click(right.btnStrengthen);
            CrossBattleTests.Until(() => weapon.txtLevel.text == "+1" && right.costMeterialCount.text.EndsWith("2/2") && PlayerManager.me.coin == coin - 500, "+1");
            CrossBattleTests.Click(right.btnStrengthen);
            CrossBattleTests.Until(() => weapon.txtLevel.text == "+2" && right.txtStrengthenHint.text.EndsWith("highest level") && PlayerManager.me.coin == coin - 1500, "+2, the highest");

            CrossBattleTests.Click(sheet.btnGrid.transform.Find("0"));
            CrossBattleTests.Click(sheet.nRoleViewClone.GetComponentsInChildren<UIEquipmentSlot>().First(e => e.name == "equip1").transform.Find("btnSlot"));
            NewNormalTips tip = CrossBattleTests.Until(() => CrossBattleTests.Active<NewNormalTips>(), "the sword's tip");
            Assert.Equal("[00ff00]强化: +2", tip.nEndLab.text);
        }
    }

    /// <summary>Part strengthening after the forging panel: its strengthen page's tabs list the bag's sword before the worn
    /// one and renumber the pieces' locations to that order; the sheet's weapon part still finds the worn sword by its slot.</summary>
    [Fact]
    public void PartStrengthenOnTheSheetAfterTheForgingPanelsBagTab()
    {
        using (var town = new WaysInTests.Town("parter2"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            int sword = PlayerManager.me.career * 1000 + 11;
            Gm("!level 10");
            Gm("!goods " + sword + " 1");
            Gm("!goods " + (sword + 1) + " 1");
            Gm("!goods 420001 1");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 10 && items.SpecifyItemCount(sword + 1) == 1 && items.SpecifyItemCount(420001) == 1, "two swords and a stone");
            Bag(BackPackNotes.EQUIP_ITEM, new GoodsLoadEquipReq { id = items.BackpackList.Single(i => i.itemcfg.id == sword + 1).miteminfo.id });
            CrossBattleTests.Until(() => items.EquipList.Any(e => e.itemcfg.id == sword + 1), "the sword worn");
            CrossBattleTests.Click(town.Ui.btnMainMenu);
            FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.FunctionUnitList.FirstOrDefault(u => u.fcfg.name == "Equipment" && u.gameObject.activeInHierarchy), "the equipment button").btnFunction);
            CraftPageStrengthen page = CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPageStrengthen>(), "the strengthen page");
            CrossBattleTests.Click(page.btnBackpack);
            CrossBattleTests.Until(() => page.invStorage.slotlist.Any(s => s.slotItem?.itemcfg.id == sword) && !page.invStorage.slotlist.Any(s => s.slotItem?.itemcfg.id == sword + 1), "the bag's sword alone");
            CrossBattleTests.Click(page.btnRole);
            CrossBattleTests.Until(() => page.invStorage.slotlist.Any(s => s.slotItem?.itemcfg.id == sword + 1), "the worn tab");
            CrossBattleTests.Click(CrossBattleTests.Active<CraftPanel>().GetComponentInChildren<PanelBG>().closeButton);
            CrossBattleTests.Until(() => CrossBattleTests.Active<CraftPanel>() == null, "the forging panel closed");

            CrossBattleTests.Click(town.Ui.btnPlayerICON);
            RoleComPanel sheet = CrossBattleTests.Until(() => CrossBattleTests.Active<RoleComPanel>(), "the sheet");
            CrossBattleTests.Click(sheet.btnGrid.transform.Find("05"));
            NewStrengthItem weapon = CrossBattleTests.Until(() => sheet.GetComponentsInChildren<NewStrengthItem>().FirstOrDefault(i => i.cachedColumn == 1 && i.gameObject.activeInHierarchy), "the weapon part");
            CrossBattleTests.Click(weapon);
            NewStrengthRightItem right = sheet.GetComponentInChildren<NewStrengthRightItem>();
            CrossBattleTests.Until(() => right.costMeterialCount.text.EndsWith("1/1"), "the part chosen");
            CrossBattleTests.Click(right.btnStrengthen);
            CrossBattleTests.Until(() => weapon.txtLevel.text == "+1", "+1");
        }
    }

    /// <summary>The character sheet: the fight and element stats each in their own list; rename with the panel's random name; the head image uploaded (the device's
    /// picture's address sent as the icon URL); the location shown; reincarnation's tab (open from level 30): two exchanges
    /// fill the inner value and the level-up takes it, the page showing the new level's power.</summary>
    [Fact]
    public void SheetRenamesUploadsTheHeadShowsTheLocationAndReincarnates()
    {
        using (var town = new WaysInTests.Town("sheeter"))
        {
            Gm("!level 30");
            Gm("!money gold 150");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 30 && PlayerManager.me.gold == 150, "level 30 and gold");
            CrossBattleTests.Click(town.Ui.btnPlayerICON);
            RoleComPanel sheet = CrossBattleTests.Until(() => CrossBattleTests.Active<RoleComPanel>(), "the sheet");
            RolePropertyView stats = CrossBattleTests.Until(() => CrossBattleTests.Active<RolePropertyView>() is RolePropertyView v && v.pc_fight.progolist.Count > 0 ? v : null, "the stats");
            Assert.Equal(OTManager.Get("property_deepen"), stats.pc_fight.progolist[0].GetComponent<PropertyUnit>().txtName.text);
            Assert.Equal(OTManager.Get("property_light_attack"), stats.pc_element.progolist[0].GetComponent<PropertyUnit>().txtName.text);

            CrossBattleTests.Click(CrossBattleTests.Until(() => CrossBattleTests.Active<RoleInfoView>(), "the role page").transform.Find("changeNameBtn"));
            ChangeNamePanel rename = CrossBattleTests.Until(() => CrossBattleTests.Active<ChangeNamePanel>() is ChangeNamePanel p && p.mNameInput.value.Length > 0 ? p : null, "the rename panel's name");
            rename.mNameInput.value = "";
            CrossBattleTests.Click(rename.transform.Find("btnRandom"));
            string random = CrossBattleTests.Until(() => rename.mNameInput.value.Length > 0 ? rename.mNameInput.value : null, "a random name");
            CrossBattleTests.Click(rename.transform.Find("btnEnsure"));
            CrossBattleTests.Until(() => PlayerManager.me.nick_name == random && PlayerManager.me.gold == 50, "renamed");

            CrossBattleTests.Click(sheet.nRoleViewClone.transform.Find("RolePanel_new/btnViewHeadImg"));
            HeadImageView head = CrossBattleTests.Until(() => CrossBattleTests.Active<HeadImageView>(), "the head page");
            CrossBattleTests.Click(head.btnUploadImg);
            CrossBattleTests.Until(() => PlayerManager.me.icon_url.StartsWith("http://"), "the uploaded head image");
            CrossBattleTests.Click(head.btnShow);
            CrossBattleTests.Until(() => PlayerManager.me.is_show_location == 1 && head.txtAddress.text == OTManager.Get("gpsLocationNo"), "the location shown");

            CrossBattleTests.Click(sheet.btnGrid.transform.Find("50"));
            ReincarnationView inner = CrossBattleTests.Until(() => CrossBattleTests.Active<ReincarnationView>(), "the reincarnation page");
            CrossBattleTests.Click(inner.transform.Find("btnExchange"));
            CrossBattleTests.Until(() => PlayerManager.me.inner_value == 50, "one exchange");
            CrossBattleTests.Click(inner.transform.Find("btnExchange"));
            CrossBattleTests.Until(() => PlayerManager.me.inner_value == 100, "two exchanges");
            CrossBattleTests.Click(inner.transform.Find("btnReincarnation"));
            CrossBattleTests.Until(() => PlayerManager.me.inner_lv == 1 && PlayerManager.me.inner_value == 0, "reincarnated");
            Assert.NotEqual("0", inner.transform.Find("txtPower").GetComponent<UILabel>().text);
            Assert.Equal(ManagerTemplate<PlayerManager>.instance.InnerInfoResp.power.ToString(), inner.transform.Find("txtPower").GetComponent<UILabel>().text);
        }
    }

    /// <summary>Item tips: the bag's Mount feed shows its whole tip (its use level and description), not only its title.</summary>
    [Fact]
    public void MountFeedTipShowsItsDescription()
    {
        using (var town = new WaysInTests.Town("feeder"))
        {
            Gm("!goods 800002 1");
            CrossBattleTests.Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(800002) == 1, "the mount feed");
            CrossBattleTests.Click(town.Ui.subMenuGroup.btnBackpack);
            BackPackPanel bag = CrossBattleTests.Until(() => CrossBattleTests.Active<BackPackPanel>(), "the bag");
            CrossBattleTests.Click(CrossBattleTests.Until(() => bag.bStorage.slotlist.FirstOrDefault(s => s.slotItem?.itemcfg.id == 800002), "the feed").btnCusSlot);
            NewNormalTips tip = CrossBattleTests.Until(() => CrossBattleTests.Active<NewNormalTips>(), "the feed's tip");
            Assert.Equal("Mount feed", tip.nTitle.text);
            Assert.Equal("Trains a mount.", tip.nItemDec1.text);
        }
    }
}
