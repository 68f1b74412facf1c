using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The item and growth jobs as the program joins them: a notification or manager call goes
/// through the feature's command and proxy (or manager) onto the socket, and a reply the server
/// pushes lands in the state the views read. A loopback server stands in for the game server.
/// </summary>
public class ItemsGrowthTests
{
    /// <summary>A loopback server that records each request (code, body) and may push replies.</summary>
    sealed class Server : IDisposable
    {
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Thread _thread;
        readonly ConcurrentQueue<byte[]> _outbox = new ConcurrentQueue<byte[]>();
        volatile bool _stop;
        public readonly ConcurrentQueue<KeyValuePair<int, JObject>> Requests = new ConcurrentQueue<KeyValuePair<int, JObject>>();

        public Server()
        {
            ProtocolManager.instance.Init(typeof(Command).Assembly);
            _listener.Start();
            int port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _thread = new Thread(() =>
            {
                using (TcpClient client = _listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 50;
                    while (!_stop)
                    {
                        while (_outbox.TryDequeue(out byte[] packet)) stream.Write(packet, 0, packet.Length);
                        if (client.Available > 0 && GameServer.Framing.Read(stream, out int code, out JObject body))
                            Requests.Enqueue(new KeyValuePair<int, JObject>(code, body));
                        Thread.Sleep(5);
                    }
                }
            });
            _thread.Start();
            SocketManager.instance.Connect("127.0.0.1", port);
            Pump(() => SocketManager.instance.IsConnected);
        }

        public void Push(int code, JObject body)
        {
            _outbox.Enqueue(GameServer.Framing.Write(code, 0, body));
        }

        public JObject WaitFor(int code)
        {
            JObject found = null;
            Pump(() =>
            {
                foreach (var r in Requests)
                    if (r.Key == code) { found = r.Value; return true; }
                return false;
            });
            return found;
        }

        public void Dispose()
        {
            SocketManager.instance.Close(false);
            _stop = true;
            _thread.Join();
            _listener.Stop();
        }
    }

