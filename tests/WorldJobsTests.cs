using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using UnityEngine;
using Xunit;
using static CrossBattleTests;

/// <summary>
/// The world jobs from the start as a user goes them (WaysInTests.Town: a new character in the town on a stand-in of its own):
/// the client's own buttons, taps and managers send, and the tests read what the client made of the replies. A second player,
/// where a job needs one, is a plain socket.
/// </summary>
public class WorldJobsTests
{
    static void Do(string command) => Assert.Equal("ok\n", Program.Execute(command));

    static void Tap(Vector3 world)
    {
        Vector3 at = Camera.main.WorldToScreenPoint(world);
        Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", at.x, at.y));
    }

    static PlayerVO[] Avatars(PlayerData.PlayerType type) =>
        UnityEngine.Object.FindObjectsOfType<PlayerVO>().Where(v => v.type == type && v.gameObject.activeInHierarchy).ToArray();

    /// <summary>The map panel (the minimap's button) on the tab given: the entries its list shows.</summary>
    static NaviUnit[] MapList(TownUI ui, Func<MapInfoContainer, UIButton> tab)
    {
        if (Active<MapInfoContainer>() == null)
            Click(ui.subMenuGroup.btnMinimap);
        MapInfoContainer navi = Until(() => Active<MapInfoContainer>(), "the map panel");
        Click(tab(navi));
        // The entries start (and wire their buttons) on the next frames.
        return Until(() => UnityEngine.Object.FindObjectsOfType<NaviUnit>().Where(u => u.gameObject.activeInHierarchy).ToArray(), "the list");
    }

    /// <summary>The map panel's entry of a portal walks the hero through it into the scene beyond.</summary>
    static void Through(TownUI ui, string portalTo, long scene)
    {
        NaviUnit portal = MapList(ui, n => n.btnTP).Single(u => u.UnitInfo.text == portalTo);
        Click(portal.btnUnit);
        // The hero walks on while the panel is closed.
        Click(Active<MapNavigatePanel>().btnClose);
        Until(() => MapSceneManager.curMapID == scene && !MapSceneManager.instance.isLoadingScene ? "" : null, portalTo);
    }

    static void IntoTheField(TownUI ui) => Through(ui, "Field", 1010001);

    /// <summary>The town's NPCs stand on the map (12501) and the map panel lists them and the portal; the portal's
    /// entry walks the hero into the field, to the portal's far side, where the minimap tells that no guild holds it.</summary>
    [Fact]
    public void MapPanelListsTheTownAndItsPortalLeadsIntoTheField()
    {
        using (var town = new WaysInTests.Town("mapper"))
        {
            Assert.Equal(new[] { "Elder", "Guard", "Shopkeeper" }, Avatars(PlayerData.PlayerType.NPC).Select(v => v.GetComponentInChildren<UILabel>().text).OrderBy(n => n));
            Assert.Equal(new[] { "Shopkeeper", "Elder", "Guard" }, MapList(town.Ui, n => n.btnNPC).Select(u => u.UnitInfo.text));
            IntoTheField(town.Ui);
            Assert.Equal(new Vector2(5, 20), PlayerManager.heroVO.toGridPos);
            // The field is a guild manor's outdoor scene (GuildAreaInfoTbl) that no guild holds.
            Assert.Equal("No owning guild", town.Ui.subMenuGroup.txtMapGuildName.text);
        }
    }

    /// <summary>At the map's edge: right after entering the field the camera stops at the edge, off the hero, and a tap on
    /// the cell in the middle of the screen (where the HUD's buttons, laid out nowhere, sit) walks the hero there.</summary>
    [Fact]
    public void ATapWalksTheHeroWhileTheCameraStopsAtTheEdge()
    {
        using (var town = new WaysInTests.Town("edger"))
        {
            IntoTheField(town.Ui);
            Vector2 middle = MapSceneManager.PathGrid.GetNode(Camera.main.ScreenToWorldPoint(new Vector3(640f, 360f, 0f)));
            Assert.NotEqual(PlayerManager.heroVO.curGridPos, middle);
            Tap(MapSceneManager.PathGrid.GetCellCenter((int)middle.x, (int)middle.y));
            Until(() => PlayerManager.heroVO.curGridPos == middle ? "" : null, "the hero on the tapped cell");
        }
    }

