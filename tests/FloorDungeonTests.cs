using System.Linq;
using PrireLin.Managers;
using Xunit;
using static CrossBattleTests;
using static QuestJobsTests;

/// <summary>
/// The dungeon hall's (FloorPanel) story dungeons and treasure realms, and the chapter panel's (DungeonsPanel) main-line
/// stages, for a new character in the town (WaysInTests.Town) on a stand-in of its own: the tabs' own items and panels send,
/// and the replies land in DungeonsManager and the panels.
/// </summary>
public class FloorDungeonTests
{
    /// <summary>The story tab's Ruined Shrine (DramaDungeonTemplate), which opens DramaDiffcultyPanel; its normal layer picked.</summary>
    static DramaDiffcultyPanel Shrine()
    {
        Show<DramaDungeonTemplate>("UI/Prefab/Dungeons/FloorPanel", "3");
        Click(Shown<DramaDungeonTemplate>(t => t.txtDungeonName.text.StartsWith("Ruined Shrine")));
        var panel = Shown<DramaDiffcultyPanel>();
        Click(Shown<DifficultyItem>(d => d.txtMode.text.Contains("普通模式")));
        return panel;
    }

    /// <summary>The treasure tab's Gilded Vault (ForbiddenItem).</summary>
    static ForbiddenItem Vault()
    {
        Show<ForbiddenItem>("UI/Prefab/Dungeons/FloorPanel", "4");
        return Shown<ForbiddenItem>(i => i.txtDungeonName.text.StartsWith("Gilded Vault"));
    }

