using System;
using System.Linq;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static CrossBattleTests;
using static QuestJobsTests;

/// <summary>
/// Guild activities as a user goes them: a new character in the town (WaysInTests.Town) founds a guild
/// through the create page's CREATE_GUILD, then the activity pages' buttons, the guild's notes and the HUD's auto-attack
/// send; the tests read what GuildManager, the pages and the bag made of the replies.
/// </summary>
public class GuildActivityTests
{
    internal static void Note(string type, object body = null) => Facade.Instance.SendNotification(GuildCommand.NAME, body, type);

    internal static T View<T>(string path) where T : Component
    {
        var view = UnityEngine.Object.Instantiate(Resources.Load(path) as GameObject).GetComponent<T>();
        PlayerLoop.Run(2);
        return view;
    }

    /// <summary>The hero founds the guild Hawks (100 diamonds) at that level, as the create page does; GuildManager then asks for the guild's state.</summary>
    internal static GuildManager Found(string level, int gold = 500)
    {
        Gm(level);
        Gm("!money gold " + gold);
        Until(() => PlayerManager.me.gold == gold, "the diamonds");
        Note(GuildNotes.CREATE_GUILD, "Hawks");
        var guild = ManagerTemplate<GuildManager>.instance;
        Until(() => guild.bossDungeonResp != null && guild.mDGSSR != null && PlayerManager.me.gold == gold - 100, "the guild");
        return guild;
    }

    /// <summary>Found on a World (no town): a fresh GuildManager, and the guild module's command and proxy while the guild is founded.</summary>
    internal static GuildManager FoundAGuild(ServerItemsTests.World w, string level)
    {
        ManagerTemplate<RedPointManager>.instance.Init();
        ManagerTemplate<GuildManager>.instance.Dispose();   // a fresh manager (Dispose drops the instance)
        ManagerTemplate<GuildManager>.instance.Init();
        Facade.Instance.RegisterCommand(GuildCommand.NAME, typeof(GuildCommand));
        Facade.Instance.RegisterProxy(new GuildProxy());
        try
        {
            return Found(level);
        }
        finally
        {
            Facade.Instance.RemoveProxy(GuildProxy.NAME);
            Facade.Instance.RemoveCommand(GuildCommand.NAME);
        }
    }

