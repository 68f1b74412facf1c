using System;
using System.Linq;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The quest and PvE/PvP jobs against the game-server stand-in: a new character logged in through
/// the client's own network (ServerItemsTests.World), then each job's own proxy, command or
/// manager sends what the game sends and the reply lands in the client's state.
/// </summary>
public class QuestJobsTests
{
    static void Pump(Func<bool> done) => ServerItemsTests.Pump(done);

    // Walks up to each monster (12002) and strikes it with the career's basic skill (14001) until it falls.
    internal static void Slay(ServerItemsTests.World w, System.Collections.Generic.IEnumerable<MonInfo> mobs)
    {
        foreach (var mob in mobs)
        {
            ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = mob.pos_x, pos_y = mob.pos_y, direction = 0, mode = 0 });
            for (int i = 0; i < 100 && !w.Log().Contains("\"del_mon_ids\":[" + mob.id + "]"); i++)
            {
                ProtocolManager.instance.SendMessage(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = mob.id });
                ServerItemsTests.Pump(() => true);
                System.Threading.Thread.Sleep(150);
            }
        }
    }

    /// <summary>The scene's monsters as MonsterManager keeps them (cleared as the scene change does) after SceneState's entry (12001).</summary>
    internal static MonInfo[] Mobs()
    {
        var mons = ManagerTemplate<MonsterManager>.instance;
        mons.Init();
        mons.reset();
        var scene = new SceneState();
        scene.HandleEvent(SceneState.EnterScene);
        Pump(() => mons.monEnterDict.Count > 0);
        scene.Dispose();
        return mons.monEnterDict.Values.ToArray();
    }

    /// <summary>DungeonsProxy and DungeonsCommand registered as the dungeons module does, until disposed.</summary>
    internal sealed class DungeonsRegistered : IDisposable
    {
        public DungeonsRegistered()
        {
            Facade.Instance.RegisterProxy(new DungeonsProxy());
            Facade.Instance.RegisterCommand(DungeonsCommand.NAME, typeof(DungeonsCommand));
        }

        public void Dispose()
        {
            Facade.Instance.RemoveCommand(DungeonsCommand.NAME);
            Facade.Instance.RemoveProxy(DungeonsProxy.NAME);
        }
    }

    /// <summary>
    /// Quests: the list TaskManager asks for holds the first main quest; accepting it (TaskCommand
    /// ACCEPT_TASK), talking to its NPC (TALK_FINISH, as TaskTalkView ends) and claiming it
    /// (REWARD_TASK) pays its coin and hands over the next quest of the chain.
    /// </summary>
    [Fact]
    public void MainQuestIsAcceptedTalkedAndRewardedAndTheNextFollows()
    {
        using (var w = new ServerItemsTests.World("Quester"))
        {
            var tasks = ManagerTemplate<TaskManager>.instance;
            tasks.Init();
            Facade.Instance.RegisterProxy(new TaskProxy());
            Facade.Instance.RegisterCommand(TaskCommand.NAME, typeof(TaskCommand));
            try
            {
                ProtocolManager.instance.SendMessage((int)ProtocolStatu.C_TASK_LIST, null);
                Pump(() => tasks.FindMainTask() != null);
                Assert.Equal(1001, tasks.FindMainTask().tid);
                Assert.Equal(TaskStatus.ACCEPT, tasks.FindMainTask().status);

                Facade.Instance.SendNotification(TaskCommand.NAME, 1001L, TaskCommand.ACCEPT_TASK);
                Pump(() => tasks.FindMainTask().status == TaskStatus.DOING);
                var talk = tasks.GetTaskDetail(1001).target[0];  // the Guard
                Facade.Instance.SendNotification(TaskCommand.NAME, talk, "TALK_FINISH");
                Pump(() => tasks.FindMainTask().status == TaskStatus.DONE);

                long coin = PlayerManager.me.coin;
                Facade.Instance.SendNotification(TaskCommand.NAME, 1001L, "REWARD_TASK");
                Pump(() => tasks.FindMainTask()?.tid == 1002);
                Pump(() => PlayerManager.me.coin == coin + 200);
                Assert.DoesNotContain(tasks.TaskList, t => t.tid == 1001);
                Assert.Equal(TaskStatus.DOING, tasks.FindMainTask().status);  // taken automatically
            }
            finally
            {
                Facade.Instance.RemoveCommand(TaskCommand.NAME);
                Facade.Instance.RemoveProxy(TaskProxy.NAME);
            }
        }
    }

    // An arena challenge as ArenaMediator sends it (ArenaCommand ARENA_REQ_CHALLENGE), fought in the fight view the arena
    // scene shows (its 19201 steps), up to its result view; the confirm (12803) takes the character back to town.
    static ArenaFightView ArenaFight(int rank)
    {
        var arena = ManagerTemplate<ArenaManager>.instance;
        var target = arena.ArenaFightList.Single(f => f.rank == rank);
        Facade.Instance.SendNotification(ArenaCommand.NAME, new ArenaFightReq { defense_id = target.player_id, defenseRank = rank }, ArenaProxy.ARENA_REQ_CHALLENGE);
        Pump(() => arena.targetPlayerInfo?.id == target.player_id && arena.nowFightingStatus?.nowStatus == 1);
        var view = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/Arena/AreanFightView") as UnityEngine.GameObject).GetComponent<ArenaFightView>();
        Pump(() => view.resultView.gameObject.activeSelf);
        UIEventListener.Get(view.resultView.confirmBtn.gameObject).onClick(view.resultView.confirmBtn.gameObject);
        return view;
    }

    static void InArena(string name, Action<ArenaManager> job)
    {
        using (var w = new ServerItemsTests.World(name))
        {
            var arena = ManagerTemplate<ArenaManager>.instance;
            arena.Init();
            Facade.Instance.RegisterProxy(new ArenaProxy());
            Facade.Instance.RegisterCommand(ArenaCommand.NAME, typeof(ArenaCommand));
            try
            {
                ProtocolManager.instance.SendMessage(19100);  // as ArenaManager.ReqArenaInfo
                Pump(() => arena.ArenaInfo != null);
                job(arena);
            }
            finally
            {
                Facade.Instance.RemoveCommand(ArenaCommand.NAME);
                Facade.Instance.RemoveProxy(ArenaProxy.NAME);
            }
        }
    }

    /// <summary>
    /// Arena: the character starts below the three mirrored guards; beating the rank-3 guard (level 1, a tie) shows the
    /// won result view, swaps the ranks, counts a win and logs the challenge (way 1, won, rank changed).
    /// </summary>
    [Fact]
    public void ArenaChallengeIsFoughtAndItsResultShown()
    {
        InArena("Gladiator", arena =>
        {
            Assert.Equal(4, arena.ArenaInfo.rank);
            var view = ArenaFight(3);
            Assert.True(view.resultView.ChallengeSucceed.activeSelf);
            Pump(() => arena.ArenaInfo.rank == 3);
            Assert.Equal(1, arena.ArenaInfo.win_count);
            var log = arena.ArenaFightLogList[0];
            Assert.Equal(new[] { 1, 1, 1 }, new int[] { log.way, log.result, log.is_rank_change });
        });
    }

    /// <summary>Arena rule: a loss (to the level-10 guard) shows the lost view, keeps the rank and ends the streak.</summary>
    [Fact]
    public void ArenaLossEndsTheStreak()
    {
        InArena("Loser", arena =>
        {
            ArenaFight(3);
            Pump(() => arena.ArenaInfo.win_count == 1);
            var view = ArenaFight(2);
            Assert.True(view.resultView.ChallengeFail.activeSelf);
            Pump(() => arena.ArenaInfo.win_count == 0);
            Assert.Equal(3, arena.ArenaInfo.rank);
            Assert.Equal(new[] { 2, 2 }, new int[] { arena.ArenaFightLogList[0].result, arena.ArenaFightLogList[0].is_rank_change });
        });
    }

    /// <summary>
    /// Bounty offers: at function 101's level 30 (GM) an offer (TaskcfgTbl type 3) and its colour reach TaskManager; the
    /// Elder's offer panel raises the colour for a bounty writ (OfferTaskView btnRefresh, 42017) and takes the offer
    /// (btnReceive, ACCEPT_TASK).
    /// </summary>
    [Fact]
    public void BountyOfferIsPostedRaisedAndTaken()
    {
        using (var w = new ServerItemsTests.World("Hunter"))
        {
            var items = ServerItemsTests.EnterWithBag(w);
            var tasks = ManagerTemplate<TaskManager>.instance;
            tasks.Init();
            ManagerTemplate<VipManager>.instance.Init();  // the day's offers count the VIP's
            Facade.Instance.RegisterProxy(new TaskProxy());
            Facade.Instance.RegisterCommand(TaskCommand.NAME, typeof(TaskCommand));
            try
            {
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!goods 850007 1" });
                Pump(() => items.SpecifyItemCount(850007) == 1);
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level 35" });
                Pump(() => tasks.getOfferTask() != null && tasks.dailyOfferTaskResp?.color == 1);
                var view = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/Task/OfferTask") as UnityEngine.GameObject).GetComponent<OfferTaskView>();
                UnityEngine.PlayerLoop.Run(2);
                UIEventListener.Get(view.btnRefresh.gameObject).onClick(view.btnRefresh.gameObject);
                Pump(() => tasks.dailyOfferTaskResp.color == 2 && items.SpecifyItemCount(850007) == 0);
                UIEventListener.Get(view.btnReceive.gameObject).onClick(view.btnReceive.gameObject);
                Pump(() => tasks.getOfferTask().status == TaskStatus.DOING);
            }
            finally
            {
                Facade.Instance.RemoveCommand(TaskCommand.NAME);
                Facade.Instance.RemoveProxy(TaskProxy.NAME);
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Escort: the escort lists come with the world-boss rewards asked for on entering the world (EscortManager keeps
    /// the common slot); opening the daily escort (21004, as DailyEscortPanel sends it) offers its
    /// cart, taking it (21005) starts a cargo, handing it in at the path's last NPC (EscortRewardPanel's
    /// btnGet) pays the cart's bounty and uses a try.
    /// </summary>
    [Fact]
    public void DailyEscortStartsAndIsHandedInForItsBounty()
    {
        using (var w = new ServerItemsTests.World("Carter"))
        {
            ManagerTemplate<TaskManager>.instance.Init();
            var escort = ManagerTemplate<EscortManager>.instance;
            escort.Init();
            Facade.Instance.RegisterProxy(new EscortProxy());
            Facade.Instance.RegisterCommand(EscortCommand.NAME, typeof(EscortCommand));
            try
            {
                ProtocolManager.instance.SendMessage(12903, null);  // as DungeonsManager asks on entering the world
                Pump(() => escort.OpendDailyEscort_common != null && escort.CachedPlayerCargos != null);
                Assert.Equal(0, escort.OpendDailyEscort_common.cargo_id);
                Assert.Equal(2, escort.DailyEscortCommonLeftTime);

                ProtocolManager.instance.SendMessage((int)ProtocolType.OpenDailyEscort, new OpenDailyEscortReq { id = 1 });
                Pump(() => escort.OpendDailyEscort_common.id == 1);
                Assert.Equal(501, escort.OpendDailyEscort_common.escort_id);
                ProtocolManager.instance.SendMessage((int)ProtocolType.StartDailyEscort, new StartDailyEscortReq { id = 1, escort_id = escort.OpendDailyEscort_common.id });
                Pump(() => escort.OpendDailyEscort_common.cargo_id != 0 && escort.CachedPlayerCargos.cargos.Length == 1);
                Assert.Equal(501, escort.CachedPlayerCargos.cargos[0].escort_id);

                // At the Guard, the path's last NPC, NpcManager opens the reward panel with the escort type; its btnGet hands the cart in.
                var panel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/DailyActivity/EscortRewardPanel") as UnityEngine.GameObject).GetComponent<EscortRewardPanel>();
                panel.SetFunType("1");
                Pump(() => panel.txtDec.text != "");
                Assert.Equal("The cargo arrived safely.", panel.txtDec.text);
                Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(panel.btnGet.transform)));
                Pump(() => escort.CachedPlayerCargos.cargos.Length == 0 && escort.OpendDailyEscort_common.times == 1);
                Assert.Equal(1, escort.DailyEscortCommonLeftTime);
                Assert.Contains("\"goods_id\":850005", w.Log());
            }
            finally
            {
                Facade.Instance.RemoveCommand(EscortCommand.NAME);
                Facade.Instance.RemoveProxy(EscortProxy.NAME);
            }
        }
    }

    /// <summary>
    /// Escort refresh (DailyEscortPanel's btnRefresh, 21006, one-key): a writ is spent and the better cart is offered, which
    /// EscortManager's common slot takes for the best quality.
    /// </summary>
    [Fact]
    public void EscortRefreshSpendsAWritForTheBetterCart()
    {
        using (var w = new ServerItemsTests.World("Reroller"))
        {
            var items = ServerItemsTests.EnterWithBag(w);
            ManagerTemplate<TaskManager>.instance.Init();
            var escort = ManagerTemplate<EscortManager>.instance;
            escort.Init();
            try
            {
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!goods 850006 1" });
                Pump(() => items.SpecifyItemCount(850006) == 1);
                ProtocolManager.instance.SendMessage((int)ProtocolType.OpenDailyEscort, new OpenDailyEscortReq { id = 1 });
                Pump(() => escort.OpendDailyEscort_common?.escort_id == 501);
                ProtocolManager.instance.SendMessage((int)ProtocolType.RefreshDailyEscort, new RefreshDailyEscortReq { id = 1, is_onekey = 1 });
                Pump(() => escort.OpendDailyEscort_common.escort_id == 502 && items.SpecifyItemCount(850006) == 0);
                Assert.True(escort.IsCurDailyEscortCommonMaxQualiyt);
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Dungeon: entering the personal dungeon as PersonalDungeonItem sends it (32001) moves the
    /// character to the dungeon's scene (12003); killing its wolves with the career's basic skill
    /// (14001) counts the run's progress (32009) and settles it (32018 state 2, 32008, 32068) into
    /// DungeonsManager, with one try used (32080); the HUD's quit goes back to town (DungeonsCommand DUNGEONS_QUIT).
    /// </summary>
    [Fact]
    public void PersonalDungeonIsClearedSettledAndLeft()
    {
        using (var w = new ServerItemsTests.World("Delver"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            using (new DungeonsRegistered())
            {
                Facade.Instance.SendNotification(DungeonsCommand.NAME, new DungeonEnterReq { dungeon_id = 3001, dungeon_layer = 1 }, DungeonsNotes.DUNGEONS_FLOOR_ENTER);  // as PersonalDungeonItem sends
                var mobs = Mobs();
                Assert.Equal(3, mobs.Length);
                Slay(w, mobs);
                ServerItemsTests.Pump(() => dungeons.nDungeonAccmplishedResp != null && dungeons.GetSingleDungeonTimes(3001)?.times == 1, w.Log);
                Assert.Equal(3001, dungeons.nDungeonAccmplishedResp.dungeon_id);
                Assert.True(dungeons.IsDungeonOver);

                // The quit button of the dungeon's HUD (DungeonScenePlane.TryEnterTown).
                Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_QUIT");
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"));
            }
        }
    }

    /// <summary>
    /// Main-line chapters (DungeonsPanel): the chapters come from MainLineDungeonAwardTbl, the stand-in's
    /// main-line state (32007) arrives with the lists asked for on entering the world; chapter 1 is
    /// reached and chapter 2 not; the chapter map's start button enters stage 1 (DUNGEONS_FLOOR_ENTER),
    /// its wolves fall, and the cleared stage with its stars and today's entry is in the chapter's state,
    /// which opens chapter 2.
    /// </summary>
    [Fact]
    public void MainLineStageClearedShowsInItsChapter()
    {
        using (var w = new ServerItemsTests.World("Chapter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            using (new QuestJobsTests.DungeonsRegistered())
            {
                ProtocolManager.instance.SendMessage(12903, null);
                Pump(() => dungeons.mianChapterInfo != null);
                Assert.Equal(2, dungeons.AllMaxChapter());
                Assert.Empty(dungeons.getChapterInfo(1).dungeon_layers);
                Assert.Null(dungeons.getChapterInfo(2));
                Assert.Equal(1, dungeons.GetCurChapterFirstDungeonID(1));

                Facade.Instance.SendNotification(DungeonsCommand.NAME, new DungeonEnterReq { dungeon_id = 1, dungeon_layer = 0 }, DungeonsNotes.DUNGEONS_FLOOR_ENTER);
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2001"));
                var mobs = Mobs();
                Slay(w, mobs);
                ServerItemsTests.Pump(() => dungeons.getDungeonLayer(1) != null, w.Log);
                Assert.Equal(3, dungeons.getChapterInfo(1).dungeon_layers.Single().layer);
                Assert.Equal(1, dungeons.getDungeonCiShu(1));
                Assert.NotNull(dungeons.getChapterInfo(2));
            }
        }
    }

    /// <summary>
    /// Events hub, rune mine: the mine's state and tries come on entering the world (DungeonsManager keeps them); at the
    /// mine's level 40 (GM), entering as GoldMinerPanel does (DungeonsCommand ENTER_GOLDEN_MINE, 12006) moves the
    /// character into the mine and uses a try; the overlay's leave (DUNGEONS_BOSSHOME_LEAVE, 32021) brings it back.
    /// </summary>
    [Fact]
    public void RuneMineIsEnteredFromLevel40AndLeft()
    {
        using (var w = new ServerItemsTests.World("Miner"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            using (new QuestJobsTests.DungeonsRegistered())
            {
                ProtocolManager.instance.SendMessage(12903, null);
                Pump(() => dungeons.timesResp != null && dungeons.stateResp != null);
                Assert.Equal(1, dungeons.stateResp.state);
                Assert.Equal(0, dungeons.timesResp.times);
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level 40" });
                ServerItemsTests.Pump(() => w.Log().Contains("{\"index\":15,\"data\":40}"), w.Log);
                Facade.Instance.SendNotification(DungeonsCommand.NAME, new GoldenMineEnterReq(), DungeonsNotes.ENTER_GOLDEN_MINE);
                Pump(() => dungeons.timesResp.times == 1);
                Assert.Contains("-> 12003 err=0 {\"scene_id\":2003", w.Log());

                Facade.Instance.SendNotification(DungeonsCommand.NAME, null, DungeonsNotes.DUNGEONS_BOSSHOME_LEAVE);
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"));
            }
        }
    }

    /// <summary>
    /// Events hub, PK King: its schedule (12008, from the stand-in's clock and the activity's times) comes with the lists asked
    /// for on entering the world (DungeonsManager keeps it); at function 84's level 40, entering as KingOfPkView does
    /// (DungeonsCommand ENTER_PK, 12007) in a round (stage 2) moves the character to the PK scene and the leave
    /// (DUNGEONS_BOSSHOME_LEAVE, 32021) brings it back to town.
    /// </summary>
    [Fact]
    public void PkKingIsEnteredInItsRoundFromLevel40AndLeft()
    {
        using (var w = new ServerItemsTests.World("Champion"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            using (new QuestJobsTests.DungeonsRegistered())
            {
                ProtocolManager.instance.SendMessage(12903, null);
                Pump(() => dungeons.pkSceneStageResp != null);
                int stage = dungeons.pkSceneStageResp.stage;
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level 40" });
                ServerItemsTests.Pump(() => w.Log().Contains("{\"index\":15,\"data\":40}"), w.Log);
                Facade.Instance.SendNotification(DungeonsCommand.NAME, new PkMapEnterReq(), DungeonsNotes.ENTER_PK);
                if (stage == 2)
                {
                    Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2005"));
                    Facade.Instance.SendNotification(DungeonsCommand.NAME, null, DungeonsNotes.DUNGEONS_BOSSHOME_LEAVE);
                    Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"));
                }
                else
                    Assert.Equal(0, stage);
            }
        }
    }
    /// <summary>
    /// Daily (bounty) quests, NewTaskPanel's bounty tab (BangHuiTask): at function 103's level 30 (GM) the first daily quest
    /// and the run's state (42014) reach TaskManager; accepting it (ACCEPT_TASK) takes it, claiming it undone is refused;
    /// the star reroll (42009, as BangHuiTask sends it) pays the table's refresh cost and raises the stars; finishing the
    /// day's runs at once (42012) with no bound gold is refused with the client's tip, with it the runs are paid
    /// (42008), the quest goes and the run reads 5/5.
    /// </summary>
    [Fact]
    public void DailyQuestRunIsRerolledAndFinishedAtOnce()
    {
        using (var w = new ServerItemsTests.World("Hunter"))
        {
            var tasks = ManagerTemplate<TaskManager>.instance;
            tasks.Init();
            Facade.Instance.RegisterProxy(new TaskProxy());
            Facade.Instance.RegisterCommand(TaskCommand.NAME, typeof(TaskCommand));
            try
            {
                ProtocolManager.instance.SendMessage((int)ProtocolStatu.C_TASK_LIST, null);
                Pump(() => tasks.GetBangHuiTaskData() != null);
                Assert.Null(tasks.getBangHuiTaskInfo());  // below level 30

                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level 30" });
                Pump(() => tasks.getBangHuiTaskInfo() != null);
                Assert.Equal(1201, tasks.getBangHuiTaskInfo().tid);
                Assert.Equal(0, tasks.GetBangHuiTaskData().finish_times);
                Assert.Equal(5, tasks.GetBangHuiTaskData().max_times);

                Facade.Instance.SendNotification(TaskCommand.NAME, 1201L, TaskCommand.ACCEPT_TASK);
                Pump(() => tasks.getBangHuiTaskInfo().status == TaskStatus.DOING);
                Facade.Instance.SendNotification(TaskCommand.NAME, "12010", "REWARD_TASK_SPEC");
                Pump(() => w.Log().Contains("-> 42002 err=0 {\"result\":1}"));

                int star = tasks.GetBangHuiTaskData().star;
                long coin = PlayerManager.me.coin;
                ProtocolManager.instance.SendMessage(42009, null);
                Pump(() => PlayerManager.me.coin == coin - 500);
                Pump(() => tasks.GetBangHuiTaskData().star > star);

                ProtocolManager.instance.SendMessage(42012, new DailyTaskOneKeyReq());
                Pump(() => w.Log().Contains("\"tips_id\":261"));
                Assert.Equal(0, tasks.GetBangHuiTaskData().finish_times);

                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!money bind_gold 50" });
                Pump(() => PlayerManager.me.bind_gold == 50);
                coin = PlayerManager.me.coin;
                ProtocolManager.instance.SendMessage(42012, new DailyTaskOneKeyReq());
                Pump(() => tasks.GetBangHuiTaskData().finish_times == 5);
                ServerItemsTests.Pump(() => tasks.getBangHuiTaskInfo() == null && PlayerManager.me.coin >= coin + 5 * 240, w.Log);
                Assert.Equal(0, PlayerManager.me.bind_gold);
                Assert.Contains("-> 42008 err=0", w.Log());
            }
            finally
            {
                Facade.Instance.RemoveCommand(TaskCommand.NAME);
                Facade.Instance.RemoveProxy(TaskProxy.NAME);
            }
        }
    }
    /// <summary>
    /// Field bosses (the events hub's boss tab, BossSearchView): the boss counts BossSearchView asks for (12607) reach
    /// DungeonsManager with both field bosses up; after the Guard's travel to the field the Wolf King is struck down with
    /// the career's basic skill, and the next count reads it as killed (isKillBoss) with its respawn time, the reliveTime
    /// of its row after the kill, while the Boar Lord is still up.
    /// </summary>
    [Fact]
    public void FieldBossKillIsCountedWithItsRespawnTime()
    {
        using (var w = new ServerItemsTests.World("Slayer"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            int killTime;
            ProtocolManager.instance.SendMessage(NetProtocol.CommandCode.OUTDOOR_MAP_BOSS_COUNT_REQ, null);
            Pump(() => dungeons.nOmbc != null);
            Assert.False(dungeons.isKillBoss(1002, 241, out killTime));

            new NPCProxy().PushProtal(new MapNpcTransferReq { transfer_id = 1, transfer_type = 1, param = 102 });  // the Guard's travel
            var mobs = Mobs();
            var boss = mobs.Single(m => m.monster_id == 31);  // MonDataTbl index 31, the Wolf King
            long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Slay(w, new[] { boss });
            var old = dungeons.nOmbc;
            ProtocolManager.instance.SendMessage(NetProtocol.CommandCode.OUTDOOR_MAP_BOSS_COUNT_REQ, null);
            ServerItemsTests.Pump(() => dungeons.nOmbc != old, w.Log);
            Assert.True(dungeons.isKillBoss(1002, 241, out killTime));
            Assert.InRange(killTime, before + 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60);
            Assert.False(dungeons.isKillBoss(1002, 242, out killTime));
        }
    }

    /// <summary>
    /// Underground palace bosses (its scene's monster list, UndergroundPalaceMonsterListPanel, reads them through
    /// DungeonsManager.isKillBoss): after entering the palace (32078, as UndergroundPalacePanel's btnGo sends) the
    /// Palace Lord is struck down with the career's basic skill, and the kill itself pushes the boss counts (12607,
    /// unasked) that read it as killed with its row's respawn time, while the Palace Warden is still up.
    /// </summary>
    [Fact]
    public void PalaceBossKillIsPushedWithItsRespawnTime()
    {
        using (var w = new ServerItemsTests.World("Delver"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            int killTime;
            ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level 20" });
            Pump(() => PlayerManager.me.lv == 20);
            dungeons.EnterUndergroundPalace();  // UndergroundPalacePanel's btnGo
            var mobs = Mobs();
            var boss = mobs.Single(m => m.monster_id == 53);  // MonDataTbl index 53, the Palace Lord
            long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Slay(w, new[] { boss });
            Pump(() => dungeons.nOmbc != null);
            Assert.True(dungeons.isKillBoss(2012, 272, out killTime));
            Assert.InRange(killTime, before + 120, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 120);
            Assert.False(dungeons.isKillBoss(2012, 273, out killTime));
        }
    }

    /// <summary>
    /// Entering the world: the first scene load's 12903 (DungeonsManager.LoadScene) brings the world-entry pushes, the gold
    /// mine's tries before its state (whose red point reads them); a later scene load's gets only the boss's reward tiers,
    /// so the gold-mine state (and its double-output popup) is not pushed again.
    /// </summary>
    [Fact]
    public void WorldEntryPushesComeWithTheFirstSceneLoadOnly()
    {
        using (var w = new ServerItemsTests.World("Roamer"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            ProtocolManager.instance.SendMessage(12903, null);
            Pump(() => dungeons.stateResp != null && dungeons.bossTimeResp != null);
            Assert.NotNull(dungeons.timesResp);
            Assert.True(w.Log().IndexOf("-> 13327") < w.Log().IndexOf("-> 13326"));

            dungeons.stateResp = null;
            ProtocolManager.instance.SendMessage(12903, null);
            Pump(() => w.Log().Split("-> 12903").Length == 3);
            UnityEngine.PlayerLoop.Run(5);
            Assert.Null(dungeons.stateResp);
        }
    }

    /// <summary>
    /// Events hub, world boss: its damage tiers (12903, as WorldBossRewardPanel asks) stay unclaimable before any damage;
    /// once it is open (!worldboss, 12801), the join (CampWarCommand CAMPWAR_JOIN_REQ, as
    /// WorldBossView's nGo sends) brings a level-30 character to its Molten Fort, the hits on its boss rank the character
    /// (32056); the way back to town (12802) is answered, and the 200-damage tier becomes claimable and WorldBossRewardPanel's
    /// claim-all pays it into the bag and shows it claimed.
    /// </summary>
    [Fact]
    public void WorldBossDamageUnlocksItsRewardTier()
    {
        using (var w = new ServerItemsTests.World("Titan"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            var items = ServerItemsTests.EnterWithBag(w);
            Facade.Instance.RegisterProxy(new CampWarProxy());
            Facade.Instance.RegisterCommand(CampWarCommand.NAME, typeof(CampWarCommand));
            try
            {
                ProtocolManager.instance.SendMessage(12903, null);
                Pump(() => dungeons.GetWorldBossReward(200) != null && dungeons.nWBOSR != null);
                Assert.Equal(0, dungeons.GetWorldBossReward(200).status);

                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level 30" });
                ServerItemsTests.Pump(() => w.Log().Contains("{\"index\":15,\"data\":30}"), w.Log);
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!worldboss" });
                Pump(() => dungeons.nWBOSR.state == 2);
                Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_JOIN_REQ");
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2011"));

                var mobs = Mobs();
                var boss = mobs.Single(m => m.monster_id == 51);  // MonDataTbl index 51, the Molten Tyrant
                ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = boss.pos_x, pos_y = boss.pos_y, direction = 0, mode = 0 });
                for (int i = 0; i < 200 && (dungeons.nWBRR == null || dungeons.nWBRR.rank_me.hurt < 200); i++)
                {
                    ProtocolManager.instance.SendMessage(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = boss.id });
                    ServerItemsTests.Pump(() => true);
                    System.Threading.Thread.Sleep(150);
                }
                Pump(() => dungeons.nWBRR.rank_me.hurt >= 200);
                Assert.Equal(1, dungeons.nWBRR.rank_me.order);
                MapSceneManager.curMapID = 2011;  // as the Molten Fort's load sets it
                ManagerTemplate<PlayerManager>.instance.ChangeScene(1001);  // DungeonScenePlane.TryEnterTown's way back
                Pump(() => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"));

                ProtocolManager.instance.SendMessage(12903, null);
                Pump(() => dungeons.GetWorldBossReward(200).status == 1);
                Assert.Equal(0, dungeons.GetWorldBossReward(1000).status);
                var view = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/ExcitingAct/WorldBossRewardPanel") as UnityEngine.GameObject).GetComponent<WorldBossRewardView>();
                UnityEngine.PlayerLoop.Run(2);
                Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(view.btnGetAll.transform)));
                Pump(() => dungeons.GetWorldBossReward(200).status == 2 && items.SpecifyItemCount(800001) == 2);
            }
            finally
            {
                ServerItemsTests.LeaveBag();
                Facade.Instance.RemoveCommand(CampWarCommand.NAME);
                Facade.Instance.RemoveProxy(CampWarProxy.NAME);
            }
        }
    }
}
