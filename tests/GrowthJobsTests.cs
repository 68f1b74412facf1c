using System;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The growth jobs (32-40) as the program joins them: the feature's command, proxy or manager sends
/// to the game-server stand-in, which takes the costs from the character's goods and money, and the
/// reply lands in the state the views read. Goods and levels come from the stand-in's GM commands,
/// sent as the chat panel sends them.
/// </summary>
public class GrowthJobsTests
{
    static void Pump(Func<bool> done, ServerItemsTests.World world) => ServerItemsTests.Pump(done, world.Log);

    /// <summary>A GM line through ChatCommand, as the chat panel sends it; waits for its reply.</summary>
    static void Gm(ServerItemsTests.World world, string line, Func<bool> done)
    {
        Facade.Instance.RegisterProxy(new ChatProxy());
        Facade.Instance.RegisterCommand(ChatCommand.NAME, typeof(ChatCommand));
        try
        {
            Facade.Instance.SendNotification(ChatCommand.NAME, line, "SENT_GM");
            Pump(done, world);
        }
        finally
        {
            Facade.Instance.RemoveCommand(ChatCommand.NAME);
            Facade.Instance.RemoveProxy(ChatProxy.NAME);
        }
    }

    static int Count(ItemManager items, long goodsId) => items.BackpackList.Where(i => i.miteminfo.goods_id == goodsId).Sum(i => i.miteminfo.total);

    static object[] Listen(int code, Action send, ServerItemsTests.World world)
    {
        object[] reply = null;
        EventListener on = args => reply = args;
        ProtocolManager.AddListener(code, on);
        try
        {
            send();
            Pump(() => reply != null, world);
        }
        finally
        {
            ProtocolManager.RemoveListener(code, on);
        }
        return reply;
    }