    /// <summary>In the field a tap on the ground walks the hero there; a tap on a wolf selects it and shows its name and
    /// HP bar, and the first skill button hits it until it falls.</summary>
    [Fact]
    public void ATapSelectsAWolfAndTheFirstSkillHitsIt()
    {
        using (var town = new WaysInTests.Town("hunter"))
        {
            IntoTheField(town.Ui);
            // Above the wolves.
            Tap(MapSceneManager.PathGrid.GetCellCenter(14, 25));
            Until(() => PlayerManager.heroVO.curGridPos == new Vector2(14, 25) ? "" : null, "the hero above the wolves");
            PlayerVO wolf = Avatars(PlayerData.PlayerType.Monster).First(v => v.curGridPos == new Vector2(14, 20));

            Tap(wolf.transform.position);
            Until(() => FightManager.instance.selectedTargetVO == wolf ? wolf : null, "the wolf selected");
            Until(() => wolf.GetComponentsInChildren<UILabel>().FirstOrDefault(l => l.text == "Wolf"), "its name");
            UISlider bar = Until(() => wolf.GetComponentsInChildren<UISlider>().FirstOrDefault(), "its HP bar");
            Assert.Equal(1f, bar.value);
            Click(town.Ui.actionButtonGroup.btnSkillList[0]);
            Until(() => wolf.curHP == 0 ? "" : null, "the wolf fallen");
        }
    }

    /// <summary>Pets: the third career's Summon Spirit (its fourth skill) brings out the spirit wolf, which finds the nearest
    /// wolf and strikes it (14001 with the pet as user_id, skill 160001) until it falls; the kill's exp is the hero's, who never struck.</summary>
    [Fact]
    public void TheSummonedSpiritWolfKillsAWolfByItsStrikes()
    {
        using (var town = new WaysInTests.Town("tamer", 2))
        {
            IntoTheField(town.Ui);
            PlayerVO[] wolves = Avatars(PlayerData.PlayerType.Monster);
            Click(town.Ui.actionButtonGroup.btnSkillList[3]);
            Until(() => PetManager.instance.getAvatarData(PlayerManager.me.id) != null, "the spirit wolf");
            Until(() => wolves.Any(v => v.curHP == 0), "a wolf fallen to the pet");
            Until(() => PlayerManager.me.exp > 0, "the kill's exp");
            Assert.Equal(30040, FightManager.instance.LastUsedSkillID);
        }
    }

    /// <summary>After Summon Spirit the first skill button (the basic attack, whose combo step reads the last skill's
    /// DataGroupSkillDetailTbl row) still casts the career's first skill.</summary>
    [Fact]
    public void TheThirdCareersBasicAttackFollowsASummon()
    {
        using (var town = new WaysInTests.Town("summoner", 2))
        {
            IntoTheField(town.Ui);
            Click(town.Ui.actionButtonGroup.btnSkillList[3]);
            Until(() => FightManager.instance.LastUsedSkillID == 30040 && !FightManager.instance.IsInPublicCD(), "the summon, its public cooldown over");
            Click(town.Ui.actionButtonGroup.btnSkillList[0]);
            Until(() => FightManager.instance.LastUsedSkillID == 30001, "the basic attack");
        }
    }

