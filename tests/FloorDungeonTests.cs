using System;
using System.Linq;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Xunit;

/// <summary>
/// The dungeon hall's (FloorPanel) story dungeons and treasure realms against the game-server
/// stand-in: a new character logged in through the client's own network (ServerItemsTests.World)
/// sends what DramaDiffcultyPanel and ForbiddenItem send, and the replies land in DungeonsManager.
/// </summary>
public class FloorDungeonTests
{
    static void Pump(Func<bool> done, Func<string> why = null) => ServerItemsTests.Pump(done, why);

    /// <summary>The level the stand-in's GM command sets (61002), as typed into the chat.</summary>
    static void Level(ServerItemsTests.World w, int level)
    {
        ProtocolManager.instance.SendMessage(61002, new GmCmdReq { content = "!level " + level });
        Pump(() => PlayerManager.me.lv == level, w.Log);
    }

    /// <summary>
    /// Walks up to each of the scene's monsters of a kind as MonsterManager holds them (they come into
    /// sight as the character nears them) and strikes it with the career's basic skill until it falls.
    /// </summary>
    static void Clear(ServerItemsTests.World w, int monId, int count)
    {
        var mons = ManagerTemplate<MonsterManager>.instance;
        QuestJobsTests.Mobs();
        for (int n = 0; n < count; n++)
        {
            var mob = ServerItemsTests.Until(() => mons.monEnterDict.Values.FirstOrDefault(m => m.monster_id == monId), w.Log);
            QuestJobsTests.Slay(w, new[] { mob });
            Pump(() => !mons.monEnterDict.ContainsKey(mob.id), w.Log);
        }
    }

    static T View<T>(string path) where T : UnityEngine.Component
    {
        var view = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(path) as UnityEngine.GameObject).GetComponent<T>();
        UnityEngine.PlayerLoop.Run(2);
        return view;
    }

    static void Click(UnityEngine.Component c) => Assert.Equal("ok\n", Program.Execute("click " + Program.PathOf(c.transform)));

    /// <summary>
    /// Story dungeon (DramaDiffcultyPanel, as DramaDungeonTemplate opens it): the Ruined Shrine's normal
    /// layer starts uncleared with its quick clear off; its enter button moves the character into its
    /// scene, its ghouls fall and the run is settled with the layer's try used, its clear time and
    /// fastest clearer on the panel; cleared within the layer's oneKeyTime, the quick clear uses the
    /// day's second try and pays the layer's output; then no try is left for another quick clear.
    /// </summary>
    [Fact]
    public void StoryLayerIsClearedSweptAndItsTriesRunOut()
    {
        using (var w = new ServerItemsTests.World("Bard"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            var items = ServerItemsTests.EnterWithBag(w);
            try
            {
                dungeons.Init();
                Level(w, 20);
                ProtocolManager.instance.SendMessage(12903, null);
                Pump(() => dungeons.mianChapterInfo != null);
                var panel = View<DramaDiffcultyPanel>("UI/Prefab/Dungeons/DramaDiffcultyPanel");
                panel.SetDungeonData(dungeons.GetDungeonDataByLayer(701, 1));
                Pump(() => panel.txtMyTime.text == "未通关", w.Log);
                Assert.False(panel.btnWipeout.isEnabled);

                Click(panel.btnEnter);
                Clear(w, 701, 3);
                Pump(() => dungeons.GetMainLineLayerInfo(701, 1).times == 1, w.Log);
                Assert.Equal(701, dungeons.nDungeonAccmplishedResp.dungeon_id);
                var layer = dungeons.GetMainLineLayerInfo(701, 1);
                Assert.Equal(layer.my_time + "秒", panel.txtMyTime.text);
                Assert.Equal("Bard", panel.txtNoOneName.text);
                Assert.InRange(layer.my_time, 1, dungeons.GetDungeonDataByLayer(701, 1).oneKeyTime);
                Assert.Equal(layer.my_time, dungeons.getDungeonLayer(701).time);

                Assert.True(panel.btnWipeout.isEnabled);
                Click(panel.btnWipeout);
                Pump(() => dungeons.GetMainLineLayerInfo(701, 1).times == 2 && items.SpecifyItemCount(850004) == 2, w.Log);
                Assert.False(DramaDiffcultyPanel.CountEnough());
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Treasure realm (ForbiddenPanel): the realms' tries come with the lists asked for on entering the
    /// world, none used, so the hall's badge is up; the Gilded Vault is entered (DungeonsProxy), its keeper falls and the try is counted; the item's reset gives the day's tries
    /// back for the realm's resetCost (1000 coin).
    /// </summary>
    [Fact]
    public void TreasureRealmIsEnteredClearedAndReset()
    {
        using (var w = new ServerItemsTests.World("Vaulter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            ManagerTemplate<VipManager>.instance.Init();  // the realm's tries and the badge read the VIP table
            Level(w, 20);
            ProtocolManager.instance.SendMessage(12903, null);
            Pump(() => dungeons.bossTimeResp != null);
            Assert.Equal(1, ForbiddenAreaLogic.BossNewTimece());
            var panel = View<ForbiddenAreaPanel>("UI/Prefab/Dungeons/FloorItem/ForbiddenPanel");
            var gilded = panel.phxContent.items.Select(i => i.GetComponent<ForbiddenItem>()).Single(i => i.txtDungeonName.text.StartsWith("Gilded Vault"));
            using (new QuestJobsTests.DungeonsRegistered())  // the enter panel's callback sends as DungeonsProxy does
                Facade.Instance.SendNotification(DungeonsCommand.NAME, new DungeonEnterReq { dungeon_id = 801, dungeon_layer = 1 }, DungeonsNotes.DUNGEONS_FLOOR_ENTER);
            Clear(w, 801, 1);
            Pump(() => dungeons.GetBossIdTimes(801).times == 1, w.Log);
            Assert.Equal(801, dungeons.nDungeonAccmplishedResp.dungeon_id);
            Assert.Equal(1, dungeons.GetBossIdTimes(801).free_times);

            long coin = PlayerManager.me.coin;
            Click(gilded.transform.Find("btnReset"));
            Pump(() => dungeons.GetBossIdTimes(801).times == 0 && PlayerManager.me.coin == coin - 1000, w.Log);
            Assert.Equal(1, dungeons.GetBossIdTimes(801).reset_times);
        }
    }
}
