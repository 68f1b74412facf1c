using System;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// The cross-server battlefield from the town (WaysInTests.Town): the sign-up and the entry go through
/// CrossServiceBatlleCommand as the battle's panels send them, TownProxy takes the hero into the battle's scene, a
/// crystal's tap (CrossServiceBattleManager.ClickStone, as PlayerInputManager calls it) walks the hero there and mines
/// it, and the replies land in CrossServiceBattleManager and the battle's views.
/// </summary>
public class CrossBattleTests
{
    // The town's helpers, shared with the camp war, team dungeon and treasure tests (using static CrossBattleTests).
    internal static T Until<T>(Func<T> found, string what) where T : class => WaysInTests.Town.Until(found, what);

    internal static void Until(Func<bool> done, string what) => Until(() => done() ? "" : null, what);

    internal static void Click(Component c) => Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(c.transform)));

    internal static T Active<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);

    internal static void Gm(string text) => ServerItemsTests.Gm(text);

    internal static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    static CrossServiceBattleManager Cross => ManagerTemplate<CrossServiceBattleManager>.instance;

    // At level 40, the solo battlefield's sign-up (ChooseBattleFieldItem) and, its entry window open, the entry
    // (CampEnterWarPage) into the battle's scene; its four crystals.
    static StoneNpc[] Enter()
    {
        Gm("!level 40");
        Until(() => PlayerManager.me.lv == 40, "level 40");
        Facade.Instance.SendNotification(CrossServiceBatlleCommand.NAME, new CrossFightRegisterReq { id = 1 }, CrossServiceBatlleNotes.START_BATTLE_REQ);
        Until(() => Cross.nBattleRegisterResp?.state == 2 && Cross.nBattleRegisterResp.time > Now, "the entry window");
        Facade.Instance.SendNotification(CrossServiceBatlleCommand.NAME, null, CrossServiceBatlleNotes.ENTER_BATTLE_REQ);
        Until(() => MapSceneManager.curMapID == 2010 && !MapSceneManager.instance.isLoadingScene, "the battle's scene");
        StoneNpc[] crystals = null;
        Until(() => (crystals = UnityEngine.Object.FindObjectsOfType<StoneNpc>().Where(c => c.gameObject.activeInHierarchy).ToArray()).Length == 4, "the crystals");
        return crystals;
    }

    static void Mine(StoneNpc crystal)
    {
        int had = Cross.nCrossMyInfoResp.stone;
        Cross.ClickStone(crystal);
        Until(() => Cross.nCrossMyInfoResp.stone == had + 1, "the ore");
    }

    internal static void Tip(string text) => Until(() => UnityEngine.Object.FindObjectsOfType<TipsView>().Any(t => t.gameObject.activeInHierarchy && t.txtTips.text == text), text);

    /// <summary>Entering: the hero is in the battle's scene on a side, with the battle's type, end time and both sides'
    /// honour at 0 (CrossBattleScene's bars).</summary>
    [Fact]
    public void EnteringTakesTheHeroIntoTheBattleOnASide()
    {
        using (new WaysInTests.Town("raider"))
        {
            Enter();
            Assert.Equal(1, Cross.nCrossMyInfoResp.kingdom);
            Assert.Equal(1, Cross.nCrossSceneStateResp.type);
            Assert.True(Cross.nCrossSceneStateResp.end_time > Now);
            Until(() => Active<CrossBattleScene>()?.nPro[0].text == "0/20", "the honour bar");
        }
    }

    /// <summary>Mining: a crystal's tap walks the hero to it and, after the progress bar (CollectingStateView's 12901
    /// end), the ore is carried and the crystal gone.</summary>
    [Fact]
    public void MiningACrystalCarriesItsOre()
    {
        using (new WaysInTests.Town("miner"))
        {
            var crystal = Enter()[0];
            Mine(crystal);
            Until(() => !crystal.gameObject.activeInHierarchy, "the crystal gone");
        }
    }

    /// <summary>ClickStone's rule: at the carry limit (3) a crystal is not mined.</summary>
    [Fact]
    public void MiningStopsAtTheCarryLimit()
    {
        using (new WaysInTests.Town("hoarder"))
        {
            var crystals = Enter();
            foreach (var c in crystals.Take(3))
                Mine(c);
            Cross.ClickStone(crystals[3]);
            Tip("携带矿石已达上限，无法继续采集");
            Assert.Equal(3, Cross.nCrossMyInfoResp.stone);
        }
    }

    /// <summary>
    /// Handing in (CrossNpcPanel.ClickEnterStone, 11008): too few ores are stopped by the panel; two ores become the
    /// side's honour (10 a hand-in) and the player's points (10 an ore); the second hand-in reaches the solo field's
    /// 20 honour and the battle's result names the player's side the winner.
    /// </summary>
    [Fact]
    public void HandingInOreScoresHonourUntilTheSideWins()
    {
        using (new WaysInTests.Town("hauler"))
        {
            var crystals = Enter();
            var npc = new GameObject("npc").AddComponent<CrossNpcPanel>();
            npc.ClickEnterStone();
            Tip("你的矿石不足，无法上缴");
            for (int round = 1; round <= 2; round++)
            {
                Mine(crystals[2 * round - 2]);
                Mine(crystals[2 * round - 1]);
                npc.ClickEnterStone();
                int r = round;
                Until(() => Cross.nCrossMyInfoResp.t_stone == r && Cross.nCrossSceneHonorResp.red_honor == 10 * r, "the hand-in");
            }
            Assert.Equal(40, Cross.nCrossMyInfoResp.p_stone);
            Until(() => Active<CrossBattleScene>()?.nWinPlane.activeSelf == true, "the result");
            Assert.Equal(1, Cross.nCrossFightResultResp.winner);
        }
    }

    /// <summary>Leaving a battle still on (the map's quit button, CampWarQuitPanel's OK, CrossBattleScene's 11004): the
    /// hero is back in town, the sign-up reset and a desertion cooldown in the future.</summary>
    [Fact]
    public void LeavingEarlyStartsTheCooldown()
    {
        using (new WaysInTests.Town("deserter"))
        {
            Enter();
            Click(Active<DungeonMapFunction>().btnQuitMap);
            Click(Active<CampWarQuitPanel>().transform.Find("main/btnOK"));
            Until(() => MapSceneManager.curMapID == 1001 && Cross.nBattleCdResp?.time > Now, "the town");
            Assert.Equal(0, Cross.nBattleRegisterResp.state);
        }
    }
}
