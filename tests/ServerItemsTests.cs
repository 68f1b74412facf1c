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
            // The character's info (13001) as PlayerManager asks for it after the data load.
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
            server.Stop();
            PlayerLoop.Reset();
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
            Pump(() => ItemManager.backpackInfo != null && world.Log().Contains("-> 41026"), world.Log);
            Assert.Empty(items.BackpackList);
            Assert.Empty(items.WarehouseList);
            Assert.Equal(40, items.backpackStorageSize);
            // The character's money is the server's: it reaches PlayerManager with the first bag list.
            Pump(() => PlayerManager.me.coin == 1000, world.Log);
            Assert.Equal(0, PlayerManager.me.gold);
            foreach (string reply in new[] { "15510", "15142", "41024", "41026" })
                Assert.Contains("-> " + reply, world.Log());

            // The other requests of entering the world are answered from the character's state:
            // arena rank, no wing or mount yet, no skills learnt, no level sales, no VIP rewards.
            Assert.Equal(1, ((ClashInfoResp)World.Ask(19100, null, 19100)[1]).rank);
            Assert.NotEqual(0, (int)World.Ask(27000, new WingGetReq { id = PlayerManager.me.id }, 27000)[0]);
            Assert.NotEqual(0, (int)World.Ask(26000, new MountGetReq { id = PlayerManager.me.id }, 26000)[0]);
            Assert.Empty(((GetSkillListResp)World.Ask(14000, null, 14000)[1]).skills);
            Assert.Empty(((LevelSaleListResp)World.Ask(46010, null, 46010)[1]).list);
            Assert.Empty(((PlayerVipRewardListResp)World.Ask(13071, null, 13071)[1]).list);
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

    /// <summary>Bag (job 27): goods added, sorted, used and destroyed through BackPackCommand change ItemManager's bag as the server's replies say.</summary>
    [Fact]
    public void BagAddSortUseAndDestroyChangeTheBag()
    {
        using (var world = new World("Packer"))
        {
            ItemManager items = EnterWithBag(world);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 20 });
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 10 });
                Pump(() => items.BackpackList.Count == 2, world.Log);
                Bag(BackPackNotes.ARRANGE_BACKPACK, new GoodsSortReq { location = 4 });
                Pump(() => world.Log().Contains("<- 15532") && items.BackpackList.Count == 2 && items.BackpackList[0].miteminfo.goods_id == 10, world.Log);
                long first = items.BackpackList[0].miteminfo.id, second = items.BackpackList[1].miteminfo.id;

                Bag(BackPackNotes.BACKPACK_USE_ITEM, new GoodsUseGoodsReq { id = first, num = 1 });
                Pump(() => items.BackpackList.Count == 1, world.Log);
                Assert.Equal(second, items.BackpackList[0].miteminfo.id);
                Bag(BackPackNotes.BACKPACK_DESTORY_ITEM, new GoodsDestoryGoodsReq { id = second });
                Pump(() => items.BackpackList.Count == 0, world.Log);

                // Using what is no longer there is refused and changes nothing.
                Assert.NotEqual(0, (int)World.Ask(15550, new GoodsUseGoodsReq { id = second, num = 1 }, 15550)[0]);
                Assert.Empty(items.BackpackList);
            }
            finally
            {
                LeaveBag();
            }
        }
    }

    /// <summary>NPC shop (job 23): a buy through ShopCommand of a row the shop does not sell is refused; nothing reaches the bag.</summary>
    [Fact]
    public void NpcShopBuyOfUnknownRowIsRefused()
    {
        using (var world = new World("Shopper"))
        {
            ItemManager items = EnterWithBag(world);
            Facade.Instance.RegisterProxy(new ShopProxy());
            Facade.Instance.RegisterCommand(ShopCommand.NAME, typeof(ShopCommand));
            object[] reply = null;
            EventListener onBuy = args => reply = args;
            ProtocolManager.AddListener(15600, onBuy);
            try
            {
                Facade.Instance.SendNotification(ShopCommand.NAME, new BuyGoodsReq { shop_id = 1, shop_item_id = 99 }, "SHOP_BUY_ITEM");
                Pump(() => reply != null, world.Log);
                Assert.NotEqual(0, (int)reply[0]);
                Assert.Empty(items.BackpackList);
            }
            finally
            {
                ProtocolManager.RemoveListener(15600, onBuy);
                Facade.Instance.RemoveCommand(ShopCommand.NAME);
                Facade.Instance.RemoveProxy(ShopProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Auction house (job 25): an item put on the shelf through AuctionProxy leaves the bag and shows in AuctionManager's own listings and the first page.</summary>
    [Fact]
    public void AuctionPutOnShelfMovesItemFromBagToListings()
    {
        using (var world = new World("Seller"))
        {
            ItemManager items = EnterWithBag(world);
            AuctionManager auction = ManagerTemplate<AuctionManager>.instance;
            auction.Init();
            Facade.Instance.RegisterProxy(new AuctionProxy());
            Facade.Instance.RegisterCommand(AuctionCommand.NAME, typeof(AuctionCommand));
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 30 });
                Pump(() => items.BackpackList.Count == 1, world.Log);
                long id = items.BackpackList[0].miteminfo.id;
                ((AuctionProxy)Facade.Instance.RetrieveProxy(AuctionProxy.NAME)).reqPutOnShelve(new AuctionPutOnShelvesReq { item_id = id, item_num = 1, unit_price = 50 });
                Pump(() => auction.sellinfolist.Count == 1 && items.BackpackList.Count == 0, world.Log);
                Assert.Equal(50, auction.sellinfolist[0].unit_price);
                auction.GotoAuction(1, 0, 0);
                Pump(() => auction.auctioninfolist.Count == 1, world.Log);
                Assert.Equal(30, auction.auctioninfolist[0].info.goods_id);
            }
            finally
            {
                Facade.Instance.RemoveCommand(AuctionCommand.NAME);
                Facade.Instance.RemoveProxy(AuctionProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Mall (job 24): MallProxy's page request (46000) comes back into MallManager's data; the stand-in's mall sells nothing.</summary>
    [Fact]
    public void MallPageReachesMallManager()
    {
        using (var world = new World("Mallrat"))
        {
            MallManager mall = ManagerTemplate<MallManager>.instance;
            mall.Init();
            Facade.Instance.RegisterProxy(new MallProxy());
            try
            {
                ((MallProxy)Facade.Instance.RetrieveProxy(MallProxy.NAME)).MallPageInfoReq(3);
                Pump(() => mall.GetData(3) != null, world.Log);
                Assert.Empty(mall.GetData(3).list);
            }
            finally
            {
                Facade.Instance.RemoveProxy(MallProxy.NAME);
            }
        }
    }

    /// <summary>Recharge: an order sent through RechargeCommand is answered unpaid (status 0) and grants nothing.</summary>
    [Fact]
    public void RechargeOrderIsAnsweredUnpaid()
    {
        using (var world = new World("Payer"))
        {
            EnterWithBag(world);
            Pump(() => PlayerManager.me.coin == 1000, world.Log);
            Facade.Instance.RegisterProxy(new RechargeProxy());
            Facade.Instance.RegisterCommand(RechargeCommand.NAME, typeof(RechargeCommand));
            object[] reply = null;
            EventListener onOrder = args => reply = args;
            ProtocolManager.AddListener(13005, onOrder);
            try
            {
                Facade.Instance.SendNotification(RechargeCommand.NAME, new RequestRechargeOrderReq { recharge_type = 1, index = 2, money = 30 }, RechargeNotes.RECHARGE_REQ);
                Pump(() => reply != null, world.Log);
                RechargeOrderInfo order = ((ResponseRechargeOrderResp)reply[1]).recharge_order;
                Assert.Equal(30, order.amount);
                Assert.Equal(0, order.status);
                for (int i = 0; i < 30; i++) { PlayerLoop.Frame(); Thread.Sleep(1); }
                Assert.Equal(0, PlayerManager.me.gold);
                Assert.DoesNotContain("\"index\":5,\"data\":30", world.Log());
            }
            finally
            {
                ProtocolManager.RemoveListener(13005, onOrder);
                Facade.Instance.RemoveCommand(RechargeCommand.NAME);
                Facade.Instance.RemoveProxy(RechargeProxy.NAME);
                LeaveBag();
            }
        }
    }

    /// <summary>Warehouse (job 28) and selling (job 27): a bag item moved to the warehouse shows in ItemManager's warehouse; a sold one leaves the bag (it was added at no price, so the coin stays).</summary>
    [Fact]
    public void MoveToWarehouseAndSellChangeTheStores()
    {
        using (var world = new World("Keeper"))
        {
            ItemManager items = EnterWithBag(world);
            Pump(() => PlayerManager.me.coin == 1000, world.Log);
            try
            {
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 5 });
                Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 6 });
                Pump(() => items.BackpackList.Count == 2, world.Log);
                long kept = items.BackpackList[0].miteminfo.id, sold = items.BackpackList[1].miteminfo.id;

                Bag("BACKPACK_MOVE_TO_WAREHOUSE", new GoodsMoveBagToStoreReq { ids = new[] { kept } });
                Pump(() => items.WarehouseList.Count == 1 && items.BackpackList.Count == 1, world.Log);
                Assert.Equal(kept, items.WarehouseList[0].miteminfo.id);

                Bag(BackPackNotes.BACKPACK_SELL_ITEMS, new GoodsSellGoodsReq { sell_goods_list = new[] { new SellGoodsType { id = sold, num = 1 } } });
                Pump(() => items.BackpackList.Count == 0, world.Log);
                Assert.Contains("-> 15521 err=0 {\"status\":1,\"sell_coin\":0,\"cur_coin\":1000}", world.Log());
                Assert.Equal(1000, PlayerManager.me.coin);
            }
            finally
            {
                LeaveBag();
            }
        }
    }
}
