using System;
using System.Collections.Generic;
using System.Linq;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// Guild activities (job 9) as a user goes them: a new character in the town (WaysInTests.Town) founds a guild
/// through the create page's CREATE_GUILD, then the activity pages' buttons, the guild's notes and the skill bar
/// send; the tests read what GuildManager, the pages and the bag made of the replies.
/// </summary>
public class GuildActivityTests
{
    internal static void Pump(Func<bool> done) => ServerItemsTests.Pump(done);

    internal static void Gm(string text) => ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = text });

    internal static void Click(Component c) => Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(c.transform)));

    internal static void Note(string type, object body = null) => Facade.Instance.SendNotification(GuildCommand.NAME, body, type);

    internal static T View<T>(string path) where T : Component
    {
        var view = UnityEngine.Object.Instantiate(Resources.Load(path) as GameObject).GetComponent<T>();
        PlayerLoop.Run(2);
        return view;
    }

    internal static T Active<T>() where T : Component =>
        WaysInTests.Town.Until(() => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy), typeof(T).Name);

    static bool In(int scene) => MapSceneManager.curMapID == scene && !MapSceneManager.instance.isLoadingScene;

    /// <summary>The tips the client shows (TipsManager's SHOP_TIPS note).</summary>
    internal sealed class Tips : Mediator, IDisposable
    {
        public readonly List<TipsResp> shown = new List<TipsResp>();
        public Tips() : base("GuildTips") { Facade.Instance.RegisterMediator(this); }
        public override IList<string> ListNotificationInterests() => new[] { TipsNotes.SHOW_TIPS };
        public override void HandleNotification(PureMVC.Interfaces.INotification n) => shown.Add(((TipsManager.TipShowData)n.Body).Data);
        public void Dispose() => Facade.Instance.RemoveMediator(MediatorName);
    }

    /// <summary>The hero founds the guild Hawks (100 diamonds) at that level, as the create page does; GuildManager then asks for the guild's state.</summary>
    internal static GuildManager Found(string level, int gold = 500)
    {
        Gm(level);
        Gm("!money gold " + gold);
        Pump(() => PlayerManager.me.gold == gold);
        Note(GuildNotes.CREATE_GUILD, "Hawks");
        var guild = ManagerTemplate<GuildManager>.instance;
        Pump(() => guild.bossDungeonResp != null && guild.mDGSSR != null && PlayerManager.me.gold == gold - 100);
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

    /// <summary>The skill bar's first button (it takes the nearest monster and walks up to it), pressed again until done.</summary>
    static void Fight(WaysInTests.Town town, Func<bool> done)
    {
        int frame = 0;
        Pump(() =>
        {
            if (frame++ % 300 == 0)
                Click(town.Ui.actionButtonGroup.btnSkillList[0]);
            return done();
        });
    }

    /// <summary>
    /// Guild boss: GuildBossItem's fight button (40051) takes the hero into the open stage's lair (GuildDungeonDataTbl scene
    /// 2006), where the skill bar fells its boss: the item names the hero its killer, GuildManager ranks its damage first and
    /// the guild boss raid (time activity 4) has its first reward due. The rewards view's claim-all (40059) brings the clear
    /// and rank-1 rewards into the bag, and the item then shows both taken.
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
            Pump(() => In(2006));
            Fight(town, () => guild.bossDungeonResp.boss_list[0].is_finish == 1);
            Assert.Equal("击杀者：Hero", item.txtKiller.text);
            var me = guild.guildDungeonRankResp.rank_players.Single();
            Assert.Equal((1, PlayerManager.me.id, 150L), (me.rank, me.player_id, me.score));
            Pump(() => ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4)?.time_act_info.rewards[0].status == 1);

            Click(item.btnGetReward);
            Click(Active<GuildBossRewardsView>().btnGetAllRewards);
            var items = ManagerTemplate<ItemManager>.instance;
            Pump(() => items.SpecifyItemCount(420001) == 2 && items.SpecifyItemCount(420002) == 2 && item.txtGetTips.gameObject.activeSelf);
            Assert.False(item.btnGetReward.gameObject.activeSelf);
        }
    }

    /// <summary>GuildBossItem counts the day's entries (40051) and bars the fight button once both are used.</summary>
    [Fact]
    public void GuildBossFightIsBarredOnceTheDaysEntriesAreUsed()
    {
        using (var town = new WaysInTests.Town("bosser"))
        {
            Found("!level 20");
            var item = View<GuildBossView>("UI/Prefab/Guild/Page/Boss/GuildBossView").bossItems[0];
            Click(item.btnStartFight);
            Pump(() => In(2006) && item.TimesLabel.text == "1/2");
            Assert.True(item.btnStartFight.isEnabled);
            Click(item.btnStartFight);
            Pump(() => item.TimesLabel.text == "0/2");
            Assert.False(item.btnStartFight.isEnabled);
        }
    }

    /// <summary>
    /// Manor war: a bid in the sign-up stage (AddPricePanelView's APPLY_AREA_FIGHT, after a coin donation for the guild's
    /// funds), then in the fight stage GuildWarView's GOTO_GUILD_AREA takes the bidder into Pine Manor (scene 2008), whose
    /// entry brings the sides (its guild attacks, nobody defends). The skill bar fells the defence statue: the result board
    /// (40066) tells the win with the hero's 200 damage and the chests' prompt (40065) comes. In the rest stage the manor list
    /// names the guild's manor and the steward's panel gives the manor's daily gift (40042, with the master's share) and
    /// summons its guardian (40043).
    /// </summary>
    [Fact]
    public void ManorWarIsWonByFellingTheDefenceStatue()
    {
        using (var town = new WaysInTests.Town("sieger"))
        using (var tips = new Tips())
        {
            var guild = Found("!level 40");
            Gm("!manor 1");
            Note("GUILD_DONATE", new DonateOBJ(1, 0));
            Note("APPLY_AREA_FIGHT", new ApplyFightAreaObj { manorID = 101, price = 60 });
            Pump(() => guild.mGMIR?.manor_id == 101);
            Gm("!manor 4");
            Pump(() => guild.manorStageInfo?.stage == 4);
            Note("GOTO_GUILD_AREA");
            Pump(() => In(2008) && guild.guildWarFightInfoResp != null);
            Assert.Equal(("Hawks", 0), (guild.guildWarFightInfoResp.attack_guild_name, guild.guildWarFightInfoResp.defend_guild));

            Fight(town, () => guild.CurManorWarHpInfo?.defend_hp == 0);
            var board = Active<GuildWarResultRankView>().GetComponentsInChildren<UILabel>();
            Assert.StartsWith("恭喜你们获得本次领地战胜利", board.Single(l => l.name == "LabelResult").text);
            Assert.Equal(("Hero", "200"), (board.First(l => l.name == "Label02").text, board.First(l => l.name == "Label03").text));
            Pump(() => UnityEngine.Object.FindObjectsOfType<CampEnterWarPage>().Any(p => p._isManorTransfor));

            Gm("!manor 6");
            Pump(() => guild.manorStageInfo.stage == 6);
            Note("GET_MANOR_LIST_INFO");
            Pump(() => guild.MyGuildOwndManor?.manor_id == 101);
            var items = ManagerTemplate<ItemManager>.instance;
            int potions = items.SpecifyItemCount(400001);
            Click(View<GuildAreaNPCPanelView>("UI/Prefab/Guild/GuildAreaNPCPanel").BtnGetGift);
            Pump(() => items.SpecifyItemCount(400001) == potions + 2 && items.SpecifyItemCount(420001) == 2);
            Click(View<GuildAreaNPCPanelView>("UI/Prefab/Guild/GuildAreaNPCPanel").BtnGetBoss);
            Pump(() => tips.shown.Any(t => t.text_list.SequenceEqual(new[] { OTManager.Get("call_guild_area_boss_suc") })));
            Pump(() => UnityEngine.Object.FindObjectsOfType<PlayerVO>().Any(v => v.GetComponentsInChildren<UILabel>(true).Any(l => l.text.EndsWith("Manor guardian"))));
        }
    }

    /// <summary>The steward's panel gives nothing during the war (only in the sign-up and rest stages): its gift button shows why.</summary>
    [Fact]
    public void TheStewardGivesNoGiftDuringTheWar()
    {
        using (var town = new WaysInTests.Town("steward"))
        using (var tips = new Tips())
        {
            var guild = Found("!level 40");
            Gm("!manor 4");
            Pump(() => guild.manorStageInfo?.stage == 4);
            Click(View<GuildAreaNPCPanelView>("UI/Prefab/Guild/GuildAreaNPCPanel").BtnGetGift);
            Assert.Equal(OTManager.Get("guild_call_gift_time_error"), tips.shown.Last().text_list.Single());
        }
    }

    /// <summary>
    /// Guild dungeon: NuggetsPanel's button enters the dungeon of the hero's level (DungeonTbl type 1004, scene 2001), where
    /// the skill bar clears it, which uses its one entry; the button then turns to the reset (its row's 20 diamonds), which
    /// gives the entry back (32072).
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
            Pump(() => In(2001));
            Fight(town, () => guild.mDGSSR.used_times == 1);

            Pump(() => panel.ResetCost.activeSelf);
            long gold = PlayerManager.me.gold;
            Click(panel.mButtonEnter);
            Pump(() => guild.mDGSSR.used_times == 0 && guild.mDGSSR.reset_times == 1 && PlayerManager.me.gold == gold - 20);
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
        using (var town = new WaysInTests.Town("sage"))
        {
            var guild = Found("!level 20");
            var units = View<GuildSkillView>("UI/Prefab/Guild/Page/Skill/GuildSkillView").GetComponentsInChildren<GuildSkillUnit>();
            Assert.False(units[0].learnBtn.isEnabled);
            Note("GUILD_DONATE", new DonateOBJ(1, 0));
            Pump(() => units[0].learnBtn.isEnabled);
            Click(units[0].learnBtn);
            Pump(() => guild.GetLearntGuildSkillLevel(1) == 1 && PlayerManager.me.power == 5);
            Assert.Equal(50, guild.guildSkillProopertiesMap["hp_lim"]);

            long coin = PlayerManager.me.coin;
            Click(units[1].learnBtn);
            Pump(() => guild.GetLearntGuildSkillLevel(2) == 1 && PlayerManager.me.coin == coin - 200 && PlayerManager.me.power == 15);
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
        using (var tips = new Tips())
        {
            var guild = Found("!level 40", 350);
            var view = View<GuildRedPaperView>("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperView");
            Action<int, string> send = (row, greeting) =>
            {
                Click(view.sendBtn);
                var panel = Active<GuildRedPaperSendPanel>();
                Click(panel.choiceList.items[row - 1].GetComponent<GuildRedPaperChoiceItem>().checkBox);
                Assert.Equal("ok\n", Program.Execute("type " + Program.PathOf(panel.input.transform) + " " + greeting));
                Click(panel.sendBtn);
            };
            send(2, "Good luck");
            var items = ManagerTemplate<ItemManager>.instance;
            Pump(() => guild.guildRedEnvolopes.Count == 1 && PlayerManager.me.gold == 50 && items.SpecifyItemCount(900003) == 5);
            Assert.Equal("Good luck", guild.guildRedEnvolopes.Single().greeting);
            send(2, "Again");
            Assert.Equal(232, tips.shown.Last().tips_id);

            using (var other = new ServerSocialTests.OtherPlayer(town.server.Port, "taker", "Taker"))
            {
                other.Send(40009, new JObject { ["gid"] = PlayerManager.me.guild_id });
                other.Wait(40009);
                Note("APPLY_PASS", new[] { other.id });
                other.Wait(40012);
                other.Send(61002, new JObject { ["content"] = "!money gold 50" });
                other.Send(40078, new JObject { ["cfg_id"] = 1, ["greeting"] = "" });
                Pump(() => guild.guildRedEnvolopes.Count == 2);
                var row = view.receivedRedPaperList.items.Select(i => i.GetComponent<GuildRedPaperItem>()).Single(i => i.greetingsTxt.text.Contains("Taker"));
                Click(row.claimBtn);
                Pump(() => PlayerManager.me.bind_gold == 10 && row.readBtn.gameObject.activeSelf);
            }
        }
    }
}
