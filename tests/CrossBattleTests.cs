using System;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// The cross-server battlefield (job 20) against the game-server stand-in: a new character logged
/// in through the client's own network (ServerItemsTests.World), then CrossServiceBatlleCommand,
/// CrossServiceBattleManager and the battle's panels send what the game sends and the replies land
/// in CrossServiceBattleManager.
/// </summary>
public class CrossBattleTests
{
    static void Pump(ServerItemsTests.World w, Func<bool> done) => ServerItemsTests.Pump(done, w.Log);

    static CrossServiceBattleManager Cross => ManagerTemplate<CrossServiceBattleManager>.instance;

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    static void InBattle(string name, Action<ServerItemsTests.World> job)
    {
        using (var w = new ServerItemsTests.World(name))
        {
            Cross.Init();
            Facade.Instance.RegisterProxy(new CrossServiceBatlleProxy());
            Facade.Instance.RegisterCommand(CrossServiceBatlleCommand.NAME, typeof(CrossServiceBatlleCommand));
            try
            {
                ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level 40" });
                Pump(w, () => PlayerManager.me.lv == 40);
                ProtocolManager.instance.SendMessage(12001, new MapEnterReq());   // in its scene, as MapSceneManager enters it
                job(w);
            }
            finally
            {
                Facade.Instance.RemoveCommand(CrossServiceBatlleCommand.NAME);
                Facade.Instance.RemoveProxy(CrossServiceBatlleProxy.NAME);
            }
        }
    }

    // ChooseBattleFieldItem's sign-up for a battlefield row.
    static void Register(short type) =>
        Facade.Instance.SendNotification(CrossServiceBatlleCommand.NAME, new CrossFightRegisterReq { id = type }, CrossServiceBatlleNotes.START_BATTLE_REQ);

    static void RegisterAndEnter(ServerItemsTests.World w)
    {
        Register(1);
        Pump(w, () => Cross.nBattleRegisterResp?.state == 2);
        Facade.Instance.SendNotification(CrossServiceBatlleCommand.NAME, null, CrossServiceBatlleNotes.ENTER_BATTLE_REQ);
        Pump(w, () => Cross.nBattleRegisterResp.state == 3);
    }

    /// <summary>
    /// Sign-up: the battle is told open; the solo battlefield queues the character and, its queue
    /// being full, opens the entry window
    /// (state 2, ending in the future).
    /// </summary>
    [Fact]
    public void SigningUpQueuesAndOpensTheEntryWindow()
    {
        InBattle("Skirmisher", w =>
        {
            Register(1);
            Pump(w, () => Cross.nBattleRegisterResp?.state == 2);
            Assert.Equal(1, Cross.nBattleStateResp.is_open);
            Assert.True(Cross.nBattleRegisterResp.time > Now);
        });
    }

    /// <summary>
    /// Entering (CampEnterWarPage's ENTER_BATTLE_REQ) in the entry window: the character joins a side and the battle scene with the battle's type, end time and both
    /// sides' honour at 0.
    /// </summary>
    [Fact]
    public void EnteringJoinsASideWithTheBattleState()
    {
        InBattle("Raider", w =>
        {
            RegisterAndEnter(w);
            Pump(w, () => Cross.nCrossSceneHonorResp != null);
            Assert.Equal(1, Cross.nCrossMyInfoResp.kingdom);
            Assert.Equal(1, Cross.nCrossSceneStateResp.type);
            Assert.True(Cross.nCrossSceneStateResp.end_time > Now);
            Assert.Equal(0, Cross.nCrossSceneHonorResp.red_honor);
        });
    }

    // The crystals the battle places (12503) once the character is in (11002 state 3), as MapFlagManager receives them.
    static FlagInfo[] EnterWithCrystals(ServerItemsTests.World w)
    {
        MapFlagSynResp crystals = null;
        EventListener onFlags = args => crystals = Cross.nBattleRegisterResp?.state == 3 ? crystals ?? args[1] as MapFlagSynResp : null;   // the sync after the jump in
        ProtocolManager.AddListener(12503, onFlags);
        try
        {
            RegisterAndEnter(w);
            Pump(w, () => crystals != null && Cross.nCrossMyInfoResp != null);
        }
        finally
        {
            ProtocolManager.RemoveListener(12503, onFlags);
        }
        return crystals.flag_enter_infos;
    }

