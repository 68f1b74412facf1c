using System;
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

    /// <summary>
    /// Joining (CampNpcRequestPage's CAMPWAR_APPLY_REQ): refused below the camp war's level 40; at
    /// level 40 joined, with the war's notice (18004) after it; joining twice is answered 'repeat' (4).
    /// </summary>
    [Fact]
    public void JoiningNeedsLevel40AndWorksOnce()
    {
        InCampWar("Besieger", w =>
        {
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Pump(w, () => w.Log().Contains("-> 18000 err=1"));

            Level40(w);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Pump(w, () => w.Log().Contains("-> 18000 err=0 {\"status\":1}"));
            Assert.Contains("-> 18004 err=0", w.Log());

            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Pump(w, () => w.Log().Contains("-> 18000 err=0 {\"status\":4}"));
        });
    }

    /// <summary>
    /// The jump to the siege field (CampEnterWarPage's CAMPWAR_JOIN_REQ): refused before joining;
    /// after it the character moves to the siege scene and CampWarManager holds the war's stage
    /// (next change in the future), the entry and the guild scores; the quit brings it back to town.
    /// </summary>
    [Fact]
    public void EnteringTheSiegeFieldNeedsJoiningAndGivesTheWarState()
    {
        InCampWar("Stormer", w =>
        {
            var camp = ManagerTemplate<CampWarManager>.instance;
            Level40(w);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_JOIN_REQ);
            Pump(w, () => w.Log().Contains("-> 18002 err=1"));

            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Pump(w, () => w.Log().Contains("-> 18000 err=0 {\"status\":1}"));
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_JOIN_REQ);
            Pump(w, () => camp.guildRankResp != null);
            Assert.Contains("-> 12003 err=0 {\"scene_id\":2004", w.Log());
            Assert.True(camp.IsStartWar);
            Assert.True(camp.stageResp.next_time > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Assert.NotNull(camp.nCEIR);
            Assert.Empty(camp.guildRankResp.guilds);   // no guild of anyone in the field

            // The overlay's quit asks for the main city's scene (PlayerManager.SendChangeScene).
            ProtocolManager.instance.SendMessage(12802, new NetProtocol.ChangeSceneReq { scene_id = 1001 });
            Pump(w, () => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"));
        });
    }

    /// <summary>
    /// Taking the flag (CampWarFlagPanel's CAMPWAR_ROB_FLAG_REQ): refused (0) outside the siege
    /// field; in it, taken (1) only while the fight is on (stage 2), by the stand-in's clock.
    /// </summary>
    [Fact]
    public void TheFlagIsTakenOnlyInTheFieldWhileTheFightIsOn()
    {
        InCampWar("Flagger", w =>
        {
            var camp = ManagerTemplate<CampWarManager>.instance;
            Level40(w);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_ROB_FLAG_REQ);
            Pump(w, () => w.Log().Contains("-> 18001 err=0 {\"status\":0}"));

            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_APPLY_REQ);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_JOIN_REQ);
            Pump(w, () => camp.stageResp != null);
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, CampWarNotes.CAMPWAR_ROB_FLAG_REQ);
            string taken = camp.stageResp.stage == 2 ? "1" : "0";
            Pump(w, () => w.Log().Contains("-> 18001 err=0 {\"status\":" + taken + "}") && w.Log().Split("-> 18001").Length == 3);
        });
    }
}
