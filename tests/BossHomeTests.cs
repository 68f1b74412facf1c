using System;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// FloorPanel's boss home (传奇挑战, BossHomePanel) and experience dungeon (经验副本, NuggetsPanel) tabs
/// against the game-server stand-in.
/// </summary>
public class BossHomeTests
{
    static void Pump(ServerItemsTests.World w, Func<bool> done) => ServerItemsTests.Pump(done, w.Log);

    static void Gm(ServerItemsTests.World w, string line)
    {
        ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = line });
        Pump(w, () => w.Log().Contains("\"content\":\"" + line + "\""));
    }

    static T View<T>(string path) where T : Component
    {
        var view = UnityEngine.Object.Instantiate(Resources.Load(path) as GameObject).GetComponent<T>();
        PlayerLoop.Run(2);
        return view;
    }

    static void Click(Component c) => Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(c.transform)));


    /// <summary>
    /// Boss home: the tab lists BossHomeDataTbl's two floors with their bosses alive (12607); a floor's
    /// transfer panel enters it for one ticket (32020): the scene changes to the floor's (12003), the stay's
    /// end (12011) and the two bosses (12602) reach DungeonsManager; one boss falls and one is left; the
    /// scene panel's quit (DUNGEONS_BOSSHOME_LEAVE, 32021) goes back to town.
    /// </summary>
    [Fact]
    public void BossHomeFloorIsEnteredItsBossKilledAndLeft()
    {
        using (var w = new ServerItemsTests.World("Hunter"))
        {
            ManagerTemplate<RedPointManager>.instance.Init();
            var items = ServerItemsTests.EnterWithBag(w);
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            ManagerTemplate<MonsterManager>.instance.Init();
            try
            {
                Gm(w, "!level 40");
                Gm(w, "!goods 850021 1");
                Pump(w, () => items.SpecifyItemCount(850021) == 1);
                var home = View<BossHome2>("UI/Prefab/Dungeons/FloorItem/BossHomePanel");
                var floors = home.mItemGrid.GetComponentsInChildren<BossHomeItem>();
                Assert.Equal(new[] { "Boss Home I  Lv30", "Boss Home II  Lv40" }, floors.Select(f => f.nameLabel.text));
                Pump(w, () => floors.All(f => f.mBossCount.text == "×2"));

                Click(floors[0]);
                Assert.True(home.mTranPanel.gameObject.activeSelf);
                Assert.Equal("[a3bed1]×1[-]", home.mTranPanel.mCount.text);
                using (new QuestJobsTests.DungeonsRegistered())
                {
                    Click(home.mTranPanel.transform.Find("btnEnter"));
                    Pump(w, () => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2041") && dungeons.nMapBossExCount != null);
                    Assert.Equal(2, dungeons.getBossExCount(3));
                    Assert.InRange(dungeons.bossHomeStateResp.time - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 1700, 1800);
                    Pump(w, () => items.SpecifyItemCount(850021) == 0);

                    var mobs = QuestJobsTests.Mobs();
                    QuestJobsTests.Slay(w, mobs.Take(1));
                    Pump(w, () => dungeons.getBossExCount(3) == 1);

                    Facade.Instance.SendNotification(DungeonsCommand.NAME, null, DungeonsNotes.DUNGEONS_BOSSHOME_LEAVE);
                    Pump(w, () => w.Log().Contains("-> 12003 err=0 {\"scene_id\":1001"));
                }
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Experience dungeon: the tries come with the lists asked on entering the world (32022, no guild
    /// needed); the tab's enter button runs the dungeon of the character's level (DungeonTbl type 1004), and
    /// once it is cleared the tab shows no try left and offers the reset.
    /// </summary>
    [Fact]
    public void ExperienceDungeonTryIsUsed()
    {
        using (var w = new ServerItemsTests.World("Learner"))
        {
            ManagerTemplate<RedPointManager>.instance.Init();
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            ManagerTemplate<GuildManager>.instance.Dispose();
            ManagerTemplate<GuildManager>.instance.Init();
            ManagerTemplate<VipManager>.instance.Init();
            Gm(w, "!level 10");
            ProtocolManager.instance.SendMessage(12903, null);
            Pump(w, () => ManagerTemplate<PlayerManager>.instance.isOpenUI(89) && ManagerTemplate<GuildManager>.instance.mDGSSR != null);
            var panel = View<NuggetsPanel>("UI/Prefab/Dungeons/FloorItem/NuggetsPanel");
            Pump(w, () => panel.mLabelTips.text.Contains("挑战次数：1/1"));
            using (new QuestJobsTests.DungeonsRegistered())
            {
                Click(panel.mButtonEnter);
                Pump(w, () => w.Log().Contains("-> 12003 err=0 {\"scene_id\":2001"));
                var mobs = QuestJobsTests.Mobs();
                QuestJobsTests.Slay(w, mobs);
                Pump(w, () => panel.mLabelTips.text.Contains("挑战次数：[ff0000]0/1"));
                Assert.Equal("重置", panel.mButtonEnter.GetComponentInChildren<UILabel>().text);
            }
        }
    }
}
