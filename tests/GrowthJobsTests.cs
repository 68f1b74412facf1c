using System;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The growth jobs as the program joins them: the feature's command, proxy or manager sends
/// to the game-server stand-in, which takes the costs from the character's goods and money, and the
/// reply lands in the state the views read (the hero's power included). Goods and levels come from
/// the stand-in's GM commands, sent as the chat panel sends them.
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

    static void Click(UnityEngine.Transform t) => Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(t)));

    static int Count(ItemManager items, long goodsId) => items.BackpackList.Where(i => i.miteminfo.goods_id == goodsId).Sum(i => i.miteminfo.total);

    /// <summary>God weapons: activation takes its ore, training takes ore and coin and raises the level, and the weapon's attack counts in the power, as the panel's power tells.</summary>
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
                Pump(() => battle.godWeaponInfoResp != null && battle.godWeaponInfoResp.god_weapons.Any(w => w.cfg_id == 1 && w.lv == 1) && PlayerManager.me.power == 10, world);
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponUpReq { cfg_id = 1, type = 2 }, RareWeaponNotes.RARE_WEAPON_PRATICE_REQ);
                Pump(() => battle.godWeaponInfoResp.god_weapons.Any(w => w.cfg_id == 1 && w.lv == 2 && w.power == 20) && PlayerManager.me.power == 20, world);
                Assert.Equal(0, Count(items, 800001));
                Assert.Equal(900, PlayerManager.me.coin);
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

    /// <summary>God-weapon refining: a refine takes its ore and coin and rolls a change that waits; keeping it makes it the weapon's values, whose power the page weighs as the HUD's.</summary>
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
                Assert.Equal(500, PlayerManager.me.coin);
                Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponSaveReq { cfg_id = 1 }, RareWeaponNotes.RARE_WEAPON_REFRESH_KEEP_REQ);
                Pump(() => sun().last_attrs.Length == 0 && PlayerManager.me.power == 10 + sun().power, world);   // weighed as the HUD's power
                Assert.Equal(roll, sun().cur_attrs.ToDictionary(a => a.index, a => a.data));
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

    /// <summary>God-weapon refining: the fighting weapon's page adds the kept values of the waiting weapon before it; the
    /// god-weapon panel closed and opened again shows the same values, not the totals added once more.</summary>
    [Fact]
    public void RefiningPageShowsTheSameValuesWhenOpenedAgain()
    {
        using (var town = new WaysInTests.Town("Refiner2"))
        {
            var battle = ManagerTemplate<CrossServiceBattleManager>.instance;
            int[] ids = ConfigDataManage.getInstance().DataActiveGodWeaponCfgTbl.data.Where(c => c.career == PlayerManager.me.career).Select(c => c.id).ToArray();
            CrossBattleTests.Gm("!goods 800001 9");
            CrossBattleTests.Gm("!money coin 5000");
            CrossBattleTests.Until(() => ItemManager.instance.SpecifyItemCount(800001) == 9 && PlayerManager.me.coin >= 5000, "the ore and coin");
            // The second weapon goes out to fight first; the first one waits.
            Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponActReq { cfg_id = ids[1] }, RareWeaponNotes.RARE_WEAPON_ACTIVE_REQ);
            CrossBattleTests.Until(() => battle.godWeaponInfoResp?.god_weapons.Any(w => w.cfg_id == ids[1] && w.state == 1) == true, "the fighting weapon");
            Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponActReq { cfg_id = ids[0] }, RareWeaponNotes.RARE_WEAPON_ACTIVE_REQ);
            CrossBattleTests.Until(() => battle.godWeaponInfoResp?.god_weapons.Any(w => w.cfg_id == ids[0] && w.state == 2) == true, "the waiting weapon");
            Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponPracReq { cfg_id = ids[0], type = 0 }, RareWeaponNotes.RARE_WEAPON_REFRESH_REQ);
            CrossBattleTests.Until(() => battle.godWeaponPracInfoResp.god_weapon_prac_infos.First(w => w.cfg_id == ids[0]).last_attrs.Length > 0, "the roll");
            Facade.Instance.SendNotification(RareWeaponCommand.NAME, new GodWeaponSaveReq { cfg_id = ids[0] }, RareWeaponNotes.RARE_WEAPON_REFRESH_KEEP_REQ);
            CrossBattleTests.Until(() => battle.godWeaponPracInfoResp.god_weapon_prac_infos.First(w => w.cfg_id == ids[0]).last_attrs.Length == 0, "the roll kept");
            string[] kept = battle.godWeaponPracInfoResp.god_weapon_prac_infos.First(w => w.cfg_id == ids[0]).cur_attrs.Select(a => a.data.ToString()).ToArray();
            Assert.Contains(kept, v => v != "0");

            Func<string[]> shown = () =>
            {
                UIManager.instance.ShowUIPanel("UI/Prefab/RareEquip/RareComPanel");
                RareWeaponRefreshInfo info = CrossBattleTests.Until(() => CrossBattleTests.Active<RareWeaponRefreshInfo>(), "the refining page");
                return info.nPropertyItems.Where(i => i.gameObject.activeSelf).Select(i => i.PropertyNum.text).ToArray();
            };
            Assert.Equal(kept, shown());
            UIManager.instance.CloseUIPanel("UI/Prefab/RareEquip/RareComPanel");
            CrossBattleTests.Until(() => CrossBattleTests.Active<RareWeaponRefreshInfo>() == null, "the panel closed");
            Assert.Equal(kept, shown());
        }
    }

    /// <summary>God armour: the info lists the two open pieces; a level paid with the second cost (coin) raises the chosen piece, and its HP counts in the power, as the piece's and the page's power tell.</summary>
    [Fact]
    public void GodArmourLevelsWithCoin()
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
                battle.ChoiceRareWear = ConfigDataManage.getInstance().DataGodEquipTbl.data.First(c => c.id == 1 && c.lv == 0);
                Facade.Instance.SendNotification(RareWearCommand.NAME, "0#" + CurrencyUtil.P2G("coin"), RareWearNotes.RARE_WEAR_PRATICE_REQ);
                Pump(() => battle.godArmorResp.item_infos.First(a => a.id == 1) is var a1 && a1.lv == 1 && a1.power == 10 && battle.godArmorResp.power == 10 && PlayerManager.me.power == 10, world);
                Assert.Equal(400, PlayerManager.me.coin);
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

    /// <summary>Costumes: a costume bought with coin is owned and its attack counts in the power; dressing it marks it worn; a second one's
    /// attack adds to the first's in the panel's one attack entry and its power.</summary>
    [Fact]
    public void CostumeIsBoughtAndDressed()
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
                Pump(() => fashion.power == 20 && PlayerManager.me.coin == 800 && PlayerManager.me.power == 20, world);
                Facade.Instance.SendNotification(FashionCommand.NAME, new DressFashionReq { id = 9001 }, "DRESS_FASHION_REQ");
                Pump(() => fashion.dressedClothesId == 9001, world);
                Facade.Instance.SendNotification(FashionCommand.NAME, new FashionActiveReq { id = 9002 }, "FASHION_ACTIVE_REQ");
                Pump(() => fashion.power == 50 && PlayerManager.me.power == 50, world);
                Assert.Equal(new[] { (29, 50L) }, fashion.attrs.Select(a => ((int)a.index, a.data)));
            }
            finally
            {
                Facade.Instance.RemoveMediator(FashionMediator.NAME);
                Facade.Instance.RemoveCommand(FashionCommand.NAME);
                Facade.Instance.RemoveProxy(FashionProxy.NAME);
            }
        }
    }

    /// <summary>Mounts: at level 20 the first mount comes with the mount info; riding and dismounting go through NewRideCommand, training with feed fills the bar to the next star, and the star's attack counts in the power, as the mount's power tells.</summary>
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
                Gm(world, "!level 20", () => PlayerManager.me.lv == 20);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountGetReq { id = PlayerManager.me.id }, "NEW_MOUNT_GET_INFO");
                Pump(() => mounts.MountInfo != null && PlayerManager.me.power == 20, world);
                Assert.Equal(7001, mounts.MountInfo.cfg_id);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountUpDownRealReq { status = 1 }, "NEW_MOUNT_UP_DOWN_REAL");
                Pump(() => mounts.isRiding(), world);
                Facade.Instance.SendNotification(NewRideCommand.NAME, new MountUpDownRealReq { status = 0 }, "NEW_MOUNT_UP_DOWN_REAL");
                Pump(() => !mounts.isRiding(), world);
                Gm(world, "!goods 800002 2", () => Count(items, 800002) == 2);
                for (int i = 1; i <= 2; i++)
                    Facade.Instance.SendNotification(NewRideCommand.NAME, new MountPracticeReq { type = 0, item = 800002 }, "NEW_MOUNT_PRACTICE");
                Pump(() => mounts.MountInfo.star == 1 && mounts.MountInfo.cur_progress == 0 && PlayerManager.me.power == 40 && mounts.MountInfo.power == 40, world);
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

    /// <summary>Mounts: trained to its stage's top star, the mount's ride page shows the stage-up view; its button is refused below the row's level (40) and then raises the stage, which the page shows, and shows again once reopened.</summary>
    [Fact]
    public void MountStageIsRaisedAtItsTopStar()
    {
        using (var town = new WaysInTests.Town("stager"))
        {
            ServerItemsTests.Gm("!level 20");
            ServerItemsTests.Gm("!goods 800002 7");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 20 && ItemManager.instance.SpecifyItemCount(800002) == 7, "level 20 and the feed");
            NewRideProperty ride = OpenMount(town);
            CrossBattleTests.Until(() => ride.LevelStageLabel.text == "1阶0星", "the mount's info");   // the train button reads it
            for (int star = 1; star <= 2; star++)
                for (int i = 0; i < 2; i++)
                {
                    CrossBattleTests.Until(() => ride.praticeRide.btClickup.isEnabled, "the train button");
                    CrossBattleTests.Click(ride.praticeRide.btClickup);
                    CrossBattleTests.Until(() => ItemManager.instance.SpecifyItemCount(800002) == 7 - (star - 1) * 2 - i - 1, "the feed taken");
                }
            CrossBattleTests.Until(() => ride.MountUpgradeStage.gameObject.activeInHierarchy, "the stage-up view");
            Assert.False(ride.praticeRide.btClickup.gameObject.activeInHierarchy || ride.LevelStageLabel.gameObject.activeInHierarchy);
            CrossBattleTests.Click(ride.MountUpgradeStage.UpStageButton);
            CrossBattleTests.Tip("等级不足");
            ServerItemsTests.Gm("!level 40");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 40, "level 40");
            CrossBattleTests.Click(ride.MountUpgradeStage.UpStageButton);
            CrossBattleTests.Until(() => ride.LevelStageLabel.text == "2阶0星" && !ride.MountUpgradeStage.gameObject.activeSelf && ride.praticeRide.btClickup.gameObject.activeInHierarchy, "the second stage");
            Assert.Equal(0, ItemManager.instance.SpecifyItemCount(800002));
            CrossBattleTests.Click(CrossBattleTests.Active<MountViewPanel>().GetComponentInChildren<PanelBG>().closeButton);
            CrossBattleTests.Until(() => CrossBattleTests.Active<MountViewPanel>() == null ? "" : null, "the panel closed");
            ride = OpenMount(town);
            CrossBattleTests.Until(() => ride.LevelStageLabel.text == "2阶0星" && ride.nRideName.text == "War horse", "the second stage reopened");
        }
    }

    /// <summary>Mount skill tiers: the skill page's upgrade takes the tier's coin (500) and raises the tier; the next one (2000) is more than the purse, which the page refuses.</summary>
    [Fact]
    public void MountSkillTierIsRaisedForCoin()
    {
        using (var town = new WaysInTests.Town("hoofer", 2))
        {
            NewRideSkill skill = OpenMountPage<NewRideSkill>(town, 3);
            CrossBattleTests.Until(() => skill.nLv.text == "一阶0级" && skill.nSkillName.text == "Swift hooves", "the first tier");
            long power = PlayerManager.me.power;
            CrossBattleTests.Click(skill.nClickUp);
            CrossBattleTests.Until(() => skill.nLv.text == "一阶1级" && CrossBattleTests.Active<MountViewPanel>().txtCoin.text == "600" && PlayerManager.me.power == power + 5, "the tier raised for its coin, in the power");
            CrossBattleTests.Click(skill.nClickUp);
            CrossBattleTests.Tip("你的绑定金币不足,无法升级");
            Assert.Equal(1, MountManager.instance.nQMSR.lv);
        }
    }

    /// <summary>Mount costumes: a costume short of its feed cannot be activated (its where-from shows the feed); with the feed it is activated, worn and its look named on the ride page.</summary>
    [Fact]
    public void MountCostumeIsActivatedAndWorn()
    {
        using (var town = new WaysInTests.Town("dresser"))
        {
            ServerItemsTests.Gm("!goods 800002 1");
            CrossBattleTests.Until(() => ItemManager.instance.SpecifyItemCount(800002) == 1, "a feed");
            NewMountFashionPanel fashion = OpenMountPage<NewMountFashionPanel>(town, 1);
            CrossBattleTests.Until(() => fashion.txtCost.text == "1/2" && !fashion.btnActive.isEnabled, "the costume short of its feed");
            CrossBattleTests.Click(fashion.btnGetMetaial);
            CrossBattleTests.Until(() => CrossBattleTests.Active<AlertPanel>()?.name == "AlertPanelMaterialWhereFrom", "the feed's where-from");
            ServerItemsTests.Gm("!goods 800002 1");
            CrossBattleTests.Until(() => ItemManager.instance.SpecifyItemCount(800002) == 2, "the second feed");
            MountViewPanel panel = CrossBattleTests.Active<MountViewPanel>();
            CrossBattleTests.Click(panel.togPageList[0]);
            CrossBattleTests.Click(panel.togPageList[1]);
            CrossBattleTests.Until(() => fashion.btnActive.isEnabled, "the costume affordable");
            long power = PlayerManager.me.power;
            CrossBattleTests.Click(fashion.btnActive);
            CrossBattleTests.Until(() => fashion.btnHuanHua.gameObject.activeInHierarchy && PlayerManager.me.power == power + 8, "the costume owned, in the power");
            CrossBattleTests.Click(fashion.btnHuanHua);
            CrossBattleTests.Until(() => fashion.btnCancle.gameObject.activeInHierarchy && MountManager.instance.MountInfo.fashion == 1, "the costume worn");
            Assert.Equal(0, ItemManager.instance.SpecifyItemCount(800002));
            CrossBattleTests.Click(panel.togPageList[0]);
            CrossBattleTests.Until(() => CrossBattleTests.Active<NewRideProperty>()?.nRideName.text == "Cloud horse", "the look on the ride page");
        }
    }

    /// <summary>Mount souls: the second stage's soul is locked at the first stage; the first one's training is refused without bind diamonds and then takes 100 for a level, whose attack the page shows.</summary>
    [Fact]
    public void MountSoulIsTrainedWithBindDiamonds()
    {
        using (var town = new WaysInTests.Town("souler"))
        {
            TrainPageView soul = OpenMountPage<TrainPageView>(town, 2);
            CrossBattleTests.Click(soul.mountListView.MountShowList[1].btnMount);
            CrossBattleTests.Click(soul.mountInfoView.btnBindGoldTrain);
            CrossBattleTests.Tip("该兽魂暂未解锁");
            CrossBattleTests.Click(soul.mountListView.MountShowList[0].btnMount);
            CrossBattleTests.Click(soul.mountInfoView.btnBindGoldTrain);
            CrossBattleTests.Tip("Not enough currency");
            ServerItemsTests.Gm("!money bind_gold 100");
            MountViewPanel panel = CrossBattleTests.Active<MountViewPanel>();
            CrossBattleTests.Until(() => panel.txtBindGold.text == "100", "the bind diamonds");
            long power = PlayerManager.me.power;
            CrossBattleTests.Click(soul.mountInfoView.btnBindGoldTrain);
            CrossBattleTests.Until(() => soul.mountInfoView.txtLevel.text == "1/2" && soul.mountInfoView.propertyView.propertyUnits[0].txtValue.text == "10" && panel.txtBindGold.text == "0" && PlayerManager.me.power == power + 10, "the soul's first level, in the power");
        }
    }

    /// <summary>Mount equipment: with the soul page open under the bag, a bag piece's equip puts it on the chosen mount if its soul has the piece's level (the level-2 horseshoe is refused, the level-1 saddle goes on and leaves the bag).</summary>
    [Fact]
    public void MountEquipmentGoesOnTheChosenMount()
    {
        using (var town = new WaysInTests.Town("saddler"))
        {
            ServerItemsTests.Gm("!goods 830001 1");
            ServerItemsTests.Gm("!goods 830002 1");
            ServerItemsTests.Gm("!money bind_gold 100");
            CrossBattleTests.Until(() => ItemManager.instance.SpecifyItemCount(830002) == 1 && PlayerManager.me.bind_gold == 100, "the pieces and bind diamonds");
            TrainPageView soul = OpenMountPage<TrainPageView>(town, 2);
            CrossBattleTests.Click(soul.mountInfoView.btnBindGoldTrain);
            CrossBattleTests.Until(() => soul.mountInfoView.txtLevel.text == "1/2", "the soul's first level");
            CrossBattleTests.Click(town.Ui.subMenuGroup.btnBackpack);
            Action<long> equip = goodsId =>
            {
                CrossBattleTests.Click(CrossBattleTests.Until(() => UnityEngine.Object.FindObjectsOfType<BackpackSlot>().FirstOrDefault(sl => sl.gameObject.activeInHierarchy && sl.slotItem?.itemcfg.id == goodsId), "the piece in the bag").btnCusSlot);
                CrossBattleTests.Click(CrossBattleTests.Until(() => CrossBattleTests.Active<NewNormalTips>(), "its tips").transform.Find("zb"));
            };
            equip(830002);
            CrossBattleTests.Tip("兽魂等级小于装备等级,无法装备.");
            equip(830001);
            CrossBattleTests.Until(() => ItemManager.instance.MountEquipList.Any(i => i.itemcfg.id == 830001) && ItemManager.instance.SpecifyItemCount(830001) == 0, "the saddle on the mount");
            Assert.NotNull(CrossBattleTests.Active<MountViewPanel>());
        }
    }

    /// <summary>The mount panel at level 20 (the mount's), its page of that tab.</summary>
    static T OpenMountPage<T>(WaysInTests.Town town, int tab) where T : UnityEngine.Component
    {
        ServerItemsTests.Gm("!level 20");
        CrossBattleTests.Until(() => PlayerManager.me.lv == 20, "level 20");
        OpenMount(town);
        CrossBattleTests.Until(() => MountManager.instance.MountInfo != null, "the mount");
        CrossBattleTests.Click(CrossBattleTests.Active<MountViewPanel>().togPageList[tab]);
        return CrossBattleTests.Until(() => CrossBattleTests.Active<T>(), typeof(T).Name);
    }

    /// <summary>The mount panel from the main menu's Mount function; its ride page's view.</summary>
    static NewRideProperty OpenMount(WaysInTests.Town town)
    {
        CrossBattleTests.Click(town.Ui.btnMainMenu);
        FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
        CrossBattleTests.Click(CrossBattleTests.Until(() => menu.FunctionUnitList.FirstOrDefault(u => u.fcfg.name == "Mount" && u.gameObject.activeInHierarchy), "the mount button").btnFunction);
        return CrossBattleTests.Until(() => CrossBattleTests.Active<NewRideProperty>(), "the ride page");
    }

    /// <summary>Wings: at the wing's level (30) a feather raises the chosen attribute (index 2, the row PropertyItem labels attack), and its attack counts in the power, as the wing's power tells.</summary>
    [Fact]
    public void WingAttributeIsTrained()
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
                Gm(world, "!level 30", () => PlayerManager.me.lv == 30);
                EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
                Pump(() => wings.WingInfo != null, world);
                Gm(world, "!goods 800003 1", () => Count(items, 800003) == 1);
                Facade.Instance.SendNotification(WingCommand.NAME, new WingPracticeReq { type = 0, index = 2, item = 800003 }, WingNotes.WING_UPGRADE);
                Pump(() => wings.WingInfo.point[1].lv == 1 && PlayerManager.me.power == 5 && wings.WingInfo.power == 5, world);
                Assert.Equal(0, wings.WingInfo.point[0].lv);
                var row = wings.GetWingAttrsCfg(wings.WingInfo.cfg_id, wings.WingInfo.star, 1);
                Assert.Equal(new[] { "hp_lim", "attack" }, row.attrs.Select(a => a.attr[0].propertyType));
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

    /// <summary>Wings, from the function menu: at the stage's top star (2) the level-up page gives way to the stage-up page with the top star's values, whose button takes
    /// the stage's feathers and brings the next stage's rows back; the costume tab (幻化) buys a costume, wears it and raises it, and the level-up tab, clicked back, names it.</summary>
    [Fact]
    public void WingsRiseAStageAndWearACostume()
    {
        using (var town = new WaysInTests.Town("flyer3"))
        {
            ServerItemsTests.Gm("!level 40");
            ServerItemsTests.Gm("!goods 800003 30");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 40 && ItemManager.instance.SpecifyItemCount(800003) == 30 && WingManager.instance.WingInfo != null, "level 40, the feathers and the wing");
            CrossBattleTests.Click(town.Ui.btnMainMenu);
            FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.FunctionUnitList.FirstOrDefault(u => u.fcfg.name == "Wings" && u.gameObject.activeInHierarchy), "the wings button").btnFunction);
            WingPanel panel = CrossBattleTests.Until(() => CrossBattleTests.Active<WingPanel>(), "the wing panel");
            WingLevelupPanel levelUp = CrossBattleTests.Until(() => CrossBattleTests.Active<WingLevelupPanel>(), "the level-up page");
            WingGetResp wing() => WingManager.instance.WingInfo;
            int first = wing().cfg_id;
            for (int i = 0; i < 8; i++)   // two points each at star 0, four at star 1, as the page's button sends them
                ProtocolManager.instance.SendMessage(27001, new WingPracticeReq { type = 0, index = (byte)(i % 2 + 1), item = 800003 });
            CrossBattleTests.Until(() => wing().star == 2 && levelUp.WingUpgradeStage.gameObject.activeSelf, "the stage-up page at star 2");
            Assert.False(levelUp.grid.gameObject.activeSelf || levelUp.objLevelUp.activeSelf);
            Assert.Equal(new[] { "160", "40" }, levelUp.WingUpgradeStage.PropertyGrid.GetComponentsInChildren<PropertyUnit>().Select(u => u.txtValue.text));
            CrossBattleTests.Click(levelUp.WingUpgradeStage.UpStageButton);
            CrossBattleTests.Until(() => wing().cfg_id == first + 1 && wing().star == 0 && levelUp.grid.gameObject.activeSelf && !levelUp.WingUpgradeStage.gameObject.activeSelf, "the next stage's rows");
            Assert.Equal("Storm wings", levelUp.txtWingName.text);
            Assert.Equal(17, ItemManager.instance.SpecifyItemCount(800003));

            UIToggle[] tabs = panel.btnGrid.GetComponentsInChildren<UIToggle>();
            CrossBattleTests.Click(tabs[1]);
            WingFashionPanel costumes = CrossBattleTests.Until(() => CrossBattleTests.Active<WingFashionPanel>(), "the costume tab");
            Assert.False(levelUp.gameObject.activeInHierarchy);
            CrossBattleTests.Click(costumes.btnActive);
            CrossBattleTests.Until(() => wing().fashions.Any(f => f.id == 6901) && costumes.btnHuanHua.gameObject.activeSelf, "the costume bought");
            CrossBattleTests.Click(costumes.btnHuanHua);
            CrossBattleTests.Until(() => wing().fashion == 6901 && costumes.btnCancle.gameObject.activeSelf, "the costume worn");
            CrossBattleTests.Click(costumes.btnUpLv);
            CrossBattleTests.Until(() => wing().fashions.Single().lv == 2 && costumes.PropertyLabels[0].GetComponent<UILabel>().text == "Attack : 20", "the costume at level 2");
            Assert.Equal(9, ItemManager.instance.SpecifyItemCount(800003));
            CrossBattleTests.Click(tabs[0]);
            CrossBattleTests.Until(() => levelUp.gameObject.activeInHierarchy && !costumes.gameObject.activeInHierarchy ? "" : null, "the level-up tab again");
            Assert.Equal(new[] { true, false }, tabs.Select(t => t.value));
            Assert.Equal("Azure wings", levelUp.txtWingName.text);
        }
    }

    /// <summary>Wings: a feather spent with the level-up page's own button leaves both its buttons usable once the wing's data is back, the one-tap one too.</summary>
    [Fact]
    public void WingPageButtonsComeBackAfterAnUpgrade()
    {
        using (var town = new WaysInTests.Town("flyer4"))
        {
            ServerItemsTests.Gm("!level 30");
            ServerItemsTests.Gm("!goods 800003 2");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 30 && ItemManager.instance.SpecifyItemCount(800003) == 2 && WingManager.instance.WingInfo != null, "level 30, the feathers and the wing");
            CrossBattleTests.Click(town.Ui.btnMainMenu);
            FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.FunctionUnitList.FirstOrDefault(u => u.fcfg.name == "Wings" && u.gameObject.activeInHierarchy), "the wings button").btnFunction);
            WingLevelupPanel levelUp = CrossBattleTests.Until(() => CrossBattleTests.Active<WingLevelupPanel>(), "the level-up page");
            CrossBattleTests.Until(() => levelUp.GetComponentsInChildren<PropertyItem>().Any(p => p.toggleSelect.value), "an attribute chosen");
            CrossBattleTests.Click(levelUp.btnLevelup);
            CrossBattleTests.Until(() => ItemManager.instance.SpecifyItemCount(800003) == 1 && WingManager.instance.WingInfo.point.Sum(p => p.lv) == 1 && levelUp.btnLevelup.isEnabled, "the feather spent and the page refreshed");
            Assert.True(levelUp.btnOneKeyLevelup.isEnabled);
        }
    }

    /// <summary>Skills and runes: at level 5 a skill upgrade takes its coin and the new level reaches SkillManager; it opens the skill's two runes,
    /// each worn in its turn (the other taken off), and a stone raises one.</summary>
    [Fact]
    public void SkillUpgradesAndRunesAreWorn()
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
                Gm(world, "!level 5", () => PlayerManager.me.lv == 5);
                EventManager.instance.DispatchEvent(EventManager.instance, "GET_HERO_INFO");
                Pump(() => skills.GetSkillInfo(10001) != null, world);
                Facade.Instance.SendNotification(SkillCommand.NAME, new UplvSkillReq { skill_id = 10001 }, "SKILL_UP_LV");
                Pump(() => skills.GetSkillInfo(10001).mskillinfo.skill_level == 2, world);
                Assert.Equal(800, PlayerManager.me.coin);
                Func<int, FuwenInfo> rune = id => skills.GetSkillInfo(10001).mskillinfo.fuwen_info.Single(f => f.id == id);
                Assert.Equal(new[] { 511, 513 }, skills.GetSkillInfo(10001).mskillinfo.fuwen_info.Select(f => f.id));
                foreach (int id in new[] { 511, 513 })
                {
                    Facade.Instance.SendNotification(SkillCommand.NAME, new WearFuwenReq { skill_id = 10001, fuwen_id = id }, "Wear_Fuwen");
                    Pump(() => rune(id).load == 1 && skills.GetSkillInfo(10001).mskillinfo.fuwen_info.Count(f => f.load == 1) == 1, world);
                }
                Gm(world, "!goods 800004 1", () => Count(items, 800004) == 1);
                Facade.Instance.SendNotification(SkillCommand.NAME, new FuwenUpLevelReq { id = 511 }, "Fuwen_UP_LV");
                Pump(() => rune(511).level == 2, world);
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

    /// <summary>Runes: with no rune stone, a rune's level-up button on the skill panel's rune tab brings the stone's where-from alert.</summary>
    [Fact]
    public void RuneWithNoStoneBringsItsWhereFrom()
    {
        using (var town = new WaysInTests.Town("runer"))
        {
            ServerItemsTests.Gm("!level 30");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 30, "level 30");
            CrossBattleTests.Click(town.Ui.btnMainMenu);
            FunctionContainer menu = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.BottomRight);
            CrossBattleTests.Click(CrossBattleTests.Until(() => menu.FunctionUnitList.FirstOrDefault(u => u.fcfg.name == "Skills" && u.gameObject.activeInHierarchy), "the skills button").btnFunction);
            SkillPanel panel = CrossBattleTests.Until(() => CrossBattleTests.Active<SkillPanel>(), "the skill panel");
            CrossBattleTests.Until(() => CrossBattleTests.Active<SkillItem>(), "the skills");
            var skills = UnityEngine.Object.FindObjectsOfType<SkillItem>().Where(i => i.gameObject.activeInHierarchy).ToList();
            skills.ForEach(i => CrossBattleTests.Click(i.btnLevelUp));
            CrossBattleTests.Until(() => skills.All(i => i.skillName.text.EndsWith("Lv2")), "the skills raised to level 2, which opens their runes");
            CrossBattleTests.Click(panel.toggleFuwen);
            CrossBattleTests.Click(CrossBattleTests.Until(() => UnityEngine.Object.FindObjectsOfType<FuwenInfoItem>().FirstOrDefault(f => f.gameObject.activeInHierarchy && f.cost.text.EndsWith("[ff4848]1")), "a rune short of its stone").btnFuwenLevelUp);
            CrossBattleTests.Until(() => CrossBattleTests.Active<AlertPanel>()?.name == "AlertPanelMaterialWhereFrom", "the stone's where-from");
        }
    }

    /// <summary>Nobility: the first rank is bought with coin, its attack (and HP) count in the character's attack and power, and its pay is claimed once; in the open view the top rank, once bought, is the one entry chosen.</summary>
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
                Pump(() => duke.DukeLevel == 1 && duke.CurRewardTime == 1 && PlayerManager.me.attack == 22 && PlayerManager.me.power == 15, world);
                Assert.Equal(900, PlayerManager.me.coin);
                Facade.Instance.SendNotification(DukeCommand.NAME, new DukeRewardReq(), DukeNotes.DukeGetReward);
                Pump(() => duke.CurRewardTime == 0 && PlayerManager.me.coin == 950, world);
                Gm(world, "!level 10", () => PlayerManager.me.lv == 10);
                ManagerTemplate<ItemManager>.instance.Init();   // the view's pay slots name their goods
                var view = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/BackPack/DukeView") as UnityEngine.GameObject).GetComponent<DukeView>();
                Func<bool[]> toggles = () => view.GetComponentsInChildren<DukeItem>().Where(i => i.gameObject.activeSelf).Select(i => i.toggle.value).ToArray();
                Pump(() => toggles().SequenceEqual(new[] { true, false }), world);
                Facade.Instance.SendNotification(DukeCommand.NAME, new DukeLvupReq(), DukeNotes.DukeLevelUp);
                Pump(() => duke.DukeLevel == 2, world);   // the top rank: the view shows it held, with no promote button or cost, and only its entry chosen
                Pump(() => view.locked.text.EndsWith(OTManager.Get("Duke_isOpened")), world);   // "Rank held"
                Assert.False(view.btnLevelUp.gameObject.activeInHierarchy || view.costValue.gameObject.activeInHierarchy);
                Assert.Equal(new[] { false, true }, toggles());
            }
            finally
            {
                Facade.Instance.RemoveCommand(DukeCommand.NAME);
                Facade.Instance.RemoveProxy(DukeProxy.NAME);
                duke.Dispose();
            }
        }
    }

    /// <summary>Nobility: at the second rank its two buffs show; a buff's button shows its detail (name, 使用), whose use switches to it (13335) and the detail, shown again, tells it in use.</summary>
    [Fact]
    public void NobilityBuffDetailIsShownAndUsed()
    {
        using (var world = new ServerItemsTests.World("Count"))
        {
            DukeManager duke = ManagerTemplate<DukeManager>.instance;
            duke.Init();
            Facade.Instance.RegisterProxy(new DukeProxy());
            Facade.Instance.RegisterCommand(DukeCommand.NAME, typeof(DukeCommand));
            try
            {
                Gm(world, "!level 10", () => PlayerManager.me.lv == 10);
                for (int rank = 1; rank <= 2; rank++)
                {
                    Facade.Instance.SendNotification(DukeCommand.NAME, new DukeLvupReq(), DukeNotes.DukeLevelUp);
                    Pump(() => duke.DukeLevel == rank, world);
                }
                ManagerTemplate<ItemManager>.instance.Init();   // the view's pay slots name their goods
                var view = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/BackPack/DukeView") as UnityEngine.GameObject).GetComponent<DukeView>();
                Func<DukeBuffItem> fury = () => view.GetComponentsInChildren<DukeBuffItem>().SingleOrDefault(b => b.Cfg?.id == 2);
                Pump(() => fury() != null, world);
                UnityEngine.PlayerLoop.Run(2);   // the buff items start and wire their buttons
                Click(fury().btn.transform);
                DukeBuffDetail detail = fury().detailPanel;
                Assert.True(detail.gameObject.activeInHierarchy);
                Assert.Equal(("Fury LV1", "使用"), (detail.name.text, detail.btnUse.mLabel.text));
                UnityEngine.PlayerLoop.Run(2);   // the shown detail starts and wires its buttons
                Click(detail.btnUse.transform);
                Pump(() => duke.CurChoosedBuffid == 2, world);
                Assert.False(detail.gameObject.activeSelf);
                Click(fury().btn.transform);
                Assert.Equal("使用中", detail.btnUse.mLabel.text);
            }
            finally
            {
                Facade.Instance.RemoveCommand(DukeCommand.NAME);
                Facade.Instance.RemoveProxy(DukeProxy.NAME);
                duke.Dispose();
            }
        }
    }

    /// <summary>Fruits: the guild panel's fruit tab (RoleFruitView) lists the level's fruits (FruitLimitDataTbl) with those in the bag; a row's add button eats them (15550),
    /// and the attribute's points (13330) and the hero's attack rise by one a fruit.</summary>
    [Fact]
    public void GuildFruitIsEatenForItsAttribute()
    {
        using (new WaysInTests.Town("grower"))
        {
            GuildActivityTests.Found("!level 40");
            long attack = PlayerManager.me.attack;
            ServerItemsTests.Gm("!goods 800041 3");
            CrossBattleTests.Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(800041) == 3, "the fruits");
            CrossBattleTests.Click(CrossBattleTests.Until(CrossBattleTests.Active<GuildView>, "the guild panel").BtnFruit);
            Func<RoleFruitItem> row = () => CrossBattleTests.Active<RoleFruitView>()?.GetComponentsInChildren<RoleFruitItem>().FirstOrDefault(i => i.attr_Desc.text == "Attack : ");
            CrossBattleTests.Click(CrossBattleTests.Until(() => row()?.attr_value.text == "0/40" ? row() : null, "the attack row").addButton);
            CrossBattleTests.Until(() => row().attr_value.text == "3/40" && PlayerManager.me.attack == attack + 3, "the attack risen by the fruits");
        }
    }

    /// <summary>Medals: the claimed medal is found by MedalManager; its upgrade takes the guild contribution the medal view shows and checks,
    /// turns it into the next medal, and the medal's attack counts in the power.</summary>
    [Fact]
    public void MedalIsClaimedAndUpgradedWithContribution()
    {
        using (var world = new ServerItemsTests.World("Medalist"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            GuildActivityTests.FoundAGuild(world, "!level 20");
            new GuildProxy().Donate(new DonateOBJ(1, 0));   // as NuggetButtonGroup's coin donation sends it (GUILD_DONATE)
            Pump(() => PlayerManager.me.donate == 10, world);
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
                long power = PlayerManager.me.power;
                Facade.Instance.SendNotification(MedalCommand.NAME, medal.miteminfo.id, MedalNotes.UPGRADE_MEDAL_REQ);
                Pump(() => medals.GetMedals().Count == 1 && medals.GetMedals()[0].miteminfo.goods_id == 800012 && PlayerManager.me.donate == 0, world);
                Pump(() => PlayerManager.me.power > power, world);
            }
            finally
            {
                Facade.Instance.RemoveCommand(MedalCommand.NAME);
                Facade.Instance.RemoveProxy(MedalProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Cards: the card info comes at login; CardPanel's collection CardItem level-up buttons (25004) put each card's goods into the
    /// collection and raise its star once the count covers the next star's cost, and the chapter's CombineItem activates the set whose cards have their stars (25003) with its attribute.</summary>
    [Fact]
    public void CardsAreCollectedAndASetActivated()
    {
        using (var world = new ServerItemsTests.World("Collector"))
        {
            ManagerTemplate<RedPointManager>.instance.Init();
            CardManager cards = ManagerTemplate<CardManager>.instance;
            cards.Init();
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            try
            {
                ManagerTemplate<PlayerManager>.instance.getPlayerInfo();   // the login's info request, which the card info follows
                Pump(() => cards.combination_ids != null, world);
                Gm(world, "!goods 800021 2", () => Count(items, 800021) == 2);
                Gm(world, "!goods 800022 1", () => Count(items, 800022) == 1);
                var panel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/Card/CardPanel") as UnityEngine.GameObject).GetComponent<CardPanel>();
                UnityEngine.PlayerLoop.Run(2);
                panel._FunPanel("");   // as UIManager opens it, on the collection tab
                UnityEngine.PlayerLoop.Run(2);
                foreach (var card in panel.GetComponentsInChildren<CardItem>().Where(c => c.LevelUpBtn.gameObject.activeInHierarchy).ToList())
                    Click(card.LevelUpBtn.transform);
                Pump(() => cards.GetCurCardValue(800022) == 1 && cards.cardDic.TryGetValue(800021, out var c) && c.star == 2, world);   // two copies cover star 2's cost
                Click(panel.ToggleBtns[1].transform);
                var chapter = (panel.TogglePanels[1].instance as CardActivatePanel).cardChapterDetialShow;
                chapter.gameObject.SetActive(true);
                chapter.SetChapterDetialShow(1);   // as CardMediator shows the chapter its CardChapterItem opens
                Click(chapter.GetComponentsInChildren<CombineItem>().Single(c => c.cfg.combinationId == 1).ActivateBtn.transform);
                Pump(() => cards.combination_ids.Contains(1) && cards.attrDic.Count == 1, world);
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>Achievements and titles: a GM level makes the level achievement claimable; its claim from the panel's list finishes it (the row
    /// turns claimed at once), gives its title, and its attack counts in the achievements' power and the character's; a claim while the overview shows
    /// updates its power and counts; after a relogin (the manager set up anew, the login's info request) the login's 13337 brings
    /// the finished achievement and the count back, once.</summary>
    [Fact]
    public void LevelAchievementIsClaimedForItsTitle()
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
                Gm(world, "!level 5", () => PlayerManager.me.lv == 5);
                var cfg = achievements.GetAchievementInfo(10005);
                int count = 0;
                Pump(() => achievements.GetAchievementStatus(cfg, ref count) == AchievementManager.AchievementStatus.CAN_AWARD && count == 5, world);
                var panel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/Achievement/AchievementPanel") as UnityEngine.GameObject).GetComponent<AchievementPanel>();
                UnityEngine.PlayerLoop.Run(2);
                panel._FunPanel("3#10005");   // as the achievement tip's goto button opens it, on the list that holds 10005
                UnityEngine.PlayerLoop.Run(2);
                var row = panel.GetComponentsInChildren<AchievementInfoItem>().First(i => i.claimBtn.gameObject.activeInHierarchy);
                Click(row.claimBtn.transform);
                Pump(() => achievements.GetAchievementFinished(10005) != null && titles.getTitleState(8801) == 2, world);
                Assert.Equal((cfg.name, false), (row.nameLabel.text, row.claimBtn.gameObject.activeSelf));   // the shown row turns claimed at once
                Assert.Equal(1100, PlayerManager.me.coin);
                Pump(() => achievements.achievementPower == 5 && PlayerManager.me.power == 5 && PlayerManager.me.attack == 29, world);
                Gm(world, "!level 10", () => PlayerManager.me.lv == 10);
                Click(panel.GetComponentsInChildren<SortSubBT>().Single(b => b.nTitleName.text == "成就总览").nBt.transform);   // the overview
                Assert.Equal(("5", "Growth 1/2"), (panel.briefsView.powerLabel.text, panel.briefsView.typeLabels[0].text));
                ((AchievementProxy)Facade.Instance.RetrieveProxy(AchievementProxy.NAME)).RequestClaimAchievementRewards(10010);   // as the tip's claim button asks
                Pump(() => panel.briefsView.powerLabel.text == "10" && panel.briefsView.typeLabels[0].text == "Growth 2/2", world);   // the shown overview follows
                achievements.Dispose();   // a relogin: Manager.SystemClear disposes it, DataManager's list sets it up again
                achievements.Init();
                ServerItemsTests.World.Ask(13001, null, 13337);   // the login's info request, as PlayerManager.getPlayerInfo sends it
                Assert.Equal((2, 10, 10), (achievements.GetFinishedAchievementsNumByType(1), achievements.eventDict[new System.Collections.Generic.KeyValuePair<int, int>(1, 0)], achievements.achievementPower));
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
