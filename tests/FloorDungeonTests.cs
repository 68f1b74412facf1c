using System;
using System.Linq;
using Config;
using NetProtocol;
using PrireLin.Managers;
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
    /// Walks up to each of the scene's monsters of a kind (12002; they come into sight, 12102, as the
    /// character nears them) and strikes it with the career's basic skill (14001) until it falls.
    /// </summary>
    static void Clear(ServerItemsTests.World w, int monId, int count)
    {
        int from = w.Log().Length;
        ServerItemsTests.World.Ask(12001, new MapEnterReq(), 12102);
        var dead = new System.Collections.Generic.HashSet<string>();
        while (dead.Count < count)
        {
            var mob = ServerItemsTests.Until(() => System.Text.RegularExpressions.Regex.Matches(w.Log().Substring(from), "\\{\"id\":(\\d+),\"monster_id\":" + monId + ",[^}]*\"pos_x\":(\\d+),\"pos_y\":(\\d+)")
                .Cast<System.Text.RegularExpressions.Match>().FirstOrDefault(m => !dead.Contains(m.Groups[1].Value)), w.Log);
            string id = mob.Groups[1].Value;
            ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { pos_x = short.Parse(mob.Groups[2].Value), pos_y = short.Parse(mob.Groups[3].Value), direction = 0, mode = 0 });
            for (int i = 0; i < 100 && !w.Log().Substring(from).Contains("\"del_mon_ids\":[" + id + "]"); i++)
            {
                ProtocolManager.instance.SendMessage(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = long.Parse(id) });
                Pump(() => true);
                System.Threading.Thread.Sleep(150);
            }
            dead.Add(id);
        }
    }

    /// <summary>
    /// Story dungeon (DramaDiffcultyPanel): the layer's info (32025) starts uncleared and its quick
    /// clear is refused; entering the Ruined Shrine's normal layer (32001) moves the character into
    /// its scene, its ghouls fall and the run is settled (32008) with the layer's try used and its
    /// clear time and fastest clearer in the layer's info and the main-line state (32007); cleared
    /// within the layer's oneKeyTime, the quick clear (32015) uses the day's second try and pays the
    /// layer's output; with no tries left entering and quick clearing are refused, while the elite
    /// layer still has its tries.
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
                ProtocolManager.instance.SendMessage(32025, new DungeonMainLineLayerReq { dungeon = 701, layer = 1 });
                Pump(() => dungeons.GetMainLineLayerInfo(701, 1) != null);
                Assert.Equal(0, dungeons.GetMainLineLayerInfo(701, 1).my_time);
                ProtocolManager.instance.SendMessage(32015, new DungeonMainLineOneKeyReq { dungeon = 701, layer = 1, times = 1 });
                Pump(() => w.Log().Contains("-> 32015 err=1"));

                var moved = ServerItemsTests.World.Ask(32001, new DungeonEnterReq { dungeon_id = 701, dungeon_layer = 1 }, 12003);
                Assert.Equal(2701, ((MapPlayerChangeSceneResp)moved[1]).scene_id);
                Clear(w, 701, 3);
                Pump(() => dungeons.GetMainLineLayerInfo(701, 1).times == 1, w.Log);
                ServerItemsTests.World.Ask(32002, null, 12003);
                var layer = dungeons.GetMainLineLayerInfo(701, 1);
                Assert.Equal(701, dungeons.nDungeonAccmplishedResp.dungeon_id);
                Assert.InRange(layer.my_time, 1, dungeons.GetDungeonDataByLayer(701, 1).oneKeyTime);
                Assert.Equal("Bard", layer.best_name);
                Assert.Equal(layer.my_time, dungeons.getDungeonLayer(701).time);

                ProtocolManager.instance.SendMessage(32015, new DungeonMainLineOneKeyReq { dungeon = 701, layer = 1, times = 1 });
                Pump(() => dungeons.GetMainLineLayerInfo(701, 1).times == 2, w.Log);
                Pump(() => items.SpecifyItemCount(850004) == 2, w.Log);
                Assert.False(dungeons.MainDungeonNeedReset(701));

                ProtocolManager.instance.SendMessage(32001, new DungeonEnterReq { dungeon_id = 701, dungeon_layer = 1 });
                Pump(() => w.Log().Contains("-> 32001 err=1"));
                ProtocolManager.instance.SendMessage(32015, new DungeonMainLineOneKeyReq { dungeon = 701, layer = 1, times = 1 });
                Pump(() => w.Log().Split("-> 32015 err=1").Length == 3);
                ServerItemsTests.World.Ask(32001, new DungeonEnterReq { dungeon_id = 701, dungeon_layer = 2 }, 12003);
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }

    /// <summary>
    /// Treasure realm (ForbiddenItem): the realms' tries come with the lists asked for on entering
    /// the world (32014), none used, so the hall's badge is up; the Jade Vault is refused below its
    /// level 30; the Gilded Vault is entered free, its keeper falls, and the try is counted.
    /// </summary>
    [Fact]
    public void TreasureRealmIsEnteredClearedAndCounted()
    {
        using (var w = new ServerItemsTests.World("Vaulter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            Level(w, 20);
            Pump(() => ManagerTemplate<PlayerManager>.instance.isOpenUI(FunctionManager.FM_FB_JINGDI), w.Log);
            ProtocolManager.instance.SendMessage(12903, null);
            Pump(() => dungeons.bossTimeResp != null);
            Assert.Equal(new[] { 801, 802 }, dungeons.bossTimeResp.times.Select(t => t.dungeon_id).OrderBy(id => id));
            ManagerTemplate<VipManager>.instance.Init();  // the badge reads the VIP table, as in the game
            Assert.Equal(1, ForbiddenAreaLogic.BossNewTimece());

            ProtocolManager.instance.SendMessage(32001, new DungeonEnterReq { dungeon_id = 802, dungeon_layer = 1 });
            Pump(() => w.Log().Contains("-> 32001 err=1"));

            var moved = ServerItemsTests.World.Ask(32001, new DungeonEnterReq { dungeon_id = 801, dungeon_layer = 1 }, 12003);
            Assert.Equal(2801, ((MapPlayerChangeSceneResp)moved[1]).scene_id);
            Clear(w, 801, 1);
            Pump(() => dungeons.GetBossIdTimes(801).times == 1, w.Log);
            Assert.Equal(801, dungeons.nDungeonAccmplishedResp.dungeon_id);
            Assert.Equal(1, dungeons.GetBossIdTimes(801).free_times);
        }
    }

    /// <summary>
    /// Treasure realm rule (ForbiddenItem's reset button): once a try is spent, the reset gives the day's tries back for the
    /// realm's resetCost (1000 coin).
    /// </summary>
    [Fact]
    public void TreasureRealmResetGivesTheTriesBackForItsCost()
    {
        using (var w = new ServerItemsTests.World("Resetter"))
        {
            var dungeons = ManagerTemplate<DungeonsManager>.instance;
            dungeons.Init();
            ManagerTemplate<VipManager>.instance.Init();  // the realm's tries read the VIP table
            Level(w, 20);
            ProtocolManager.instance.SendMessage(12903, null);
            Pump(() => dungeons.bossTimeResp != null);
            var panel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Prefab/Dungeons/FloorItem/ForbiddenPanel") as UnityEngine.GameObject).GetComponent<ForbiddenAreaPanel>();
            UnityEngine.PlayerLoop.Run(2);
            var gilded = panel.phxContent.items.Select(i => i.GetComponent<ForbiddenItem>()).Single(i => i.txtDungeonName.text.StartsWith("Gilded Vault"));
            ServerItemsTests.World.Ask(32001, new DungeonEnterReq { dungeon_id = 801, dungeon_layer = 1 }, 12003);
            Clear(w, 801, 1);
            Pump(() => dungeons.GetBossIdTimes(801).times == 1, w.Log);

            long coin = PlayerManager.me.coin;
            EventDelegate.Execute(gilded.transform.Find("btnReset").GetComponent<UIButton>().onClick);
            Pump(() => dungeons.GetBossIdTimes(801).times == 0 && PlayerManager.me.coin == coin - 1000, w.Log);
            Assert.Equal(1, dungeons.GetBossIdTimes(801).reset_times);
        }
    }
}