    /// <summary>Collecting: a tap on one of the town's ore veins (12503) walks the hero to it and gathers it for its
    /// CollectDataTbl time (12901); the vein's goods come into the bag.</summary>
    [Fact]
    public void ATapOnAnOreVeinGathersItIntoTheBag()
    {
        using (var town = new WaysInTests.Town("miner"))
        {
            StoneNpc vein = Until(() => UnityEngine.Object.FindObjectsOfType<StoneNpc>().FirstOrDefault(v => v.gameObject.activeInHierarchy), "an ore vein");
            Assert.Equal("Ore vein", vein.txtName.text);
            Tap(MapSceneManager.PathGrid.GetCellCenter(vein.FlagData.pos_x, vein.FlagData.pos_y + 5));
            Until(() => PlayerManager.heroVO.curGridPos == new Vector2(vein.FlagData.pos_x, vein.FlagData.pos_y + 5) ? "" : null, "the hero above the vein");
            Tap(vein.transform.position);
            Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(800001) > 0 ? "" : null, "the ore in the bag");
        }
    }

    /// <summary>World map and line change: the map panel's world map button opens the world map, whose button of the field
    /// closes it and guides the hero there through the town's portal; the field's portal leads to the chapter's outdoor map, which
    /// has lines and is entered on the first; the map panel's line button lists its lines, and the other line's entry (32019) takes
    /// the hero over to it.</summary>
    [Fact]
    public void TheMapPanelChangesTheLineOfTheOutdoorMap()
    {
        using (var town = new WaysInTests.Town("liner"))
        {
            Click(town.Ui.subMenuGroup.btnMinimap);
            Click(Until(() => Active<MapNavigatePanel>(), "the map panel").btnWorldMap);
            Click(Until(() => Active<WorldMapPanel>(), "the world map").BtnMapList.Single(b => b.name == "hjha"));
            Until(() => Active<WorldMapPanel>() == null && PathGuideManager.instance.IsGuiding() ? "" : null, "the world map closed and the guide on");
            Until(() => MapSceneManager.curMapID == 1010001 && !MapSceneManager.instance.isLoadingScene ? "" : null, "the field");
            Through(town.Ui, "Wild Plains", 9999991);
            Assert.Equal(1, TownModule.GetMapLineName());
            Click(town.Ui.subMenuGroup.btnMinimap);
            Click(Until(() => Active<MapNavigatePanel>(), "the map panel").btnChangeLine);
            LineUnit[] lines = Until(() => UnityEngine.Object.FindObjectsOfType<LineUnit>().Where(l => l.gameObject.activeInHierarchy).ToArray() is var l && l.Length == 2 ? l : null, "the lines");
            Assert.Equal(new[] { "1线(当前)", "2线" }, lines.Select(l => l.txtLineTitle.text).OrderBy(t => t));
            Click(lines.Single(l => l.txtLineTitle.text == "2线").btnUnit);
            Until(() => TownModule.GetMapLineName() == 2 && !MapSceneManager.instance.isLoadingScene ? "" : null, "line 2");
        }
    }

    /// <summary>The PK button turns to the next mode (13012/13013, with its tip) and starts the cooldown; a click inside it
    /// keeps the mode and tells the minutes left.</summary>
    [Fact]
    public void ThePkButtonTurnsTheModeOncePerCooldown()
    {
        using (var town = new WaysInTests.Town("pker"))
        {
            PKModeManager pk = ManagerTemplate<PKModeManager>.instance;
            Assert.Equal(1, pk.CurrentMode);
            Click(town.Ui.playerInfoMenuGroup.btnPKMode);
            Until(() => Active<TipsView>()?.txtTips.text == "PK mode: guild" ? "" : null, "the guild mode");
            Assert.Equal(2, pk.CurrentMode);
            Click(town.Ui.playerInfoMenuGroup.btnPKMode);
            Until(() => Active<TipsView>()?.txtTips.text == "You can change PK mode again in 1 min" ? "" : null, "the cooldown's tip");
            Assert.Equal(2, pk.CurrentMode);
        }
    }

    /// <summary>A second player in all-PK mode (13012) follows the hero into the field.</summary>
    internal static void FollowedByAPker(TownUI ui, ServerSocialTests.OtherPlayer pker)
    {
        IntoTheField(ui);
        pker.Send(12001, new JObject());
        pker.Send(12002, new JObject { ["direction"] = 3, ["pos_x"] = 37, ["pos_y"] = 20, ["mode"] = 0 });
        pker.Wait(12003);
        pker.Send(12001, new JObject());
        pker.Send(13012, new JObject { ["new_mode"] = 10 });
        pker.Wait(13013);
    }

    /// <summary>The PK player's Fire Bolt (14001, 25 damage) on the hero.</summary>
    internal static void Hit(ServerSocialTests.OtherPlayer pker) =>
        pker.Send(14001, new JObject { ["skill_id"] = 20001, ["use_type"] = 1, ["argv1"] = PlayerManager.me.id });

    /// <summary>A second player in all-PK mode follows the hero into the field and hits it until the revive panel comes up.</summary>
    internal static ReviveView KilledBy(TownUI ui, ServerSocialTests.OtherPlayer killer)
    {
        FollowedByAPker(ui, killer);
        ReviveView revive = null;
        for (int i = 0; i < 12 && revive == null; i++)
        {
            Hit(killer);
            for (DateTime until = DateTime.UtcNow.AddMilliseconds(1100); DateTime.UtcNow < until && revive == null; Thread.Sleep(5))
            {
                PlayerLoop.Frame();
                revive = Active<ReviveView>();
            }
        }
        Assert.NotNull(revive);
        return revive;
    }

    /// <summary>Revive: a hero killed in the field gets the revive panel naming the killer; its safe-area button (13041)
    /// brings the hero back at full HP in the town.</summary>
    [Fact]
    public void AHeroKilledInTheFieldRevivesInTheTown()
    {
        using (var town = new WaysInTests.Town("victim"))
        using (var killer = new ServerSocialTests.OtherPlayer(town.server.Port, "killer", "Killer"))
        {
            ReviveView revive = KilledBy(town.Ui, killer);
            Assert.Equal(0, PlayerManager.me.hp);
            Assert.Contains("Killer", revive.content.text);

            Click(revive.btnSafeArea);
            Until(() => MapSceneManager.curMapID == 1001 && !MapSceneManager.instance.isLoadingScene && Active<ReviveView>() == null ? "" : null, "the town");
            Assert.Equal(PlayerManager.me.hp_lim, PlayerManager.me.hp);
        }
    }

    /// <summary>The death dialog's shortcuts (equipment, skills, mount) follow the open functions: at level 10 the mount's
    /// is disabled with its tip, and the equipment's leads to the forging panel's page "2" (the refresh page).</summary>
    [Fact]
    public void DeathDialogShortcutLeadsToForging()
    {
        using (var town = new WaysInTests.Town("forgotten"))
        using (var killer = new ServerSocialTests.OtherPlayer(town.server.Port, "reaper", "Reaper"))
        {
            Gm("!level 10");
            Until(() => PlayerManager.instance.isOpenUI(13) ? "" : null, "equipment open");
            ReviveView revive = KilledBy(town.Ui, killer);
            Assert.Equal(new[] { true, true, false }, revive.nButton.Select(b => b.isEnabled));
            Assert.Equal(new[] { false, false, true }, revive.nTips.Select(t => t.activeSelf));

            Click(revive.nButton[0]);
            Until(() => Active<CraftPageRefresh>() != null && Active<ReviveView>() == null ? "" : null, "the refresh page");
        }
    }

    static bool HeaderShown() => PlayerManager.PlayerView.GetComponentsInChildren<UILabel>().Any(l => l.name == "PlayerName" && l.gameObject.activeInHierarchy);

    /// <summary>Revive in place: the revive panel's in-place button (13041 type 1) takes its price in bind diamonds and
    /// brings the hero back where it fell at full HP, its header shown again (12404 behaviour 3, PlayerView.Realive).</summary>
    [Fact]
    public void AHeroKilledInTheFieldRevivesInPlaceForBindDiamonds()
    {
        using (var town = new WaysInTests.Town("fallen"))
        using (var killer = new ServerSocialTests.OtherPlayer(town.server.Port, "slayer", "Slayer"))
        {
            Gm("!money bind_gold 10");
            ReviveView revive = KilledBy(town.Ui, killer);
            Vector2 fell = PlayerManager.heroVO.curGridPos;
            Assert.False(HeaderShown());

            Click(revive.btnCurPosition);
            Until(() => PlayerManager.me.hp == PlayerManager.me.hp_lim && HeaderShown() ? "" : null, "the hero back with its header");
            Assert.Equal(0, PlayerManager.heroVO.bindGold);
            Assert.Equal(1010001, MapSceneManager.curMapID);
            Assert.Equal(fell, PlayerManager.heroVO.curGridPos);
        }
    }

    /// <summary>Potion: a hero hit below the auto-use line (80% HP) drinks its small potion by itself (15550): the potion
    /// button shows its cooldown, and the HP comes back by the potion's 50 up to the limit (12004, 13018), on the HUD too; one used at full HP is refused and kept.</summary>
    [Fact]
    public void AHurtHeroDrinksItsPotionBackToFullHp()
    {
        using (var town = new WaysInTests.Town("drinker"))
        using (var pker = new ServerSocialTests.OtherPlayer(town.server.Port, "pker", "Pker"))
        {
            ItemManager items = ManagerTemplate<ItemManager>.instance;
            Until(() => items.SpecifyItemCount(400001) == 1, "the potion");
            FollowedByAPker(town.Ui, pker);
            Hit(pker);
            Until(() => town.Ui.actionButtonGroup.btnPotion.GetComponentInChildren<SimplCDAniController>(), "the potion's cooldown");
            Until(() => items.SpecifyItemCount(400001) == 0 && PlayerManager.me.hp == 100 && town.Ui.playerInfoMenuGroup.txtSelfHP.text == "100", "the HP back");
            ServerItemsTests.Gm("!goods 400001 1");
            ServerItemsTests.Bag(BackPackNotes.BACKPACK_USE_ITEM, new GoodsUseGoodsReq { id = Until(() => items.BackpackList.FirstOrDefault(i => i.miteminfo.goods_id == 400001), "a second potion").miteminfo.id, num = 1 });
            Tip("Your HP is already full");   // refused at full HP, and kept
            Click(town.Ui.actionButtonGroup.btnSkillList[2]);   // the career's self skill, for 10 MP
            Until(() => PlayerManager.me.mp == 40, "the MP spent");
            ServerItemsTests.Gm("!goods 400003 1");
            ServerItemsTests.Bag(BackPackNotes.BACKPACK_USE_ITEM, new GoodsUseGoodsReq { id = Until(() => items.BackpackList.FirstOrDefault(i => i.miteminfo.goods_id == 400003), "the MP potion").miteminfo.id, num = 1 });
            Until(() => items.SpecifyItemCount(400003) == 0 && PlayerManager.me.mp == 50, "the MP back");
            Assert.Equal(1, items.SpecifyItemCount(400001));
        }
    }

    /// <summary>Enemies: the killer becomes the hero's enemy (16003, 16006 group 2 into SocialManager); tracking it
    /// (Social_NewPanel's _SOCIAL_LOOK_ENEMY, 16011) with 10 bound diamonds finds it on its map and cell and starts the timed
    /// tracking (16010).</summary>
    [Fact]
    public void TheKillerBecomesAnEnemyWhomTrackingFinds()
    {
        using (var town = new WaysInTests.Town("foevictim"))
        using (var killer = new ServerSocialTests.OtherPlayer(town.server.Port, "foekiller", "Foekiller"))
        {
            KilledBy(town.Ui, killer);
            SocialManager social = ManagerTemplate<SocialManager>.instance;
            var enemies = social.GetFriendInfoList(Social_NewPanel.MenuType.Enemy);
            Until(() => enemies.Count == 1 ? "" : null, "the enemy");
            Assert.Equal((killer.id, (byte)2), (enemies[0].id, enemies[0].group_type));
            ServerItemsTests.Gm("!money bind_gold 10");
            Until(() => PlayerManager.me.bind_gold == 10 ? "" : null, "the diamonds");
            PureMVC.Patterns.Facade.Instance.SendNotification(Social_NewCommand.NAME, new FriendUseTrackingReq { id = killer.id }, "_SOCIAL_LOOK_ENEMY");
            var found = Until(() => social.nFriendTrackingDec, "the tracking");
            Assert.Equal(("Foekiller", "Field", 5, 20), (found.player_name, found.map_name, (int)found.pos_x, (int)found.pos_y));
            Until(() => PlayerManager.me.bind_gold == 0 && social.nFriendTrackingTime?.time > 0 ? "" : null, "the tracking time");
        }
    }

    /// <summary>A second player entering the town is seen by name (12101), its steps move its avatar (12301) and it stands where its walk stops (12002 mode 0), a tap selects
    /// it and its target frame follows its level (13018), and its going takes the avatar away.</summary>
    [Fact]
    public void OtherPlayersAppearMoveAndLeave()
    {
        using (var town = new WaysInTests.Town("seer"))
        {
            PlayerVO seen;
            using (var other = new ServerSocialTests.OtherPlayer(town.server.Port, "walker2", "Other"))
            {
                other.Send(12001, new JObject());
                seen = Until(() => Avatars(PlayerData.PlayerType.Player).FirstOrDefault(v => v != PlayerManager.heroVO), "the other player");
                Assert.Equal(other.id, seen.playerID);
                other.Send(12002, new JObject { ["direction"] = 3, ["pos_x"] = 22, ["pos_y"] = 21, ["mode"] = 1 });
                Until(() => seen.toGridPos == new Vector2(22, 21) ? "" : null, "its step");
                Until(() => seen.curGridPos == new Vector2(22, 21) ? "" : null, "it there");
                other.Send(12002, new JObject { ["direction"] = 3, ["pos_x"] = 23, ["pos_y"] = 21, ["mode"] = 0 });   // a walk's end: the stop's cell
                Until(() => seen.curGridPos == new Vector2(23, 21) ? "" : null, "it at its stop");
                Tap(seen.transform.position);
                TargetInfoView frame = Until(() => Active<TargetInfoView>(), "its target frame");
                Assert.Equal("Lv1", frame.txtTargetLV.text);
                other.Send(61002, new JObject { ["content"] = "!level 45" });
                Until(() => frame.txtTargetLV.text == "Lv45" ? "" : null, "its new level");
                other.Send(13307, new JObject { ["id"] = 1, ["type"] = 1 });   // a find-back's 4500 exp: a level up to 46, 120 HP
                Until(() => frame.txtTargetLV.text == "Lv46" && seen.maxHP == 120 && seen.curHP == 120, "its new HP");
            }
            Until(() => seen == null || !seen.gameObject.activeInHierarchy ? "" : null, "its going");
        }
    }

    /// <summary>A second player's move of more than four cells (a jump, PlayerMoveController.MoveToGrid) puts its avatar on that cell at once.</summary>
    [Fact]
    public void AnotherPlayersJumpPutsItsAvatarThere()
    {
        using (var town = new WaysInTests.Town("jumpseer"))
        using (var other = new ServerSocialTests.OtherPlayer(town.server.Port, "jumper", "Jumper"))
        {
            other.Send(12001, new JObject());
            PlayerVO seen = Until(() => Avatars(PlayerData.PlayerType.Player).FirstOrDefault(v => v != PlayerManager.heroVO), "the other player");
            other.Send(12002, new JObject { ["direction"] = 3, ["pos_x"] = 27, ["pos_y"] = 20, ["mode"] = 0 });
            Until(() => seen.curGridPos == new Vector2(27, 20) ? "" : null, "it there");
            Vector3 centre = MapSceneManager.PathGrid.GetCellCenter(27, 20);
            Assert.Equal((centre.x, centre.y), (seen.transform.position.x, seen.transform.position.y));
        }
    }

    /// <summary>NPC shop: a buy the character's level is too low for (the goods' buyCond) is refused with its tip.</summary>
    [Fact]
    public void AShopBuyAboveTheLevelShowsItsTip()
    {
        using (var town = new WaysInTests.Town("lowbuyer"))
        {
            ManagerTemplate<MallManager>.instance.BuyAllMallItem(new BuyShopGoodsReq { shop_goods_id = 1004, num = 1, cost_type = "coin" });
            Until(() => Active<TipsView>()?.txtTips.text == "Your level is too low" ? "" : null, "the tip");
        }
    }

    /// <summary>The sell hall's buy page (from the function menu's auction button): another player's goods on sale; the page's search (SellSearchPanel) by a name part
    /// and a quality lists only those that match (41028), and a column header (SellTitleItem) sorts them by its column.</summary>
    [Fact]
    public void TheSellHallSearchesByNameAndQualityAndSortsByAColumn()
    {
        using (var town = new WaysInTests.Town("searcher"))
        using (var seller = new ServerSocialTests.OtherPlayer(town.server.Port, "selleracc", "Seller"))
        {
            foreach (var (goods, price) in new[] { (100011, 70), (100012, 50), (200012, 30) })
            {
                seller.Send(61002, new JObject { ["content"] = "!goods " + goods + " 1" });
                JToken got = Until(() => seller.received.Select(r => r.Item2["goods_list"]?.FirstOrDefault(g => (int)g["goods_id"] == goods)).LastOrDefault(g => g != null), "the goods");
                seller.Send(41021, new JObject { ["item_id"] = got["id"], ["item_num"] = 1, ["unit_price"] = price });
            }
            Until(() => seller.Count(41021) == 3, "the goods on sale");
            Gm("!level 30");   // the function menu's Trade group (nLeftBT's outer layer) holds the auction button from level 30
            Click(town.Ui.nLeftBT);
            FunctionContainer trade = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.TopRight2);
            Click(Until(() => trade.FunctionUnitList.SingleOrDefault(u => u.fcfg.name == "Auction house" && u.gameObject.activeInHierarchy), "the auction button").btnFunction);
            Click(Until(() => Active<SellHallView>(), "the sell hall").GetComponentsInChildren<UIButton>().First(b => b.GetComponentInChildren<UILabel>()?.text == "购买物品"));
            SellPageBuy page = Until(() => Active<SellPageBuy>(), "the buy page");
            Func<string> shown = () => string.Join(",", page.GetComponentsInChildren<SellItem>().Where(r => r.gameObject.activeSelf).Select(r => r.txtItemName.text));
            Until(() => shown().Split(',').Length == 3, "the three on sale");

            Click(page.btnSearch);
            SellSearchPanel search = Until(() => Active<SellSearchPanel>(), "the search");
            Do("type " + Program.PathOf(search.inputItemName.transform) + " sword");
            Click(search.togColorList.Single(t => t.name == "Blue_2"));
            Click(search.btnSearch);
            Until(() => shown() == "Warrior Sword II,Mage Sword II" ? "" : null, "the blue swords");
            Click(page.GetComponentsInChildren<SellTitleItem>().Single(t => t.name == "Price_4").btnTitle);
            Until(() => shown() == "Mage Sword II,Warrior Sword II" ? "" : null, "the cheaper first");
        }
    }

    /// <summary>The sell hall's sell page: a stack of five listed whole (SellSoldPanel's all button) at 50 in the price
    /// box goes on sale at 10 a piece, so the lot costs the box's 50.</summary>
    [Fact]
    public void TheSellPageListsAStackForThePriceBoxsTotal()
    {
        using (var town = new WaysInTests.Town("stacker"))
        {
            Gm("!goods 400002 5");
            Until(() => ItemManager.instance.SpecifyItemCount(400002) == 5, "the potions");
            Gm("!level 30");
            Click(town.Ui.nLeftBT);
            FunctionContainer trade = town.Ui.funcOpenCon.funcContainerList.Single(c => c.location == FunctionContainer.Location.TopRight2);
            Click(Until(() => trade.FunctionUnitList.SingleOrDefault(u => u.fcfg.name == "Auction house" && u.gameObject.activeInHierarchy), "the auction button").btnFunction);
            Click(Until(() => Active<SellHallView>(), "the sell hall").GetComponentsInChildren<UIButton>().First(b => b.GetComponentInChildren<UILabel>()?.text == "出售物品"));
            Click(Until(() => UnityEngine.Object.FindObjectsOfType<SellItemSlot>().FirstOrDefault(s => s.gameObject.activeInHierarchy && s.slotItem?.itemcfg.id == 400002), "the potions' slot").btnCusSlot);
            Click(Until(() => Active<NewNormalTips>(), "their tips").transform.Find("sj"));
            SellSoldPanel sold = Until(() => Active<SellSoldPanel>(), "the listing panel");
            Click(sold.btnAll);
            Do("type " + Program.PathOf(sold.txtGold.transform) + " 50");
            Click(sold.btnSold);
            AuctionItemInfo lot = Until(() => ManagerTemplate<AuctionManager>.instance.sellinfolist.FirstOrDefault(l => l.info.goods_id == 400002), "the lot");
            Assert.Equal(10, lot.unit_price);
        }
    }

    /// <summary>The town's music (its sceneBgm) loops at the music volume, and a change of the music setting (the settings'
    /// slider) changes its volume.</summary>
    [Fact]
    public void TheTownsMusicLoopsAndFollowsTheMusicSetting()
    {
        using (var town = new WaysInTests.Town("listener"))
        {
            AudioSource source = Until(() => UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.isPlaying && a.clip?.name == "town_bgm"), "the town's music");
            Assert.True(source.loop);
            Assert.Equal(SettingManager.instance.soundData.MusicValue, source.volume);
            Click(town.Ui.btnSetting);
            Do("type " + Program.PathOf(Until(() => Active<SysSettingView>(), "the settings").SliderMusic.transform) + " 0.2");
            Assert.Equal(0.2f, source.volume, 3);
        }
    }
}
