using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using UnityEngine;
using Xunit;
using static CrossBattleTests;
using static QuestJobsTests;

/// <summary>
/// FloorPanel's boss home (传奇挑战, BossHomePanel) and experience dungeon (经验副本, NuggetsPanel) tabs, for a new character
/// in the town (WaysInTests.Town) on a stand-in of its own.
/// </summary>
public class BossHomeTests
{
    /// <summary>
    /// Boss home: the tab lists BossHomeDataTbl's two floors with their bosses alive (12607); a floor's transfer panel enters
    /// it for one ticket (32020): its scene loads, the stay's end (12011) and the two bosses (12602) reach DungeonsManager;
    /// one boss falls to the auto-attack and one is left; the scene panel's quit (DUNGEONS_BOSSHOME_LEAVE) goes back to town.
    /// </summary>
    [Fact]
    public void BossHomeFloorIsEnteredItsBossKilledAndLeft()
    {
        using (var town = new WaysInTests.Town("hunter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Gm("!goods 850021 1");
            Level(40);
            Until(() => ItemManager.instance.SpecifyItemCount(850021) == 1, "the ticket");
            var home = Show<BossHome2>("UI/Prefab/Dungeons/FloorPanel", "6");
            var floors = Until(() => home.mItemGrid.GetComponentsInChildren<BossHomeItem>() is var f && f.Length == 2 ? f : null, "the floors");
            Assert.Equal(new[] { "Boss Home I  Lv30", "Boss Home II  Lv40" }, floors.Select(f => f.nameLabel.text));
            Until(() => floors.All(f => f.mBossCount.text == "×2"), "the bosses alive");

            Click(floors[0]);
            Assert.Equal("[a3bed1]×1[-]", home.mTranPanel.mCount.text);
            Click(home.mTranPanel.transform.Find("btnEnter"));
            InScene(2041);
            Until(() => dungeons.getBossExCount(3) == 2 && ItemManager.instance.SpecifyItemCount(850021) == 0, "the floor's bosses");
            Assert.InRange(dungeons.bossHomeStateResp.time - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 1700, 1800);
            AutoAttack(town);
            Until(() => dungeons.getBossExCount(3) == 1, "a boss down");
            Quit(DungeonsNotes.DUNGEONS_BOSSHOME_LEAVE);
        }
    }

    /// <summary>
    /// A floor is a PK area (SceneTbl pkType 1): a hero killed there by another player in all-PK mode gets the revive panel
    /// (the scene's relivePanel) naming the killer.
    /// </summary>
    [Fact]
    public void AHeroKilledOnABossHomeFloorGetsTheRevivePanel()
    {
        using (var town = new WaysInTests.Town("prey"))
        using (var pker = new ServerSocialTests.OtherPlayer(town.server.Port, "stalker", "Stalker"))
        {
            Gm("!goods 850021 1");
            Level(40);
            Until(() => ItemManager.instance.SpecifyItemCount(850021) == 1, "the ticket");
            var home = Show<BossHome2>("UI/Prefab/Dungeons/FloorPanel", "6");
            Click(Until(() => home.mItemGrid.GetComponentsInChildren<BossHomeItem>().FirstOrDefault(), "the floors"));
            Click(home.mTranPanel.transform.Find("btnEnter"));
            InScene(2041);
            foreach (var line in new[] { "!level 40", "!goods 850021 1" })
                pker.Send(61002, new JObject { ["content"] = line });
            pker.Send(32020, new JObject { ["chapter"] = 201 });
            pker.Wait(32020);
            pker.Send(12001, new JObject());
            pker.Send(13012, new JObject { ["new_mode"] = 10 });
            pker.Wait(13013);
            ReviveView revive = null;
            for (int i = 0; i < 12 && revive == null; i++)
            {
                WorldJobsTests.Hit(pker);
                for (DateTime until = DateTime.UtcNow.AddMilliseconds(1100); DateTime.UtcNow < until && revive == null; Thread.Sleep(5))
                {
                    PlayerLoop.Frame();
                    revive = Active<ReviveView>();
                }
            }
            Assert.Equal(0, PlayerManager.me.hp);
            Assert.NotNull(revive);
            Assert.Contains("Stalker", revive.content.text);
        }
    }

    /// <summary>
    /// Experience dungeon: at function 89's level 10 the tab shows the try that came on entering the world (32022, no guild
    /// needed); its enter button runs the dungeon of the character's level (DungeonTbl type 1004), and once it is cleared
    /// the tab shows no try left and offers the reset.
    /// </summary>
    [Fact]
    public void ExperienceDungeonTryIsUsed()
    {
        using (var town = new WaysInTests.Town("learner"))
        {
            Level(10);
            var panel = Show<NuggetsPanel>("UI/Prefab/Dungeons/FloorPanel", "5");
            Until(() => panel.mLabelTips.text.Contains("挑战次数：1/1"), "the try");
            Click(panel.mButtonEnter);
            InScene(2001);
            AutoAttack(town);
            Until(() => ManagerTemplate<GuildManager>.instance.mDGSSR.used_times == 1, "the try used");
            Quit();
            panel = Show<NuggetsPanel>("UI/Prefab/Dungeons/FloorPanel", "5");
            Until(() => panel.mLabelTips.text.Contains("挑战次数：[ff0000]0/1"), "no try left");
            Assert.Equal("重置", panel.mButtonEnter.GetComponentInChildren<UILabel>().text);
        }
    }
}
