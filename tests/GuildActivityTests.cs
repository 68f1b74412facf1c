using System;
using System.Linq;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// Guild activities (job 9) against the game-server stand-in: a new character logged in through the
/// client's own network (ServerItemsTests.World) founds a guild, then GuildManager's own requests
/// (GetGuildInfo, as GuildActivityView opens) and the activity tabs' sends reach the stand-in and its
/// replies land in GuildManager.
/// </summary>
public class GuildActivityTests
{
    static void Pump(Func<bool> done, Func<string> log) => ServerItemsTests.Pump(done, log);

    internal static GuildManager FoundAGuild(ServerItemsTests.World w, string level)
    {
        ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = level });
        ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!money gold 500" });
        Pump(() => w.Log().Contains("\"content\":\"!money gold 500\""), w.Log);
        Assert.Equal(0, ((GuildCreateResp)ServerItemsTests.World.Ask(40003, new GuildCreateReq { name = "Hawks" }, 40003)[1]).result);
        ManagerTemplate<RedPointManager>.instance.Init();
        ManagerTemplate<GuildManager>.instance.Dispose();   // a fresh manager (Dispose drops the instance)
        var guild = ManagerTemplate<GuildManager>.instance;
        guild.Init();
        guild.GetGuildInfo();
        Pump(() => guild.bossDungeonResp != null && guild.mDGSSR != null, w.Log);
        return guild;
    }

    /// <summary>
    /// Guild boss: the guild's stages come from GuildDungeonDataTbl (the first open, none killed);
    /// GuildBossItem's fight button (40051) uses one of the open stage's two entries a day, and a
    /// third entry is refused.
    /// </summary>
    [Fact]
    public void GuildBossStagesAreListedAndEntriesCounted()
    {
        using (var w = new ServerItemsTests.World("Bosser"))
        {
            var guild = FoundAGuild(w, "!level 20");
            var stages = guild.bossDungeonResp.boss_list;
            Assert.Equal(new byte[] { 1, 2 }, stages.Select(b => b.cfg_id));
            Assert.Equal(new byte[] { 1, 0 }, stages.Select(b => b.is_open));
            Assert.Equal(2, stages[0].total_times);
            Assert.Equal("Den Alpha", guild.GetBossDungeonCfgById(stages[0].cfg_id).bossName);

            for (int n = 1; n <= 2; n++)
            {
                ProtocolManager.instance.SendMessage(40051, null);
                Pump(() => guild.bossDungeonResp.boss_list[0].enter_times == n, w.Log);
            }
            ProtocolManager.instance.SendMessage(40051, null);
            Pump(() => w.Log().Contains("-> 40051 err=1"), w.Log);
            Assert.Equal(2, guild.bossDungeonResp.boss_list[0].enter_times);
        }
    }

    /// <summary>
    /// Guild boss fight: the open stage's entry (GuildBossItem's 40051) moves the character into the
    /// stage's lair (GuildDungeonDataTbl scene 2006) where its boss stands; skill hits (14001) rank the
    /// damage (40052 into GuildManager) and the kill finishes the stage with the character as killer,
    /// opening the next. GuildBossRewardsUnit's claims (40059) give the clear reward and the rank-1
    /// band's reward into the bag, each once; leaving (32021) goes back to the town. The kill also
    /// counts in the guild boss raid (time activity 4).
    /// </summary>
    [Fact]
    public void GuildBossIsKilledInItsLairAndItsRewardsTakenOnce()
    {
        using (var w = new ServerItemsTests.World("Slayer"))
        {
            var guild = FoundAGuild(w, "!level 20");
            var mobs = new MapMonsterSynResp[1];
            var bag = new System.Collections.Generic.List<GoodsPlayerGoodsUpdateResp>();
            EventListener onMobs = a => mobs[0] = mobs[0] ?? (MapMonsterSynResp)a[1];
            EventListener onBag = a => bag.Add((GoodsPlayerGoodsUpdateResp)a[1]);
            ProtocolManager.AddListener(12102, onMobs);
            ProtocolManager.AddListener(15140, onBag);
            try
            {
                ProtocolManager.instance.SendMessage(40051, null);
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2006"), w.Log);
                ProtocolManager.instance.SendMessage(12001, new MapEnterReq());
                Pump(() => mobs[0] != null, w.Log);
                var boss = mobs[0].mon_enter_info.Single();
                ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = boss.pos_x, pos_y = boss.pos_y, direction = 0, mode = 0 });
                for (int i = 0; i < 100 && guild.bossDungeonResp.boss_list[0].is_finish == 0; i++)
                {
                    ProtocolManager.instance.SendMessage(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = boss.id });
                    ServerItemsTests.Pump(() => true);
                    System.Threading.Thread.Sleep(150);
                }
                Pump(() => guild.bossDungeonResp.boss_list[0].is_finish == 1, w.Log);
                var me = guild.guildDungeonRankResp.rank_players.Single();
                Assert.Equal((1, PlayerManager.me.id, 150L), (me.rank, me.player_id, me.score));
                var stages = guild.bossDungeonResp.boss_list;
                Assert.Equal((PlayerManager.me.id, (byte)1), (stages[0].killer_id, stages[0].rank));
                Assert.Equal(new byte[] { 0, 1 }, stages.Select(b => b.is_open));
                // The kill counts in the guild boss raid (time activity 4, GuildBossActView's): its first reward (one kill) is due.
                Pump(() => w.Log().Contains("\"rewards\":[{\"reward_id\":401,\"status\":1,\"progress\":1},{\"reward_id\":402,\"status\":0,\"progress\":1}]"), w.Log);

                ProtocolManager.instance.SendMessage(40059, new GuildRewardReq { cfg_id = 1, type = (byte)GuildManager.REWARDS_TYPE.First });
                Pump(() => bag.Count == 1 && guild.bossDungeonResp.boss_list[0].is_rewarded.Length == 1, w.Log);
                Assert.Equal((420001L, 2), (bag[0].goods_list.Single().goods_id, (int)bag[0].goods_list.Single().total));
                ProtocolManager.instance.SendMessage(40059, new GuildRewardReq { cfg_id = 1, type = (byte)GuildManager.REWARDS_TYPE.First });
                Pump(() => w.Log().Contains("-> 40059 err=1"), w.Log);
                ProtocolManager.instance.SendMessage(40059, new GuildRewardReq { cfg_id = 1, type = (byte)GuildManager.REWARDS_TYPE.Rank });
                Pump(() => bag.Count == 2 && guild.bossDungeonResp.boss_list[0].is_rewarded.Length == 2, w.Log);
                Assert.Equal((420002L, 2), (bag[1].goods_list.Single().goods_id, (int)bag[1].goods_list.Single().total));
                Assert.Equal(new byte[] { 1, 2 }, guild.bossDungeonResp.boss_list[0].is_rewarded);

                ProtocolManager.instance.SendMessage(32021, null);
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"), w.Log);
            }
            finally
            {
                ProtocolManager.RemoveListener(12102, onMobs);
                ProtocolManager.RemoveListener(15140, onBag);
            }
        }
    }

    /// <summary>
    /// Manor war fight: a bid in the sign-up stage (AddPricePanelView's APPLY_AREA_FIGHT, 40041), then
    /// in the fight stage (GM '!manor 4') GuildWarView's GOTO_GUILD_AREA (40046) moves the bidder into
    /// Pine Manor (scene 2008); the loaded scene's entry (12001) brings the sides (40049: its guild attacks, nobody defends), the attacker's mark (buff 53) and the
    /// statues' HP (40048). Felling the defence statue wins the war (40066 result 0) and the manor
    /// (40040 master, with its capture time) and its sky chests (12505, then the call to them, 40065, which takes the member there);
    /// after the war (rest stage) its daily gift (40042) comes once, with the master's share, and the master
    /// summons the manor's guardian (40043, GuildAreaInfoTbl boss) into the manor once a day.
    /// </summary>
    [Fact]
    public void ManorWarIsWonByFellingTheDefenceStatue()
    {
        using (var w = new ServerItemsTests.World("Sieger"))
        {
            var guild = FoundAGuild(w, "!level 40");
            var proxy = new GuildProxy();
            Facade.Instance.RegisterProxy(proxy);
            Facade.Instance.RegisterCommand(GuildCommand.NAME, typeof(GuildCommand));
            var mobs = new MapMonsterSynResp[1];
            EventListener onMobs = a => mobs[0] = mobs[0] ?? (MapMonsterSynResp)a[1];
            ProtocolManager.AddListener(12102, onMobs);
            try
            {
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!manor 1" });
                ProtocolManager.instance.SendMessage(40005, new DonateCurrencyReq { type = 1 });
                Pump(() => w.Log().Contains("-> 40005 err=0 {\"type\":1,\"amount\":100,\"result\":0"), w.Log);
                Facade.Instance.SendNotification(GuildCommand.NAME, new ApplyFightAreaObj { manorID = 101, price = 60 }, "APPLY_AREA_FIGHT");
                Pump(() => guild.mGMIR?.manor_id == 101, w.Log);

                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!manor 4" });
                Pump(() => guild.manorStageInfo != null && guild.manorStageInfo.stage == 4, w.Log);
                Facade.Instance.SendNotification(GuildCommand.NAME, null, "GOTO_GUILD_AREA");
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2008"), w.Log);
                Assert.Null(guild.guildWarFightInfoResp);   // not while the scene loads (UIManager drops panels then)
                ProtocolManager.instance.SendMessage(12001, new MapEnterReq());   // as the loaded scene asks
                Pump(() => guild.guildWarFightInfoResp != null && guild.CurManorWarHpInfo != null && mobs[0] != null && w.Log().Contains("\"buffcid\":53,"), w.Log);
                var info = guild.guildWarFightInfoResp;
                Assert.Equal((PlayerManager.me.guild_id, "Hawks", 0, 200), ((long)info.attack_guild, info.attack_guild_name, info.defend_guild, info.defend_hp_max));
                Assert.Equal((200, 200), (guild.CurManorWarHpInfo.attack_hp, guild.CurManorWarHpInfo.defend_hp));
                var statue = mobs[0].mon_enter_info.Single(m => m.id == info.defend_boss);
                ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = statue.pos_x, pos_y = statue.pos_y, direction = 0, mode = 0 });
                for (int i = 0; i < 120 && guild.CurManorWarHpInfo.defend_hp > 0; i++)
                {
                    ProtocolManager.instance.SendMessage(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = statue.id });
                    ServerItemsTests.Pump(() => true);
                    System.Threading.Thread.Sleep(150);
                }
                Pump(() => w.Log().Contains("-> 40066 err=0 {\"result\":0,\"ranks\":[{\"rank\":1,\"player_id\":" + PlayerManager.me.id + ",\"damage\":200"), w.Log);
                Assert.Equal(200, guild.CurManorWarHpInfo.attack_hp);
                // The win brings the manor's first wave of sky chests (SceneChestInfoTbl rows 1 and 2) and, after the result, the call to them (40065).
                Pump(() => w.Log().Contains("-> 40065 err=0 {}") && w.Log().Contains("\"chest_box_enter_infos\":[{\"id\":"), w.Log);
                Assert.True(w.Log().IndexOf("-> 40065 err=0 {}") > w.Log().IndexOf("-> 40066 err=0"));

                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!manor 6" });
                Pump(() => guild.manorStageInfo.stage == 6, w.Log);
                proxy.GetManorListInfo();
                Pump(() => guild.MyGuildOwndManor != null, w.Log);
                Assert.Equal(101, guild.MyGuildOwndManor.manor_id);
                Assert.True(guild.mGMIR.manor_info.Single(m => m.manor_id == 101).capture_time > 0);
                var bag = new System.Collections.Generic.List<GoodsPlayerGoodsUpdateResp>();
                EventListener onBag = a => bag.Add((GoodsPlayerGoodsUpdateResp)a[1]);
                ProtocolManager.AddListener(15140, onBag);
                try
                {
                    proxy.GetGuildAreaGift();
                    Pump(() => bag.Count == 1, w.Log);
                    Assert.Equal(new[] { 400001L, 420001L }, bag[0].goods_list.Select(g => g.goods_id));
                    Assert.Equal(1, ((GuildManorAwardResp)ServerItemsTests.World.Ask(40042, null, 40042)[1]).result);
                }
                finally
                {
                    ProtocolManager.RemoveListener(15140, onBag);
                }

                // The steward's guardian (GuildAreaNPCPanelView's GET_GUILD_AREA_BOSS, 40043) comes into the manor the master stands in, once a day.
                Facade.Instance.SendNotification(GuildCommand.NAME, null, "GET_GUILD_AREA_BOSS");
                Pump(() => w.Log().Contains("-> 40043 err=0 {\"result\":0}") && w.Log().Contains("\"monster_id\":27,"), w.Log);
                ProtocolManager.instance.SendMessage(40043, null);
                Pump(() => w.Log().Contains("-> 40043 err=0 {\"result\":1}"), w.Log);

                // CampWarPanel's "manor" prompt (40065) takes the holder to its manor while the chests last.
                ProtocolManager.instance.SendMessage(40065, null);
                Pump(() => w.Log().Split(new[] { "-> 12003 err=0 {\"scene_id\":2008" }, StringSplitOptions.None).Length == 3, w.Log);
            }
            finally
            {
                ProtocolManager.RemoveListener(12102, onMobs);
                Facade.Instance.RemoveCommand(GuildCommand.NAME);
                Facade.Instance.RemoveProxy(GuildProxy.NAME);
            }
        }
    }

    /// <summary>
    /// Guild dungeon (NuggetsPanel): the dungeon of the character's level (DungeonTbl type 1004) is
    /// entered as the panel does (DUNGEONS_FLOOR_ENTER) and cleared, which uses its one entry
    /// (32022 with the guild home); a reset (32072) is refused while the entry is unused, and once it is
    /// used gives it back for the row's 20 diamonds.
    /// </summary>
    [Fact]
    public void GuildDungeonIsEnteredClearedAndReset()
    {
        using (var w = new ServerItemsTests.World("Digger"))
        {
            var guild = FoundAGuild(w, "!level 20");
            Assert.Equal(0, guild.mDGSSR.used_times);
            ProtocolManager.instance.SendMessage(32072, null);
            Pump(() => w.Log().Contains("-> 32072 err=1"), w.Log);

            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            using (new QuestJobsTests.DungeonsRegistered())
            {
                var cfg = dungeons.GetCurDungeonDataByLv(PlayerManager.me.lv, (int)DungeonsType.DUNGEON_GUILD);
                Assert.Equal(3101, cfg.dungeonId);
                var mobs = new MapMonsterSynResp[1];
                EventListener onMobs = a => mobs[0] = (MapMonsterSynResp)a[1];
                ProtocolManager.AddListener(12102, onMobs);
                try
                {
                    Facade.Instance.SendNotification(DungeonsCommand.NAME, new DungeonEnterReq { dungeon_id = cfg.dungeonId, dungeon_layer = (short)cfg.dungeonLayer }, "DUNGEONS_FLOOR_ENTER");
                    Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2001"), w.Log);
                    ProtocolManager.instance.SendMessage(12001, new MapEnterReq());
                    Pump(() => mobs[0] != null, w.Log);
                }
                finally
                {
                    ProtocolManager.RemoveListener(12102, onMobs);
                }
                QuestJobsTests.Slay(w, mobs[0].mon_enter_info);
                Pump(() => dungeons.GetSingleDungeonTimes(3101)?.times == 1, w.Log);
            }

            guild.GetGuildInfo();
            Pump(() => guild.mDGSSR.used_times == 1, w.Log);
            long gold = PlayerManager.me.gold;
            ProtocolManager.instance.SendMessage(32072, null);
            Pump(() => guild.mDGSSR.used_times == 0 && guild.mDGSSR.reset_times == 1, w.Log);
            Pump(() => PlayerManager.me.gold == gold - 20, w.Log);
        }
    }

    /// <summary>
    /// Guild skills: GuildSkillUnit's learn (40076) takes a level's first cost (GuildSkillDataTbl): skill 1
    /// (contribution) is refused with none, learnt after a coin donation (40005) and its bonus reaches
    /// GuildManager's properties and the power (PowercfgTbl weights: Max HP +50 is 5, Attack +10 is 10); skill 2 (coin) is learnt, and its level 2 is refused while the guild is
    /// below that row's guild level, though the coin suffices. The learnt levels come back with the
    /// guild's details (40075).
    /// </summary>
    [Fact]
    public void GuildSkillsAreLearntForContributionOrCoin()
    {
        using (var w = new ServerItemsTests.World("Sage"))
        {
            var guild = FoundAGuild(w, "!level 20");
            ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!money coin 1000" });
            Pump(() => PlayerManager.me.coin >= 1000, w.Log);
            Assert.Equal(new[] { 1, 2 }, guild.guildSkillIds);
            Assert.False(guild.CanLearnGuildSkill(guild.GetGuildSkillConfig(1, 1)));
            ProtocolManager.instance.SendMessage(40076, new GuildLearnSkillReq { id = 1 });
            Pump(() => w.Log().Contains("-> 40076 err=1"), w.Log);

            ProtocolManager.instance.SendMessage(40005, new DonateCurrencyReq { type = 1 });
            Pump(() => PlayerManager.me.donate == 10, w.Log);
            Assert.True(guild.CanLearnGuildSkill(guild.GetGuildSkillConfig(1, 1)));
            ProtocolManager.instance.SendMessage(40076, new GuildLearnSkillReq { id = 1 });
            Pump(() => guild.GetLearntGuildSkillLevel(1) == 1 && PlayerManager.me.donate == 0 && PlayerManager.me.power == 5, w.Log);
            Assert.Equal(50, guild.guildSkillProopertiesMap["hp_lim"]);

            int coin = PlayerManager.me.coin;
            ProtocolManager.instance.SendMessage(40076, new GuildLearnSkillReq { id = 2 });
            Pump(() => guild.GetLearntGuildSkillLevel(2) == 1 && PlayerManager.me.coin == coin - 200 && PlayerManager.me.power == 15, w.Log);
            ProtocolManager.instance.SendMessage(40076, new GuildLearnSkillReq { id = 2 });
            Pump(() => w.Log().Split(new[] { "-> 40076 err=1" }, StringSplitOptions.None).Length == 3, w.Log);
            Assert.Equal(1, guild.GetLearntGuildSkillLevel(2));
            Assert.Equal(coin - 200, PlayerManager.me.coin);

            guild.GetGuildInfo();
            Pump(() => w.Log().Contains("-> 40075 err=0 {\"skills\":[{\"id\":1,\"lv\":1},{\"id\":2,\"lv\":1}]}"), w.Log);
        }
    }
    /// <summary>
    /// Red envelopes: GuildRedPaperSendPanel's request (40078, GuildRedEnvolopeDataTbl row 2) takes its 200 diamonds, gives its
    /// reward goods and lands in the sender's GuildManager list; a member who joined (40009, approved as GuildProxy.ApplyPass
    /// does) gets it pushed and opens it (40079 op 1) for one share of 20 bound diamonds, listed as its taker; opening it again
    /// gives nothing more, and a send the purse cannot pay is refused with nothing taken.
    /// </summary>
    [Fact]
    public void RedEnvelopeIsSentAndAMemberTakesOneShare()
    {
        using (var w = new ServerItemsTests.World("Giver"))
        {
            var guild = FoundAGuild(w, "!level 40");
            using (var other = new ServerSocialTests.OtherPlayer(w.server.Port, "taker", "Taker"))
            {
                other.Send(40009, new JObject { ["gid"] = PlayerManager.me.guild_id });
                other.Wait(40009);
                ProtocolManager.instance.SendMessage(40007, new MemberManageReq { type = 2, pids = new[] { other.id } });
                other.Wait(40012);

                long gold = PlayerManager.me.gold;
                var bag = new System.Collections.Generic.List<GoodsPlayerGoodsUpdateResp>();
                EventListener onBag = a => bag.Add((GoodsPlayerGoodsUpdateResp)a[1]);
                ProtocolManager.AddListener(15140, onBag);
                try
                {
                    ProtocolManager.Send(40078, new GuildRedEnvolopeGiveReq { cfg_id = 2, greeting = "Good luck" });
                    Pump(() => guild.guildRedEnvolopes.Count == 1 && bag.Count == 1 && PlayerManager.me.gold == gold - 200, w.Log);
                }
                finally
                {
                    ProtocolManager.RemoveListener(15140, onBag);
                }
                Assert.Equal((900003L, 5), (bag[0].goods_list.Single().goods_id, (int)bag[0].goods_list.Single().total));
                var sent = guild.guildRedEnvolopes.Single();
                Assert.Equal(("Good luck", (byte)0), (sent.greeting, sent.state));

                var pushed = other.Wait(40078)["red_envolope"];
                Assert.Equal(((int)sent.id, "Giver", 0), ((int)pushed["id"], (string)pushed["sender_name"], (int)pushed["state"]));
                other.Send(40079, new JObject { ["id"] = sent.id, ["op"] = 1 });
                var taken = other.Wait(40079);
                Assert.Equal((1, "Taker"), ((int)taken["state"], (string)taken["detail"].Single()["nickname"]));
                Assert.Equal(20, (int)other.Last(13018)["change_list"].Single(c => (int)c["index"] == 7)["data"]);
                int moneyPushes = other.Count(13018);
                other.Send(40079, new JObject { ["id"] = sent.id, ["op"] = 1 });
                Pump(() => other.Count(40079) == 2, w.Log);
                Assert.Equal(moneyPushes, other.Count(13018));

                ProtocolManager.Send(40078, new GuildRedEnvolopeGiveReq { cfg_id = 2, greeting = "" });
                Pump(() => guild.guildRedEnvolopes.Count == 2, w.Log);
                ProtocolManager.Send(40078, new GuildRedEnvolopeGiveReq { cfg_id = 1, greeting = "" });
                Pump(() => w.Log().Contains("-> 40078 err=1"), w.Log);
                Assert.Equal((0L, 2), ((long)PlayerManager.me.gold, guild.guildRedEnvolopes.Count));
            }
        }
    }
}
