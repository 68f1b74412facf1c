using System;
using System.Linq;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using Xunit;

/// <summary>
/// The dungeon hall's team and VIP dungeons against the game-server stand-in: the leader is the
/// client logged in through its own network (ServerItemsTests.World), the second member a plain
/// socket (ServerSocialTests.OtherPlayer); requests go out as the team-dungeon views send them and
/// the replies land in DungeonsManager.
/// </summary>
public class DungeonTeamTests
{
    static void Pump(Func<bool> done, Func<string> why = null) => ServerItemsTests.Pump(done, why);

    static void Gm(string text) => ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = text });

    /// <summary>A party made for a team dungeon (DungeonTeamMapView's create, 13024) with the other player joined from the recruit list (13026).</summary>
    static void PartyOfTwo(ServerItemsTests.World w, ServerSocialTests.OtherPlayer joiner, int dungeon)
    {
        ProtocolManager.instance.SendMessage((int)MessageID.ID_PlayerCreateTeamReq, new PlayerCreateTeamReq { dungeon = dungeon });
        Pump(() => w.Log().Contains("-> 13024 err=0 {\"result\":0}"), w.Log);
        joiner.Send(13400, new JObject { ["index"] = dungeon });
        joiner.Send(13026, new JObject { ["agree_or_reject"] = 1, ["team_id"] = (long)joiner.Wait(13400)["teams"][0]["team_id"] });
        joiner.Wait(13021);
    }

    /// <summary>
    /// Team dungeon Bandit Camp (TeamBossDataTbl 2, two members, level 20): the leader starts it
    /// (PartyMenberInfoPanel's 13403) and both members are moved into its scene with its clock
    /// (32060); the boss's death counts a reward try (13323, getTeamMapTime), the settlement's
    /// lottery request (32063, as DungeonScenePlane.SetTeamBossReslut sends it) gives the dungeon's
    /// goods, and the boss's drop is put up for a roll (12015): when both members have rolled
    /// (DropsItem's 12016) the higher roll takes it.
    /// </summary>
    [Fact]
    public void TeamDungeonIsStartedClearedRewardedAndItsDropRolledFor()
    {
        using (var w = new ServerItemsTests.World("Leader"))
        using (var joiner = new ServerSocialTests.OtherPlayer(w.server.Port, "joiner", "Joiner"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            TeamDropsResp drops = null;
            EventListener onDrops = a => drops = (TeamDropsResp)a[1];
            ProtocolManager.AddListener(12015, onDrops);
            try
            {
                Gm("!level 40");
                joiner.Send(61002, new JObject { ["content"] = "!level 40" });
                Pump(() => PlayerManager.me.lv == 40, w.Log);
                PartyOfTwo(w, joiner, 2);

                ProtocolManager.instance.SendMessage(13403, new DungeonTeamStartReq());
                Pump(() => dungeons.nDungeonTeamStateResp != null, w.Log);
                Assert.Equal(2, dungeons.nDungeonTeamStateResp.dungeon);
                Assert.Equal(2052, (int)joiner.Wait(12003)["scene_id"]);

                var mobs = QuestJobsTests.Mobs();
                var boss = mobs.Single(m => m.monster_id == 134);
                QuestJobsTests.Slay(w, new[] { boss });
                Pump(() => dungeons.getTeamMapTime(2) == 1, w.Log);

                var reward = (DungeonTeamBossRewardResp)ServerItemsTests.World.Ask(32063, new DungeonTeamBossRewardReq(), 32063)[1];
                Assert.Equal(new[] { 420002, 410001 }, reward.rewards.Select(g => g.id));
                Assert.Equal(2, reward.rest_times);

                Pump(() => drops != null, w.Log);
                Assert.Equal(410002, drops.drops.Single().goods_id);
                ProtocolManager.instance.SendMessage(12016, new TeamDropRandomReq { id = drops.drops[0].id });
                Pump(() => w.Log().Contains("Leader rolled"), w.Log);
                Assert.DoesNotContain(" won ", w.Log());
                joiner.Send(12016, new JObject { ["id"] = drops.drops[0].id });
                Pump(() => drops.op == 2 && w.Log().Contains(" won Ruby Lv2"), w.Log);
            }
            finally
            {
                ProtocolManager.RemoveListener(12015, onDrops);
            }
        }
    }

    /// <summary>
    /// VIP dungeons (DungeonTbl type 1005, VipDungeonItem's challenge 32001): at VIP 0 the Gilded
    /// Vault is locked by the client's rule (CheckDungeonActive); at its VIP level (only a test sets
    /// one) it opens.
    /// </summary>
    [Fact]
    public void VipDungeonIsLockedBelowItsVipLevel()
    {
        using (var w = new ServerItemsTests.World("Patron"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            Gm("!level 40");
            Pump(() => PlayerManager.me.lv == 40 && ManagerTemplate<PlayerManager>.instance.isOpenUI(115), w.Log);
            var vault = dungeons.GetDungeonDataByType(1005).First(d => d.dungeonId == 3201);
            Assert.False(dungeons.CheckDungeonActive(vault, 115));
            w.server.SetVipForTest(PlayerManager.me.nick_name, 1);   // a paid recharge: never from the game
            Pump(() => PlayerManager.me.vip == 1, w.Log);
            Assert.True(dungeons.CheckDungeonActive(vault, 115));
        }
    }
}
