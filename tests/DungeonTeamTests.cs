using System;
using System.Linq;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using UnityEngine;
using Xunit;
using static CrossBattleTests;

/// <summary>
/// The dungeon hall's team and VIP dungeons against the game-server stand-in: the team dungeon from the town
/// (WaysInTests.Town) through its panels with the second member a plain socket (ServerSocialTests.OtherPlayer), the VIP
/// dungeons' rule on a character logged in through the client's own network (ServerItemsTests.World).
/// </summary>
public class DungeonTeamTests
{
    /// <summary>
    /// Team dungeon Bandit Camp (TeamBossDataTbl 2, two members, level 20): the team dungeons' panel (the chat link's way
    /// in) picks it at level 40 and its create button makes the party (13024), the other player joins from the recruit
    /// list (13026), and the party panel's start button (13403) moves both into its scene with its clock (32060). The
    /// boss's death counts a reward try (13323, getTeamMapTime) and the settlement's lottery (32063, as
    /// DungeonScenePlane.SetTeamBossReslut asks for it) pays the dungeon's goods; the boss's drop is put up for a roll
    /// (12015, DropsPanel): when both members have rolled (DropsItem's button, 12016) the higher roll takes it.
    /// </summary>
    [Fact]
    public void TeamDungeonIsStartedClearedRewardedAndItsDropRolledFor()
    {
        using (var town = new WaysInTests.Town("leader"))
        using (var joiner = new ServerSocialTests.OtherPlayer(town.server.Port, "joiner", "Joiner"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            var items = ManagerTemplate<ItemManager>.instance;
            Gm("!level 40");
            joiner.Send(61002, new JObject { ["content"] = "!level 40" });
            Until(() => PlayerManager.me.lv == 40, "level 40");
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonTeamPanel");
            Click(Until(() => Active<DungeonTeamMapView>(), "the team dungeons").CreateOrFindMenberBtn);
            joiner.Send(13400, new JObject { ["index"] = 2 });
            joiner.Send(13026, new JObject { ["agree_or_reject"] = 1, ["team_id"] = (long)joiner.Wait(13400)["teams"][0]["team_id"] });
            joiner.Wait(13021);
            var party = Until(() => ManagerTemplate<PartyManager>.instance.GetListMember().Count == 2 ? Active<PartyMenberInfoPanel>() : null, "the party of two");
            Until(() => ManagerTemplate<PartyManager>.instance.DungeonChallegeCd == 0 && party.ChallegeCd.text == "", "the start's countdown");
            Click(party.ChallengeStartButton);
            Until(() => MapSceneManager.curMapID == 2052 && !MapSceneManager.instance.isLoadingScene && dungeons.nDungeonTeamStateResp?.dungeon == 2, "the Bandit Camp");
            Assert.Equal(2052, (int)joiner.Wait(12003)["scene_id"]);

            var boss = Until(() => UnityEngine.Object.FindObjectsOfType<PlayerVO>().FirstOrDefault(v => v.gameObject.activeInHierarchy && v.ConfigID == 134), "the boss");
            FightManager.instance.SetSelectedAvatar(ManagerTemplate<MapSceneManager>.instance.getAvatarData(boss.playerID, boss.type));   // its tap
            Click(town.Ui.actionButtonGroup.btnSkillList[0]);
            Until(() => dungeons.getTeamMapTime(2) == 1 && items.SpecifyItemCount(420002) == 1 && items.SpecifyItemCount(410001) == 1, "the boss's reward");

            DropsItem drop = Until(() => Active<DropsItem>(), "the boss's drop");
            Assert.Equal("Ruby Lv2", drop.goodName.text);
            Click(drop.randomBtn);
            Until(() => Active<TipsView>()?.txtTips.text.StartsWith("Hero rolled") == true, "the roll");
            joiner.Send(12016, new JObject { ["id"] = drop.dropId });
            Until(() => !drop.gameObject.activeInHierarchy && Active<TipsView>()?.txtTips.text.EndsWith(" won Ruby Lv2") == true, "the drop taken");
        }
    }

    /// <summary>
    /// The team dungeons' search button (FindTeamBtn) opens the recruit list on the chosen dungeon (PartyPanel's "2#2"):
    /// it asks for the Bandit Camp's parties (13400) and lists that one, not the Wolf Den's.
    /// </summary>
    [Fact]
    public void FindingATeamListsTheChosenDungeonsParties()
    {
        using (var town = new WaysInTests.Town("seeker"))
        using (var wolf = new ServerSocialTests.OtherPlayer(town.server.Port, "wolfhost", "WolfHost"))
        using (var bandit = new ServerSocialTests.OtherPlayer(town.server.Port, "bandithost", "BanditHost"))
        {
            wolf.Send(13024, new JObject { ["dungeon"] = 1 });
            bandit.Send(13024, new JObject { ["dungeon"] = 2 });
            Gm("!level 40");
            Until(() => PlayerManager.me.lv == 40 && wolf.Count(13024) == 1 && bandit.Count(13024) == 1, "level 40 and the two parties");
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonTeamPanel");
            Click(Until(() => Active<DungeonTeamMapView>(), "the team dungeons").FindTeamBtn);
            Until(() => string.Join(",", UnityEngine.Object.FindObjectsOfType<RecruitPartyInfoBT>().Where(b => b.gameObject.activeInHierarchy).Select(b => b.PartyName.text)) == "BanditHost", "the Bandit Camp's party alone");
        }
    }

    /// <summary>
    /// Team dungeon Wolf Den (TeamBossDataTbl 1, level 1): when a third member joins, the leader is offered to go
    /// (PartyManager.FullMenberHandle), and its OK, at exactly the dungeon's level, starts it (13403) and moves him in.
    /// </summary>
    [Fact]
    public void AFullPartyStartsItsDungeonAtExactlyItsLevel()
    {
        using (var town = new WaysInTests.Town("wolfleader"))
        using (var first = new ServerSocialTests.OtherPlayer(town.server.Port, "wolfone", "WolfOne"))
        using (var second = new ServerSocialTests.OtherPlayer(town.server.Port, "wolftwo", "WolfTwo"))
        {
            Assert.Equal(1, PlayerManager.me.lv);
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonTeamPanel");
            Click(Until(() => Active<DungeonTeamMapView>(), "the team dungeons").CreateOrFindMenberBtn);
            foreach (var joiner in new[] { first, second })
            {
                joiner.Send(13400, new JObject { ["index"] = 1 });
                joiner.Send(13026, new JObject { ["agree_or_reject"] = 1, ["team_id"] = (long)joiner.Wait(13400)["teams"][0]["team_id"] });
                joiner.Wait(13021);
            }
            Click(Until(() => Active<TipPanel>(), "the full party's offer").BtnOK);
            Until(() => MapSceneManager.curMapID == 2051 && !MapSceneManager.instance.isLoadingScene, "the Wolf Den");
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
            ServerItemsTests.Pump(() => PlayerManager.me.lv == 40 && ManagerTemplate<PlayerManager>.instance.isOpenUI(115), w.Log);
            var vault = dungeons.GetDungeonDataByType(1005).First(d => d.dungeonId == 3201);
            Assert.False(dungeons.CheckDungeonActive(vault, 115));
            w.server.SetVipForTest(PlayerManager.me.nick_name, 1);   // a paid recharge: never from the game
            ServerItemsTests.Pump(() => PlayerManager.me.vip == 1, w.Log);
            Assert.True(dungeons.CheckDungeonActive(vault, 115));
        }
    }
}
