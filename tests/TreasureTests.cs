using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The treasure hunt (daily events' Treasure Hunt tab, HUD dig button) and the festival panel's spending rebate (tab 14)
/// against the game-server stand-in: a new character logged in through the client's own network (ServerItemsTests.World),
/// then NewActivityManager holds what the stand-in pushes and the client's own requests move it.
/// </summary>
public class TreasureTests
{
    static void Pump(System.Func<bool> done) => ServerItemsTests.Pump(done);

    static void Gm(string text) => ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = text });

    static NewActivityManager FreshActivities()
    {
        ManagerTemplate<RedPointManager>.instance.Dispose();
        ManagerTemplate<RedPointManager>.instance.Init();
        ManagerTemplate<NewActivityManager>.instance.Dispose();
        ManagerTemplate<NewActivityManager>.instance.Init();
        return ManagerTemplate<NewActivityManager>.instance;
    }

    /// <summary>
    /// A hunt (13382, as TreasureMapNotOpened starts it) takes one treasure map and gives a treasure of DataTreasureTbl
    /// (13381 into NewActivityManager.currentTreasure); in its scene (12802) at its place (12002) the dig (13383, as
    /// TownUI sends it) pays one of the treasure's reward rows into the bag and ends the hunt.
    /// </summary>
    [Fact]
    public void HuntTakesAMapAndTheDigAtTheSpotPaysAReward()
    {
        using (var w = new ServerItemsTests.World("Digger"))
        {
            var acts = FreshActivities();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Pump(() => acts.findTreasureResp != null);
                Gm("!level 20");
                Pump(() => PlayerManager.me.lv == 20);
                Gm("!goods 900021 1");
                Pump(() => items.SpecifyItemCount(900021) == 1);
                ProtocolManager.Send(13382, new StartFindTreasureReq { is_double = 0 });   // TreasureMapNotOpened's open button (no prefab holds it)
                Pump(() => acts.currentTreasure != null && items.SpecifyItemCount(900021) == 0);
                Assert.Equal(1, acts.findTreasureResp.times);
                var treasure = acts.currentTreasure;

                if (treasure.scenePos.scene != 1001)
                    ServerItemsTests.World.Ask(12802, new ChangeSceneReq { scene_id = treasure.scenePos.scene }, 12003);
                ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = acts.findTreasureResp.x, pos_y = acts.findTreasureResp.y });
                ProtocolManager.Send(13383, null);   // TownUI's dig button, once its timer ends
                Pump(() => acts.currentTreasure == null && treasure.reward[0].lists.Any(r => items.SpecifyItemCount(r.itemId) == r.num));
            }
            finally
            {
                acts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Spending rebate (festival tab 14): diamonds paid in the mall (46001) count as spent in the running rebate
    /// (20016 type 3 into NewActivityManager.accumulativeActRespDic); the reached tier is claimed as AccumulativeActItem
    /// claims it (GET_ACCUMULATION_REWARD, 20017) and pays its goods.
    /// </summary>
    [Fact]
    public void SpendingRebateCountsDiamondsSpentAndPaysTheReachedTier()
    {
        using (var w = new ServerItemsTests.World("Spender"))
        {
            var acts = FreshActivities();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            Facade.Instance.RegisterProxy(new ActivityProxy());
            Facade.Instance.RegisterCommand(ActivityCommand.NAME, typeof(ActivityCommand));
            try
            {
                Pump(() => acts.accumulativeActRespDic.ContainsKey(3));
                Assert.Equal(0, acts.accumulativeActRespDic[3].amount);
                Gm("!money gold 60");
                Pump(() => PlayerManager.me.gold == 60);
                new MallProxy().MallBuyReq(new MallBuyshopReq { shopid = 1, currency_no = 1, number = 5 });   // five large potions, 10 diamonds each
                Pump(() => acts.accumulativeActRespDic[3].amount == 50);
                Assert.Equal(new[] { 1, 0 }, acts.accumulativeActRespDic[3].rewards.OrderBy(r => r.id).Select(r => (int)r.status).ToArray());

                int potions = items.SpecifyItemCount(400002);
                Facade.Instance.SendNotification(ActivityCommand.NAME, new ExchangeAccumulationRewardReq { type = 3, reward_id = 31 }, ActivityNotes.GET_ACCUMULATION_REWARD);
                Pump(() => acts.accumulativeActRespDic[3].rewards.Single(r => r.id == 31).status == 2 && items.SpecifyItemCount(400002) == potions + 3);
            }
            finally
            {
                Facade.Instance.RemoveCommand(ActivityCommand.NAME);
                Facade.Instance.RemoveProxy(ActivityProxy.NAME);
                acts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }
}
