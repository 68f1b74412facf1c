using System;
using System.Linq;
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
                // A warrior weapon and the strengthen stone its first level asks (StrengthenTbl), paid with 100 coin.
                ServerItemsTests.Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 100011 });
                ServerItemsTests.Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 420001 });
                Pump(() => items.BackpackList.Count == 2, world);
                long id = items.BackpackList.First(i => i.miteminfo.goods_id == 100011).miteminfo.id;
                Facade.Instance.SendNotification(CraftCommand.NAME, new GoodsStrengthenEquipReq { id = id, status = 1 }, "CRAFT_START_STRENGTHEN");
                Pump(() => items.BackpackList.Count == 1 && items.BackpackList[0].miteminfo.strengthen == 1, world);
                Assert.Equal(900, PlayerManager.me.coin);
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
}