    // The walk next to a crystal (12002), as the path guide reports it.
    static void WalkTo(FlagInfo crystal) =>
        ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = crystal.pos_x, pos_y = (short)(crystal.pos_y + 1) });

    // One crystal mined as the client does it: ClickStone's 12901 with the flag, then, once the progress bar
    // (CollectingStateView) has run the collect's time, its 12901 with no flag.
    static void Mine(ServerItemsTests.World w, FlagInfo crystal)
    {
        WalkTo(crystal);
        int stones = Cross.nCrossMyInfoResp.stone;
        ProtocolManager.instance.SendMessage(12901, new MapCollectReq { collect_id = crystal.flag_id });
        Pump(w, () => Cross.nMapCollectResp?.collect_id == crystal.flag_id);
        System.Threading.Thread.Sleep(ConfigDataManage.getInstance().CollectDataTbl.data.Find(c => c.id == crystal.flag_cfg_id).time * 1000);
        ProtocolManager.instance.SendMessage(12901, new MapCollectReq());
        Pump(w, () => Cross.nCrossMyInfoResp.stone == stones + 1);
    }

    /// <summary>
    /// Mining: the battle places the scene's four crystals (DataSceneCollectRefreshTbl); a mining
    /// ended before the collect's time gives nothing; a mined crystal is gone (for everyone) and
    /// cannot be mined again; at the carry limit (3) a start is refused and the mining stopped
    /// (12902). Handing in with too few ores is stopped by CrossNpcPanel and nothing is sent.
    /// </summary>
    [Fact]
    public void MiningCarriesOreUpToTheLimit()
    {
        InBattle("Miner", w =>
        {
            var crystals = EnterWithCrystals(w);
            Assert.Equal(4, crystals.Length);
            Assert.All(crystals, c => Assert.Equal(1001, c.flag_cfg_id));
            new GameObject("npc").AddComponent<CrossNpcPanel>().ClickEnterStone();

            WalkTo(crystals[0]);
            ProtocolManager.instance.SendMessage(12901, new MapCollectReq { collect_id = crystals[0].flag_id });
            ProtocolManager.instance.SendMessage(12901, new MapCollectReq());
            Pump(w, () => w.Log().Contains("<- 12901 {\"collect_id\":0}") && w.Log().Contains("-> 12901 err=1"));
            Assert.Equal(0, Cross.nCrossMyInfoResp.stone);

            Mine(w, crystals[0]);
            Assert.Contains("\"del_flag_ids\":[" + crystals[0].flag_id + "]", w.Log());
            ProtocolManager.instance.SendMessage(12901, new MapCollectReq { collect_id = crystals[0].flag_id });
            Pump(w, () => w.Log().Contains("-> 12902 err=0 {\"collect_id\":" + crystals[0].flag_id));

            Mine(w, crystals[1]);
            Mine(w, crystals[2]);
            WalkTo(crystals[3]);
            ProtocolManager.instance.SendMessage(12901, new MapCollectReq { collect_id = crystals[3].flag_id });
            Pump(w, () => w.Log().Contains("-> 12902 err=0 {\"collect_id\":" + crystals[3].flag_id));
            Assert.Equal(3, Cross.nCrossMyInfoResp.stone);
            Assert.DoesNotContain("<- 11008", w.Log());
        });
    }

    /// <summary>
    /// Handing in (CrossNpcPanel.ClickEnterStone → 11008): the ores become the side's honour (10 a
    /// hand-in) and the player's points (10 an ore); the second hand-in reaches the solo field's
    /// 20 honour and the battle's result names the player's side the winner.
    /// </summary>
    [Fact]
    public void HandingInOreScoresHonourUntilTheSideWins()
    {
        InBattle("Hauler", w =>
        {
            var crystals = EnterWithCrystals(w);
            var npc = new GameObject("npc").AddComponent<CrossNpcPanel>();
            for (int round = 1; round <= 2; round++)
            {
                Mine(w, crystals[2 * round - 2]);
                Mine(w, crystals[2 * round - 1]);
                npc.ClickEnterStone();
                int r = round;
                Pump(w, () => Cross.nCrossMyInfoResp.t_stone == r && Cross.nCrossSceneHonorResp.red_honor == 10 * r);
            }
            Assert.Equal(40, Cross.nCrossMyInfoResp.p_stone);
            Assert.Equal(0, Cross.nCrossMyInfoResp.stone);
            Pump(w, () => Cross.nCrossFightResultResp != null);
            Assert.Equal(1, Cross.nCrossFightResultResp.winner);
            Assert.Equal(PlayerManager.me.id, Cross.nCrossFightResultResp.players.Single().id);
        });
    }

    /// <summary>
    /// Leaving a battle still on (11004, as CrossBattleScene.QuitBattleScene sends it): the sign-up state reset
    /// and a desertion cooldown in the future.
    /// </summary>
    [Fact]
    public void LeavingEarlyStartsTheCooldown()
    {
        InBattle("Deserter", w =>
        {
            RegisterAndEnter(w);
            ProtocolManager.instance.SendMessage(11004, new CrossFightQuitReq());   // as CrossBattleScene.QuitBattleScene sends it
            Pump(w, () => Cross.nBattleCdResp?.time > Now);
            Assert.Equal(0, Cross.nBattleRegisterResp.state);
        });
    }
}
