using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static CrossBattleTests;

/// <summary>
/// The treasure hunt (treasure map panel, HUD dig button) from the town (WaysInTests.Town), and the festival panel's spending
/// rebate (tab 14) on a character logged in through the client's own network (ServerItemsTests.World): NewActivityManager
/// holds what the stand-in pushes and the client's own requests move it.
/// </summary>
public class TreasureTests
{
    static void Pump(System.Func<bool> done) => ServerItemsTests.Pump(done);

    static NewActivityManager FreshActivities()
    {
        ManagerTemplate<RedPointManager>.instance.Dispose();
        ManagerTemplate<RedPointManager>.instance.Init();
        ManagerTemplate<NewActivityManager>.instance.Dispose();
        ManagerTemplate<NewActivityManager>.instance.Init();
        return ManagerTemplate<NewActivityManager>.instance;
    }

    /// <summary>
    /// A hunt from the town: the treasure map panel's open button (TreasureMapNotOpened, 13382) takes one treasure map and
    /// gives a treasure of DataTreasureTbl (13381 into NewActivityManager.currentTreasure); its go button
    /// (TreasureMapOpened) takes the hero into the treasure's scene (12802) where it lies elsewhere, the walk to its place
    /// (PathGuideManager, as the minimap's tap) shows TownUI's dig button, and the dig (13383, once its progress bar
    /// ends) pays one of the treasure's reward rows into the bag and ends the hunt.
    /// </summary>
    [Fact]
    public void HuntTakesAMapAndTheDigAtTheSpotPaysAReward()
    {
        using (var town = new WaysInTests.Town("digger"))
        {
            var acts = ManagerTemplate<NewActivityManager>.instance;
            var items = ManagerTemplate<ItemManager>.instance;
            Gm("!level 20");
            Until(() => PlayerManager.me.lv == 20, "level 20");
            Gm("!goods 900021 1");
            Until(() => items.SpecifyItemCount(900021) == 1, "the treasure map");
            var view = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/TreasureMap/TreasureMapPanel").GetComponent<TreasureMapPanel>().treasureMapView;
            view.UpdateInfo();   // as TownUI's treasure button opens it
            Click(UIUtil.GetChildByName<UIButton>(view.gameObject, "btnOpen", true));
            Until(() => acts.currentTreasure != null && items.SpecifyItemCount(900021) == 0, "the hunt");
            Assert.Equal(1, acts.findTreasureResp.times);
            var treasure = acts.currentTreasure;

            Click(UIUtil.GetChildByName<UIButton>(view.gameObject, "btnGoto", true));
            Until(() => MapSceneManager.curMapID == treasure.scenePos.scene && !MapSceneManager.instance.isLoadingScene, "the treasure's scene");
            ManagerTemplate<PathGuideManager>.instance.MoveToPosition(acts.findTreasureResp.x, acts.findTreasureResp.y);
            Until(() => town.Ui.btnDigger.gameObject.activeInHierarchy, "the dig button");
            Click(town.Ui.btnDigger);
            Until(() => acts.currentTreasure == null && treasure.reward[0].lists.Any(r => items.SpecifyItemCount(r.itemId) == r.num), "the treasure");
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