    /// <summary>God weapons (job 32): activation takes its ore, training takes ore and coin and raises the level; with no ore left training is refused.</summary>
    [Fact]
    public void GodWeaponActivatesAndTrainsWithItsGoods()
    {
        using (var world = new ServerItemsTests.World("Smith2"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            var battle = ManagerTemplate<CrossServiceBattleManager>.instance;
            battle.godWeaponInfoResp = null;
            Facade.Instance.RegisterProxy(new RareWeaponProxy());
            Facade.Instance.RegisterCommand(RareWeaponCommand.NAME, typeof(RareWeaponCommand));
            Facade.Instance.RegisterMediator(new RareWeaponMediator(null));
            try
            {
                Gm(world, "!goods 800001 3", () => Count(items, 800001) == 3);
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponActReq { cfg_id = 1 }, RareWeaponNotes.RARE_WEAPON_ACTIVE_REQ);
                Pump(() => battle.godWeaponInfoResp != null && battle.godWeaponInfoResp.god_weapons.Any(w => w.cfg_id == 1 && w.lv == 1), world);
                Assert.Equal(1, Count(items, 800001));
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponUpReq { cfg_id = 1, type = 2 }, RareWeaponNotes.RARE_WEAPON_PRATICE_REQ);
                Pump(() => battle.godWeaponInfoResp.god_weapons.Any(w => w.cfg_id == 1 && w.lv == 2), world);
                Assert.Equal(0, Count(items, 800001));
                Assert.Equal(900, PlayerManager.me.coin);
                var refused = Listen(15566, () => Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponUpReq { cfg_id = 1, type = 2 }, RareWeaponNotes.RARE_WEAPON_PRATICE_REQ), world);
                Assert.NotEqual(0, (int)refused[0]);
                Assert.Equal(2, battle.godWeaponInfoResp.god_weapons.First(w => w.cfg_id == 1).lv);
            }
            finally
            {
                Facade.Instance.RemoveMediator(RareWeaponMediator.NAME);
                Facade.Instance.RemoveCommand(RareWeaponCommand.NAME);
                Facade.Instance.RemoveProxy(RareWeaponProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>God-weapon refining (job 32): a refine takes its ore and coin and rolls a change that waits; keeping it makes it the
    /// weapon's values; with no ore left a refine is refused.</summary>
    [Fact]
    public void GodWeaponRefineRollIsKept()
    {
        using (var world = new ServerItemsTests.World("Refiner"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            var battle = ManagerTemplate<CrossServiceBattleManager>.instance;
            battle.godWeaponPracInfoResp = null;
            Facade.Instance.RegisterProxy(new RareWeaponProxy());
            Facade.Instance.RegisterCommand(RareWeaponCommand.NAME, typeof(RareWeaponCommand));
            Facade.Instance.RegisterMediator(new RareWeaponMediator(null));
            try
            {
                Gm(world, "!goods 800001 3", () => Count(items, 800001) == 3);
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponActReq { cfg_id = 1 }, RareWeaponNotes.RARE_WEAPON_ACTIVE_REQ);
                Pump(() => Count(items, 800001) == 1, world);
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponPracReq { cfg_id = 1, type = 0 }, RareWeaponNotes.RARE_WEAPON_REFRESH_REQ);
                Func<GodWeaponPracInfo> sun = () => battle.godWeaponPracInfoResp?.god_weapon_prac_infos.First(w => w.cfg_id == 1);
                Pump(() => sun() != null && sun().last_attrs.Length == 2, world);
                var roll = sun().last_attrs.ToDictionary(a => a.index, a => a.data);
                Assert.Equal(0, Count(items, 800001));
                Assert.Equal(500, PlayerManager.me.coin);
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponSaveReq { cfg_id = 1 }, RareWeaponNotes.RARE_WEAPON_REFRESH_KEEP_REQ);
                Pump(() => sun().last_attrs.Length == 0, world);
                Assert.Equal(roll, sun().cur_attrs.ToDictionary(a => a.index, a => a.data));
                var refused = Listen(15567, () => Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponPracReq { cfg_id = 1, type = 0 }, RareWeaponNotes.RARE_WEAPON_REFRESH_REQ), world);
                Assert.NotEqual(0, (int)refused[0]);
                Assert.Equal(500, PlayerManager.me.coin);
            }
            finally
            {
                Facade.Instance.RemoveMediator(RareWeaponMediator.NAME);
                Facade.Instance.RemoveCommand(RareWeaponCommand.NAME);
                Facade.Instance.RemoveProxy(RareWeaponProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>God armour (job 32): the info request lists the two open pieces; a level paid with the second cost (coin) raises the
    /// chosen piece; when the coin is short the level-up is refused and nothing is taken.</summary>
    [Fact]
    public void GodArmourLevelsWithCoinUntilShort()
    {
        using (var world = new ServerItemsTests.World("Armourer"))
        {
            ServerItemsTests.EnterWithBag(world);
            var battle = ManagerTemplate<CrossServiceBattleManager>.instance;
            battle.godArmorResp = null;
            Facade.Instance.RegisterProxy(new RareWearProxy());
            Facade.Instance.RegisterProxy(new RareWeaponProxy());
            Facade.Instance.RegisterCommand(RareWearCommand.NAME, typeof(RareWearCommand));
            Facade.Instance.RegisterMediator(new RareWearMediator(null));
            try
            {
                Facade.Instance.SendNotification(RareWearCommand.NAME, null, RareWearNotes.RARE_WEAR_INFO_REQ);
                Pump(() => battle.godArmorResp != null, world);
                Assert.Equal(2, battle.godArmorResp.item_infos.Count(a => a.active_status == 1 && a.lv == 0));
                // The armour the page shows (NewRareWearView.SetInfo sets it from the config of its level).
                var armours = ConfigDataManage.getInstance().DataGodEquipTbl.data;
                battle.ChoiceRareWear = armours.First(c => c.id == 1 && c.lv == 0);
                string coin = "0#" + CurrencyUtil.P2G("coin");
                Facade.Instance.SendNotification(RareWearCommand.NAME, coin, RareWearNotes.RARE_WEAR_PRATICE_REQ);
                Pump(() => battle.godArmorResp.item_infos.First(a => a.id == 1).lv == 1, world);
                Assert.Equal(400, PlayerManager.me.coin);
                battle.ChoiceRareWear = armours.First(c => c.id == 1 && c.lv == 1);
                var refused = Listen(15563, () => Facade.Instance.SendNotification(RareWearCommand.NAME, coin, RareWearNotes.RARE_WEAR_PRATICE_REQ), world);
                Assert.NotEqual(0, (int)refused[0]);
                Assert.Equal(400, PlayerManager.me.coin);
                Assert.Equal(1, battle.godArmorResp.item_infos.First(a => a.id == 1).lv);
            }
            finally
            {
                Facade.Instance.RemoveMediator(RareWearMediator.NAME);
                Facade.Instance.RemoveCommand(RareWearCommand.NAME);
                Facade.Instance.RemoveProxy(RareWeaponProxy.NAME);
                Facade.Instance.RemoveProxy(RareWearProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Costumes (job 33): a costume bought with coin is owned, dressing it marks it worn, dressing it again takes it off.</summary>
    [Fact]
    public void CostumeIsBoughtDressedAndTakenOff()
    {
        using (var world = new ServerItemsTests.World("Dresser2"))
        {
            Facade.Instance.RegisterProxy(new FashionProxy());
            Facade.Instance.RegisterCommand(FashionCommand.NAME, typeof(FashionCommand));
            Facade.Instance.RegisterMediator(new FashionMediator(null));
            var fashion = ManagerTemplate<FashionManager>.instance;
            fashion.dressedClothesId = 0;
            try
            {
                Facade.Instance.SendNotification(FashionCommand.NAME, new FashionActiveReq { id = 9001 }, "FASHION_ACTIVE_REQ");
                Pump(() => fashion.power == 100 && PlayerManager.me.coin == 800, world);
                Facade.Instance.SendNotification(FashionCommand.NAME, new DressFashionReq { id = 9001 }, "DRESS_FASHION_REQ");
                Pump(() => fashion.dressedClothesId == 9001, world);
                Assert.Contains("-> 12106 err=0 {\"player_id\":" + PlayerManager.me.id + ",\"outlook_property\":[{\"property_id\":52,\"cfg_id\":9001", world.Log());
                Facade.Instance.SendNotification(FashionCommand.NAME, new DressFashionReq { id = 9001 }, "DRESS_FASHION_REQ");
                Pump(() => world.Log().Contains("\"property_id\":52,\"cfg_id\":0"), world);
                var unowned = Listen(23003, () => Facade.Instance.SendNotification(FashionCommand.NAME, new DressFashionReq { id = 9002 }, "DRESS_FASHION_REQ"), world);
                Assert.NotEqual(0, (int)unowned[0]);
            }
            finally
            {
                Facade.Instance.RemoveMediator(FashionMediator.NAME);
                Facade.Instance.RemoveCommand(FashionCommand.NAME);
                Facade.Instance.RemoveProxy(FashionProxy.NAME);
            }
        }
    }

    /// <summary>Mounts (job 34): below its level no mount is given; at level 20 the first mount comes with the mount info; riding and dismounting go through NewRideCommand, and training with feed fills the bar to the next star.</summary>
    [Fact]
    public void MountIsRiddenDismountedAndTrained()
    {
        using (var world = new ServerItemsTests.World("Rider2"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            MountManager mounts = MountManager.instance;
            mounts.Init();
            Facade.Instance.RegisterProxy(new NewRideProxy());
            Facade.Instance.RegisterCommand(NewRideCommand.NAME, typeof(NewRideCommand));
            try
            {
                EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
                Pump(() => world.Log().Contains("-> 26000 err=1"), world);
                Assert.Null(mounts.MountInfo);
                Gm(world, "!level 20", () => PlayerManager.me.lv == 20);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountGetReq { id = PlayerManager.me.id }, "NEW_MOUNT_GET_INFO");
                Pump(() => mounts.MountInfo != null, world);
                Assert.Equal(7001, mounts.MountInfo.cfg_id);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountUpDownRealReq { status = 1 }, "NEW_MOUNT_UP_DOWN_REAL");
                Pump(() => mounts.isRiding(), world);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountUpDownRealReq { status = 0 }, "NEW_MOUNT_UP_DOWN_REAL");
                Pump(() => !mounts.isRiding(), world);
                Gm(world, "!goods 800002 2", () => Count(items, 800002) == 2);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountPracticeReq { type = 0, item = 800002 }, "NEW_MOUNT_PRACTICE");
                Pump(() => mounts.MountInfo.cur_progress == 50, world);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountPracticeReq { type = 0, item = 800002 }, "NEW_MOUNT_PRACTICE");
                Pump(() => mounts.MountInfo.star == 1 && mounts.MountInfo.cur_progress == 0, world);
                Assert.Equal(0, Count(items, 800002));
            }
            finally
            {
                Facade.Instance.RemoveCommand(NewRideCommand.NAME);
                Facade.Instance.RemoveProxy(NewRideProxy.NAME);
                mounts.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Wings (job 35): below the wing's level (30) training is refused; at that level a feather raises the chosen attribute.</summary>
    [Fact]
    public void WingAttributeIsTrainedOnceItsLevelIsReached()
    {
        using (var world = new ServerItemsTests.World("Flyer"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            WingManager wings = WingManager.instance;
            wings.Init();
            Facade.Instance.RegisterProxy(new WingProxy());
            Facade.Instance.RegisterCommand(WingCommand.NAME, typeof(WingCommand));
            try
            {
                EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
                Pump(() => wings.WingInfo != null, world);
                Gm(world, "!goods 800003 1", () => Count(items, 800003) == 1);
                var low = Listen(27001, () => Facade.Instance.SendNotification(WingCommand.NAME, new WingPracticeReq { type = 0, index = 1, item = 800003 }, WingNotes.WING_UPGRADE), world);
                Assert.NotEqual(0, (int)low[0]);
                Gm(world, "!level 30", () => PlayerManager.me.lv == 30);
                Facade.Instance.SendNotification(WingCommand.NAME, new WingPracticeReq { type = 0, index = 1, item = 800003 }, WingNotes.WING_UPGRADE);
                Pump(() => wings.WingInfo.point[0].lv == 1, world);
                Assert.Equal(0, wings.WingInfo.point[1].lv);
                Assert.Equal(0, Count(items, 800003));
            }
            finally
            {
                Facade.Instance.RemoveCommand(WingCommand.NAME);
                Facade.Instance.RemoveProxy(WingProxy.NAME);
                wings.Dispose();
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Skills and runes (job 36): below its level a skill upgrade is refused; at level 5 it takes its coin and the new level reaches SkillManager; the rune it opens is worn and raised with its stone.</summary>
    [Fact]
    public void SkillUpgradesAndRuneIsWorn()
    {
        using (var world = new ServerItemsTests.World("Caster"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            SkillManager skills = ManagerTemplate<SkillManager>.instance;
            skills.Init();
            Facade.Instance.RegisterProxy(new SkillProxy());
            Facade.Instance.RegisterCommand(SkillCommand.NAME, typeof(SkillCommand));
            try
            {
                EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
                Pump(() => skills.GetSkillInfo(10001) != null, world);
                var low = Listen(14003, () => Facade.Instance.SendNotification(SkillCommand.NAME, new UplvSkillReq { skill_id = 10001 }, "SKILL_UP_LV"), world);
                Assert.NotEqual(0, (int)low[0]);
                Gm(world, "!level 5", () => PlayerManager.me.lv == 5);
                Facade.Instance.SendNotification(SkillCommand.NAME, new UplvSkillReq { skill_id = 10001 }, "SKILL_UP_LV");
                Pump(() => skills.GetSkillInfo(10001).mskillinfo.skill_level == 2, world);
                Assert.Equal(800, PlayerManager.me.coin);

                // The skill's level 2 opens its first rune; wearing it marks it loaded, a stone raises it.
                Assert.Contains(skills.GetSkillInfo(10001).mskillinfo.fuwen_info, f => f.id == 511 && f.level == 1);
                Facade.Instance.SendNotification(SkillCommand.NAME, new WearFuwenReq { skill_id = 10001, fuwen_id = 511 }, "Wear_Fuwen");
                Pump(() => skills.GetSkillInfo(10001).mskillinfo.fuwen_info.Any(f => f.id == 511 && f.load == 1), world);
                Gm(world, "!goods 800004 1", () => Count(items, 800004) == 1);
                Facade.Instance.SendNotification(SkillCommand.NAME, new FuwenUpLevelReq { id = 511 }, "Fuwen_UP_LV");
                Pump(() => skills.GetSkillInfo(10001).mskillinfo.fuwen_info.Any(f => f.id == 511 && f.level == 2), world);
                Assert.Equal(750, PlayerManager.me.coin);
            }
            finally
            {
                Facade.Instance.RemoveCommand(SkillCommand.NAME);
                Facade.Instance.RemoveProxy(SkillProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Nobility (job 37): the first rank is bought with coin, its pay is claimed once, and a second claim is refused.</summary>
    [Fact]
    public void NobilityRankPaysOncePerDay()
    {
        using (var world = new ServerItemsTests.World("Baron"))
        {
            DukeManager duke = ManagerTemplate<DukeManager>.instance;
            duke.Init();
            Facade.Instance.RegisterProxy(new DukeProxy());
            Facade.Instance.RegisterCommand(DukeCommand.NAME, typeof(DukeCommand));
            try
            {
                Facade.Instance.SendNotification(DukeCommand.NAME, new DukeLvupReq(), DukeNotes.DukeLevelUp);
                Pump(() => duke.DukeLevel == 1 && duke.CurRewardTime == 1, world);
                Assert.Equal(900, PlayerManager.me.coin);
                Facade.Instance.SendNotification(DukeCommand.NAME, new DukeRewardReq(), DukeNotes.DukeGetReward);
                Pump(() => duke.CurRewardTime == 0 && PlayerManager.me.coin == 950, world);
                var again = Listen(13333, () => Facade.Instance.SendNotification(DukeCommand.NAME, new DukeRewardReq(), DukeNotes.DukeGetReward), world);
                Assert.NotEqual(0, (int)again[0]);
                Assert.Equal(950, PlayerManager.me.coin);
            }
            finally
            {
                Facade.Instance.RemoveCommand(DukeCommand.NAME);
                Facade.Instance.RemoveProxy(DukeProxy.NAME);
                duke.Dispose();
            }
        }
    }

    /// <summary>Medals (job 38): the claimed medal is found by MedalManager and its upgrade takes the coin and turns it into the next medal.</summary>
    [Fact]
    public void MedalIsClaimedAndUpgraded()
    {
        using (var world = new ServerItemsTests.World("Medalist"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            MedalManager medals = ManagerTemplate<MedalManager>.instance;
            medals.Init();
            Facade.Instance.RegisterProxy(new MedalProxy());
            Facade.Instance.RegisterCommand(MedalCommand.NAME, typeof(MedalCommand));
            try
            {
                Facade.Instance.SendNotification(MedalCommand.NAME, 1, MedalNotes.GET_MEDAL_REQ);
                Pump(() => medals.GetMedals().Count == 1, world);
                var medal = medals.GetValidMedal(medals.GetMedals());
                Assert.Equal(800011, medal.miteminfo.goods_id);
                Facade.Instance.SendNotification(MedalCommand.NAME, medal.miteminfo.id, MedalNotes.UPGRADE_MEDAL_REQ);
                Pump(() => medals.GetMedals().Count == 1 && medals.GetMedals()[0].miteminfo.goods_id == 800012, world);
                Assert.Equal(900, PlayerManager.me.coin);
                var top = Listen(15701, () => Facade.Instance.SendNotification(MedalCommand.NAME, medal.miteminfo.id, MedalNotes.UPGRADE_MEDAL_REQ), world);
                Assert.NotEqual(0, ((GoodsMedalUpgradeResp)top[1]).status);
            }
            finally
            {
                Facade.Instance.RemoveCommand(MedalCommand.NAME);
                Facade.Instance.RemoveProxy(MedalProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Cards (job 39): the card goods go into the collection (25004) and its count reaches CardManager; a star raise spends the count.</summary>
    [Fact]
    public void CardIsCollectedAndItsStarRaised()
    {
        using (var world = new ServerItemsTests.World("Collector"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            ManagerTemplate<RedPointManager>.instance.Init();
            CardManager cards = ManagerTemplate<CardManager>.instance;
            cards.Init();
            Facade.Instance.RegisterMediator(new CardMediator(null));
            try
            {
                Gm(world, "!goods 800021 2", () => Count(items, 800021) == 2);
                ProtocolManager.Send(25004, new GoodsChangeReq { card_id = 800021 });
                Pump(() => cards.GetCurCardValue(800021) == 2 && Count(items, 800021) == 0, world);
                Facade.Instance.SendNotification("LEVEL_UP_CARD", new RaiseStarReq { card_id = 800021 });
                Pump(() => cards.cardDic[800021].star == 2, world);
                Assert.Equal(1, cards.GetCurCardValue(800021));
            }
            finally
            {
                Facade.Instance.RemoveMediator(CardMediator.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Achievements and titles (job 40): a GM level makes the level achievement claimable; its claim finishes it and gives its title, which is then worn.</summary>
    [Fact]
    public void LevelAchievementIsClaimedAndItsTitleWorn()
    {
        using (var world = new ServerItemsTests.World("Achiever2"))
        {
            ManagerTemplate<RedPointManager>.instance.Init();
            AchievementManager achievements = AchievementManager.instance;
            achievements.Init();
            DesignManager titles = ManagerTemplate<DesignManager>.instance;
            titles.Init();
            Facade.Instance.RegisterProxy(new AchievementProxy());
            try
            {
                Gm(world, "!level 5", () => world.Log().Contains("-> 13339"));
                var cfg = achievements.GetAchievementInfo(10005);
                int count = 0;
                Pump(() => achievements.GetAchievementStatus(cfg, ref count) == AchievementManager.AchievementStatus.CAN_AWARD && count == 5, world);
                ((AchievementProxy)Facade.Instance.RetrieveProxy(AchievementProxy.NAME)).RequestClaimAchievementRewards(10005);
                Pump(() => achievements.GetAchievementFinished(10005) != null && titles.getTitleState(8801) == 2, world);
                Assert.Equal(1100, PlayerManager.me.coin);
                ProtocolManager.Send(13105, new EquipTitleReq { title_id = 8801 });
                Pump(() => titles.getTitleState(8801) == 1, world);
            }
            finally
            {
                Facade.Instance.RemoveProxy(AchievementProxy.NAME);
                titles.Dispose();
                achievements.Dispose();
            }
        }
    }
}
