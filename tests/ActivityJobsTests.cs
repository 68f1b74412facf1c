using System;
using System.Collections.Generic;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The activity jobs against the game-server stand-in: a new character logged in
/// through the client's own network (ServerItemsTests.World), then each job's own proxy, command
/// or manager sends what the game sends and the reply lands in the client's state; the panels
/// that UIManager opens are run from the town (WaysInTests.Town).
/// </summary>
public class ActivityJobsTests
{
    static void Pump(Func<bool> done) => ServerItemsTests.Pump(done);

    /// <summary>A manager set up afresh (one an earlier test left set up is disposed first), as DataManager sets them up.</summary>
    static T Fresh<T>() where T : ManagerTemplate<T>, new()
    {
        ManagerTemplate<T>.instance.Dispose();
        ManagerTemplate<T>.instance.Init();
        return ManagerTemplate<T>.instance;
    }

    static T View<T>(string path) where T : UnityEngine.Component
    {
        var view = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(path) as UnityEngine.GameObject).GetComponent<T>();
        UnityEngine.PlayerLoop.Run(2);
        return view;
    }

    static void Click(UnityEngine.Transform t) => Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(t)));

    static void Gm(string text) => ServerItemsTests.Gm(text);

    static void Register(Proxy proxy, string commandName, Type command)
    {
        Facade.Instance.RegisterProxy(proxy);
        Facade.Instance.RegisterCommand(commandName, command);
    }

    /// <summary>The tips the client shows (TipsManager's SHOP_TIPS note, which the tip view takes), the server's tip push included.</summary>
    sealed class Tips : Mediator, IDisposable
    {
        public readonly List<TipsResp> shown = new List<TipsResp>();
        public Tips() : base("ActivityJobsTests.Tips") { Fresh<TipsManager>(); Facade.Instance.RegisterMediator(this); }
        public override IList<string> ListNotificationInterests() => new List<string> { "SHOP_TIPS" };
        public override void HandleNotification(PureMVC.Interfaces.INotification n) => shown.Add(((TipsManager.TipShowData)n.Body).Data);
        public void Dispose() => Facade.Instance.RemoveMediator(MediatorName);
    }

    static void Remove(string proxyName, string commandName)
    {
        Facade.Instance.RemoveCommand(commandName);
        Facade.Instance.RemoveProxy(proxyName);
    }

    /// <summary>
    /// Lucky draw (41): the first single draw is free (LuckyManager's times show it used), the next
    /// costs its 10 diamonds and the ten-draw 90; the prizes go into the bag; the draws' points buy an exchange row
    /// (LUCKY_EXCHANGE_REQ, 13066).
    /// </summary>
    [Fact]
    public void LuckyDrawsCostTheirPriceAndPrizesGoIntoTheBag()
    {
        using (var w = new ServerItemsTests.World("Drawer"))
        {
            Fresh<LuckyManager>();
            Register(new LuckyProxy(), LuckyCommand.NAME, typeof(LuckyCommand));
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            var wins = new List<PlayerLuckyResp>();
            // Each reply once (a LuckyProxy an earlier start-up registered may pass it on too).
            EventListener onWin = a => { if (!wins.Contains((PlayerLuckyResp)a[0])) wins.Add((PlayerLuckyResp)a[0]); };
            EventManager.instance.AddEventListener(EventManager.instance, LuckyNotes.LUCKY_SUCCESS, onWin);
            try
            {
                Gm("!money gold 110");
                Pump(() => PlayerManager.me.gold == 110);
                var shown = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(1).showItemWarrior[0].itemlist;
                var shownTen = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(3).showItemWarrior[0].itemlist;   // the ten-draw's box (type 3)
                var held = shown.Concat(shownTen).Distinct().ToDictionary(id => id, id => items.SpecifyItemCount(id));
                Facade.Instance.SendNotification(LuckyCommand.NAME, 1, LuckyNotes.LUCKY_REQ);
                Pump(() => ManagerTemplate<LuckyManager>.instance.GetUsedLuckyTimes(1) == 1 && wins.Count == 1);
                Assert.Equal(110, PlayerManager.me.gold);   // the free one
                Facade.Instance.SendNotification(LuckyCommand.NAME, 1, LuckyNotes.LUCKY_REQ);
                Pump(() => wins.Count == 2 && PlayerManager.me.gold == 100);
                Facade.Instance.SendNotification(LuckyCommand.NAME, 2, LuckyNotes.LUCKY_REQ);
                Pump(() => wins.Count == 3 && PlayerManager.me.gold == 10);
                Assert.Equal(10, wins[2].item.Length);
                Assert.All(wins.Take(2).SelectMany(r => r.item), i => Assert.Contains(i.type, shown));
                Assert.All(wins[2].item, i => Assert.Contains(i.type, shownTen));
                // The prizes went into the bag (the bag push 15140 reaches ItemManager).
                Pump(() => held.All(kv => items.SpecifyItemCount(kv.Key) == kv.Value + wins.SelectMany(r => r.item).Where(i => i.type == kv.Key).Sum(i => i.num)));

                // Twelve prizes earned 120 lucky points: the 50-point exchange (LUCKY_EXCHANGE_REQ, 13066) gives a lucky charm.
                int charms = items.SpecifyItemCount(900003);
                Facade.Instance.SendNotification(LuckyCommand.NAME, 1, LuckyNotes.LUCKY_EXCHANGE_REQ);
                Pump(() => items.SpecifyItemCount(900003) == charms + 1);
            }
            finally
            {
                EventManager.instance.RemoveEventListener(EventManager.instance, LuckyNotes.LUCKY_SUCCESS, onWin);
                Remove(LuckyProxy.NAME, LuckyCommand.NAME);
                ManagerTemplate<LuckyManager>.instance.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Slot machine (41): LuckyMachineView's start button spins, taking the constant's token, and LuckyRewardManager's
    /// state holds a prize of the table, which closing the machine claims into the bag with its points (20063). The point
    /// shop's 30-point row (PointShopItem's exchange, 20064) takes its points and gives its lantern; the row whose material
    /// is the Lucky charm prize is offered only once that prize was won.
    /// </summary>
    [Fact]
    public void SlotMachineSpinsPayPrizesAndPointsBuyARow()
    {
        using (var w = new ServerItemsTests.World("Spinner"))
        {
            Facade.Instance.RegisterMediator(new LaoHuJiMediator(null));
            var luck = Fresh<LuckyRewardManager>();
            Fresh<NewActivityManager>();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Gm("!goods 900001 3");
                Pump(() => items.SpecifyItemCount(900001) == 3 && luck.stateResp != null);
                var view = View<LuckyMachineView>("UI/Prefab/LuckyReward/LaoHuJi");
                var prizes = new List<int>();
                for (int spin = 1; spin <= 3; spin++)
                {
                    Click(view.transform.Find("btnStart"));
                    Pump(() => luck.stateResp.times == spin && luck.stateResp.reward != 0);
                    var row = luck.dataOneArmBanditTbl.data.Single(r => r.id == luck.stateResp.reward);
                    int held = items.SpecifyItemCount(row.reward.num1);
                    prizes.Add(row.id);
                    view.gameObject.SetActive(false);   // closing the machine claims the prize as it is
                    Pump(() => luck.stateResp.reward == 0 && items.SpecifyItemCount(row.reward.num1) == held + row.reward.num2);
                    view.gameObject.SetActive(true);
                }
                Assert.Equal(0, items.SpecifyItemCount(900001));
                int points = prizes.Sum(id => luck.dataOneArmBanditTbl.data.Single(r => r.id == id).point), lanterns = items.SpecifyItemCount(900004);
                Pump(() => luck.exchangeResp != null && luck.exchangeResp.point == points);
                Click(view.transform.Find("btnPointsMall"));
                UnityEngine.PlayerLoop.Run(2);
                var rows = view.GetComponentsInChildren<PointShopItem>();
                Click(rows.Single(r => r._points.text == "30").transform.Find("btnExchange"));
                Pump(() => luck.exchangeResp.point == points - 30 && items.SpecifyItemCount(900004) == lanterns + 1);
                UnityEngine.PlayerLoop.Run(2);
                Assert.Equal(prizes.Contains(2), rows.Single(r => r._points.text == "10").transform.Find("btnExchange").GetComponent<UIButton>().isEnabled);
            }
            finally
            {
                Facade.Instance.RemoveMediator(LaoHuJiMediator.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Eat chicken (52): RewardManager holds the meal state pushed at entering (13201: the meal time
    /// open now by the stand-in's clock, 12:00-14:00 and 18:00-20:00, else 0); eating as
    /// EatChickenView does (REWARD_EATFOOD, 13200) is taken in an open meal time, which puts out
    /// the meal prompt's red point (UpdateShineFor_Eat); outside a meal time it is refused.
    /// </summary>
    [Fact]
    public void EatChickenInAnOpenMealTime()
    {
        using (var w = new ServerItemsTests.World("Eater"))
        {
            var reward = Fresh<RewardManager>();
            Register(new RewardProxy(), RewardCommand.NAME, typeof(RewardCommand));
            int hour = DateTime.UtcNow.Hour;
            bool open = hour >= 12 && hour < 14 || hour >= 18 && hour < 20;
            try
            {
                Facade.Instance.SendNotification(RewardCommand.NAME, null, RewardNotes.REWARD_EATFOOD);
                Pump(() => reward.nChickenInfo != null && (!open || reward.nChickenInfo.timestamp >= reward.nChickenInfo.open_time));
                Assert.Equal(open, reward.nChickenInfo.open_time != 0);
                Assert.False(reward.UpdateShineFor_Eat());
                Assert.Equal(open, reward.nChickenInfo.timestamp != 0);
            }
            finally
            {
                Remove(RewardProxy.NAME, RewardCommand.NAME);
                reward.Dispose();
            }
        }
    }

    /// <summary>
    /// Eat chicken (52) from the town: the meal state comes once the town has loaded, so in a meal time (the stand-in's
    /// mealHours, here the hour now) RewardManager's prompt (CampWarPanel "chicken") is up.
    /// </summary>
    [Fact]
    public void MealPromptIsUpOnceTheTownHasLoaded()
    {
        int hour = DateTime.UtcNow.Hour;
        using (new WaysInTests.Town("diner", -1, new[] { new[] { hour, hour + 1 } }))
        {
            CrossBattleTests.Until(() => ManagerTemplate<RewardManager>.instance.nChickenInfo != null, "the meal state");
            Assert.True(CrossBattleTests.Active<CampWarPanel>()?.enterWarPage._isEatChincken == true);
        }
    }

    /// <summary>
    /// Vitality (43): today's sign-in (REWARD_QIANDAO) makes its step reached; NewVitalityCommand's panel request
    /// (13083) shows its points in TaskManager; claiming it (NEW_VITALITY_REWARD, 13084) pays its coin
    /// and marks it claimed.
    /// </summary>
    [Fact]
    public void VitalityShowsTodaysPointsAndPaysAReachedStep()
    {
        using (var w = new ServerItemsTests.World("Lively"))
        {
            Fresh<RewardManager>();
            Register(new NewVitalityProxy(), NewVitalityCommand.NAME, typeof(NewVitalityCommand));
            Register(new RewardProxy(), RewardCommand.NAME, typeof(RewardCommand));
            var tasks = ManagerTemplate<TaskManager>.instance;
            tasks.playerLivenessDataResp = null;
            try
            {
                long unsigned = PlayerManager.me.coin;
                Facade.Instance.SendNotification(RewardCommand.NAME, null, RewardNotes.REWARD_QIANDAO);
                Facade.Instance.SendNotification(NewVitalityCommand.NAME, null, NewVitalityNotes.VITALITY_PANEL);
                Pump(() => tasks.playerLivenessDataResp != null && tasks.playerLivenessDataResp.liveness == 10 && PlayerManager.me.coin > unsigned);
                Assert.Equal(1, tasks.playerLivenessDataResp.reward_infos.Single(r => r.index == 1).status);
                Assert.Equal(0, tasks.playerLivenessDataResp.reward_infos.Single(r => r.index == 2).status);

                long coin = PlayerManager.me.coin;
                Facade.Instance.SendNotification(NewVitalityCommand.NAME, new PlayerLivenessRewardReq { index = 1 }, NewVitalityNotes.VITALITY_REWARD);
                Pump(() => tasks.playerLivenessDataResp.reward_infos.Single(r => r.index == 1).status == 2 && PlayerManager.me.coin == coin + 100);
            }
            finally
            {
                Remove(RewardProxy.NAME, RewardCommand.NAME);
                Remove(NewVitalityProxy.NAME, NewVitalityCommand.NAME);
                ManagerTemplate<RewardManager>.instance.Dispose();
            }
        }
    }

    /// <summary>
    /// Opening carnival (46): NewActivityManager holds the two activities pushed at entering
    /// (13367), the level one ready to claim and the draws one running; the page's ready
    /// SevenDayActivityRewardItem's claim button (13370) marks it claimed (13368) and pays its goods; a lucky
    /// draw (LuckyCommand) moves the draws one on at once (13368).
    /// </summary>
    [Fact]
    public void CarnivalClaimsTheReadyStageAndCountsADraw()
    {
        using (var w = new ServerItemsTests.World("Carnival"))
        {
            Fresh<RedPointManager>();
            var acts = Fresh<NewActivityManager>();
            Fresh<LuckyManager>();
            Register(new LuckyProxy(), LuckyCommand.NAME, typeof(LuckyCommand));
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Pump(() => acts.loginActivityResp != null);
                var list = acts.loginActivityResp.activity_data;
                Assert.Equal(new[] { 2, 1 }, list.OrderBy(e => e.id).Select(e => (int)e.status).ToArray());
                int potions = items.SpecifyItemCount(400001);
                var page = View<SevenDayActivityPage>("UI/Prefab/ExcitingAct/SevenDayActivityPage");
                page.SetInfo(acts.loginActivityResp.day - 1, acts.loginActivityResp);   // today's page, as SevenDayActivityPanel fills it
                Click(page.GetComponentsInChildren<SevenDayActivityRewardItem>().Select(i => i.transform.Find("btnGet")).Single(b => b.gameObject.activeInHierarchy && b.GetComponent<UIButton>().isEnabled));
                Pump(() => acts.loginActivityResp.activity_data.Single(e => e.id == 1).status == 3 && items.SpecifyItemCount(400001) == potions + 1);
                Facade.Instance.SendNotification(LuckyCommand.NAME, 1, LuckyNotes.LUCKY_REQ);
                Pump(() => acts.loginActivityResp.activity_data.Single(e => e.id == 2).src == 1);
            }
            finally
            {
                Remove(LuckyProxy.NAME, LuckyCommand.NAME);
                acts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Opening carnival (46) from the town: with the lucky draw open (level 20), the running draws row's go-to button
    /// (SevenDayActivityRewardItem's transfer) opens the lucky draw's panel.
    /// </summary>
    [Fact]
    public void CarnivalGoToOpensTheLuckyDraw()
    {
        using (new WaysInTests.Town("reveller"))
        {
            Gm("!level 20");
            CrossBattleTests.Until(() => PlayerManager.instance.CheckOwnFunction(22), "the lucky draw open");
            UIManager.instance.ShowUIPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel", true, "2");   // the carnival's tab, as its close parameter reopens it
            Click(CrossBattleTests.Until(() => UnityEngine.Object.FindObjectsOfType<SevenDayActivityRewardItem>().Select(i => i.transform.Find("btnTransfer")).FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy), "the go-to button"));
            CrossBattleTests.Until(() => UIManager.instance.isPanelShow("UI/Prefab/Lucky/MainPanel"), "the lucky draw");
        }
    }

    /// <summary>
    /// Lucky draw (41): each box's check button shows its prizes (LuckyShowItemView, LuckyBaseConfigTplTbl types 1 and 3), the
    /// tier of the hero's level: below 40 the first, from 40 the second.
    /// </summary>
    [Fact]
    public void LuckyBoxesListTheirPrizesByLevel()
    {
        using (new WaysInTests.Town("looker"))
        {
            Gm("!level 20");
            CrossBattleTests.Until(() => PlayerManager.instance.CheckOwnFunction(22), "the lucky draw open");
            var view = QuestJobsTests.Show<LuckyView>("UI/Prefab/Lucky/MainPanel");
            Action<int, int, int> lists = (box, type, tier) =>
            {
                Click(view.checkItemBtList[box].transform);
                var want = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(type).showItemWarrior[tier].itemlist.Select(id => ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(id)).ToArray();
                CrossBattleTests.Until(() => view.nShowItemView.GetComponentsInChildren<CommonItemSlot>().Select(c => c.spItemIcon.spriteName).SequenceEqual(want) ? "" : null, "box " + box + "'s prizes");
                Click(view.nShowItemView.mask.transform);
            };
            lists(0, 1, 0);
            lists(1, 3, 0);
            Gm("!level 40");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 40, "level 40");
            lists(0, 1, 1);
            lists(1, 3, 1);
        }
    }

    /// <summary>
    /// Festival shop (47): MallManager holds the festival shop (7) pushed at entering; buying one
    /// jade as FestivalShopItem does (BuyAllMallItem, 46025) takes its coin and counts the buy.
    /// </summary>
    [Fact]
    public void FestivalShopBuyTakesCoinAndCountsTheBuy()
    {
        using (var w = new ServerItemsTests.World("Shopper"))
        {
            var mall = Fresh<MallManager>();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Pump(() => mall.allShopData != null && mall.allShopData.ContainsKey((int)MallSubType.FestivalGift));
                var jade = mall.allShopData[(int)MallSubType.FestivalGift].shop_goods_info.Single(g => g.goods_id == 900002);
                mall.BuyAllMallItem(new BuyShopGoodsReq { shop_goods_id = jade.shop_goods_id, num = 1, cost_type = "coin" });
                Pump(() => items.SpecifyItemCount(900002) == 1 && PlayerManager.me.coin == 900);
                Pump(() => mall.allShopData[(int)MallSubType.FestivalGift].shop_goods_info.Single(g => g.goods_id == 900002).buy_times == 1);
            }
            finally
            {
                mall.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Exchange and group buy (48): ExchangeActCommand's exchange (15561) swaps two jade for a
    /// lantern. Joining a group buy (NewActivityManager.peopleBuyReq, 20053) takes its price, gives
    /// its goods and shows it bought (20055). Exchange 2 (a jade and 100 coin each) nine times over
    /// the purse (850) is refused with its tip (260), eight times done.
    /// </summary>
    [Fact]
    public void ExchangeSwapsGoodsAndGroupBuyJoins()
    {
        using (var w = new ServerItemsTests.World("Trader"))
        using (var tips = new Tips())
        {
            Register(new ExchangeActProxy(), ExchangeActCommand.NAME, typeof(ExchangeActCommand));
            Fresh<RedPointManager>();
            var acts = Fresh<NewActivityManager>();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Gm("!goods 900002 11");
                Pump(() => items.SpecifyItemCount(900002) == 11);
                Facade.Instance.SendNotification(ExchangeActCommand.NAME, new GoodsActivityComposeGoodsReq { compose_id = 1, compose_num = 1 }, "EXCHANGE_GET_REWARD");
                Pump(() => items.SpecifyItemCount(900002) == 9 && items.SpecifyItemCount(900004) == 1);

                Pump(() => acts.peopleBuyInfoResp != null);
                acts.peopleBuyReq(1);
                Pump(() => acts.peopleBuyInfoResp.info.Single(i => i.id == 1).status == 1 && PlayerManager.me.coin == 850);
                Assert.Equal(5, items.SpecifyItemCount(400001));
                Assert.Equal(150, acts.peopleBuyInfoResp.integral);
                Facade.Instance.SendNotification(ExchangeActCommand.NAME, new GoodsActivityComposeGoodsReq { compose_id = 2, compose_num = 9 }, "EXCHANGE_GET_REWARD");
                Pump(() => tips.shown.Any(t => t.tips_id == 260));
                Assert.Equal(9, items.SpecifyItemCount(900002));
                Facade.Instance.SendNotification(ExchangeActCommand.NAME, new GoodsActivityComposeGoodsReq { compose_id = 2, compose_num = 8 }, "EXCHANGE_GET_REWARD");
                Pump(() => items.SpecifyItemCount(900002) == 1 && PlayerManager.me.coin == 50);
            }
            finally
            {
                acts.Dispose();
                Remove(ExchangeActProxy.NAME, ExchangeActCommand.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Wheel (49): RewardManager's spin (20018, as NewBigWheelCricleView sends it) costs its 20 diamonds
    /// and stops on a cell of the wheel (20019); the pay-out (20021) puts that cell's goods into the bag.
    /// </summary>
    [Fact]
    public void WheelSpinPaysOutACellOfTheWheel()
    {
        using (var w = new ServerItemsTests.World("Wheeler"))
        {
            var reward = Fresh<RewardManager>();
            Fresh<RedPointManager>();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Gm("!money gold 20");
                Pump(() => PlayerManager.me.gold == 20);
                reward.GetWheelPanelInfoReq();
                Pump(() => reward.nNewBigWheelResp != null);
                var cells = reward.nNewBigWheelResp.cell_info;
                Func<int> held = () => cells.Select(c => (int)c.goods_id).Distinct().Sum(id => items.SpecifyItemCount(id));
                int before = held();
                reward.StartWheelingReq(new WheelStartReq { cost_type = 4 });
                Pump(() => PlayerManager.me.gold == 0);
                reward.GetWheelingGoods();
                Pump(() => held() > before);
                Assert.Contains(held() - before, cells.Select(c => (int)c.num));
            }
            finally
            {
                reward.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Online gift (50): HolidayActivityManager's first load (20023) and OnlineGiftCommand's panel
    /// request (20022) show the first step due at once; claiming it pays its coin and the next step
    /// counts a minute from then.
    /// </summary>
    [Fact]
    public void OnlineGiftStepsCountFromTheLastClaim()
    {
        using (var w = new ServerItemsTests.World("Online"))
        {
            var holiday = Fresh<HolidayActivityManager>();
            Register(new OnlineGiftProxy(), OnlineGiftCommand.NAME, typeof(OnlineGiftCommand));
            try
            {
                Facade.Instance.SendNotification(OnlineGiftCommand.NAME, null, OnlineGiftNotes.ONLINE_PANEL_INFO_REQ);
                Pump(() => holiday.onlineActivityResponse != null);
                Assert.Equal(101, holiday.onlineActivityResponse.index);
                Assert.Equal(0, holiday.onlineActivityResponse.remaining_time);
                long coin = PlayerManager.me.coin;
                Facade.Instance.SendNotification(OnlineGiftCommand.NAME, null, OnlineGiftNotes.ONLINE_GET_REWARD);
                Pump(() => holiday.onlineActivityResponse.index == 102 && PlayerManager.me.coin == coin + 100);
                Assert.InRange(holiday.onlineActivityResponse.remaining_time, 50, 60);
            }
            finally
            {
                Remove(OnlineGiftProxy.NAME, OnlineGiftCommand.NAME);
                holiday.Dispose();
            }
        }
    }

    /// <summary>
    /// Online rewards (50, the daily hub's online page): ActivityManager holds the state pushed at entering (13100),
    /// the 0-second step due at once; OnlineActivityView's claim (ACTIVITY_GET_ONLINE_REWARD -> 13101) takes it, and the
    /// [online] panel then counts down to the 60-second step (the times the online pages read in seconds).
    /// </summary>
    [Fact]
    public void OnlineRewardIsClaimedAndTheNextStepCountedDown()
    {
        using (var w = new ServerItemsTests.World("OnlineAward"))
        {
            var acts = Fresh<ActivityManager>();
            Fresh<RedPointManager>();
            Fresh<NewActivityManager>();
            Register(new ActivityProxy(), ActivityCommand.NAME, typeof(ActivityCommand));
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Pump(() => acts.CanGetOnlineReward);
                Facade.Instance.SendNotification(ActivityCommand.NAME, null, ActivityNotes.ACTIVITY_GET_ONLINE_REWARD);
                Pump(() => acts.IsGotOnlineRewardByID(1) && items.SpecifyItemCount(400001) == 1);
                Assert.False(acts.CanGetOnlineReward);
                var panel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/Activity/OnlineActivityPanel") as UnityEngine.GameObject).GetComponent<OnlineActivityView>();
                panel.CheckOnlineRewardStatus();
                UnityEngine.PlayerLoop.Run(2);
                Assert.InRange(TimeSpan.Parse(panel.txtLeftTime.text).TotalSeconds, 1, 60);
                UnityEngine.Object.Destroy(panel.gameObject);
            }
            finally
            {
                Remove(ActivityProxy.NAME, ActivityCommand.NAME);
                acts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Opening ranking activities (46, ActivityPanel's seven-day page): ActivityManager asks for
    /// the seven day configs (20002) and the progress (20000); the two table activities come back
    /// running from the character's creation day, their rewards listed, the new character ranked
    /// first by its level.
    /// </summary>
    [Fact]
    public void OpeningActivitiesRunFromCreationAndRankTheCharacter()
    {
        using (var w = new ServerItemsTests.World("Opener"))
        {
            var acts = Fresh<ActivityManager>();
            try
            {
                Pump(() => ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(38));
                acts.ReqSevenActivityServerData();
                Pump(() => acts.ActivityServerInfoList.Count == 2 && acts.ActivityServerCfgList.Count == 7);
                var sprint = acts.GetActivityServerInfoByDay(2);
                Assert.Equal((int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_AVALIABLE, sprint.status);
                Assert.Equal(1, sprint.rank_me);
                Assert.Equal(PlayerManager.me.lv, sprint.rank_data);
                Assert.InRange(sprint.end_time - sprint.begin_time, 3 * 86400 - 1, 3 * 86400);
                Assert.Equal(2, acts.ActivityServerCfgList.Find(c => c.type == 1).rewards.Length);
            }
            finally
            {
                acts.Dispose();
            }
        }
    }

    /// <summary>
    /// Login gifts (51): the DailyLoginGift mediator asks for the data at registration
    /// (DAILYLOGIN_GET_SERVER_GIFT_DATA -> 13108); today's gift is claimed once through TAKE_ITEM
    /// (13109) with its slot tokens.
    /// </summary>
    [Fact]
    public void DailyLoginGiftIsClaimed()
    {
        using (var w = new ServerItemsTests.World("Gifted"))
        {
            var gifts = Fresh<DailyLoginGiftManager>();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            // As DailyLoginGiftModule registers them: the proxy and the command before the mediator.
            Register(new DailyLoginGiftProxy(), DailyLoginGiftCommand.NAME, typeof(DailyLoginGiftCommand));
            Facade.Instance.RegisterMediator(new DailyLoginGiftMediator(null));
            try
            {
                Pump(() => gifts.responeData != null);
                Assert.Equal(new[] { 1, 0, 0 }, gifts.responeData.login_reward_data.Select(d => (int)d.status));   // days 2 and 3 are still to come
                Facade.Instance.SendNotification(DailyLoginGiftCommand.NAME, new PlayerLoginRewardReq { index = 1 }, DailyLoginGiftNotes.TAKE_ITEM);
                Pump(() => gifts.responeData.login_reward_data.First().status == 2 && items.SpecifyItemCount(900001) == 3);
            }
            finally
            {
                Facade.Instance.RemoveMediator(DailyLoginGiftMediator.NAME);
                Remove(DailyLoginGiftProxy.NAME, DailyLoginGiftCommand.NAME);
                gifts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Sign-in (52): the sign-in page's REWARD_QIANDAO (RewardCommand -> RewardProxy, 13062) marks
    /// today in RewardManager's state (13061) and pays the day's coin; the CDKEY box (REWARD_CDK, 13085)
    /// takes a code the stand-in gave out once, and a code not given out is refused with its tip (3085).
    /// </summary>
    [Fact]
    public void SignInMarksTodayAndCdkeysRedeemOnce()
    {
        using (var w = new ServerItemsTests.World("Signer"))
        using (var tips = new Tips())
        {
            var reward = Fresh<RewardManager>();
            Register(new RewardProxy(), RewardCommand.NAME, typeof(RewardCommand));
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            int today = DateTime.UtcNow.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.UtcNow.DayOfWeek;
            try
            {
                long coin = PlayerManager.me.coin;
                Facade.Instance.SendNotification(RewardCommand.NAME, null, RewardNotes.REWARD_QIANDAO);
                Pump(() => reward.getQianDaoTianShu() == 1 && PlayerManager.me.coin == coin + 50 * today);
                Assert.True(reward.isHasQian(today));

                string code = "GIFT" + PlayerManager.me.id;
                Gm("!cdkey " + code);
                Facade.Instance.SendNotification(RewardCommand.NAME, new PlayerCdkeyReq { cdk = code }, RewardCommand.REWARD_CDK);
                Pump(() => items.SpecifyItemCount(900011) == 1);
                Facade.Instance.SendNotification(RewardCommand.NAME, new PlayerCdkeyReq { cdk = code }, RewardCommand.REWARD_CDK);
                Pump(() => tips.shown.Any(t => t.tips_id == 3085));
                Assert.Equal(1, items.SpecifyItemCount(900011));
            }
            finally
            {
                Remove(RewardProxy.NAME, RewardCommand.NAME);
                reward.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Find-back (53): NewActivityManager holds the missed activities pushed at entering (13308); the confirm
    /// (FindBackComfirmPanel, coin) shows the row's coin and the exp times its coin rate, and its OK (13307) takes that
    /// coin, gives that exp and drops the module from the list.
    /// </summary>
    [Fact]
    public void FindBackPaysTheExpItsConfirmShows()
    {
        using (var w = new ServerItemsTests.World("Finder"))
        {
            Fresh<RedPointManager>();
            var acts = Fresh<NewActivityManager>();
            ServerItemsTests.EnterWithBag(w);
            var panel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(ResConfig.FIND_BACK_COMFIRM_PANEL) as UnityEngine.GameObject).GetComponent<FindBackComfirmPanel>();
            try
            {
                Pump(() => acts.findBackInfoResp != null);
                UnityEngine.PlayerLoop.Run(2);
                panel.SetData(FindBackComfirmPanel.ViewType.coin, acts.nFindBackTbl.data.Single(c => c.module == 1));
                Assert.Equal("200", panel.txtCount.text);
                long shown = long.Parse(panel.gridList.GetComponentsInChildren<CommonItemSlot>().Single().txtItemNum.text);
                long exp = PlayerManager.me.exp, max = PlayerManager.me.max_exp;
                panel.btnOK.SendMessage("OnClick");
                Pump(() => acts.GetFindBackInfoById(1) == null && PlayerManager.me.coin == 800 && (PlayerManager.me.exp > exp || PlayerManager.me.lv > 1));
                Assert.Equal(shown, PlayerManager.me.lv == 1 ? PlayerManager.me.exp - exp : max - exp + PlayerManager.me.exp);
            }
            finally
            {
                UnityEngine.Object.Destroy(panel.gameObject);
                acts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Find-back (53) from the town's daily panel: a resource row's diamond button (ResourceFindItem) opens the confirm as a
    /// Panel UIManager set up, whose OK at VIP 0 (13307) takes the row's 20 diamonds. The exp page's free recovery
    /// (ExpFindView) leaves its entry with nothing left, which the page shows, and a second one is told.
    /// </summary>
    [Fact]
    public void FindBackByDiamondsAndTheExpPageAfterAFreeRecovery()
    {
        using (new WaysInTests.Town("recoverer"))
        {
            var acts = ManagerTemplate<NewActivityManager>.instance;
            Gm("!money gold 100");
            CrossBattleTests.Until(() => PlayerManager.me.gold == 100 && acts.findBackInfoResp != null, "the diamonds");
            UIManager.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyActivityPanel", true, "0");   // as the function menu's [daily] opens it
            var daily = CrossBattleTests.Until(() => CrossBattleTests.Active<DailyActivityView>(), "the daily panel");
            Click(daily.transform.Find("tabs/tabResourceFind"));
            Click(CrossBattleTests.Until(() => daily.transform.Find("resourceFindPage/gridItems/1/btnGoldFind"), "the diamond button"));
            var confirm = CrossBattleTests.Until(() => CrossBattleTests.Active<FindBackComfirmPanel>(), "the confirm");
            Assert.Equal(ResConfig.FIND_BACK_COMFIRM_PANEL, confirm.GetComponent<Panel>().GetCurUIName());
            Click(confirm.btnOK.transform);
            CrossBattleTests.Until(() => PlayerManager.me.gold == 80 && acts.GetFindBackInfoById(1) == null, "the diamond find-back");

            Click(daily.transform.Find("tabs/tabExpFind"));
            var page = CrossBattleTests.Until(() => CrossBattleTests.Active<ExpFindView>(), "the exp page");
            var before = acts.findBackInfoResp;
            Click(page.btn1.transform);
            CrossBattleTests.Until(() => acts.findBackInfoResp != before, "the free recovery");
            Assert.Equal(0, acts.GetFindBackInfoById(0)?.times);
            Assert.Equal("0", page.txtExp.text);
            Click(page.btn1.transform);
            CrossBattleTests.Tip("Nothing is left to recover today");
        }
    }

    /// <summary>
    /// Maneki-neko (49): ManekiNekoPanel's start button takes the first WheelGoldDataTbl type-2 stage's 100 diamonds and
    /// wins one of its amounts (the stage's record in NewActivityManager), which the panel's claim after its roll pays.
    /// </summary>
    [Fact]
    public void ManekiNekoTakesTheStageCostAndPaysTheWin()
    {
        using (var w = new ServerItemsTests.World("Neko"))
        {
            Fresh<RedPointManager>();
            var acts = Fresh<NewActivityManager>();
            ServerItemsTests.EnterWithBag(w);
            try
            {
                Gm("!money gold 150");
                Pump(() => PlayerManager.me.gold == 150);
                var panel = View<ManekiNekoPanel>("UI/Prefab/Activity/Page/ManekiNekoPanel");
                Click(panel.transform.Find("StartButton"));
                Pump(() => acts.WheelColdInfoRewards.Count == 1 && PlayerManager.me.gold == 50 + acts.WheelColdInfoRewards[0].num);
                Assert.Contains(acts.WheelColdInfoRewards[0].num, new[] { 80, 150, 300 });
            }
            finally
            {
                acts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Feedback activities (46, FeedBackComPanel): MountManager holds the mount (26014) and gem (26015)
    /// rows; a gem inlaid by StoneView's bag gem click makes the one-gem row claimable, and its claim
    /// (GetStoneRewardReq, 26016) pays the row's 5 potions.
    /// </summary>
    [Fact]
    public void FeedbackGemRowPaysAfterAGemIsInlaid()
    {
        using (var w = new ServerItemsTests.World("Feedback"))
        {
            Fresh<RedPointManager>();
            var mounts = Fresh<MountManager>();
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Gm("!goods 410001 1");
                Pump(() => items.SpecifyItemCount(410001) == 1 && mounts.nStoneActResp != null && mounts.nMountActResp != null);
                Assert.Equal(new[] { 1, 2 }, mounts.nMountActResp.activity_infos.Select(i => i.id).ToArray());
                Assert.All(mounts.nStoneActResp.activity_infos, i => Assert.Equal(0, i.p_state));
                var stones = View<StoneView>("UI/Prefab/BackPack/StoneView");
                Click(stones.GetComponentsInChildren<EquipedStoneItem>().First(g => g.name.StartsWith("canEquipStoneItem(")).button.transform);
                Pump(() => mounts.nStoneActResp.activity_infos.Single(i => i.id == 1).p_state == 1);
                int potions = items.SpecifyItemCount(400001);
                mounts.GetStoneRewardReq(1);
                Pump(() => mounts.nStoneActResp.activity_infos.Single(i => i.id == 1).p_state == 2 && items.SpecifyItemCount(400001) == potions + 5);
            }
            finally
            {
                mounts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Growth gifts (the daily activities' growth tab, NewActivityGrowUpPanel): ActivityProxy keeps the state pushed at
    /// entering (20014), neither gift due; at level 30 the claim as NewActivityGrowUpItem sends it
    /// (GROW_GIFT_GET_REWARD, 20015) puts the row's goods into the bag and marks it taken.
    /// </summary>
    [Fact]
    public void GrowthGiftIsPaidAtItsLevel()
    {
        using (var w = new ServerItemsTests.World("Grower"))
        {
            Fresh<RedPointManager>();
            var acts = Fresh<NewActivityManager>();
            Register(new ActivityProxy(), ActivityCommand.NAME, typeof(ActivityCommand));
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            try
            {
                Pump(() => acts.growGiftInfoResp != null);
                Assert.Equal(new[] { 1, 2 }, acts.growGiftInfoResp.state.Select(g => (int)g.type).OrderBy(t => t).ToArray());
                Assert.All(acts.growGiftInfoResp.state, g => Assert.Equal(0, g.state));

                Gm("!level 30");
                Pump(() => PlayerManager.me.lv == 30);
                int ore = items.SpecifyItemCount(800001);
                Facade.Instance.SendNotification(ActivityCommand.NAME, (byte)1, ActivityNotes.GROW_GIFT_GET_REWARD);   // ActivityGrowUpGiftType.UP_LEVEL
                Pump(() => acts.growGiftInfoResp.state.First(g => g.type == 1).state == 2 && items.SpecifyItemCount(800001) == ore + 5);
            }
            finally
            {
                Remove(ActivityProxy.NAME, ActivityCommand.NAME);
                acts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Grow fund (42, the daily hub's fund page): bought at level 40 (BUY_FUND, 13351) for its 500 diamonds, its level
    /// rewards are due; FundTemplateItemView's claim (GET_FUND_REWARD, 13352) pays the level-10 row's potions and
    /// FundManager's template shows it taken (13350).
    /// </summary>
    [Fact]
    public void GrowFundRewardIsClaimedAtItsLevel()
    {
        using (var w = new ServerItemsTests.World("Funder"))
        {
            Fresh<RedPointManager>();
            var funds = Fresh<FundManager>();
            Register(new FundProxy(), FundCommand.NAME, typeof(FundCommand));
            ItemManager items = ServerItemsTests.EnterWithBag(w);
            Func<FundTemplateReward> first = () => funds.getFundTemplate(FundType.ONCE_FUND, 1).rewardList.Single(r => r.id == 1);
            try
            {
                Gm("!money gold 500");
                Gm("!level 40");
                Pump(() => PlayerManager.me.gold == 500 && PlayerManager.me.lv == 40);
                Facade.Instance.SendNotification(FundCommand.NAME, funds.getFundTemplate(FundType.ONCE_FUND, 1), FundNotes.BUY_FUND);
                Pump(() => funds.getFundTemplate(FundType.ONCE_FUND, 1).status == 1 && PlayerManager.me.gold == 0);
                Assert.Equal(1, first().status);
                Facade.Instance.SendNotification(FundCommand.NAME, first(), FundNotes.GET_FUND_REWARD);
                Pump(() => first().status == 2 && items.SpecifyItemCount(400002) == 5);
            }
            finally
            {
                Remove(FundProxy.NAME, FundCommand.NAME);
                funds.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// The guild's Wonderland tree (guild activity 4): GuildManager holds the tree its guild info asks for (40061), level 1
    /// like the guild; WonderlandTreePanel's coin watering takes its 100 coin, grows the tree 10 and uses the day's coin try.
    /// </summary>
    [Fact]
    public void GuildTreeGrowsByWatering()
    {
        using (var w = new ServerItemsTests.World("Waterer"))
        {
            var guild = GuildActivityTests.FoundAGuild(w, "!level 20");
            try
            {
                Pump(() => guild.guildTreeInfo != null);
                Assert.Equal(1, guild.guildTreeInfo.info.level);
                long coin = PlayerManager.me.coin;
                var panel = View<WonderlandTreePanel>("UI/Prefab/Guild/Page/Tree/WonderlandTreeView");
                Click(panel.btnMoneyPour.transform);
                Pump(() => guild.guildTreeInfo.info.height == 10 && guild.guildTreeInfo.info.coin_surplus_times == 0 && PlayerManager.me.coin == coin - 100);
            }
            finally
            {
                ManagerTemplate<GuildManager>.instance.Dispose();
            }
        }
    }
}