    /// <summary>
    /// Guild boss: GuildBossItem's fight button (40051) takes the hero into the open stage's lair (GuildDungeonDataTbl scene
    /// 2006), where the HUD's auto-attack fells its boss: the item names the hero its killer, GuildManager ranks its damage
    /// first and the guild boss raid (time activity 4) has its first reward due. The rewards view's claim-all (40059) brings
    /// the clear and rank-1 rewards into the bag, and the item then shows both taken.
    /// </summary>
    [Fact]
    public void GuildBossIsKilledInItsLairAndItsRewardsTaken()
    {
        using (var town = new WaysInTests.Town("slayer"))
        {
            var guild = Found("!level 20");
            var item = View<GuildBossView>("UI/Prefab/Guild/Page/Boss/GuildBossView").bossItems[0];
            Assert.Equal(("Den Alpha", "2/2"), (item.txtTitle.text, item.TimesLabel.text));
            Click(item.btnStartFight);
            InScene(2006);
            AutoAttack(town);
            Until(() => guild.bossDungeonResp.boss_list[0].is_finish == 1, "the kill");
            Assert.Equal("击杀者：Hero", item.txtKiller.text);
            var me = guild.guildDungeonRankResp.rank_players.Single();
            Assert.Equal((1, PlayerManager.me.id, 150L), (me.rank, me.player_id, me.score));
            Until(() => ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4)?.time_act_info.rewards[0].status == 1, "the raid");

            Click(item.btnGetReward);
            Click(Shown<GuildBossRewardsView>().btnGetAllRewards);
            var items = ManagerTemplate<ItemManager>.instance;
            Until(() => items.SpecifyItemCount(420001) == 2 && items.SpecifyItemCount(420002) == 2 && item.txtGetTips.gameObject.activeSelf, "the rewards");
            Assert.False(item.btnGetReward.gameObject.activeSelf);
        }
    }

    /// <summary>GuildBossItem counts the day's entries (40051) and bars the fight button once both are used.</summary>
    [Fact]
    public void GuildBossFightIsBarredOnceTheDaysEntriesAreUsed()
    {
        using (new WaysInTests.Town("bosser"))
        {
            Found("!level 20");
            var item = View<GuildBossView>("UI/Prefab/Guild/Page/Boss/GuildBossView").bossItems[0];
            Click(item.btnStartFight);
            Until(() => item.TimesLabel.text == "1/2", "an entry");
            InScene(2006);
            Assert.True(item.btnStartFight.isEnabled);
            Click(item.btnStartFight);
            Until(() => item.TimesLabel.text == "0/2", "both entries");
            Assert.False(item.btnStartFight.isEnabled);
        }
    }

    /// <summary>
    /// Manor war: a bid in the sign-up stage (AddPricePanelView's APPLY_AREA_FIGHT, after a coin donation for the guild's
    /// funds), then in the fight stage GuildWarView's GOTO_GUILD_AREA takes the bidder into Pine Manor (scene 2008), whose
    /// entry brings the sides (its guild attacks, nobody defends). The auto-attack fells the defence statue: the result
    /// board (40066) tells the win with the hero's 200 damage and the chests' prompt (40065) comes. In the rest stage the
    /// manor list names the guild's manor and the steward's panel gives the manor's daily gift (40042, with the master's
    /// share) and summons its guardian (40043).
    /// </summary>
    [Fact]
    public void ManorWarIsWonByFellingTheDefenceStatue()
    {
        using (var town = new WaysInTests.Town("sieger"))
        {
            var guild = Found("!level 40");
            Gm("!manor 1");
            Note("GUILD_DONATE", new DonateOBJ(1, 0));
            Note("APPLY_AREA_FIGHT", new ApplyFightAreaObj { manorID = 101, price = 60 });
            Until(() => guild.mGMIR?.manor_id == 101, "the bid");
            Gm("!manor 4");
            Until(() => guild.manorStageInfo?.stage == 4, "the fight stage");
            Note("GOTO_GUILD_AREA");
            InScene(2008);
            Until(() => guild.guildWarFightInfoResp != null, "the sides");
            Assert.Equal(("Hawks", 0), (guild.guildWarFightInfoResp.attack_guild_name, guild.guildWarFightInfoResp.defend_guild));

            AutoAttack(town);
            Until(() => guild.CurManorWarHpInfo?.defend_hp == 0, "the statue felled");
            AutoAttack(town);
            var board = Shown<GuildWarResultRankView>().GetComponentsInChildren<UILabel>();
            Assert.StartsWith("恭喜你们获得本次领地战胜利", board.Single(l => l.name == "LabelResult").text);
            Assert.Equal(("Hero", "200"), (board.First(l => l.name == "Label02").text, board.First(l => l.name == "Label03").text));
            Shown<CampEnterWarPage>(p => p._isManorTransfor);

            Gm("!manor 6");
            Until(() => guild.manorStageInfo.stage == 6, "the rest stage");
            Note("GET_MANOR_LIST_INFO");
            Until(() => guild.MyGuildOwndManor?.manor_id == 101, "the manor held");
            var items = ManagerTemplate<ItemManager>.instance;
            int potions = items.SpecifyItemCount(400001);
            Click(View<GuildAreaNPCPanelView>("UI/Prefab/Guild/GuildAreaNPCPanel").BtnGetGift);
            Until(() => items.SpecifyItemCount(400001) == potions + 2 && items.SpecifyItemCount(420001) == 2, "the gift");
            Click(View<GuildAreaNPCPanelView>("UI/Prefab/Guild/GuildAreaNPCPanel").BtnGetBoss);
            Tip("Manor boss summoned");
            Until(() => UnityEngine.Object.FindObjectsOfType<PlayerVO>().Any(v => v.GetComponentsInChildren<UILabel>(true).Any(l => l.text.EndsWith("Manor guardian"))), "the guardian");
        }
    }

    /// <summary>The steward's panel gives nothing during the war (only in the sign-up and rest stages): its gift button shows why.</summary>
    [Fact]
    public void TheStewardGivesNoGiftDuringTheWar()
    {
        using (new WaysInTests.Town("steward"))
        {
            var guild = Found("!level 40");
            Gm("!manor 4");
            Until(() => guild.manorStageInfo?.stage == 4, "the fight stage");
            Click(View<GuildAreaNPCPanelView>("UI/Prefab/Guild/GuildAreaNPCPanel").BtnGetGift);
            Tip("The steward gives gifts only before and after the war");
        }
    }

    /// <summary>The war map's HUD, hidden and shown again, still follows the stage: its countdown shows in the preparation and goes at the fight.</summary>
    [Fact]
    public void ManorWarHudFollowsTheStageAfterBeingHiddenAndShown()
    {
        using (new WaysInTests.Town("herald"))
        {
            var guild = ManagerTemplate<GuildManager>.instance;
            Gm("!manor 3");
            Until(() => guild.manorStageInfo?.stage == 3, "the preparation");
            var hud = new GameObject("hud").AddComponent<ManorWarSceneFunction>();
            (hud.btnQuitMap, hud.CountDownObj) = (hud.gameObject.AddComponent<UIButton>(), new GameObject("count"));
            hud.TxtCountDown = hud.CountDownObj.AddComponent<UILabel>();
            PlayerLoop.Run(2);
            hud.gameObject.SetActive(false);
            hud.gameObject.SetActive(true);
            Until(() => hud.CountDownObj.activeSelf && hud.TxtCountDown.text.Length > 0, "the countdown");
            Gm("!manor 4");
            Until(() => !hud.CountDownObj.activeSelf, "the countdown gone at the fight");
        }
    }

    /// <summary>
    /// Guild dungeon: NuggetsPanel's button enters the dungeon of the hero's level (DungeonTbl type 1004, scene 2001), where
    /// the auto-attack clears it, which uses its one entry; the button then turns to the reset (its row's 20 diamonds),
    /// which gives the entry back (32072).
    /// </summary>
    [Fact]
    public void GuildDungeonIsClearedAndItsEntryResetForDiamonds()
    {
        using (var town = new WaysInTests.Town("digger"))
        {
            var guild = Found("!level 20");
            var panel = View<NuggetsPanel>("UI/Prefab/Guild/Page/Dungeon/NuggetsPanel");
            Assert.False(panel.ResetCost.activeSelf);
            Click(panel.mButtonEnter);
            InScene(2001);
            AutoAttack(town);
            Until(() => guild.mDGSSR.used_times == 1 && panel.ResetCost.activeSelf, "the dungeon cleared");
            long gold = PlayerManager.me.gold;
            Click(panel.mButtonEnter);
            Until(() => guild.mDGSSR.used_times == 0 && guild.mDGSSR.reset_times == 1 && PlayerManager.me.gold == gold - 20, "the reset");
        }
    }

    /// <summary>
    /// Guild skills (GuildSkillView): skill 1 costs contribution, so its learn button is barred until a coin donation;
    /// learnt (40076), its bonus reaches GuildManager's properties and the power (PowercfgTbl: Max HP +50 is 5). Skill 2 is
    /// learnt for coin (Attack +10, power 10); its level 2 is barred while the guild is below that row's guild level.
    /// </summary>
    [Fact]
    public void GuildSkillsAreLearntForContributionOrCoin()
    {
        using (new WaysInTests.Town("sage"))
        {
            var guild = Found("!level 20");
            var units = View<GuildSkillView>("UI/Prefab/Guild/Page/Skill/GuildSkillView").GetComponentsInChildren<GuildSkillUnit>();
            Assert.False(units[0].learnBtn.isEnabled);
            Note("GUILD_DONATE", new DonateOBJ(1, 0));
            Until(() => units[0].learnBtn.isEnabled, "the contribution");
            Click(units[0].learnBtn);
            Until(() => guild.GetLearntGuildSkillLevel(1) == 1 && PlayerManager.me.power == 5, "skill 1");
            Assert.Equal(50, guild.guildSkillProopertiesMap["hp_lim"]);

            long coin = PlayerManager.me.coin;
            Click(units[1].learnBtn);
            Until(() => guild.GetLearntGuildSkillLevel(2) == 1 && PlayerManager.me.coin == coin - 200 && PlayerManager.me.power == 15, "skill 2");
            Assert.False(units[1].learnBtn.isEnabled);
            Assert.True(PlayerManager.me.coin >= guild.GetGuildSkillConfig(2, 2).curs[0].num);
        }
    }

    /// <summary>
    /// Red envelopes (GuildRedPaperView): the send panel's envelope (40078, GuildRedEnvolopeDataTbl row 2) takes its 200
    /// diamonds, gives its reward goods and is listed; one the purse cannot pay is not sent (tip 232). Another member's
    /// envelope comes to the list, and its claim button (40079) gives one share of 10 bound diamonds and turns to reading.
    /// </summary>
    [Fact]
    public void RedEnvelopeIsSentAndAnotherMembersShareTaken()
    {
        using (var town = new WaysInTests.Town("giver"))
        {
            var guild = Found("!level 40", 350);
            var view = View<GuildRedPaperView>("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperView");
            Action<int, string> send = (row, greeting) =>
            {
                Click(view.sendBtn);
                var panel = Shown<GuildRedPaperSendPanel>();
                Click(panel.choiceList.items[row - 1].GetComponent<GuildRedPaperChoiceItem>().checkBox);
                Assert.Equal("ok\n", Program.Execute("type " + Program.PathOf(panel.input.transform) + " " + greeting));
                Click(panel.sendBtn);
            };
            send(2, "Good luck");
            var items = ManagerTemplate<ItemManager>.instance;
            Until(() => guild.guildRedEnvolopes.Count == 1 && PlayerManager.me.gold == 50 && items.SpecifyItemCount(900003) == 5, "the envelope sent");
            Assert.Equal("Good luck", guild.guildRedEnvolopes.Single().greeting);
            send(2, "Again");
            Tip("Not enough diamonds");

            using (var other = new ServerSocialTests.OtherPlayer(town.server.Port, "taker", "Taker"))
            {
                other.Send(40009, new JObject { ["gid"] = PlayerManager.me.guild_id });
                other.Wait(40009);
                Note("APPLY_PASS", new[] { other.id });
                other.Wait(40012);
                other.Send(61002, new JObject { ["content"] = "!money gold 50" });
                other.Send(40078, new JObject { ["cfg_id"] = 1, ["greeting"] = "" });
                Until(() => guild.guildRedEnvolopes.Count == 2, "the other's envelope");
                Func<GuildRedPaperItem> row = () => view.receivedRedPaperList.items.Select(i => i.GetComponent<GuildRedPaperItem>()).Single(i => i.greetingsTxt.text.Contains("Taker"));
                Click(row().claimBtn);
                // the list is filled again in its new order, so the row is looked up anew
                Until(() => PlayerManager.me.bind_gold == 10 && row().readBtn.gameObject.activeSelf, "the share");
            }
        }
    }

    /// <summary>
    /// Guild contests (OpenServiceComPanel's guild tab): the guild contest, PK and power tabs show (time activities 6-8, 20040 and 20045 at
    /// login); the contest's board (20043) puts Hawks, raised by the hero's donation, above another player's Owls, and the power board
    /// (20045) puts Owls, whose master holds a nobility rank, above Hawks; the PK board (20040) gives Owls the honour of its master's PK kill of the hero.
    /// </summary>
    [Fact]
    public void GuildContestTabsRankTheGuilds()
    {
        using (var town = new WaysInTests.Town("contester"))
        using (var other = new ServerSocialTests.OtherPlayer(town.server.Port, "rival", "Rival"))
        {
            foreach (var line in new[] { "!level 20", "!money gold 100" })
                other.Send(61002, new JObject { ["content"] = line });
            other.Send(40003, new JObject { ["name"] = "Owls" });
            other.Send(13334, new JObject());
            other.Wait(40003);
            Found("!level 20");
            Note("GUILD_DONATE", new DonateOBJ(1, 0));
            Until(() => PlayerManager.me.donate > 0, "the donation");
            WorldJobsTests.KilledBy(town.Ui, other);   // the rival's PK kill: Owls' honour
            var tabs = Show<GuildActComView>("UI/Prefab/ExcitingAct/OpenServiceComPanel", "1").btnGrid.GetComponentsInChildren<UIButton>();
            Assert.Equal(5, tabs.Length);
            // A tab asks for its board as it opens; its rows name the leader once the reply is in, and the rank button reads that reply.
            Action<Component, string> replied = (view, first) => Until(() => view.GetComponentsInChildren<UILabel>().Any(l => l.text.Contains(first)), "the board's reply");
            Func<Component, string[]> board = list => Until(() => list.GetComponentsInChildren<UILabel>().Where(l => l.name == "txtName").Select(l => l.text).ToArray() is var names && names.Length == 2 ? names : null, "the board");
            Click(tabs[0]);
            var contest = Shown<GuildRankActView>();
            replied(contest, "Hawks");
            Click(contest.nRankInfoBt);
            Assert.Equal(new[] { "Hawks", "Owls" }, board(contest.nRankInfoView));
            Click(tabs[4]);
            var power = Shown<GuildPowerActView>();
            replied(power, "Owls");
            Click(power.nRankInfoBt);
            Assert.Equal(new[] { "Owls", "Hawks" }, board(power.nRankInfoView));
            Click(tabs[2]);
            var pk = Shown<BangHuiActPK>();
            replied(pk, "Owls");
            Click(pk.nRankInfoBt);
            Assert.Equal(new[] { "Owls", "Hawks" }, board(pk.nRankInfoView));
            Assert.Equal("1", pk.nRankInfoView.GetComponentsInChildren<UILabel>().First(l => l.name == "txtValue").text);
        }
    }

    /// <summary>
    /// Panels from the function menu open on the page their code chooses: the guild panel (its host opens it with no
    /// function) on the guild info page, the opening and festival events (FuncCfgTbl's function 0) on their first tab; another tab
    /// then shows its own page in its place.
    /// </summary>
    [Fact]
    public void MenuPanelsOpenOnTheirFirstPage()
    {
        using (var town = new WaysInTests.Town("opener"))
        {
            Found("!level 30");
            Func<string, FunctionUnit> unit = name => Until(() => town.Ui.funcOpenCon.funcContainerList.SelectMany(c => c.FunctionUnitList)
                .FirstOrDefault(u => u.fcfg.name == name && u.gameObject.activeInHierarchy), name);
            Click(town.Ui.btnMainMenu);
            Click(unit("Guild").btnFunction);
            Func<string, bool> page = name => Active<GuildView>()?.transform.Find("ViewCon/" + name)?.gameObject.activeInHierarchy == true;
            Until(() => Active<GuildView>()?.BtnGuildInfo.value == true && page("GuildInfo"), "the info page");
            Click(Active<GuildView>().BtnGuildMember);
            Until(() => page("MemberView") && !page("GuildInfo"), "the member page");
            Click(Active<GuildView>().GetComponentInChildren<PanelBG>().closeButton);

            Click(town.Ui.nLeftBT);   // the events row
            Click(unit("Opening events").btnFunction);
            var events = Shown<OpenServiceComPanel>().btnGrid.GetComponentsInChildren<UIToggle>();
            Assert.True(events[0].value);
            var first = Shown<OpenServicePanel>();
            Click(events[1]);
            Shown<GuildActComView>();
            Assert.False(first.gameObject.activeInHierarchy);
            Click(Shown<OpenServiceComPanel>().GetComponentInChildren<PanelBG>().closeButton);

            Click(unit("Festival").btnFunction);
            var festival = Shown<FestivalComPanel>().btnGrid.GetComponentsInChildren<UIToggle>();
            Assert.True(festival[0].value);
            var invest = Shown<NewInvestPanel>();
            Click(festival[1]);
            Shown<NewBigWheelPanel>();
            Assert.False(invest.gameObject.activeInHierarchy);
        }
    }

    /// <summary>
    /// Teamwork (the guild tab's 齐心协力, time activity 9): once the hero and another member have donated, BangHuiActHelp lists
    /// its two rows, both due; the first's claim (20042) gives its potions.
    /// </summary>
    [Fact]
    public void TeamworkTabListsTheMembersDonations()
    {
        using (var town = new WaysInTests.Town("teamer"))
        using (var other = new ServerSocialTests.OtherPlayer(town.server.Port, "helper", "Helper"))
        {
            Found("!level 20");
            other.Send(40009, new JObject { ["gid"] = PlayerManager.me.guild_id });
            other.Wait(40009);
            Note("APPLY_PASS", new[] { other.id });
            other.Wait(40012);
            Note("GUILD_DONATE", new DonateOBJ(1, 0));
            other.Send(40005, new JObject { ["type"] = 1 });
            Assert.Equal(0, (int)other.Wait(40005)["result"]);
            Until(() => PlayerManager.me.donate > 0, "the donation");
            var tabs = Show<GuildActComView>("UI/Prefab/ExcitingAct/OpenServiceComPanel", "1").btnGrid.GetComponentsInChildren<UIButton>();
            Click(tabs[3]);
            var help = Shown<BangHuiActHelp>();
            Func<BangHuiActHelpItem[]> rows = () => help.GetComponentsInChildren<BangHuiActHelpItem>();
            Until(() => rows().Length == 2 && rows().All(r => r.nGetRewardBt.isEnabled), "the rows due");
            Assert.Equal(new[] { "One member of the guild donated", "Two members of the guild donated" }, rows().Select(r => r.nDesRewardtxt.text).OrderBy(t => t.Length).ToArray());
            var items = ManagerTemplate<ItemManager>.instance;
            int potions = items.SpecifyItemCount(400001);
            Click(rows().Single(r => r.nDesRewardtxt.text.StartsWith("One")).nGetRewardBt);
            Until(() => items.SpecifyItemCount(400001) == potions + 2 && !rows().Single(r => r.nDesRewardtxt.text.StartsWith("One")).nGetRewardBt.gameObject.activeSelf, "the claim");
        }
    }
}
