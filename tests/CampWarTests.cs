using System;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static CrossBattleTests;

/// <summary>
/// The camp siege war from the town (WaysInTests.Town): CampWarCommand sends what the camp war's panels send,
/// TownProxy takes the hero into the siege field, and the replies land in CampWarManager and the war's views.
/// </summary>
public class CampWarTests
{
    static CampWarManager Camp => ManagerTemplate<CampWarManager>.instance;

    // At level 40, the war's sign-up (CampNpcRequestPage's CAMPWAR_APPLY_REQ), told by CampWarProxy's tip.
    static void Apply()
    {
        Gm("!level 40");
        Until(() => PlayerManager.me.lv == 40, "level 40");
        // The level's own tips (the quest tracker's progress) come first, so that none writes over the sign-up's.
        string shown = null;
        var since = DateTime.UtcNow;
        Until(() =>
        {
            string text = Active<TipsView>()?.txtTips.text;
            if (text != shown)
            {
                shown = text;
                since = DateTime.UtcNow;
            }
            return DateTime.UtcNow - since > TimeSpan.FromSeconds(1);
        }, "the level's tips");
        Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
        Tip("You have joined the siege.");
    }

    // The jump to the siege field (NewCampWarPanel's enter, CAMPWAR_JOIN_REQ).
    static void Join()
    {
        Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_JOIN_REQ);
        Until(() => MapSceneManager.curMapID == 1050002 && !MapSceneManager.instance.isLoadingScene && Camp.gateHpResp != null && Camp.guildRankResp != null, "the siege field");
    }

    // The stand-in's GM !campwar: the war's clock moved to the start of a stage.
    static void Stage(int stage)
    {
        var told = Camp.stageResp;
        Gm("!campwar " + stage);
        Until(() => Camp.stageResp is CampStageResp now && now != told && now.stage == stage, "stage " + stage);
    }

    /// <summary>
    /// The jump to the siege field after signing up: the hero is in the siege scene and CampWarManager holds the war's
    /// stage (next change in the future), the entry and the guild scores; the overlay's quit
    /// (DungeonScenePlane.TryEnterTown) brings it back to town.
    /// </summary>
    [Fact]
    public void EnteringTheSiegeFieldGivesTheWarState()
    {
        using (new WaysInTests.Town("stormer"))
        {
            Apply();
            Join();
            Assert.True(Camp.IsStartWar);
            Assert.True(Camp.stageResp.next_time > Now);
            Assert.NotNull(Camp.nCEIR);
            Assert.Empty(Camp.guildRankResp.guilds);   // no guild of anyone in the field
            ManagerTemplate<PlayerManager>.instance.ChangeScene(1001);
            Until(() => MapSceneManager.curMapID == 1001 && !MapSceneManager.instance.isLoadingScene, "the town");
        }
    }

    /// <summary>
    /// The war's stages: NewCampWarPanel shows the next round's day (18006); each stage change is told as it comes
    /// (18013, the fight's end in five minutes), and a new round's gathering calls those who joined (18004: CampWarPanel
    /// opens).
    /// </summary>
    [Fact]
    public void StageChangesAreToldAsTheyCome()
    {
        using (new WaysInTests.Town("herald"))
        {
            Assert.Equal("ok\n", Program.Execute("click UICamera/uiLayer/NewbieGuidePanel/firstPlane"));   // the new character's greeting read
            var go = new GameObject("NewCampWarPanel");   // the panel's date of the next round (18006)
            go.SetActive(false);
            var panel = go.AddComponent<NewCampWarPanel>();
            panel.nTimeDec = go.AddComponent<UILabel>();
            go.SetActive(true);
            Until(() => Camp.stageResp != null && panel.nTimeDec.text.EndsWith("日[fff600]20 : 00 -21 : 00[-]开启此活动"), "the round's day");

            Apply();
            Stage(2);
            Assert.InRange(Camp.stageResp.next_time - Now, 295, 300);
            Assert.True(Camp.CanJoinWar());
            Stage(1);
            Until(() => Active<CampWarPanel>() != null, "the gathering's call");
        }
    }

    /// <summary>
    /// The siege page (CampWarHostPanel's PageRank) shown before the war's stage is told (no 18013 outside a scene): joining
    /// shows closed and nothing throws.
    /// </summary>
    [Fact]
    public void TheSiegePageStartsBeforeTheStageIsTold()
    {
        var thrown = new System.Collections.Generic.List<string>();
        using (new ServerItemsTests.World("early"))
        {
            Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) thrown.Add(text + stack); });
            var view = GuildActivityTests.View<CampWarHonorView>("UI/Prefab/CampWar/PageRank");
            Application.RegisterLogCallback(null);
            Assert.Null(Camp.stageResp);
            Assert.Equal(("暂未开启", false), (view.TxtWarState.text, view.BtnState.isEnabled));
            Assert.Empty(thrown);
        }
    }

    /// <summary>
    /// The gate (18016): in the siege field it stands at 100%; the first skill's button takes the hero at it, each hit
    /// telling its HP (25 of 100 a hit), down to 0 when it falls. With the gate down the flag is taken in the fight
    /// (CampWarFlagPanel's rob): the taker holds the city (18012) and the panel closes.
    /// </summary>
    [Fact]
    public void TheGateLosesHpUnderHitsUntilItFalls()
    {
        using (var town = new WaysInTests.Town("rammer"))
        {
            Apply();
            Join();
            Assert.Equal(100, Camp.gateHpResp.percent);
            Click(town.Ui.actionButtonGroup.btnSkillList[0]);
            Until(() => Camp.gateHpResp.percent == 75, "a hit");
            Until(() => Camp.gateHpResp.percent == 0, "the gate down");   // the hero keeps hitting its target
            Stage(2);
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarFlagPanel");   // the flag's NPC
            Click(Until(() => Active<CampWarFlagPanel>(), "the flag's panel").btnRobFlag);
            Until(() => Camp.masterResp?.name == "Hero" && Active<CampWarFlagPanel>() == null, "the city held");
            Assert.InRange(Camp.masterResp.time, Now + 1, Now + 300);
        }
    }
}
