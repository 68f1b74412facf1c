using System;
using System.IO;
using System.Linq;
using System.Threading;
using NetProtocol;
using Newtonsoft.Json.Linq;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The world jobs against the game-server stand-in (GameServer.Server in-process): the client's own
/// socket and protocol layer send what the hero's move, the skill buttons, the pick-up and the PK
/// button send, and the replies come back as the client's message objects. A second player, where a
/// job needs one, is a plain socket speaking the same framing.
/// </summary>
public class WorldJobsTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly GameServer.Server server;

    public WorldJobsTests()
    {
        server = ServerSocialTests.StartServer(log);
    }

    public void Dispose()
    {
        SocketManager.instance.Close(false);
        server.Stop();
        PlayerLoop.Reset();
    }

    static void Step(int x, int y, byte mode = 1) =>
        ProtocolManager.instance.SendMessage(12002, new MapPlayerMoveReq { direction = 3, pos_x = (short)x, pos_y = (short)y, mode = mode });

    /// <summary>Job 58: steps are kept; a step on a wall is answered with the kept cell; a step into the town's portal moves the hero to the field (12003), where entering lists its monsters.
    /// (Replies are awaited on the pushes after 12001, which other tests' scene listeners also take.)</summary>
    [Fact]
    public void WalkingIntoThePortalEntersTheField()
    {
        ServerSocialTests.Login("walker", "Walker");
        // The town has no monsters; the character starts on the settings' cell (20, 20).
        Assert.Empty(((MapMonsterSynResp)Ask(12001, new MapEnterReq { device = "" }, 12102)).mon_enter_info);

        Step(21, 20);
        var fix = (MapPlayerMoveResp)Ask(12002, new MapPlayerMoveReq { direction = 3, pos_x = 0, pos_y = 0, mode = 1 });   // the border wall
        Assert.Equal(21, fix.pos_x);
        Assert.Equal(20, fix.pos_y);

        var change = (MapPlayerChangeSceneResp)Ask(12002, new MapPlayerMoveReq { direction = 3, pos_x = 37, pos_y = 20, mode = 0 }, 12003);
        Assert.Equal(1002, change.scene_id);
        Assert.Equal(5, change.x);
        Assert.NotEmpty(((MapMonsterSynResp)Ask(12001, new MapEnterReq { device = "" }, 12102)).mon_enter_info);
    }

    /// <summary>Job 14: entering the town brings its NPCs (12501) named and placed from NpcTbl and the scene's rows; the Guard's travel moves the hero.</summary>
    [Fact]
    public void EnteringTheTownBringsItsNpcs()
    {
        ServerSocialTests.Login("npcs", "Npcs");
        var npcs = (MapNpcSynResp)Ask(12001, new MapEnterReq { device = "" }, 12501);
        Assert.Equal(new[] { "Elder", "Guard", "Shopkeeper" }, npcs.npc_enter_infos.Select(n => n.name).OrderBy(n => n).ToArray());
        Assert.Equal(new short[] { 24, 30, 24 }, npcs.npc_enter_infos.OrderBy(n => n.name).Select(n => n.pos_y).ToArray());

        // The Guard's travel button (TransmitBT through NPCProxy) takes the hero to the field.
        var travel = (MapPlayerChangeSceneResp)Ask(12501, new MapNpcTransferReq { transfer_id = 1, transfer_type = 1, param = 102 }, 12003);
        Assert.Equal(1002, travel.scene_id);
    }

    /// <summary>Job 61: a second player entering is seen (12101), its steps are relayed (12301) and its going is seen.</summary>
    [Fact]
    public void OtherPlayersAppearMoveAndLeave()
    {
        ServerSocialTests.Login("seer", "Seer");
        Ask(12001, new MapEnterReq { device = "" }, 12104);
        MapPlayerSynResp seen;
        long otherId;
        using (var other = new ServerSocialTests.OtherPlayer(server.Port, "walker2", "Other"))
        {
            otherId = other.id;
            seen = (MapPlayerSynResp)Expect(12101, () => other.Send(12001, new JObject()));
            Assert.Equal("Other", seen.player_enter_infos.Single().name);
            var walk = (MapPlayerWalkResp)Expect(12301, () => other.Send(12002, new JObject { ["direction"] = 3, ["pos_x"] = 22, ["pos_y"] = 21, ["mode"] = 1 }));
            Assert.Equal(otherId, walk.player_id);
            Assert.Equal(22, walk.pos_x);
            Assert.Equal(21, walk.pos_y);
            seen = (MapPlayerSynResp)Expect(12101, () => other.Dispose());
        }
        Assert.Equal(new[] { otherId }, seen.del_player_ids);
    }

    /// <summary>Jobs 59/60: in the field the first skill hits a wolf (12403) until it dies (12404), drops (12104) and gives exp;
    /// the pick-up puts the drop in the bag; a second cast at once is refused on cooldown; the guard skill gives its buff (13014).</summary>
    [Fact]
    public void SkillKillsAWolfAndThePickUpFillsTheBag()
    {
        ServerSocialTests.Login("fighter", "Fighter");
        var skills = (GetSkillListResp)Ask(14000, null);
        Assert.Equal(new[] { 10001, 10002, 10003 }, skills.skills.Select(s => s.skill_id).ToArray());
        Ask(12001, new MapEnterReq { device = "" }, 12104);
        Ask(12002, new MapPlayerMoveReq { direction = 3, pos_x = 37, pos_y = 20, mode = 0 }, 12003);
        var monsters = (MapMonsterSynResp)Ask(12001, new MapEnterReq { device = "" }, 12102);
        MonInfo wolf = monsters.mon_enter_info.First(m => m.monster_id == 1);
        Step(wolf.pos_x - 1, wolf.pos_y, 0);

        var hit = (MapSkillHurtResp)Ask(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = wolf.id }, 12403);
        Assert.Equal(wolf.max_hp - 25, hit.hurt_list[0].befor_hp - hit.hurt_list[0].hurt_value);
        var refused = (UseSkillResp)Ask(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = wolf.id });
        Assert.Equal((byte)FightManager.UseSkillResultType.CD_RUN, refused.result);

        MapRefreshObjResp dead = null;
        ProtocolManager.AddListener(12404, a => dead = (MapRefreshObjResp)a[1]);
        MapGoodSynResp drops = null;
        ProtocolManager.AddListener(12104, a => drops = (MapGoodSynResp)a[1]);
        while (dead == null)
        {
            Thread.Sleep(1100);
            Ask(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = wolf.id });
            Pump(() => true);
        }
        Assert.Equal(1, dead.status);
        Pump(() => drops != null && drops.add_goods.Length > 0);
        Assert.Equal(850001, drops.add_goods[0].goods_id);

        var bag = Expect(15140, () => ProtocolManager.instance.SendMessage(12105, new MapPickupGoodsReq { auto_ids = drops.add_goods.Select(g => g.id).ToArray() }));
        Assert.Contains("850001", JsonFx.Json.JsonWriter.Serialize(bag));

        Thread.Sleep(600);   // the public cooldown of the last hit
        var buff = (PlayerBuffChangeResp)Ask(14001, new UseSkillReq { skill_id = 10003, use_type = 1, argv1 = 0 }, 13014);
        Assert.Equal(1001, buff.buff_info[0].buffcid);
    }

    /// <summary>Job 54: the PK button's change is answered with the new mode and its cooldown (13013); a change inside the
    /// cooldown is refused. In peace mode a skill at another player is refused; in all-PK mode in the field it hits.</summary>
    [Fact]
    public void PkModeGatesPlayerHits()
    {
        ServerSocialTests.Login("pker", "Pker");
        using (var other = new ServerSocialTests.OtherPlayer(server.Port, "victim", "Victim"))
        {
            ServerSocialTests.IntoTheFieldTogether(other);

            var peace = (UseSkillResp)Ask(14001, new UseSkillReq { skill_id = 10001, use_type = 1, argv1 = other.id });
            Assert.Equal((byte)FightManager.UseSkillResultType.ERROR_TARGET, peace.result);

            var cd = (PlayerChangeModeCdResp)Ask(13012, new PlayerChangeModeReq { new_mode = 10 }, 13013);
            Assert.True(cd.time > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            var again = (PlayerChangeModeResp)Ask(13012, new PlayerChangeModeReq { new_mode = 1 });
            Assert.Equal(10, again.new_mode);

            var hit = (MapSkillHurtResp)Ask(14001, new UseSkillReq { skill_id = 10001, use_type = 1, argv1 = other.id }, 12403);
            Assert.Equal(other.id, hit.hurt_list[0].hurted_id);
            Assert.Equal(75, (int)other.Last(13018)["change_list"][0]["data"]);
        }
    }

    /// <summary>Job 62: a scene's music (its sceneBgm) loops from the player's Sound bundle at the music volume, and a
    /// change of the music setting (the settings' slider) changes its volume.</summary>
    [Fact]
    public void SceneMusicLoopsAndFollowsTheMusicSetting()
    {
        MusicManager.instance.Init();
        SettingManager.instance.soundData.MusicValue = 0.5f;
        MusicManager.instance.PlayMusic("town_bgm", 0);
        AudioSource source = null;
        for (int frame = 0; frame < 1000 && source == null; frame++)
        {
            PlayerLoop.Frame();
            source = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.isPlaying && a.clip != null && a.clip.name == "town_bgm");
        }
        Assert.NotNull(source);
        Assert.True(source.loop);
        Assert.Equal(0.5f, source.volume);

        SettingManager.instance.soundData.MusicValue = 0.2f;
        EventManager.instance.DispatchEvent(MusicManager.instance, "UPDATE_SOUND_SETTING");
        Assert.Equal(0.2f, source.volume);

        MusicManager.instance.ClearMusic();
        PlayerLoop.Frame();
        Assert.False(source);
    }

    /// <summary>Job 60 (collecting): entering the town places its ore veins (12503, from DataSceneCollectRefreshTbl); a start out of reach
    /// is refused with 12902; in reach the start is answered with the CollectDataTbl time, the end before that time is refused, after it
    /// the vein's goods go into the bag; a vein gathered its `times` leaves the scene.</summary>
    [Fact]
    public void GatheringAnOreVeinFillsTheBagUntilItIsUsedUp()
    {
        ServerSocialTests.Login("miner", "Miner");
        var flags = (MapFlagSynResp)Ask(12001, new MapEnterReq { device = "" }, 12503);
        var vein = flags.flag_enter_infos.Single(f => f.pos_x == 24 && f.pos_y == 20);
        Assert.Equal(1102, vein.flag_cfg_id);

        var far = (MapCollectCancelResp)Ask(12901, new MapCollectReq { collect_id = vein.flag_id }, 12902);   // from (20, 20)
        Assert.Equal(1, far.reason);
        Step(23, 20, 0);
        for (int round = 0; round < 2; round++)
        {
            var start = (MapCollectResp)Ask(12901, new MapCollectReq { collect_id = vein.flag_id });
            Assert.Equal(3, start.time);
            if (round == 0)
                Assert.Equal(1, ((MapCollectCancelResp)Ask(12901, new MapCollectReq(), 12902)).reason);   // too early
            Thread.Sleep(3000);
            if (round == 0)
            {
                var bag = Expect(15140, () => ProtocolManager.instance.SendMessage(12901, new MapCollectReq()));
                Assert.Contains("800001", JsonFx.Json.JsonWriter.Serialize(bag));
            }
            else
                Assert.Equal(new[] { vein.flag_id }, ((MapFlagSynResp)Ask(12901, new MapCollectReq(), 12503)).del_flag_ids);
        }
    }

    /// <summary>Job 60 (sky chests): in the field the kills are counted (12700) until the chests fall (12505); opening one in reach
    /// is answered with its finish time and the opening buff, another chest at the same time is refused, and when the time is over the
    /// chest opens (12703) and its SceneChestInfoTbl goods come (12704) into the bag.</summary>
    [Fact]
    public void SkyChestsFallAfterTheKillsAndOpenIntoTheBag()
    {
        ServerSocialTests.Login("opener", "Opener");
        Ask(12001, new MapEnterReq { device = "" }, 12104);
        Ask(12002, new MapPlayerMoveReq { direction = 3, pos_x = 37, pos_y = 20, mode = 0 }, 12003);
        MapMonsterSynResp monsters = null;
        ProtocolManager.AddListener(12102, a => monsters = monsters ?? (MapMonsterSynResp)a[1]);
        MapChestBoxSynResp chests = null;
        ProtocolManager.AddListener(12505, a => chests = ((MapChestBoxSynResp)a[1]).chest_box_enter_infos.Length > 0 ? (MapChestBoxSynResp)a[1] : chests);
        var round = (MapContendChestInfoResp)Ask(12001, new MapEnterReq { device = "" }, 12700);
        Assert.Equal(1, round.status);
        Pump(() => monsters != null);
        foreach (var wolf in monsters.mon_enter_info.Where(m => m.monster_id == 1).Take(round.parm2))
        {
            Step(wolf.pos_x - 1, wolf.pos_y, 0);
            MapRefreshObjResp dead = null;
            EventListener died = a => dead = ((MapRefreshObjResp)a[1]).obj_id == wolf.id ? (MapRefreshObjResp)a[1] : dead;
            ProtocolManager.AddListener(12404, died);
            for (int cast = 0; cast < 5 && dead == null; cast++)
            {
                ProtocolManager.instance.SendMessage(14001, new UseSkillReq { skill_id = 10001, use_type = 2, argv1 = wolf.id });
                var cooled = DateTime.UtcNow.AddMilliseconds(1050);
                Pump(() => DateTime.UtcNow > cooled);
            }
            ProtocolManager.RemoveListener(12404, died);
            Assert.NotNull(dead);
        }
        Pump(() => chests != null);
        var chest = chests.chest_box_enter_infos.First(c => c.cid == 1);

        Step(chest.x, chest.y - 1, 0);
        var open = (MapContendChestResp)Ask(12701, new MapContendChestReq { chest_id = chest.id });
        Assert.Equal(chest.id, open.chest_id);
        Assert.True(open.cd > 0);
        var second = chests.chest_box_enter_infos.First(c => c.cid == 2);   // out of reach, and one chest at a time
        Assert.Equal(0, ((MapContendChestResp)Ask(12701, new MapContendChestReq { chest_id = second.id })).cd);
        var gained = (MapContendChestGoodsResp)Expect(12704, () => Thread.Sleep(5200));
        Assert.Equal(800001, gained.gnb[0].g);
    }

    /// <summary>Job 61 (pets): a Taoist's summon skill (30040, useEffect 16 naming a PetDataTbl pet) brings its pet (12502, the owner's
    /// id); a player entering the scene is shown it, and the pet's moves (12303) are relayed.</summary>
    [Fact]
    public void TheSummonSkillBringsAPetThatOthersSeeMove()
    {
        var center = (CenterAccountLoginResp)Ask(10011, new CenterAccountLoginReq { platform = "zalmerio", agent_id = "zalmerio", account_name = "tamer", password = "", login_key = "" });
        Ask(10000, new AccountLoginReq { server_no = 1, account_name = center.account, platform = "zalmerio", agent_id = "zalmerio", ticket = center.ticket });
        Ask(10001, new AccountCreateRoleReq { sex = 0, career = 300, user_name = "Tamer", device = "" }, 10004);
        Assert.Contains(30040, ((GetSkillListResp)Ask(14000, null)).skills.Select(s => s.skill_id));
        Ask(12001, new MapEnterReq { device = "" }, 12104);

        var pet = ((MapPetSynResp)Ask(14001, new UseSkillReq { skill_id = 30040, use_type = 1, argv1 = 0 }, 12502)).pet_enter_infos.Single();
        Assert.Equal(1, pet.pet_doc_id);
        Assert.Equal(pet.owner_id, pet.pet_id);
        using (var other = new ServerSocialTests.OtherPlayer(server.Port, "petseer", "Seer"))
        {
            other.Send(12001, new JObject());
            Assert.Equal(pet.pet_id, (long)other.Wait(12502)["pet_enter_infos"][0]["pet_id"]);
            ProtocolManager.instance.SendMessage(12303, new MapPetWalkReq { mode = 1, dir = 3, pos_x = 22, pos_y = 21 });
            Assert.Equal(22, (int)other.Wait(12303)["pos_x"]);
        }
    }

    static object Ask(int code, object req, int replyCode = 0) => Expect(replyCode == 0 ? code : replyCode, () => ProtocolManager.instance.SendMessage(code, req));

    /// <summary>Runs <paramref name="act"/> and waits for the next message of <paramref name="code"/>.</summary>
    static object Expect(int code, Action act)
    {
        object[] got = null;
        EventListener l = a => got = got ?? a;
        ProtocolManager.AddListener(code, l);
        try
        {
            act();
            Pump(() => got != null);
        }
        finally
        {
            ProtocolManager.RemoveListener(code, l);
        }
        return got[1];
    }

    static void Pump(Func<bool> done) => ServerSocialTests.Pump(done);
}