    /// <summary>
    /// Story dungeon: the Ruined Shrine's layers panel closes by its frame and opens again; its normal layer starts uncleared
    /// (once its layer reply is in) with its quick clear off; its enter button loads its
    /// scene, its ghouls fall to the auto-attack and the run is settled with the layer's try used; back in town the panel
    /// shows the clear time and the fastest clearer, and cleared within the layer's oneKeyTime the quick clear uses the day's
    /// second try and pays the layer's output; then no try is left for another.
    /// </summary>
    [Fact]
    public void StoryLayerIsClearedSweptAndItsTriesRunOut()
    {
        using (var town = new WaysInTests.Town("bard"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Level(20);
            var panel = Shrine();
            Click(panel.GetComponentInChildren<PanelBG>().closeButton);   // its frame closes it over the hall
            Until(() => !UIManager.instance.isPanelShow("UI/Prefab/Dungeons/DramaDiffcultyPanel"), "the layers closed");
            panel = Shrine();
            Until(() => panel.txtMyTime.text == "未通关" && DramaDiffcultyPanel.CountEnough(), "the layer uncleared");
            Assert.False(panel.btnWipeout.isEnabled);

            Click(panel.btnEnter);
            InScene(2701);
            AutoAttack(town);
            Until(() => dungeons.GetMainLineLayerInfo(701, 1)?.times == 1, "the run settled");
            Quit();
            panel = Shrine();
            var layer = dungeons.GetMainLineLayerInfo(701, 1);
            Until(() => panel.txtMyTime.text == layer.my_time + "秒", "the clear time");
            Assert.Equal("Hero", panel.txtNoOneName.text);
            Assert.InRange(layer.my_time, 1, dungeons.GetDungeonDataByLayer(701, 1).oneKeyTime);

            Click(panel.btnWipeout);
            Until(() => dungeons.GetMainLineLayerInfo(701, 1).times == 2 && ItemManager.instance.SpecifyItemCount(850004) == 2, "the quick clear");
            Assert.False(DramaDiffcultyPanel.CountEnough());
        }
    }

    /// <summary>
    /// Main-line stage: the chapter panel (the HUD's btnMainDun) closes by its frame and opens again; Wolf Den's start panel
    /// shows the stage's first-clear rewards of one, two and three stars (DungeonTbl bossReward by wave), enters it and its
    /// wolves fall to the auto-attack within the three-star time; opened again, after the next chapter's stage with its three,
    /// the stage shows its three-star row (DungeonTbl layer 2) with no reward left to win and, at VIP 0, no sweep; at VIP 1
    /// its sweep uses the day's second try and pays the stage's output, which the sweep's reward panel lists.
    /// </summary>
    [Fact]
    public void MainLineStageClearedWithThreeStarsIsSwept()
    {
        using (var town = new WaysInTests.Town("sweeper"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            System.Func<DungeonsView> chapters = () =>
            {
                Click(town.Ui.subMenuGroup.btnMainDun);
                return Shown<DungeonsView>();
            };
            Click(chapters().GetComponentInChildren<PanelBG>().closeButton);
            Until(() => !UIManager.instance.isPanelShow("UI/Prefab/Dungeons/DungeonsPanel"), "the chapters closed");
            var start = chapters().nStartPanel;
            System.Func<string[]> starRewards = () => start.GetComponentsInChildren<CommonItemSlot>()
                .Where(s => s.Item != null || s.nTeShuLab.gameObject.activeSelf && s.nTeShuLab.text.Trim() != "")
                .Select(s => s.Item?.itemcfg.id + " " + s.nTeShuLab.text).ToArray();
            Click(Shown<DungeonBT>());
            Assert.Equal(new[] { "850001 一星\n首通", "850001 二星\n首通", "420001 三星\n首通" }, starRewards());
            Click(start.transform.Find("btnEnter"));
            InScene(2001);
            AutoAttack(town);
            Until(() => dungeons.getDungeonLayer(1) != null, "the stage cleared");
            Assert.Equal(3, dungeons.getDungeonLayer(1).layer);
            AutoAttack(town);
            Quit();

            var view = chapters();
            start = view.nStartPanel;
            Click(view.nChaptersBT[1]);
            Click(Shown<DungeonBT>(b => b.mDungeonId == 2));   // the next chapter's stage, not yet cleared
            Assert.Equal(3, starRewards().Length);
            Click(view.nChaptersBT[0]);
            Click(Shown<DungeonBT>());
            Until(() => start.nSceneDec.text == dungeons.GetDungeonTemplateEx(1, 2).passCondition, "the three-star stage");
            Assert.Empty(starRewards());
            Assert.Equal("VIP1开启扫荡", start.nVipDec.text);
            town.server.SetVipForTest(PlayerManager.me.nick_name, 1);   // a paid recharge: never from the game
            Shown<VipView>();   // the new VIP level's panel takes the chapters' place
            start = chapters().nStartPanel;
            Click(Shown<DungeonBT>());
            Click(start.nShaoDangMin);
            var rewards = Shown<SaoDangRewardPanel>();
            Until(() => dungeons.getDungeonCiShu(1) == 2 && ItemManager.instance.SpecifyItemCount(850004) == 2, "the sweep");
            Assert.Equal(850004, rewards.items.Single(i => i.gameObject.activeSelf).Item.itemcfg.id);
        }
    }

    /// <summary>
    /// Main-line stage reset: Wolf Den cleared once, then at VIP 1 swept to its last try (0/3); its enter is refused with the
    /// tip, and its reset (VipDataTbl privilege 21: one at VIP 0 and 1) gives the three tries back on the start panel for the stage's
    /// first resetCost (20 diamonds); a second reset is refused with its tip.
    /// </summary>
    [Fact]
    public void MainLineStageAtItsLastTryIsResetOnce()
    {
        using (var town = new WaysInTests.Town("resetter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            System.Func<DungeonStartPanel> stage = () =>
            {
                Click(town.Ui.subMenuGroup.btnMainDun);
                var panel = Shown<DungeonsView>().nStartPanel;
                Click(Shown<DungeonBT>());
                return panel;
            };
            Click(stage().transform.Find("btnEnter"));
            InScene(2001);
            AutoAttack(town);
            Until(() => dungeons.getDungeonCiShu(1) == 1, "the stage cleared");
            AutoAttack(town);
            Quit();
            town.server.SetVipForTest(PlayerManager.me.nick_name, 1);   // a paid recharge: never from the game
            Gm("!money gold 100");
            Shown<VipView>();   // the new VIP level's panel takes the chapters' place
            for (int i = 2; i <= 3; i++)
            {
                Click(stage().nShaoDangMin);
                Until(() => dungeons.getDungeonCiShu(1) == i, "a sweep");
                Click(Shown<SaoDangRewardPanel>().closeBtn);   // it took the chapters' place
            }
            var start = stage();
            Assert.Equal("0/3", start.nCiShu.text);
            Click(start.transform.Find("btnEnter"));
            Tip("No tries left today");

            Until(() => PlayerManager.me.gold == 100, "the diamonds");
            Click(start.nResetBt);
            Until(() => start.nCiShu.text == "3/3" && PlayerManager.me.gold == 80, "the reset");
            Assert.False(start.nResetBt.gameObject.activeSelf);
            Assert.Equal(1, dungeons.GetMainDungeonResetCount(1));
            Dungeons(DungeonsNotes.DUNGEONS_RESET_MAIN, 1);
            Tip("No resets left today. Raise your VIP level for more?");
        }
    }

    /// <summary>
    /// Treasure realm: the realms' tries come on entering the world, none used, so the hall's badge is up; the Gilded Vault's
    /// enter panel (DungeonEnterPanel) loads it, its keeper falls and the try is counted; the item's reset gives the day's
    /// tries back for the realm's resetCost (1000 coin).
    /// </summary>
    [Fact]
    public void TreasureRealmIsEnteredClearedAndReset()
    {
        using (var town = new WaysInTests.Town("vaulter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            Level(20);
            Assert.Equal(1, ForbiddenAreaLogic.BossNewTimece());
            Click(Vault());
            Click(Shown<DungeonEnterPanel>().btnEnter);
            InScene(2801);
            AutoAttack(town);
            Until(() => dungeons.GetBossIdTimes(801).times == 1, "the try counted");
            Assert.Equal(1, dungeons.GetBossIdTimes(801).free_times);
            Quit();

            long coin = PlayerManager.me.coin;
            Click(Vault().transform.Find("btnReset"));
            Until(() => dungeons.GetBossIdTimes(801).times == 0 && PlayerManager.me.coin == coin - 1000, "the reset");
            Assert.Equal(1, dungeons.GetBossIdTimes(801).reset_times);
        }
    }

    /// <summary>
    /// The hall opened for the team (the team's start, DungeonsManager.TeamStartInfo, asks for "team") shows the team
    /// dungeon tab and its page, not the story tab.
    /// </summary>
    [Fact]
    public void HallOpenedForTheTeamShowsTheTeamTab()
    {
        using (var town = new WaysInTests.Town("teamhall"))
        {
            Level(20);
            Show<DungeonTeamPanel>("UI/Prefab/Dungeons/FloorPanel", "team");
            var hall = Shown<FloorPanel>();
            Assert.True(hall.nToggleBT[6].value);
            Assert.True(hall.nTogglePlane[6].activeSelf);
            Assert.False(hall.nTogglePlane[2].activeSelf);
        }
    }
}
