using System;
using System.Linq;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;
using static CrossBattleTests;

/// <summary>
/// The quest and PvE/PvP jobs for a new character in the town (WaysInTests.Town) on a stand-in of its own: each job's own
/// view, HUD button, proxy, command or manager sends what the game sends and the test reads what the client made of the reply.
/// </summary>
public class QuestJobsTests
{
    /// <summary>The scene the scene change (12003, TownProxy) has loaded.</summary>
    internal static void InScene(long id) => Until(() => MapSceneManager.curMapID == id && !MapSceneManager.instance.isLoadingScene, "scene " + id);

    /// <summary>The HUD's auto-attack: the hero walks to the scene's monsters and strikes them (12002, 14001) until it is turned off.</summary>
    internal static void AutoAttack(WaysInTests.Town town) => Click(town.Ui.actionButtonGroup.btnAutoATK);

    /// <summary>A panel as UIManager opens it, with the view of type T it holds.</summary>
    internal static T Show<T>(string path, string param = "") where T : UnityEngine.Component
    {
        UIManager.instance.ShowUIPanel(path, true, param);
        return Shown<T>();
    }

    internal static T Shown<T>(Func<T, bool> which = null) where T : UnityEngine.Component => Until(() =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy && (which == null || which(c))), typeof(T).Name);

    internal static void Level(int level)
    {
        Gm("!level " + level);
        // The functions the level opens (31001) may come a frame after the level (13018); requests wait on them.
        var me = PlayerManager.instance;
        Until(() => PlayerManager.me.lv == level && Enumerable.Range(1, 200).All(id => me.GetFmOpenLv(id) is int lv && (lv == 0 || lv > level || me.CheckOwnFunction(id))), "level " + level);
    }

    /// <summary>A leave (the dungeon HUD's quit, DUNGEONS_QUIT, or an overlay's) back to town.</summary>
    internal static void Quit(string note = DungeonsNotes.DUNGEONS_QUIT)
    {
        Dungeons(note);
        InScene(1001);
    }

    internal static void Dungeons(string note, object body = null) => Facade.Instance.SendNotification(DungeonsCommand.NAME, body, note);

    /// <summary>
    /// Quests: the list TaskManager asks for holds the first main quest; accepting it (TaskCommand ACCEPT_TASK), talking to its
    /// NPC (TALK_FINISH, as TaskTalkView ends) and claiming it (REWARD_TASK) pays its coin and hands over the next quest.
    /// </summary>
    [Fact]
    public void MainQuestIsAcceptedTalkedAndRewardedAndTheNextFollows()
    {
        using (new WaysInTests.Town("quester"))
        {
            var tasks = ManagerTemplate<TaskManager>.instance;
            Assert.Equal(1001, tasks.FindMainTask().tid);
            Facade.Instance.SendNotification(TaskCommand.NAME, 1001L, TaskCommand.ACCEPT_TASK);
            Until(() => tasks.FindMainTask().status == TaskStatus.DOING, "the quest taken");
            Facade.Instance.SendNotification(TaskCommand.NAME, tasks.GetTaskDetail(1001).target[0], "TALK_FINISH");  // the Guard
            Until(() => tasks.FindMainTask().status == TaskStatus.DONE, "the talk");
            long coin = PlayerManager.me.coin;
            Facade.Instance.SendNotification(TaskCommand.NAME, 1001L, "REWARD_TASK");
            Until(() => tasks.FindMainTask()?.tid == 1002 && tasks.FindMainTask().status == TaskStatus.DOING && PlayerManager.me.coin == coin + 200, "the next quest");
        }
    }

    // An arena challenge as ArenaMediator sends it (ArenaCommand ARENA_REQ_CHALLENGE), fought in the fight view the arena
    // scene shows (its 19201 steps) with the HUD in its arena style (TownUI.SetToStyleArena puts the potion aside), up to its
    // result view; the confirm (12803) takes the character back to town, whose HUD style brings the potion back.
    static ArenaFightView ArenaFight(int rank)
    {
        var target = ManagerTemplate<ArenaManager>.instance.ArenaFightList.Single(f => f.rank == rank);
        var potion = UIManager.instance.MainMenuUI.actionButtonGroup.btnPotion.transform;
        var home = potion.localPosition;
        Facade.Instance.SendNotification(ArenaCommand.NAME, new ArenaFightReq { defense_id = target.player_id, defenseRank = rank }, ArenaProxy.ARENA_REQ_CHALLENGE);
        var view = Shown<ArenaFightView>();
        Assert.Equal(home + 10000f * UnityEngine.Vector3.one, potion.localPosition);
        Until(() => view.resultView.gameObject.activeSelf, "the result");
        Click(view.resultView.confirmBtn);
        InScene(1001);
        Assert.Equal(home, potion.localPosition);
        return view;
    }

    static void InArena(string name, Action<ArenaManager> job)
    {
        using (new WaysInTests.Town(name))
        {
            var arena = ManagerTemplate<ArenaManager>.instance;
            Level(20);  // the arena's
            arena.ReqArenaInfo();
            Until(() => arena.ArenaInfo != null, "the ranking");
            job(arena);
        }
    }

    /// <summary>
    /// Arena: the character starts below the three mirrored guards; beating the rank-3 guard (level 1) shows the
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
            Until(() => arena.ArenaInfo.rank == 3, "the ranks swapped");
            Assert.Equal(1, arena.ArenaInfo.win_count);
            var log = arena.ArenaFightLogList[0];
            Assert.Equal(new[] { 1, 1, 1 }, new int[] { log.way, log.result, log.is_rank_change });
        });
    }

    /// <summary>Arena rule: a loss (to the level-30 guard at the top) shows the lost view, keeps the rank and ends the streak.</summary>
    [Fact]
    public void ArenaLossEndsTheStreak()
    {
        InArena("Loser", arena =>
        {
            ArenaFight(3);
            Until(() => arena.ArenaInfo.win_count == 1, "the win");
            var view = ArenaFight(1);
            Assert.True(view.resultView.ChallengeFail.activeSelf);
            Until(() => arena.ArenaInfo.win_count == 0, "the streak ended");
            Assert.Equal(3, arena.ArenaInfo.rank);
            Assert.Equal(new[] { 2, 2 }, new int[] { arena.ArenaFightLogList[0].result, arena.ArenaFightLogList[0].is_rank_change });
        });
    }

    /// <summary>
    /// Bounty offers: at function 101's level 30 an offer (TaskcfgTbl type 3) and its colour reach TaskManager; the Elder's
    /// offer panel (OfferTaskView) raises the colour for a bounty writ (btnRefresh, 42017) and takes the offer (btnReceive).
    /// </summary>
    [Fact]
    public void BountyOfferIsPostedRaisedAndTaken()
    {
        using (new WaysInTests.Town("offerer"))
        {
            var tasks = ManagerTemplate<TaskManager>.instance;
            Gm("!goods 850007 1");
            Level(35);
            Until(() => ItemManager.instance.SpecifyItemCount(850007) == 1 && tasks.getOfferTask() != null && tasks.dailyOfferTaskResp?.color == 1, "the offer");
            var view = Show<OfferTaskView>("UI/Prefab/Task/OfferTask");
            Click(view.btnRefresh);
            Until(() => tasks.dailyOfferTaskResp.color == 2 && ItemManager.instance.SpecifyItemCount(850007) == 0, "the colour raised");
            Click(view.btnReceive);
            Until(() => tasks.getOfferTask().status == TaskStatus.DOING, "the offer taken");
        }
    }

    /// <summary>Bounty offer's tracker entry (TaskShortcutInfo): the offer taken in the town, its entry asks for the scene of its
    /// wolves (PlayerManager.ChangeScene, 12802) and the hero is taken there, at the end of the portal into it (12003).</summary>
    [Fact]
    public void BountyOfferTrackerEntryTakesTheHeroToItsScene()
    {
        using (new WaysInTests.Town("tracker"))
        {
            var tasks = ManagerTemplate<TaskManager>.instance;
            Level(35);
            Until(() => tasks.getOfferTask() != null && tasks.dailyOfferTaskResp != null, "the offer");
            Click(Show<OfferTaskView>("UI/Prefab/Task/OfferTask").btnReceive);
            Until(() => tasks.getOfferTask().status == TaskStatus.DOING, "the offer taken");
            Click(TaskShortcutInfo.Instance().btnOfferTask);
            InScene(1010001);
            Assert.Equal(new UnityEngine.Vector2(5, 20), PlayerManager.heroVO.curGridPos);
        }
    }

    /// <summary>
    /// Daily escort (DailyEscortPanel, with the escort lists that come on entering the world): the panel opens the day's cart
    /// (21004), its start (21005) loads the cargo, and at the Guard, the path's last NPC, EscortRewardPanel's btnGet hands it
    /// in for the cart's bounty and a try is used. The Elder's letter escort (event 1021) then shows in the tracker's info entry.
    /// </summary>
    [Fact]
    public void DailyEscortStartsAndIsHandedInForItsBounty()
    {
        using (new WaysInTests.Town("carter"))
        {
            var escort = ManagerTemplate<EscortManager>.instance;
            Level(30);
            Assert.Equal(2, escort.DailyEscortCommonLeftTime);
            var panel = Show<DailyEscortPanel>("UI/Prefab/DailyActivity/DailyEscort");
            Until(() => escort.OpendDailyEscort_common.escort_id == 501 && panel.btnGet.isEnabled, "the cart");
            Click(panel.btnGet);
            if (panel.tishiView.gameObject.activeInHierarchy)
                Click(panel.tishiView.nBtTwo);  // started outside the double hours
            Until(() => escort.CachedPlayerCargos.cargos.Length == 1, "the cargo");
            var reward = Show<EscortRewardPanel>("UI/Prefab/DailyActivity/EscortRewardPanel", "1");
            Assert.Equal("The cargo arrived safely.", reward.txtDec.text);
            Click(reward.btnGet);
            Until(() => escort.CachedPlayerCargos.cargos.Length == 0 && ItemManager.instance.SpecifyItemCount(850005) > 0, "the bounty");
            Assert.Equal(1, escort.DailyEscortCommonLeftTime);
            Show<DailyEscortPanel>("UI/Prefab/DailyActivity/DailyEscort").UpdateData(1021);  // the Elder's letter escort
            var letter = TaskShortcutInfo.Instance().dailyEscortTaskView_info;
            Until(() => escort.OpendDailyEscort_info.id == 2 && letter.gameObject.activeInHierarchy, "the letter in the tracker");
            Assert.Equal("Letter escort: Find Elder to accept", letter.label_title.text + ": " + letter.label_context.text);
        }
    }

    /// <summary>
    /// Letter escort (the Elder's event 1021): the letter opened (21004), the hero is walked to the Elder, its path's first NPC,
    /// who hands it over (NpcManager.ClickNpc, 21005), then to the Shopkeeper, the last, where EscortRewardPanel's btnGet hands
    /// it in (21001) for its bounty and the day's letter is used.
    /// </summary>
    [Fact]
    public void LetterEscortIsTakenAtTheElderAndHandedInAtTheShopkeeper()
    {
        using (new WaysInTests.Town("courier"))
        {
            var escort = ManagerTemplate<EscortManager>.instance;
            Level(30);
            Show<DailyEscortPanel>("UI/Prefab/DailyActivity/DailyEscort").UpdateData(1021);
            var reward = Shown<EscortRewardPanel>();
            var letter = TaskShortcutInfo.Instance().dailyEscortTaskView_info;
            Assert.StartsWith("Letter escort: Hand the letter to Shopkeeper", letter.label_title.text + ": " + letter.label_context.text);
            Assert.Equal("The letter arrived safely.", reward.txtDec.text);
            Click(reward.btnGet);
            Until(() => escort.CachedPlayerCargos.cargos.Length == 0 && ItemManager.instance.SpecifyItemCount(850005) == 1, "the bounty");
            Assert.False(escort.IsDailyEscortInfoTimesEnough);
        }
    }

    /// <summary>
    /// A click on the tracker's letter entry at the Shopkeeper asks for the open reward panel again; after the hand-in it
    /// does not come back (blank, its cargo gone), and the day's second letter is refused with its tip.
    /// </summary>
    [Fact]
    public void LetterHandedInAfterATrackerClickAndTheDaysSecondRefused()
    {
        using (new WaysInTests.Town("letterer"))
        {
            Level(30);
            Show<DailyEscortPanel>("UI/Prefab/DailyActivity/DailyEscort").UpdateData(1021);
            var reward = Shown<EscortRewardPanel>();
            Click(TaskShortcutInfo.Instance().dailyEscortTaskView_info.btnDailyEscort);
            Click(reward.btnGet);
            Until(() => ItemManager.instance.SpecifyItemCount(850005) == 1, "the bounty");
            UnityEngine.PlayerLoop.Run(3);
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<EscortRewardPanel>(), p => p.gameObject.activeInHierarchy);
            Show<DailyEscortPanel>("UI/Prefab/DailyActivity/DailyEscort").UpdateData(1021);
            Tip("No letter escort tries left today.");
        }
    }

    /// <summary>
    /// Before a letter, the tracker's letter entry opens the events hub on the letter's tab (activity 9); a hero already at
    /// the Elder takes the letter (21005) as the Elder's Letter button opens it (21004), its arrival coming at once.
    /// </summary>
    [Fact]
    public void LetterTabFromTheTrackerAndTheLetterTakenByAHeroAtTheElder()
    {
        using (new WaysInTests.Town("standby"))
        {
            Level(30);
            Click(TaskShortcutInfo.Instance().dailyEscortTaskView_info.btnDailyEscort);
            var tab = Shown<ExctingPanel>().nDailyEscortTog_info;
            Assert.True(tab.value && tab.gameObject.activeInHierarchy);
            NpcManager.instance.GuideToNpcNearPos(101);
            Click(Shown<NpcPanel>().PanelType[3]);
            Until(() => ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info.cargo_id != 0, "the letter taken");
        }
    }

    /// <summary>Escort refresh (DailyEscortPanel's btnRefresh, one-key, 21006): a writ is spent for the best cart.</summary>
    [Fact]
    public void EscortRefreshSpendsAWritForTheBetterCart()
    {
        using (new WaysInTests.Town("reroller"))
        {
            var escort = ManagerTemplate<EscortManager>.instance;
            Gm("!goods 850006 1");
            Level(30);
            Until(() => ItemManager.instance.SpecifyItemCount(850006) == 1, "the writ");
            var panel = Show<DailyEscortPanel>("UI/Prefab/DailyActivity/DailyEscort");
            Until(() => escort.OpendDailyEscort_common?.escort_id == 501, "the cart");
            Click(panel.btnRefresh);
            Until(() => escort.OpendDailyEscort_common.escort_id == 502 && ItemManager.instance.SpecifyItemCount(850006) == 0, "the better cart");
            Assert.True(escort.IsCurDailyEscortCommonMaxQualiyt);
        }
    }

    /// <summary>
    /// Personal dungeon: entering it as PersonalDungeonItem sends it (32001) loads its scene; the wolves fall to the
    /// auto-attack and the run is settled into DungeonsManager with a try used, its rewards (the spoils and the potions picked up on the
    /// way) shown by colour and then level; the HUD's quit (DUNGEONS_QUIT) goes back to town.
    /// </summary>
    [Fact]
    public void PersonalDungeonIsClearedSettledAndLeft()
    {
        using (var town = new WaysInTests.Town("delver"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Dungeons(DungeonsNotes.DUNGEONS_FLOOR_ENTER, new DungeonEnterReq { dungeon_id = 3001, dungeon_layer = 1 });
            InScene(2001);
            foreach (int potion in new[] { 400001, 400003, 400002 })   // picked up: small HP (level 1), small MP (1), large HP (10)
                Gm("!goods " + potion + " 1");
            Until(() => ItemManager.instance.SpecifyItemCount(400002) == 1, "the potions");
            AutoAttack(town);
            Until(() => dungeons.IsDungeonOver && dungeons.GetSingleDungeonTimes(3001)?.times == 1, "the run settled");
            Assert.Equal(3001, dungeons.nDungeonAccmplishedResp.dungeon_id);
            var grid = Shown<DungeonScenePlane>().nEndCoputePlane.mGridItem;
            Until(() => grid.GetComponentsInChildren<CommonItemSlot>().Length == 4, "the spoils and the potions");
            Assert.Equal(new[] { 850004, 400002, 400001, 400003 }, grid.GetComponentsInChildren<CommonItemSlot>().Select(c => c.Item.itemcfg.id));
            Quit();
        }
    }

    /// <summary>
    /// Main-line chapters (DungeonsPanel): the main-line state (32007) comes on entering the world: chapter 1 is reached and
    /// chapter 2 not (its current stage the first); stage 1 (DUNGEONS_FLOOR_ENTER) is cleared and its stars and today's entry
    /// open chapter 2.
    /// </summary>
    [Fact]
    public void MainLineStageClearedShowsInItsChapter()
    {
        using (var town = new WaysInTests.Town("chapter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Until(() => dungeons.mianChapterInfo, "the main-line state");
            Assert.Equal(2, dungeons.AllMaxChapter());
            Assert.Empty(dungeons.getChapterInfo(1).dungeon_layers);
            Assert.Null(dungeons.getChapterInfo(2));
            Assert.Equal(1, dungeons.getCurChapterJie(2));
            Dungeons(DungeonsNotes.DUNGEONS_FLOOR_ENTER, new DungeonEnterReq { dungeon_id = dungeons.GetCurChapterFirstDungeonID(1), dungeon_layer = 0 });
            InScene(2001);
            AutoAttack(town);
            Until(() => dungeons.getDungeonLayer(1) != null, "the stage cleared");
            Assert.Equal(3, dungeons.getChapterInfo(1).dungeon_layers.Single().layer);
            Assert.Equal(1, dungeons.getDungeonCiShu(1));
            Assert.NotNull(dungeons.getChapterInfo(2));
        }
    }

    /// <summary>
    /// Rune mine (events hub): its state and tries come on entering the world; at its level 40 entering as GoldMinerPanel does
    /// (ENTER_GOLDEN_MINE, 12006) loads the mine and uses a try; the scene panel's QuitBT and its dialog's QuitEnterTown go back.
    /// </summary>
    [Fact]
    public void RuneMineIsEnteredFromLevel40AndLeft()
    {
        using (new WaysInTests.Town("miner"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Until(() => dungeons.stateResp != null && dungeons.timesResp != null, "the mine's state and tries");
            Assert.Equal(1, dungeons.stateResp.state);
            Assert.Equal(0, dungeons.timesResp.times);
            Level(40);
            Dungeons(DungeonsNotes.ENTER_GOLDEN_MINE, new GoldenMineEnterReq());
            InScene(2003);
            Until(() => dungeons.timesResp.times == 1, "a try used");
            var plane = Shown<DungeonScenePlane>();
            Click(plane.transform.Find("QuitBT"));
            Click(Until(() => plane.nQuitPanel.activeSelf ? plane.nQuitPanel.transform.Find("main/QuitEnterTown") : null, "the quit dialog"));
            InScene(1001);
        }
    }

    /// <summary>
    /// PK King (events hub): its schedule (12008, from the stand-in's clock) comes on entering the world; at level 40 entering
    /// as KingOfPkView does (ENTER_PK, 12007) in a round (stage 2) loads the PK scene and the leave goes back to town.
    /// </summary>
    [Fact]
    public void PkKingIsEnteredInItsRoundFromLevel40AndLeft()
    {
        using (new WaysInTests.Town("champion"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            int stage = dungeons.pkSceneStageResp.stage;
            Level(40);
            Dungeons(DungeonsNotes.ENTER_PK, new PkMapEnterReq());
            if (stage != 2)
            {
                Assert.Equal(0, stage);
                return;
            }
            InScene(2005);
            Quit(DungeonsNotes.DUNGEONS_BOSSHOME_LEAVE);
        }
    }

    /// <summary>
    /// Daily (bounty) quests, NewTaskPanel's bounty tab (BangHuiTask): at function 103's level 30 the first daily quest and
    /// the run (42014) reach the tab; its reroll (42009) pays the refresh cost and raises the stars; its finish-all without
    /// the bound gold opens the gold's source, and once the gold comes (the tab follows the money) the day's runs are paid
    /// (42012) and the tab reads 5/5.
    /// </summary>
    [Fact]
    public void DailyQuestRunIsRerolledAndFinishedAtOnce()
    {
        using (new WaysInTests.Town("bounty"))
        {
            var tasks = ManagerTemplate<TaskManager>.instance;
            Level(30);
            var tab = Show<BangHuiTask>("UI/Prefab/Task/NewTaskPanel", "2");
            Until(() => tab.nSlideLab.text == "0/5" && tasks.getBangHuiTaskInfo()?.tid == 1201, "the run");
            int star = tasks.GetBangHuiTaskData().star;
            long coin = PlayerManager.me.coin;
            Click(tab.nUpdateTask);
            Until(() => PlayerManager.me.coin == coin - 500 && tasks.GetBangHuiTaskData().star > star, "the reroll");

            Click(tab.oneOver_b);
            Shown<AlertPanel>(a => a.name == "AlertPanelMaterialWhereFrom");
            Gm("!money bind_gold 50");
            Until(() => PlayerManager.me.bind_gold == 50, "the gold");
            Click(tab.oneOver_b);
            Until(() => tab.nSlideLab.text == "5/5" && tasks.getBangHuiTaskInfo() == null && PlayerManager.me.bind_gold == 0, "the day's runs");
        }
    }

    /// <summary>
    /// Field bosses (the events hub's boss tab, BossSearchView): the counts it asks for (12607) show both field bosses alive;
    /// at the dungeons' level 10 its go button opens the chapter panel on the bosses' chapter map, whose field-map entry's
    /// transfer plane (its boss alive, 12602) takes the hero there (32019); the target lock takes the Wolf King, it falls to the
    /// auto-attack with its respawn time the reliveTime of its row after the kill, and the tab shows it killed while the Boar Lord is still up.
    /// </summary>
    [Fact]
    public void FieldBossKillIsCountedWithItsRespawnTime()
    {
        using (var town = new WaysInTests.Town("slayer"))
        {
            const string hub = "UI/Prefab/ExcitingAct/ExcitingActPanel";
            Level(10);
            var tab = Show<BossSearchView>(hub, "90");
            Func<string> states = () => string.Join(",", tab.nTempRow.transform.parent.GetComponentsInChildren<UILabel>()
                .Where(l => l.gameObject.activeSelf && l != tab.nTempRow).Select(l => l.text.Substring(l.text.Length - 3)));
            Until(() => states() == "未击杀,未击杀", "the bosses alive");

            Click(tab.nGoBt);
            var chapter = Shown<DungeonsView>();
            Click(Until(() => chapter.nExperBT[0].gameObject.activeInHierarchy && chapter.nExperBT[0].nLineLab.text == "1线" ? chapter.nExperBT[0] : null, "the field-map entry of line 1"));
            Until(() => chapter.nTransPanel.nTranBossSta.text == "[44fd6c]未击杀[-]", "the map's boss alive");
            Assert.Equal("15", chapter.nTransPanel.nTranBossLv.text);
            Click(chapter.nTransPanel.transform.Find("btnEnter"));
            InScene(9999991);
            Until(() => UnityEngine.Object.FindObjectsOfType<PlayerVO>().Any(v => v.MonsterId == 241 && v.gameObject.activeInHierarchy), "the Wolf King in sight");
            Click(town.Ui.actionButtonGroup.btnStepWalk);  // the target lock, which takes a boss first
            Until(() => FightManager.instance.selectedTargetVO?.MonsterId == 241, "the Wolf King locked");
            long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            AutoAttack(town);
            int killTime = 0;
            Until(() => ManagerTemplate<DungeonsManager>.instance.isKillBoss(9999991, 241, out killTime), "the Wolf King down");
            AutoAttack(town);
            Assert.InRange(killTime, before + 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60);
            tab = Show<BossSearchView>(hub, "90");
            Until(() => states() == "已击杀,未击杀", "the tab");
        }
    }

    /// <summary>
    /// Underground palace bosses (read through DungeonsManager.isKillBoss): in the palace (UndergroundPalacePanel's btnGo,
    /// 32078) the Palace Lord's death pushes the boss counts (12607, unasked) that read it killed with its row's respawn
    /// time, while the Palace Warden is still up.
    /// </summary>
    [Fact]
    public void PalaceBossKillIsPushedWithItsRespawnTime()
    {
        using (var town = new WaysInTests.Town("palace"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Level(20);
            dungeons.EnterUndergroundPalace();
            InScene(2012);
            long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            AutoAttack(town);
            int killTime = 0;
            Until(() => dungeons.nOmbc != null && dungeons.isKillBoss(2012, 272, out killTime), "the Palace Lord down");
            Assert.InRange(killTime, before + 120, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 120);
            Assert.False(dungeons.isKillBoss(2012, 273, out killTime));
        }
    }

    /// <summary>
    /// World boss (events hub): its damage tiers (12903, asked on each scene load) are unclaimable before any damage; once it
    /// is open (!worldboss, 12801) the join (CAMPWAR_JOIN_REQ, as WorldBossView's nGo sends) brings a level-30 character to
    /// its Molten Fort, the auto-attack's hits rank the character (32056); back in town (12802) the 200-damage tier is
    /// claimable and WorldBossRewardPanel's claim-all pays it into the bag.
    /// </summary>
    [Fact]
    public void WorldBossDamageUnlocksItsRewardTier()
    {
        using (var town = new WaysInTests.Town("titan"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Assert.Equal(0, dungeons.GetWorldBossReward(200).status);
            Level(30);
            Gm("!worldboss");
            Until(() => dungeons.nWBOSR.state == 2, "the boss open");
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_JOIN_REQ");
            InScene(2011);
            AutoAttack(town);
            Until(() => dungeons.nWBRR?.rank_me.hurt >= 200, "the damage");
            Assert.Equal(1, dungeons.nWBRR.rank_me.order);
            ManagerTemplate<PlayerManager>.instance.ChangeScene(1001);  // DungeonScenePlane.TryEnterTown's way back
            InScene(1001);
            Until(() => dungeons.GetWorldBossReward(200).status == 1, "the tier claimable");
            Assert.Equal(0, dungeons.GetWorldBossReward(1000).status);
            Click(Show<WorldBossRewardView>("UI/Prefab/ExcitingAct/WorldBossRewardPanel").btnGetAll);
            Until(() => dungeons.GetWorldBossReward(200).status == 2 && ItemManager.instance.SpecifyItemCount(800001) == 2, "the tier paid");
        }
    }
}
