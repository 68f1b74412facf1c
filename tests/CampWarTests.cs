using System;
using System.Linq;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The camp siege war (job 19) against the game-server stand-in: a new character logged in through
/// the client's own network (ServerItemsTests.World), then CampWarCommand sends what the camp war
/// panel sends and the replies land in CampWarManager.
/// </summary>
public class CampWarTests
{
    static void Pump(ServerItemsTests.World w, Func<bool> done) => ServerItemsTests.Pump(done, w.Log);

    static void InCampWar(string name, Action<ServerItemsTests.World> job)
    {
        using (var w = new ServerItemsTests.World(name))
        {
            ManagerTemplate<CampWarManager>.instance.Init();
            Facade.Instance.RegisterProxy(new CampWarProxy());
            Facade.Instance.RegisterCommand(CampWarCommand.NAME, typeof(CampWarCommand));
            try
            {
                job(w);
            }
            finally
            {
                Facade.Instance.RemoveCommand(CampWarCommand.NAME);
                Facade.Instance.RemoveProxy(CampWarProxy.NAME);
            }
        }
    }

    static void Level40(ServerItemsTests.World w)
    {
        ProtocolManager.instance.SendMessage(61002, new NetProtocol.GmCmdReq { content = "!level 40" });
        Pump(w, () => w.Log().Contains("{\"index\":15,\"data\":40}"));
    }

    // The stand-in's GM !campwar: the war's clock moved to the start of a stage.
    static void Stage(ServerItemsTests.World w, int stage)
    {
        var told = ManagerTemplate<CampWarManager>.instance.stageResp;
        ProtocolManager.instance.SendMessage(61002, new NetProtocol.GmCmdReq { content = "!campwar " + stage });
        Pump(w, () => ManagerTemplate<CampWarManager>.instance.stageResp is NetProtocol.CampStageResp now && now != told && now.stage == stage);
    }

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    /// <summary>
    /// The jump to the siege field (CampEnterWarPage's CAMPWAR_JOIN_REQ) after joining: the character moves to the siege scene and CampWarManager holds the war's stage
    /// (next change in the future), the entry and the guild scores; the quit brings it back to town.
    /// </summary>
    [Fact]
    public void EnteringTheSiegeFieldGivesTheWarState()
    {
        InCampWar("Stormer", w =>
        {
            var camp = ManagerTemplate<CampWarManager>.instance;
            Level40(w);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_JOIN_REQ);
            Pump(w, () => camp.guildRankResp != null);
            Assert.Contains("-> 12003 err=0 {\"scene_id\":1050002", w.Log());
            Assert.True(camp.IsStartWar);
            Assert.True(camp.stageResp.next_time > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Assert.NotNull(camp.nCEIR);
            Assert.Empty(camp.guildRankResp.guilds);   // no guild of anyone in the field

            MapSceneManager.curMapID = 1050002;  // as the siege field's load sets it
            ManagerTemplate<PlayerManager>.instance.ChangeScene(1001);  // the overlay's quit (DungeonScenePlane.TryEnterTown)
            Pump(w, () => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"));
        });
    }

    /// <summary>
    /// The war's stages: once in its scene (SceneState's 12001) the character is told the stage and NewCampWarPanel
    /// shows the next round's day; each stage change is told as it comes
    /// (18013, the fight's end in five minutes), and a new round's gathering calls those who joined
    /// (18004, CampWarPanel's prompt).
    /// </summary>
    [Fact]
    public void StageChangesAreToldAsTheyCome()
    {
        InCampWar("Herald", w =>
        {
            var camp = ManagerTemplate<CampWarManager>.instance;
            Level40(w);
            new SceneState().HandleEvent(SceneState.EnterScene);
            var go = new UnityEngine.GameObject("NewCampWarPanel");   // the panel's date of the next round (18006)
            go.SetActive(false);
            var panel = go.AddComponent<NewCampWarPanel>();
            panel.nTimeDec = go.AddComponent<UILabel>();
            go.SetActive(true);
            Pump(w, () => camp.stageResp != null && panel.nTimeDec.text.EndsWith("日[fff600]20 : 00 -21 : 00[-]开启此活动"));

            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Pump(w, () => w.Log().Contains("-> 18000 err=0 {\"status\":1}"));
            Stage(w, 2);
            Assert.InRange(camp.stageResp.next_time - Now, 295, 300);
            Assert.True(camp.CanJoinWar());
            Stage(w, 1);
            Assert.Contains("=> 18004 to Herald {\"status\":1}", w.Log());
        });
    }

    /// <summary>
    /// The gate (18016): in the siege field it stands at 100%; each hit on it (14001 at the gate
    /// monster) tells its HP (25 of 100 a hit), down to 0 when it falls. With the gate down the flag
    /// is taken in the fight: the taker holds the city (18012).
    /// </summary>
    [Fact]
    public void TheGateLosesHpUnderHitsUntilItFalls()
    {
        InCampWar("Rammer", w =>
        {
            var camp = ManagerTemplate<CampWarManager>.instance;
            Level40(w);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_JOIN_REQ);
            Pump(w, () => camp.gateHpResp != null);
            Assert.Equal(100, camp.gateHpResp.percent);

            var gate = QuestJobsTests.Mobs().Single(m => m.monster_id == 41);
            ProtocolManager.instance.SendMessage(12002, new NetProtocol.MapPlayerMoveReq { pos_x = (short)(gate.pos_x - 1), pos_y = gate.pos_y });
            for (int left = 75; left >= 0; left -= 25)
            {
                ProtocolManager.instance.SendMessage(14001, new NetProtocol.UseSkillReq { skill_id = 10001, use_type = 2, argv1 = gate.id });
                int percent = left;
                Pump(w, () => camp.gateHpResp.percent == percent);
                System.Threading.Thread.Sleep(1100);   // the skill's cooldown
            }

            Stage(w, 2);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_ROB_FLAG_REQ);
            Pump(w, () => w.Log().Contains("-> 18001 err=0 {\"status\":1}") && camp.masterResp?.name == "Rammer");
            Assert.InRange(camp.masterResp.time, Now + 1, Now + 300);
        });
    }
}
