using System;
using NetProtocol;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The item and growth jobs as the program joins them: a notification or manager call goes
/// through the feature's command and proxy (or manager) onto the socket to the game-server
/// stand-in, and its reply lands in the state the views read.
/// </summary>
public class ItemsGrowthTests
{
    static void Pump(Func<bool> done, ServerItemsTests.World world) => ServerItemsTests.Pump(done, world.Log);

    /// <summary>Forging (job 30): a strengthen click's notification reaches CraftCommand, goes out as 15554, and the item's new level reaches the bag.</summary>
    [Fact]
    public void CraftStrengthenNotificationSendsStrengthenRequest()
    {
        using (var world = new ServerItemsTests.World("Smith"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            Facade.Instance.RegisterProxy(new CraftProxy());
            Facade.Instance.RegisterCommand(CraftCommand.NAME, typeof(CraftCommand));
            try
            {
                ServerItemsTests.Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 42 });
                Pump(() => items.BackpackList.Count == 1, world);
                long id = items.BackpackList[0].miteminfo.id;
                Facade.Instance.SendNotification(CraftCommand.NAME, new GoodsStrengthenEquipReq { id = id, status = 1 }, "CRAFT_START_STRENGTHEN");
                Pump(() => items.BackpackList.Count == 1 && items.BackpackList[0].miteminfo.strengthen == 1, world);
                Assert.Contains("-> 15554 err=0 {\"status\":1", world.Log());
            }
            finally
            {
                Facade.Instance.RemoveCommand(CraftCommand.NAME);
                Facade.Instance.RemoveProxy(CraftProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Bag (job 27): the sort button's notification reaches BackPackCommand, goes out as 15532, and the sorted bag comes back to ItemManager.</summary>
    [Fact]
    public void BagArrangeNotificationSendsSortRequest()
    {
        using (var world = new ServerItemsTests.World("Sorter"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            try
            {
                ServerItemsTests.Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 9 });
                ServerItemsTests.Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 4 });
                Pump(() => items.BackpackList.Count == 2, world);
                Assert.Equal(9, items.BackpackList[0].miteminfo.goods_id);
                Facade.Instance.SendNotification(BackPackCommand.NAME, new GoodsSortReq { location = 4 }, "ARRANGE_BACKPACK");
                Pump(() => world.Log().Contains("<- 15532") && items.BackpackList.Count == 2 && items.BackpackList[0].miteminfo.goods_id == 4, world);
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Auction house (job 25): AuctionManager's page request goes through AuctionCommand/AuctionProxy as 41020 and the page comes back to AuctionManager.</summary>
    [Fact]
    public void AuctionPageRequestGoesOutThroughAuctionProxy()
    {
        using (var world = new ServerItemsTests.World("Browser"))
        {
            AuctionManager auction = ManagerTemplate<AuctionManager>.instance;
            auction.Init();
            Facade.Instance.RegisterProxy(new AuctionProxy());
            Facade.Instance.RegisterCommand(AuctionCommand.NAME, typeof(AuctionCommand));
            try
            {
                auction.GotoAuction(2, 5, 7);
                Pump(() => auction.PageInfoCurrent == 2, world);
                Assert.Equal(5, auction.PageInfoType);
                Assert.Equal(7, auction.PageInfoPram);
                Assert.Equal(1, auction.PageInfoMax);
                Assert.Empty(auction.auctioninfolist);
            }
            finally
            {
                Facade.Instance.RemoveCommand(AuctionCommand.NAME);
                Facade.Instance.RemoveProxy(AuctionProxy.NAME);
            }
        }
    }

    /// <summary>First-recharge gift (job 45): "get_gift_req" reaches GiftCommand and goes out as GetGiftReq (46003); nothing was recharged, so the gift is refused.</summary>
    [Fact]
    public void GiftClaimSendsGetGiftRequest()
    {
        using (var world = new ServerItemsTests.World("Gifted"))
        {
            Facade.Instance.RegisterCommand(GiftCommand.NAME, typeof(GiftCommand));
            object[] reply = null;
            EventListener onGift = args => reply = args;
            ProtocolManager.AddListener(46003, onGift);
            try
            {
                Facade.Instance.SendNotification(GiftCommand.NAME, 1, "get_gift_req");
                Pump(() => reply != null, world);
                var resp = (GetGiftResp)reply[1];
                Assert.Equal(1, resp.id);
                Assert.NotEqual(0, resp.result);
            }
            finally
            {
                ProtocolManager.RemoveListener(46003, onGift);
                Facade.Instance.RemoveCommand(GiftCommand.NAME);
            }
        }
    }

    /// <summary>God weapons (job 32): the info request goes out as 15564 and the reply (none unlocked yet) is kept where the weapon view reads it.</summary>
    [Fact]
    public void GodWeaponInfoRequestAndReplyReachTheWeaponState()
    {
        using (var world = new ServerItemsTests.World("Wielder"))
        {
            ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponInfoResp = null;
            Facade.Instance.RegisterProxy(new RareWeaponProxy());
            Facade.Instance.RegisterCommand(RareWeaponCommand.NAME, typeof(RareWeaponCommand));
            Facade.Instance.RegisterMediator(new RareWeaponMediator(null));
            try
            {
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, null, RareWeaponNotes.RARE_WEAPON_INFO_REQ);
                Pump(() => ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponInfoResp != null, world);
                Assert.Empty(ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponInfoResp.god_weapons);
            }
            finally
            {
                Facade.Instance.RemoveMediator(RareWeaponMediator.NAME);
                Facade.Instance.RemoveCommand(RareWeaponCommand.NAME);
                Facade.Instance.RemoveProxy(RareWeaponProxy.NAME);
            }
        }
    }

    /// <summary>Costumes (job 33): FASHION_INFO_REQ goes out as 23002 and the reply reaches FashionMediator (power kept in FashionManager; a new character's is 0).</summary>
    [Fact]
    public void FashionInfoRequestAndReplyReachFashionManager()
    {
        using (var world = new ServerItemsTests.World("Dresser"))
        {
            Facade.Instance.RegisterProxy(new FashionProxy());
            Facade.Instance.RegisterCommand(FashionCommand.NAME, typeof(FashionCommand));
            Facade.Instance.RegisterMediator(new FashionMediator(null));
            ManagerTemplate<FashionManager>.instance.power = -1;
            try
            {
                Facade.Instance.SendNotification(FashionCommand.NAME, null, "FASHION_INFO_REQ");
                Pump(() => ManagerTemplate<FashionManager>.instance.power == 0, world);
                Assert.Empty(ManagerTemplate<FashionManager>.instance.attrs);
            }
            finally
            {
                Facade.Instance.RemoveMediator(FashionMediator.NAME);
                Facade.Instance.RemoveCommand(FashionCommand.NAME);
                Facade.Instance.RemoveProxy(FashionProxy.NAME);
            }
        }
    }

    /// <summary>Mounts (job 34): MountManager asks for the mount on GET_HERO_INFO (26000); a new character has none, so MountInfo stays empty and nothing is ridden.</summary>
    [Fact]
    public void MountInfoReplyBecomesMountManagerState()
    {
        using (var world = new ServerItemsTests.World("Rider"))
        {
            MountManager.instance.Init();
            try
            {
                EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
                Pump(() => world.Log().Contains("-> 26000"), world);
                ServerItemsTests.Pump(() => true);
                Assert.Contains("-> 26000 err=1", world.Log());
                Assert.Null(MountManager.instance.MountInfo);
                Assert.False(MountManager.instance.isRiding());
            }
            finally
            {
                MountManager.instance.Dispose();
            }
        }
    }

    /// <summary>Achievements (job 40): the tip's claim goes out through AchievementProxy as 13340; with nothing finished the state the server sends back (13337) has nothing to claim.</summary>
    [Fact]
    public void AchievementClaimSendsRewardRequest()
    {
        using (var world = new ServerItemsTests.World("Achiever"))
        {
            var proxy = new AchievementProxy();
            Facade.Instance.RegisterProxy(proxy);
            object[] reply = null;
            EventListener onState = args => reply = args;
            ProtocolManager.AddListener(13337, onState);
            try
            {
                ((AchievementProxy)Facade.Instance.RetrieveProxy(AchievementProxy.NAME)).RequestClaimAchievementRewards(1005);
                Pump(() => reply != null, world);
                Assert.Contains("<- 13340 {\"achievement_id\":1005}", world.Log());
                Assert.Empty(((GetAchievementResp)reply[1]).finished);
            }
            finally
            {
                ProtocolManager.RemoveListener(13337, onState);
                Facade.Instance.RemoveProxy(AchievementProxy.NAME);
            }
        }
    }
}