    static void Pump(Func<bool> done)
    {
        DateTime until = DateTime.UtcNow.AddSeconds(5);
        while (!done() && DateTime.UtcNow < until)
        {
            SocketManager.instance.Update();
            ProtocolManager.instance.Update();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    /// <summary>Forging (job 30): a strengthen click's notification reaches CraftCommand and goes out as 15554.</summary>
    [Fact]
    public void CraftStrengthenNotificationSendsStrengthenRequest()
    {
        using (var server = new Server())
        {
            Facade.Instance.RegisterProxy(new CraftProxy());
            Facade.Instance.RegisterCommand(CraftCommand.NAME, typeof(CraftCommand));
            try
            {
                Facade.Instance.SendNotification(CraftCommand.NAME, new GoodsStrengthenEquipReq { id = 42, status = 1 }, "CRAFT_START_STRENGTHEN");
                JObject body = server.WaitFor(CommandCode.GOODS_STRENGTHEN_EQUIP_REQ);
                Assert.Equal(42, (long)body["id"]);
                Assert.Equal(1, (int)body["status"]);
            }
            finally
            {
                Facade.Instance.RemoveCommand(CraftCommand.NAME);
                Facade.Instance.RemoveProxy(CraftProxy.NAME);
            }
        }
    }

    /// <summary>Bag (job 27): the sort button's notification reaches BackPackCommand and goes out as 15532.</summary>
    [Fact]
    public void BagArrangeNotificationSendsSortRequest()
    {
        using (var server = new Server())
        {
            Facade.Instance.RegisterProxy(new BackPackProxy());
            Facade.Instance.RegisterCommand(BackPackCommand.NAME, typeof(BackPackCommand));
            try
            {
                Facade.Instance.SendNotification(BackPackCommand.NAME, new GoodsSortReq { location = 4 }, "ARRANGE_BACKPACK");
                Assert.Equal(4, (int)server.WaitFor(CommandCode.GOODS_SORT_REQ)["location"]);
            }
            finally
            {
                Facade.Instance.RemoveCommand(BackPackCommand.NAME);
                Facade.Instance.RemoveProxy(BackPackProxy.NAME);
            }
        }
    }

    /// <summary>Auction house (job 25): AuctionManager's page request goes through AuctionCommand/AuctionProxy as 41020.</summary>
    [Fact]
    public void AuctionPageRequestGoesOutThroughAuctionProxy()
    {
        using (var server = new Server())
        {
            Facade.Instance.RegisterProxy(new AuctionProxy());
            Facade.Instance.RegisterCommand(AuctionCommand.NAME, typeof(AuctionCommand));
            try
            {
                ManagerTemplate<AuctionManager>.instance.GotoAuction(2, 5, 7);
                JObject body = server.WaitFor(41020);
                Assert.Equal(2, (int)body["page"]);
                Assert.Equal(5, (int)body["type"]);
                Assert.Equal(7, (int)body["param1"]);
            }
            finally
            {
                Facade.Instance.RemoveCommand(AuctionCommand.NAME);
                Facade.Instance.RemoveProxy(AuctionProxy.NAME);
            }
        }
    }

    /// <summary>First-recharge gift (job 45): "get_gift_req" reaches GiftCommand and goes out as GetGiftReq (46003).</summary>
    [Fact]
    public void GiftClaimSendsGetGiftRequest()
    {
        using (var server = new Server())
        {
            Facade.Instance.RegisterCommand(GiftCommand.NAME, typeof(GiftCommand));
            try
            {
                Facade.Instance.SendNotification(GiftCommand.NAME, 1, "get_gift_req");
                Assert.Equal(1, (int)server.WaitFor(46003)["id"]);
            }
            finally
            {
                Facade.Instance.RemoveCommand(GiftCommand.NAME);
            }
        }
    }

    /// <summary>God weapons (job 32): the info request goes out as 15564 and the reply is kept where the weapon view reads it.</summary>
    [Fact]
    public void GodWeaponInfoRequestAndReplyReachTheWeaponState()
    {
        using (var server = new Server())
        {
            Facade.Instance.RegisterProxy(new RareWeaponProxy());
            Facade.Instance.RegisterCommand(RareWeaponCommand.NAME, typeof(RareWeaponCommand));
            Facade.Instance.RegisterMediator(new RareWeaponMediator(null));
            try
            {
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, null, RareWeaponNotes.RARE_WEAPON_INFO_REQ);
                server.WaitFor(CommandCode.GOD_WEAPON_INFO_REQ);
                server.Push(CommandCode.GOD_WEAPON_INFO_RESP, new JObject
                {
                    ["god_weapons"] = new JArray(new JObject { ["cfg_id"] = 7, ["state"] = 0, ["lv"] = 2, ["stage"] = 1, ["power"] = 300 })
                });
                Pump(() => ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponInfoResp != null);
                GodWeaponInfo weapon = ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponInfoResp.god_weapons[0];
                Assert.Equal(7, weapon.cfg_id);
                Assert.Equal(300, weapon.power);
            }
            finally
            {
                Facade.Instance.RemoveMediator(RareWeaponMediator.NAME);
                Facade.Instance.RemoveCommand(RareWeaponCommand.NAME);
                Facade.Instance.RemoveProxy(RareWeaponProxy.NAME);
            }
        }
    }

    /// <summary>Costumes (job 33): FASHION_INFO_REQ goes out as 23002 and the reply reaches FashionMediator (power kept in FashionManager).</summary>
    [Fact]
    public void FashionInfoRequestAndReplyReachFashionManager()
    {
        using (var server = new Server())
        {
            Facade.Instance.RegisterProxy(new FashionProxy());
            Facade.Instance.RegisterCommand(FashionCommand.NAME, typeof(FashionCommand));
            Facade.Instance.RegisterMediator(new FashionMediator(null));
            try
            {
                Facade.Instance.SendNotification(FashionCommand.NAME, null, "FASHION_INFO_REQ");
                server.WaitFor(CommandCode.FASHION_INFO_REQ);
                server.Push(CommandCode.FASHION_INFO_RESP, new JObject { ["power"] = 120, ["attrs"] = new JArray(), ["fashion_info"] = new JArray() });
                Pump(() => ManagerTemplate<FashionManager>.instance.power == 120);
            }
            finally
            {
                Facade.Instance.RemoveMediator(FashionMediator.NAME);
                Facade.Instance.RemoveCommand(FashionCommand.NAME);
                Facade.Instance.RemoveProxy(FashionProxy.NAME);
            }
        }
    }

    /// <summary>Mounts (job 34): the mount info the server sends (26000) becomes MountManager's state; status 1 is riding.</summary>
    [Fact]
    public void MountInfoReplyBecomesMountManagerState()
    {
        using (var server = new Server())
        {
            MountManager.instance.Init();
            try
            {
                server.Push(CommandCode.MOUNT_GET_RESP, new JObject
                {
                    ["cfg_id"] = 3, ["star"] = 2, ["status"] = 1, ["oper_type"] = 1, ["fashions"] = new JArray()
                });
                Pump(() => MountManager.instance.MountInfo != null);
                Assert.Equal(3, MountManager.instance.MountInfo.cfg_id);
                Assert.True(MountManager.instance.isRiding());
                Assert.True(MountManager.instance.CanAutoRiding());
            }
            finally
            {
                MountManager.instance.Dispose();
            }
        }
    }

    /// <summary>Achievements (job 40): the tip's claim goes out through AchievementProxy as 13340.</summary>
    [Fact]
    public void AchievementClaimSendsRewardRequest()
    {
        using (var server = new Server())
        {
            var proxy = new AchievementProxy();
            Facade.Instance.RegisterProxy(proxy);
            try
            {
                ((AchievementProxy)Facade.Instance.RetrieveProxy(AchievementProxy.NAME)).RequestClaimAchievementRewards(1005);
                Assert.Equal(1005, (int)server.WaitFor(CommandCode.GET_ACHIEVEMENT_REWARD_REQ)["achievement_id"]);
            }
            finally
            {
                Facade.Instance.RemoveProxy(AchievementProxy.NAME);
            }
        }
    }
}
