using System;
using System.Linq;
using NetProtocol;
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

    static GuildManager FoundAGuild(ServerItemsTests.World w, string level)
    {
        ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = level });
        ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!money gold 500" });
        Pump(() => w.Log().Contains("\"content\":\"!money gold 500\""), w.Log);
        Assert.Equal(0, ((GuildCreateResp)ServerItemsTests.World.Ask(40003, new GuildCreateReq { name = "Hawks" }, 40003)[1]).result);
        ManagerTemplate<RedPointManager>.instance.Init();
        var guild = ManagerTemplate<GuildManager>.instance;
        guild.Dispose();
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
    /// Manor war: the manor list (GuildProxy.GetManorListInfo, 40040) brings the war's stage (40045)
    /// into GuildManager: sign-up Monday to Friday, the fight on Saturday, rest on Sunday.
    /// </summary>
    [Fact]
    public void ManorListBringsTheWarStage()
    {
        using (var w = new ServerItemsTests.World("Lander"))
        {
            var guild = FoundAGuild(w, "!level 20");
            var proxy = new GuildProxy();
            Facade.Instance.RegisterProxy(proxy);
            try
            {
                proxy.GetManorListInfo();
                Pump(() => guild.manorStageInfo != null, w.Log);
            }
            finally
            {
                Facade.Instance.RemoveProxy(GuildProxy.NAME);
            }
            var day = DateTime.Now.DayOfWeek;
            Assert.Equal(day == DayOfWeek.Sunday ? 6 : day == DayOfWeek.Saturday ? 4 : 1, guild.manorStageInfo.stage);
            Assert.True(guild.manorStageInfo.time > 0);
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
            Facade.Instance.RegisterProxy(new DungeonsProxy());
            Facade.Instance.RegisterCommand(DungeonsCommand.NAME, typeof(DungeonsCommand));
            try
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
                foreach (var mob in mobs[0].mon_enter_info)
                {
                    ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = mob.pos_x, pos_y = mob.pos_y, direction = 0, mode = 0 });
                    for (int i = 0; i < 40 && !w.Log().Contains("\"del_mon_ids\":[" + mob.id + "]"); i++)
                    {
                        ProtocolManager.instance.SendMessage(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = mob.id });
                        ServerItemsTests.Pump(() => true);
                        System.Threading.Thread.Sleep(150);
                    }
                }
                Pump(() => dungeons.GetSingleDungeonTimes(3101)?.times == 1, w.Log);
            }
            finally
            {
                Facade.Instance.RemoveCommand(DungeonsCommand.NAME);
                Facade.Instance.RemoveProxy(DungeonsProxy.NAME);
            }

            guild.GetGuildInfo();
            Pump(() => guild.mDGSSR.used_times == 1, w.Log);
            long gold = PlayerManager.me.gold;
            ProtocolManager.instance.SendMessage(32072, null);
            Pump(() => guild.mDGSSR.used_times == 0 && guild.mDGSSR.reset_times == 1, w.Log);
            Pump(() => PlayerManager.me.gold == gold - 20, w.Log);
        }
    }
}
